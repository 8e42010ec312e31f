namespace Planetbase
{
	/// <summary>
	/// Hurt in an accident: health falls until a medic heals it.
	/// </summary>
	public class ConditionTraumaInjuries : ConditionType
	{
		public ConditionTraumaInjuries()
		{
			mFlags = FlagRequiresTreatment | FlagRecoverWhenHealthy;
			mHealthDecayTime = 600.0f;
			mSeverity = Sign.Severity.High;
		}
	}
}
