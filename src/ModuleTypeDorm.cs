/*
 * Sets up the dorm: an interior module of size up to 2 that needs an airlock, draws 250 power, and
 * holds beds, bunks and couches.
 */
namespace Planetbase
{
	/// <summary>
	/// Where colonists sleep and relax.
	/// </summary>
	public class ModuleTypeDorm : ModuleType
	{
		public ModuleTypeDorm()
		{
			mFlags = Construction.Flags.Interior;
			mMaxSize = 2;
			mRequiredModuleType = typeof(ModuleTypeAirlock);
			mPowerGeneration = -250;
			mComponentTypes = new System.Type[] { typeof(Bed), typeof(Bunk), typeof(Couch) };
			addCost<Metal>(2);
			addCost<Bioplastic>(2);
		}
	}
}
