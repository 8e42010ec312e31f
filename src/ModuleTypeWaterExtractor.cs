namespace Planetbase
{
	/// <summary>
	/// An exterior pump that draws water from the ground for its grid.
	/// </summary>
	public class ModuleTypeWaterExtractor : ModuleType
	{
		public ModuleTypeWaterExtractor()
		{
			mMaxSize = 1;
			mPowerGeneration = -500;
			mWaterGeneration = 1000;
			addCost<Metal>(2);
			addCost<Bioplastic>(1);
		}
	}
}
