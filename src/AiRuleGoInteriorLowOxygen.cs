/*
 * When a character's oxygen indicator is low, heads it toward air: outside it goes to the nearest
 * airlock, and inside it may walk into an oxygen-providing module linked to the closest module.
 */
using UnityEngine;

namespace Planetbase
{
    public class AiRuleGoInteriorLowOxygen : AiRule
    {
        public AiRuleGoInteriorLowOxygen()
        {
        }

        public override bool update(Character character)
        {
            if (character.isIndicatorLow(CharacterIndicator.Oxygen))
            {
                Location location = character.getLocation();
                if (location == Location.Exterior)
                {
                    return goToNearestAirlock(character);
                }
                else
                {
                    Module module = Module.findClosest(character.getPosition());
                    if (module != null)
                    {
                        int linkCount = module.getLinkCount();
                        // The index lies in 0 to linkCount-1; the linkCount check below
                        // short-circuits before getLink when the module has no links.
                        int randomLink = Random.Range(0, linkCount);
                        if (linkCount > 0 && module.getLink(randomLink).isBuilt())
                        {
                            Module linkedModule = module.getLinkedModule(randomLink);
                            // Only one random link is tried per update; if that link is unbuilt or
                            // its module unsuitable, the rule returns false and a later update may
                            // pick another.
                            if (linkedModule.isOperational() && linkedModule.isSurvivable(character) && linkedModule.hasFlag(Module.Flags.OxygenProvider))
                            {
                                return goTarget(character, new Target(linkedModule, linkedModule.getRandomWalkablePosition()), null, Location.Unknown);
                            }
                        }
                    }
                }
            }

            return false;
        }
    }
}
