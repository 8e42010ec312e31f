namespace Planetbase
{
	/// <summary>
	/// Carriers put resources down on its floor.
	/// </summary>
	public class ModuleTypeStorage : ModuleType
	{
		public ModuleTypeStorage()
		{
			mFlags = Construction.Flags.Storage | Construction.Flags.Interior;
			mMaxSize = 2;
			mRequiredModuleType = typeof(ModuleTypeAirlock);
			addCost<Metal>(2);
			addCost<Bioplastic>(2);
		}
	}
}
