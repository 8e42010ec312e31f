/*
 * Starts a component restore interaction for morale when the targeted component is built, the
 * character's morale is suboptimal and the component has a positive morale recovery time.
 */
namespace Planetbase
{
    /// <summary>AI rule for relaxing.</summary>
    public class AiRuleRelax : AiTargetRule
    {
        public override bool update(Character character)
        {
            ConstructionComponent component = character.getTargetComponent();
            if (component != null && component.isBuilt() && character.isStatusSuboptimal(CharacterIndicator.Morale) && component.getComponentType().getStatusRecoveryTime(CharacterIndicator.Morale) > 0f)
            {
                Interaction.create<InteractionComponentRestore>(character, component);
                return true;
            }

            return false;
        }
    }
}
