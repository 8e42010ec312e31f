namespace Planetbase
{
	/// <summary>
	/// A character with low Condition goes, empty-handed, to the nearest component that restores
	/// Condition, where AiRuleSelfRestore starts the restoration.
	/// </summary>
	public class AiRuleGoSelfRepair : AiRule
	{
		public override bool update(Character character)
		{
			if (!character.isLoaded() && character.isIndicatorLow(CharacterIndicator.Condition))
			{
				ConstructionComponent component = ConstructionComponent.findRestorer(character, CharacterIndicator.Condition);
				if (component != null)
				{
					DebugManager.getInstance().logAi(character, "Going to self repair");
					return goTarget(character, new Target(component), null, component.getLocation());
				}
			}

			return false;
		}
	}
}
