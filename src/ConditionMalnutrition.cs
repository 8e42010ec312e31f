namespace Planetbase
{
	public class ConditionMalnutrition : ConditionType
	{
	}
}
