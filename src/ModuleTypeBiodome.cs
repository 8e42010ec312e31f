namespace Planetbase
{
	/// <summary>
	/// A greenhouse for the pads that grow plants.
	/// </summary>
	public class ModuleTypeBiodome : ModuleType
	{
		public ModuleTypeBiodome()
		{
			mFlags = Construction.Flags.Interior;
			mMinSize = 1;
			mMaxSize = 3;
			mRequiredModuleType = typeof(ModuleTypeAirlock);
			mPowerGeneration = -250;
			mWaterGeneration = -250;
			mComponentTypes = new System.Type[] { typeof(VegetablePad), typeof(MedicinalPad) };
			addCost<Metal>(1);
			addCost<Bioplastic>(2);
		}
	}
}
