/*
 * Makes an unloaded character inside the base flee a nearby detected intruder, provided the
 * security manager says the character's specialization should flee. When the nearest such intruder
 * is closer than kFleeDistance, the rule picks the interior navigation node nearest a point
 * kFleeTargetDistance away along the direction from the intruder to the character, walks there and
 * plays a flee sound.
 */
using UnityEngine;

namespace Planetbase
{
    /// <summary>AI rule to flee from detected intruder.</summary>
    public class AiRuleFleeIntruder : AiRule
    {
        /// <summary>Fleeing distance from intruder.</summary>
        private const float kFleeDistance = 20f;

        /// <summary>Distance along the flee direction at which to look for a target node.</summary>
        private const float kFleeTargetDistance = 40f;

        /// <summary>Search radius for intruder.</summary>
        private const float kSearchRadius = 10000f;

        public override bool update(Character character)
        {
            // Loaded characters, characters outside and specializations that should not flee are
            // all skipped.
            if (!character.isLoaded()
                && character.getLocation() == Location.Interior
                && Singleton<SecurityManager>.getInstance().isSpecializationFleeing(character.getSpecialization()))
            {
                Human intruder = Human.findNearestDetectedIntruder(character, int.MaxValue, kSearchRadius);
                if (intruder != null)
                {
                    // This vector points from the intruder to the character. Its length is the
                    // separation, so an intruder 8 units away passes the 20-unit test.
                    Vector3 fleeDirection = (character.getPosition() - intruder.getPosition());
                    if (fleeDirection.magnitude < kFleeDistance)
                    {
                        fleeDirection = fleeDirection.normalized;
                        // The target lies 40 units beyond the character, away from the intruder.
                        // The nearest interior node gives a reachable destination.
                        NavigationNode fleeStart = NavigationGraph.getInterior().findNearestNode(character.getPosition() + fleeDirection * kFleeTargetDistance);
                        if (fleeStart != null)
                        {
                            if (goTarget(character, new Target(fleeStart.getPosition(), Location.Interior)))
                            {
                                character.playFleeSound();
                                return true;
                            }
                            else
                            {
                                // If goTarget fails, the rule returns false and the character does
                                // not flee this time.
                                return false;
                            }
                        }
                    }
                }
            }

            return false;
        }
    }
}
