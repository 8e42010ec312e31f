namespace Planetbase
{
	/// <summary>
	/// An exterior panel that powers its grid.
	/// </summary>
	public class ModuleTypeSolarPanel : ModuleType
	{
		public ModuleTypeSolarPanel()
		{
			mMaxSize = 2;
			mPowerGeneration = 2500;
			addCost<Metal>(2);
			addCost<Bioplastic>(1);
		}
	}
}
