namespace Planetbase
{
	/// <summary>
	/// A thirsty character goes, empty-handed, to the nearest free component that restores
	/// Hydration, where AiRuleDrink starts the drinking.
	/// </summary>
	public class AiRuleGoDrink : AiRule
	{
		public override bool update(Character character)
		{
			if (!character.isLoaded() && character.isIndicatorLow(CharacterIndicator.Hydration))
			{
				ConstructionComponent component = ConstructionComponent.findRestorer(character, CharacterIndicator.Hydration);
				if (component != null)
				{
					DebugManager.getInstance().logAi(character, "Going to drink");
					return goTarget(character, new Target(component), null, component.getLocation());
				}
			}

			return false;
		}
	}
}
