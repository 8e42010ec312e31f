/*
 * Sets up the canteen: an interior module of size up to 2 that needs an airlock first, draws 250
 * power and 250 water, and holds meal makers, tables and fountains.
 */
namespace Planetbase
{
	/// <summary>
	/// Where meals are cooked.
	/// </summary>
	public class ModuleTypeCanteen : ModuleType
	{
		public ModuleTypeCanteen()
		{
			mFlags = Construction.Flags.Interior;
			mMaxSize = 2;
			mRequiredModuleType = typeof(ModuleTypeAirlock);
			mPowerGeneration = -250;
			mWaterGeneration = -250;
			mComponentTypes = new System.Type[] { typeof(MealMaker), typeof(Table), typeof(DrinkingFountain) };
			addCost<Metal>(2);
			addCost<Bioplastic>(2);
		}
	}
}
