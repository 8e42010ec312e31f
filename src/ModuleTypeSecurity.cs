namespace Planetbase
{
	/// <summary>
	/// Where the colony's security is run: which specializations fight intruders.
	/// </summary>
	public class ModuleTypeSecurity : ModuleType
	{
		public ModuleTypeSecurity()
		{
			mFlags = Construction.Flags.Interior;
			mPanel = Panel.SecurityControls;
			mRequiredModuleType = typeof(ModuleTypeAirlock);
			mPowerGeneration = -500;
			addCost<Metal>(3);
			addCost<Bioplastic>(2);
		}
	}
}
