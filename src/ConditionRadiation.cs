namespace Planetbase
{
	/// <summary>
	/// Exposed to radiation: health falls slowly until a medic heals it.
	/// </summary>
	public class ConditionRadiation : ConditionType
	{
		public ConditionRadiation()
		{
			mFlags = FlagRequiresTreatment | FlagRecoverWhenHealthy;
			mHealthDecayTime = 900.0f;
			mSeverity = Sign.Severity.High;
		}
	}
}
