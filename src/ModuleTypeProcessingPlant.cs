/*
 * Sets up the processing plant: a single-size interior module that needs a mine, draws 500 power,
 * and holds the ore and bioplastic processors.
 */
namespace Planetbase
{
	/// <summary>
	/// Turns raw resources into building materials.
	/// </summary>
	public class ModuleTypeProcessingPlant : ModuleType
	{
		public ModuleTypeProcessingPlant()
		{
			mFlags = Construction.Flags.Interior;
			mMaxSize = 1;
			mRequiredModuleType = typeof(ModuleTypeMine);
			mPowerGeneration = -500;
			mComponentTypes = new System.Type[] { typeof(Processor), typeof(BioplasticProcessor) };
			addCost<Metal>(3);
			addCost<Bioplastic>(2);
		}
	}
}
