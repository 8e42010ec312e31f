namespace Planetbase
{
	/*
	 * Rule that allows a character to return to a dropship and leave the base.
	 */
	public class AiRuleEnterShip: AiTargetRule
	{
		public override bool update(Character character)
		{
			// Check if we are returning to a ship.
			VisitorShip visitorShip = character.getTargetSelectable() as VisitorShip;
			// Any VisitorShip target, including subclasses, triggers the return, with no further
			// checks.
			if(visitorShip != null)
			{
				character.onReturnToShip();
				return true;
			}

			return false;
		}
	}
}
