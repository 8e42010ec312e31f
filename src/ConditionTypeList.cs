namespace Planetbase
{
	/// <summary>
	/// Every medical condition, built on the first getInstance.
	/// </summary>
	public class ConditionTypeList : TypeList<ConditionType, ConditionTypeList>
	{
		public ConditionTypeList()
		{
			add(new ConditionTraumaInjuries());
			add(new ConditionCombatWounds());
			add(new ConditionRadiation());
			add(new ConditionMalnutrition());
		}
	}
}
