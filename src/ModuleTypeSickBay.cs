namespace Planetbase
{
	/// <summary>
	/// Where the sick and hurt are healed.
	/// </summary>
	public class ModuleTypeSickBay : ModuleType
	{
		public ModuleTypeSickBay()
		{
			mFlags = Construction.Flags.Interior;
			mMaxSize = 1;
			mRequiredModuleType = typeof(ModuleTypeAirlock);
			mPowerGeneration = -500;
			mComponentTypes = new System.Type[] { typeof(MedicalBed) };
			addCost<Metal>(2);
			addCost<Bioplastic>(2);
		}
	}
}
