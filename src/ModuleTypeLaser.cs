namespace Planetbase
{
	/// <summary>
	/// An exterior laser that shoots down meteors in its range.
	/// </summary>
	public class ModuleTypeLaser : ModuleType
	{
		public ModuleTypeLaser()
		{
			mFlags = Construction.Flags.Laser;
			mRequiredModuleType = typeof(ModuleTypeTelescope);
			mPowerGeneration = -1000;
			addCost<Metal>(4);
			addCost<Bioplastic>(2);
		}
	}
}
