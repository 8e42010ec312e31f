namespace Planetbase
{
	/// <summary>
	/// The way in and out of the base: characters pass its doors one at a time.
	/// </summary>
	public class ModuleTypeAirlock : ModuleType
	{
		public ModuleTypeAirlock()
		{
			mFlags = Construction.Flags.Airlock | Construction.Flags.Interior | Construction.Flags.IsolatedInterior;
			mPowerGeneration = -250;
			addCost<Metal>(3);
			addCost<Bioplastic>(2);
		}
	}
}
