namespace Planetbase
{
	/// <summary>
	/// Too many plain meals in a row: health falls slowly until a medic heals it.
	/// </summary>
	public class ConditionMalnutrition : ConditionType
	{
		public ConditionMalnutrition()
		{
			mFlags = FlagRecoverWhenHealthy;
			mHealthDecayTime = 1200.0f;
			mSeverity = Sign.Severity.Low;
		}
	}
}
