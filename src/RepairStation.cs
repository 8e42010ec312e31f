namespace Planetbase
{
	/// <summary>
	/// Bots restore their own condition here.
	/// </summary>
	public class RepairStation : ComponentType
	{
		public RepairStation()
		{
			mRadius = 1.0f;
			mMaxUsers = 1;
			mStatusRecoveryTimes[(int)CharacterIndicator.Condition] = GameplayConstants.RestoreTime;
			mPrimaryStatusRecovery = CharacterIndicator.Condition;
			addCost<Metal>(2);
		}
	}
}
