namespace Planetbase
{
	public class ConditionTraumaInjuries : ConditionType
	{
	}
}
