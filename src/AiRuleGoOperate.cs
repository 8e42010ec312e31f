namespace Planetbase
{
	/// <summary>
	/// Sends an idle character to a component that waits for an operator of its specialization
	/// (AiRuleOperate then starts the work).
	/// </summary>
	public class AiRuleGoOperate : AiRule
	{
		public override bool update(Character character)
		{
			if (!character.isLoaded() && character.isFitForWork())
			{
				ConstructionComponent component = ConstructionComponent.findUnoperated(character, character.getSpecialization(), false);
				if (component != null)
				{
					DebugManager.getInstance().logAi(character, "Going to operate");
					return goTarget(character, new Target(component), null, component.getLocation());
				}
			}
			return false;
		}
	}
}
