namespace Planetbase
{
	/// <summary>
	/// Colonists drink here; it draws on the water grid, so it works only while its module has water.
	/// </summary>
	public class DrinkingFountain : ComponentType
	{
		public DrinkingFountain()
		{
			mRadius = 0.75f;
			mMaxUsers = 1;
			mWaterGeneration = -50;
			mStatusRecoveryTimes[(int)CharacterIndicator.Hydration] = GameplayConstants.DrinkingFountainWaterRecoveryTime;
			mPrimaryStatusRecovery = CharacterIndicator.Hydration;
			addCost<Metal>(1);
		}
	}
}
