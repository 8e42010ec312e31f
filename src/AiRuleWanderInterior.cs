/*
 * Keeps idle, empty-handed characters inside the base moving: they walk to an idle position of the
 * nearest construction or into a randomly chosen linked interior construction. A move is only
 * tried at wander time, when another character stands within one unit, or when the nearest
 * construction has no idle position. The walk starts only if the way toward the target is not
 * crowded.
 */
using UnityEngine;

namespace Planetbase
{
    public class AiRuleWanderInterior : AiRule
    {
        public AiRuleWanderInterior()
        {
        }

        public override bool update(Character character)
        {
            if (character.getState() != Character.State.Idle)
            {
                return false;
            }

            Location location = character.getLocation();
            if (location == Location.Interior && character.getLoadedResource() == null)
            {
                Construction nearestConstruction = Construction.findNearestConstruction(character.getPosition());
                if (nearestConstruction != null)
                {
                    Character nearestCharacter = Character.findNearestCharacter(character);
                    if (nearestCharacter != null)
                    {
                        Vector3 diff = nearestCharacter.getPosition() - character.getPosition();
                        // This is a squared distance, so the 1.0 comparison below means one unit,
                        // e.g. a neighbour 0.8 units away gives 0.64 and forces a move.
                        float charDistSqr = diff.sqrMagnitude;
                        Vector3 idlePosition;
                        bool hasIdlePosition = nearestConstruction.getIdlePosition(out idlePosition);
                        if (character.isWanderTime() || charDistSqr < 1.0f || !hasIdlePosition)
                        {
                            Target target = null;

                            // With an idle position there is a one-in-two chance to stay at the
                            // nearest construction; Random.Range with int bounds excludes the
                            // upper value, so it yields 0 or 1.
                            if (hasIdlePosition && (Random.Range(0, 2) == 0))
                            {
                                target = new Target(nearestConstruction, idlePosition);
                            }
                            else
                            {
                                int linkCount = nearestConstruction.getLinkCount();
                                if (linkCount > 0)
                                {
                                    Construction randomConstruction = nearestConstruction.getLink(Random.Range(0, linkCount));
                                    // A linked construction only qualifies when built, interior
                                    // and not isolated; otherwise target stays null and the rule
                                    // returns false.
                                    if (randomConstruction.isBuilt()
                                        && !randomConstruction.hasFlag(Construction.Flags.IsolatedInterior)
                                        && randomConstruction.getLocation() == Location.Interior)
                                    {
                                        if (randomConstruction.getIdlePosition(out idlePosition))
                                        {
                                            target = new Target(randomConstruction, idlePosition);
                                        }
                                        else
                                        {
                                            // Constructions without an idle position get a random
                                            // walkable spot instead.
                                            target = new Target(randomConstruction, randomConstruction.getRandomWalkablePosition());
                                        }
                                    }
                                }
                            }

                            if (target != null)
                            {
                                // Looks at the nearest character toward the target; squared
                                // distance is compared with MinCharacterDistance, which is still
                                // one unit because 1 squared is 1.
                                Character nearestCharacterInDirection = Character.findNearestCharacter(character, target.getPosition());
                                diff = nearestCharacterInDirection.getPosition() - character.getPosition();
                                const float MinCharacterDistance = 1.0f;
                                if (diff.sqrMagnitude > MinCharacterDistance)
                                {
                                    character.startWalking(target);
                                    // The wander timer is reset only when a walk actually starts.
                                    character.resetWanderTime();
                                    return true;
                                }
                            }
                        }
                    }
                }
            }

            return false;
        }
    }
}
