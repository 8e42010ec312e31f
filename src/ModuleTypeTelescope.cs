/*
 * Sets up the telescope module: interior, needs an airlock, draws 500 power, and costs three metal
 * and two bioplastic.
 */
namespace Planetbase
{
	public class ModuleTypeTelescope : ModuleType
	{
		public ModuleTypeTelescope()
		{
			mFlags = Construction.Flags.Interior;
			mRequiredModuleType = typeof(ModuleTypeAirlock);
			mPowerGeneration = -500;
			addCost<Metal>(3);
			addCost<Bioplastic>(2);
		}
	}
}
