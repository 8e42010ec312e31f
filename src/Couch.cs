namespace Planetbase
{
	/// <summary>
	/// Colonists relax here to lift their morale.
	/// </summary>
	public class Couch : ComponentType
	{
		public Couch()
		{
			mFlags = ConstructionComponent.FlagRelaxing;
			mRadius = 1.0f;
			mMaxUsers = 2;
			mStatusRecoveryTimes[(int)CharacterIndicator.Morale] = GameplayConstants.DefaultMoraleRestoreTime;
			mPrimaryStatusRecovery = CharacterIndicator.Morale;
			addCost<Bioplastic>(1);
		}
	}
}
