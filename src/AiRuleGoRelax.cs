namespace Planetbase
{
	/// <summary>
	/// A character low in morale goes, empty-handed, to the nearest free relaxing component, where
	/// AiRuleRelax starts the relaxing.
	/// </summary>
	public class AiRuleGoRelax : AiRule
	{
		public override bool update(Character character)
		{
			if (!character.isLoaded() && character.isIndicatorLow(CharacterIndicator.Morale))
			{
				ConstructionComponent component = ConstructionComponent.findFree(character, ConstructionComponent.FlagRelaxing);
				if (component != null)
				{
					DebugManager.getInstance().logAi(character, "Going to relax");
					return goTarget(character, new Target(component), null, component.getLocation());
				}
			}

			return false;
		}
	}
}
