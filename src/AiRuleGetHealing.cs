namespace Planetbase
{
	/*
	 * Rule that allows a character to use a medical stasis unit.
	 */
	public class AiRuleGetHealing : AiTargetRule
	{
		public override bool update(Character character)
		{
			if(!character.isLoaded())
			{
				// The pod is used only when the character carries nothing and has either less than
				// optimal health or a condition.
				if(character.isStatusSuboptimal(CharacterIndicator.Health) || character.getCondition() != null)
				{
					ConstructionComponent medicalPod = character.getTargetComponent();
					if(medicalPod != null)
					{
						if(medicalPod.isOperational())
						{
							// The pod must be operational and flagged Medical; any other target
							// component leaves the rule unmatched.
							if(medicalPod.hasFlag(ConstructionComponent.FlagHealer))
							{
								// Start a timer that tends their health.
								Interaction.create<InteractionWaitForHealing>(character, medicalPod);
								return true;
							}
						}
					}
				}
			}
			return false;
		}
	}
}
