namespace Planetbase
{
	/// <summary>
	/// Repair of damaged components in high-priority constructions, tried before any other work.
	/// </summary>
	public class AiRuleGoEmergencyRepair : AiRuleGoRepair
	{
		public AiRuleGoEmergencyRepair() : base(true)
		{
		}
	}
}
