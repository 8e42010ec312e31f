namespace Planetbase
{
	/// <summary>
	/// Makes the oxygen that the humans inside its grid breathe, from power and water.
	/// </summary>
	public class ModuleTypeOxygenGenerator : ModuleType
	{
		public ModuleTypeOxygenGenerator()
		{
			mFlags = Construction.Flags.Interior | Construction.Flags.OxygenProvider;
			mMaxSize = 2;
			mPowerGeneration = -1000;
			mWaterGeneration = -500;
			mOxygenGeneration = 4;
			addCost<Metal>(3);
			addCost<Bioplastic>(2);
		}
	}
}
