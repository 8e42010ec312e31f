/*
 * Lets an unloaded character with suboptimal condition start a component restore interaction at an
 * operational component that has a positive condition recovery time. Carrying a resource blocks
 * self-restoration.
 */
namespace Planetbase
{
    /// <summary>AI rule for restoring self.</summary>
    public class AiRuleSelfRestore : AiTargetRule
    {
        /// <summary>Normal constructor.</summary>
        public AiRuleSelfRestore()
        {
        }

        public override bool update(Character character)
        {
            // Don't allow self-restoration when carrying a resource.
            if (!character.isLoaded())
            {
                ConstructionComponent component = character.getTargetComponent();
                if (component != null && character.isStatusSuboptimal(CharacterIndicator.Condition))
                {
                    // Operability is checked only after the condition need has been established.
                    if (component.isOperational() && component.getComponentType().getStatusRecoveryTime(CharacterIndicator.Condition) > 0f)
                    {
                        Interaction.create<InteractionComponentRestore>(character, component);
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
