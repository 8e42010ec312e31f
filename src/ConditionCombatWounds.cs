namespace Planetbase
{
	public class ConditionCombatWounds : ConditionType
	{
	}
}
