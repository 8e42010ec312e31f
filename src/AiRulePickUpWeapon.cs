namespace Planetbase
{
	/*
	 * Rule to use to get a character to pick up a weapon.
	 */
	public class AiRulePickUpWeapon : AiTargetRule
	{
		public override bool update(Character character)
		{
			Resource targetResource = character.getTargetResource();
			if(targetResource != null)
			{
				// Check if this a valid weapon we can pick up.
				if(targetResource.hasFlag(Resource.Flags.Weapon))
				{
					if(!targetResource.isDestroyed())
					{
						if(!character.isLoaded())
						{
							// Only characters whose specialization is a combat one pick up
							// weapons, and only when not already armed.
							if(Singleton<SecurityManager>.getInstance().isSpecializationCombating(character.getSpecialization()))
							{
								if(!character.hasStatusFlag(CharacterStatus.Armed))
								{
									// Weapons in other states, such as being carried, are ignored.
									if(targetResource.getState() == Resource.State.Idle || targetResource.getState() == Resource.State.Stored)
									{
										// Extract from container if embedded.
										if(targetResource.isEmbedded())
										{
											// The weapon is taken out of its container first so
											// the container no longer holds it when it is
											// destroyed.
											targetResource.getContainer().extract(targetResource);
										}

										// Pick up weapon.
										character.setArmed(true);
										// The weapon item is consumed; from here on the Armed
										// status flag stands for it.
										targetResource.destroy();
										return true;
									}
								}
							}
						}
					}
				}
			}

			return false;
		}
	}
}
