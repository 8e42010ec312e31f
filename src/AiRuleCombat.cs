namespace Planetbase
{
	/*
	 * Rule to use to get a character to attack another character.
	 * Armed characters attack from a distance, unarmed ones only at close range.
	 */
	public class AiRuleCombat : AiTargetRule
	{
		public override bool update(Character character)
		{
			Character characterTarget = character.getTargetCharacter();
			if(characterTarget != null)
			{
				if(!characterTarget.isDead())
				{
					if(characterTarget.isEnemy(character))
					{
						float distance = (characterTarget.getPosition() - character.getPosition()).magnitude;
						// Knocked-out targets are not attacked.
						if(!characterTarget.isKo() && !characterTarget.isDead())
						{
							// Armed characters reach 10 units and unarmed ones 1.5. An armed
							// character within 1.5 still takes this first branch.
							if(distance < 10.0f && character.hasStatusFlag(CharacterStatus.Armed))
							{
								// Shoot from a distance.
								Interaction.create<InteractionCombat>(character, characterTarget);
								return true;
							}
							else if(distance < 1.5f)
							{
								// Bash close by if not.
								Interaction.create<InteractionCombat>(character, characterTarget);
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
