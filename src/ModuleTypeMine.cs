namespace Planetbase
{
	/// <summary>
	/// Miners work at it from outside; the ore they dig out appears inside.
	/// </summary>
	public class ModuleTypeMine : ModuleType
	{
		public ModuleTypeMine()
		{
			mFlags = Construction.Flags.Interior | Construction.Flags.Mine;
			mMaxUsers = 2;
			mMaxSize = 1;
			mRequiredModuleType = typeof(ModuleTypeAirlock);
			mPowerGeneration = -500;
			addCost<Metal>(3);
			addCost<Bioplastic>(1);
		}
	}
}
