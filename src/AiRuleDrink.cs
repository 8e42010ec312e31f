/*
 * Starts a component restore interaction when the targeted component is operational, the
 * character's hydration is suboptimal and the component restores hydration, which means a positive
 * recovery time.
 */
namespace Planetbase
{
    /// <summary>AI rule for drinking.</summary>
    public class AiRuleDrink : AiTargetRule
    {
        public override bool update(Character character)
        {
            ConstructionComponent component = character.getTargetComponent();
            if (component != null && component.isOperational() && character.isStatusSuboptimal(CharacterIndicator.Hydration) && component.getComponentType().getStatusRecoveryTime(CharacterIndicator.Hydration) > 0f)
            {
                Interaction.create<InteractionComponentRestore>(character, component);
                return true;
            }

            return false;
        }
    }
}
