namespace Planetbase
{
	/// <summary>
	/// An exterior pad where ships land, as the landing permissions allow.
	/// </summary>
	public class ModuleTypeLandingPad : ModuleType
	{
		public ModuleTypeLandingPad()
		{
			mPanel = Panel.LandingPermissions;
			mRequiredModuleType = typeof(ModuleTypeAirlock);
			mPowerGeneration = -500;
			addCost<Metal>(4);
			addCost<Bioplastic>(2);
		}
	}
}
