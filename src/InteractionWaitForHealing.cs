namespace Planetbase
{
	/*
	 * Timer to wait for a character to recover using a medical pod.
	 */
	public class InteractionWaitForHealing : InteractionComponent
	{
		public override bool update(float timeStep)
		{
			// Update resource use.
			if(base.update(timeStep))
			{
				return true;
			}

			// Wait until they are fully healed inside the pod.
			return mCharacter.isStatusMaxedOut(CharacterIndicator.Health) && mCharacter.getCondition() == null;
		}


		public override bool isRestoreStatusInteraction()
		{
			return true;
		}
	}
}
