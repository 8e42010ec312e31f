/*
 * Sends a tired, unloaded character to a bed component so it can sleep, choosing the sleep
 * threshold from the time of day and the security alert state.
 */
using UnityEngine;

namespace Planetbase
{
    public class AiRuleGoSleep : AiRule
    {
        public AiRuleGoSleep()
        {
        }

        /// <summary>
        /// Loaded characters never go to sleep. The threshold is VeryLow by day and Low at night.
        /// VeryLow also applies whenever the character's specialization is on alert, so on alert
        /// they go to sleep only when very tired.
        /// </summary>
        public override bool update(Character character)
        {
            if (!character.isLoaded())
            {
                bool isDay = EnvironmentManager.getInstance().isDay();
                IndicatorLevel level = isDay ? IndicatorLevel.VeryLow : IndicatorLevel.Low;
                
                if(SecurityManager.getInstance().isSpecializationOnAlert(character.getSpecialization()))
                {
                    level = IndicatorLevel.VeryLow;
                }
                
                if (character.isIndicatorLessOrEqual(CharacterIndicator.Sleep, level))
                {
                    // Humans first use a bed they already own; other characters, and humans
                    // without an owned bed, take any free bed from ConstructionComponent.findFree.
                    Human human = character as Human;
                    ConstructionComponent component = null;
                    if (human != null)
                    {
                        component = human.findOwnedComponent(ConstructionComponent.FlagBed);
                    }
                    if (component == null)
                    {
                        component = ConstructionComponent.findFree(character, ConstructionComponent.FlagBed);
                    }

                    if (component != null)
                    {
                        // With a Sleeping transition point, the target carries that point's
                        // position and rotation so the character arrives aligned; otherwise it
                        // targets the component itself.
                        Transform transitionPoint = component.getTransitionPoint(Character.State.Sleeping);
                        if (transitionPoint != null)
                        {
                            return goTarget(character, new Target(component, transitionPoint.position, transitionPoint.rotation), null, Location.Unknown);
                        }
                        else
                        {
                            return goTarget(character, new Target(component), null, Location.Unknown);
                        }
                    }
                }
            }

            // Reached when the character is loaded, not tired enough, or no bed is found.
            return false;
        }
    }
}
