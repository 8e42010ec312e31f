namespace Planetbase
{
	/// <summary>
	/// Stores what its grid's power generation leaves over.
	/// </summary>
	public class ModuleTypePowerCollector : ModuleType
	{
		public ModuleTypePowerCollector()
		{
			mMaxSize = 1;
			mRequiredModuleType = typeof(ModuleTypeSolarPanel);
			mPowerStorageCapacity = 20000;
			addCost<Metal>(3);
			addCost<Bioplastic>(1);
		}
	}
}
