namespace Planetbase
{
	/*
	 * Rule that makes a character go through the airlock, either out of the base
	 * or into it depending on where the character is.
	 */
	public class AiRuleAirlockInteraction : AiTargetRule
	{
		public override bool update(Character character)
		{
			Construction airlock = character.getTargetConstruction();
			if(airlock != null)
			{
				if(airlock.hasFlag(Construction.Flags.Airlock))
				{
					if(airlock.isOperational())
					{
						// At most five characters can use one airlock at the same time.
						if(airlock.getInteractionCount() < GameplayConstants.MaxAirlockInteractions)
						{
							// Interior characters exit; any other location counts as outside and
							// enters.
							if(character.getLocation() == Location.Interior)
							{
								Interaction.create<InteractionAirlockExit>(character, airlock);
							}
							else
							{
								Interaction.create<InteractionAirlockEnter>(character, airlock);
							}
							return true;
						}
					}
				}
			}

			return false;
		}
	}
}
