namespace Planetbase
{
	/// <summary>
	/// A bed nobody owns: anyone tired sleeps in a free one.
	/// </summary>
	public class Bunk : ComponentType
	{
		public Bunk()
		{
			mFlags = ConstructionComponent.FlagBed;
			mRadius = 1.0f;
			mMaxUsers = 1;
			mStatusRecoveryTimes[(int)CharacterIndicator.Sleep] = GameplayConstants.SleepRestoreTime;
			mPrimaryStatusRecovery = CharacterIndicator.Sleep;
			addCost<Metal>(1);
		}
	}
}
