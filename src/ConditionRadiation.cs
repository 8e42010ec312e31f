namespace Planetbase
{
	public class ConditionRadiation : ConditionType
	{
	}
}
