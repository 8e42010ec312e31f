namespace Planetbase
{
	/// <summary>
	/// A colonist's own bed: sleeping in it also lifts morale.
	/// </summary>
	public class Bed : ComponentType
	{
		public Bed()
		{
			mFlags = ConstructionComponent.FlagBed | ConstructionComponent.FlagOwnable;
			mRadius = 1.0f;
			mMaxUsers = 1;
			mStatusRecoveryTimes[(int)CharacterIndicator.Sleep] = GameplayConstants.SleepRestoreTime;
			mStatusRecoveryTimes[(int)CharacterIndicator.Morale] = GameplayConstants.BedMoraleRestoreTime;
			mPrimaryStatusRecovery = CharacterIndicator.Sleep;
			addCost<Bioplastic>(1);
		}
	}
}
