namespace Planetbase
{
	/// <summary>
	/// Sends a guest who no longer needs anything (no condition, no need low) back to the
	/// visitor ship that brought it. AiRuleEnterShip takes it aboard.
	/// </summary>
	public class AiRuleGoEnterShip : AiRule
	{
		private static readonly CharacterIndicator[] Needs = { CharacterIndicator.Health, CharacterIndicator.Nutrition, CharacterIndicator.Hydration, CharacterIndicator.Sleep, CharacterIndicator.Morale };

		public override bool update(Character character)
		{
			VisitorShip visitorShip = Ship.getFirstOfType<VisitorShip>();
			if (!(character is Guest) || visitorShip == null || character.getCondition() != null)
			{
				return false;
			}
			foreach (CharacterIndicator need in Needs)
			{
				if (character.isIndicatorLow(need))
				{
					return false;
				}
			}
			return goTarget(character, visitorShip.getTarget(), null, Location.Exterior);
		}
	}
}
