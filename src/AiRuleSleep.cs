/*
 * Sends a character with suboptimal sleep to a built component that restores sleep, meaning a
 * positive recovery time. InteractionComponentRestore, which other restore rules also create,
 * restores on every tick each indicator for which the component type has a positive recovery time.
 * It ends when restoring the component type's primary indicator reports true, or when the base
 * class ends it.
 */
namespace Planetbase
{
    /// <summary>AI rule for sleeping.</summary>
    public class AiRuleSleep : AiTargetRule
    {
        public override bool update(Character character)
        {
            ConstructionComponent component = character.getTargetComponent();
            if (component != null && component.isBuilt() && character.isStatusSuboptimal(CharacterIndicator.Sleep) && component.getComponentType().getStatusRecoveryTime(CharacterIndicator.Sleep) > 0f)
            {
                Interaction.create<InteractionComponentRestore>(character, component);
                return true;
            }

            return false;
        }
    }

    /// <summary>Interaction with a ConstructionComponent to restore indicators.</summary>
    public class InteractionComponentRestore : InteractionComponent
    {
        public override bool update(float timeStep)
        {
            if (base.update(timeStep))
            {
                return true;
            }

            // Only the primary indicator's result decides when the interaction ends. Secondary
            // indicators are restored alongside it but never end it.
            bool restoredPrimary = false;

            // Restore indicator usage for this component.
            ComponentType componentType = getComponent().getComponentType();
            for (int i = 0; i < (int)CharacterIndicator.Count; ++i)
            {
                CharacterIndicator statusRecovery = (CharacterIndicator)i;
                // A recovery time of 0 or less means the component does not restore that
                // indicator, and it is skipped.
                float recoveryTime = componentType.getStatusRecoveryTime(statusRecovery);
                if (recoveryTime > 0f)
                {
                    if (statusRecovery == componentType.getPrimaryStatusRecovery())
                    {
                        // With a recovery time of 100 and timeStep 0.5, each tick adds 0.005, so a
                        // full restore takes 100 seconds.
                        restoredPrimary = mCharacter.restoreStatus(statusRecovery, timeStep / recoveryTime);
                    }
                    else
                    {
                        mCharacter.restoreStatus(statusRecovery, timeStep / recoveryTime);
                    }
                }
            }

            // If the primary indicator has no positive recovery time, this stays false and only
            // base.update can end the interaction.
            return restoredPrimary;
        }

        /// <summary>Check if this interaction is used to restore indicators.</summary>
        /// <returns>True if interaction restores indicators, else false.</returns>
        public override bool isRestoreStatusInteraction()
        {
            return true;
        }

        public override string getDescription()
        {
            // Returns the component type's usage description and does not add the base
            // description.
            return getComponent().getComponentType().getUsageDescription();
        }

        public override string getPassiveDescription()
        {
            return getComponent().getComponentType().getPassiveUsageDescription(mCharacter.getName());
        }
    }
}
