namespace Planetbase
{
	/// <summary>
	/// Hurt in a fight: health falls fast until a medic heals it.
	/// </summary>
	public class ConditionCombatWounds : ConditionType
	{
		public ConditionCombatWounds()
		{
			mFlags = FlagRequiresTreatment | FlagRecoverWhenHealthy;
			mHealthDecayTime = 300.0f;
			mSeverity = Sign.Severity.Critical;
		}
	}
}
