namespace Planetbase
{
	/// <summary>
	/// A hurt or sick character goes, empty-handed, to the nearest free healer component while
	/// someone else can heal it there; AiRuleGetHealing then lays it down until healed.
	/// </summary>
	public class AiRuleGoGetHealing : AiRule
	{
		public override bool update(Character character)
		{
			if (!character.isLoaded() && (character.isStatusSuboptimal(CharacterIndicator.Health) || character.getCondition() != null))
			{
				Specialization restorer = character.getRestorerSpecialization();
				int otherRestorers = Character.getCountOfSpecialization(restorer) - (character.getSpecialization() == restorer ? 1 : 0);
				ConstructionComponent component = otherRestorers > 0 ? ConstructionComponent.findFree(character, ConstructionComponent.FlagHealer) : null;
				if (component != null)
				{
					DebugManager.getInstance().logAi(character, "Going to get healing");
					return goTarget(character, new Target(component), null, component.getLocation());
				}
			}

			return false;
		}
	}
}
