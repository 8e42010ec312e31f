namespace Planetbase
{
	/// <summary>
	/// Stores what its grid's water generation leaves over.
	/// </summary>
	public class ModuleTypeWaterTank : ModuleType
	{
		public ModuleTypeWaterTank()
		{
			mMaxSize = 1;
			mRequiredModuleType = typeof(ModuleTypeWaterExtractor);
			mWaterStorageCapacity = 10000;
			addCost<Metal>(2);
			addCost<Bioplastic>(2);
		}
	}
}
