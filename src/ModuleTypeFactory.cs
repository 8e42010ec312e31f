/*
 * Sets up the factory: a single-size interior module that needs a processing plant, draws 1000
 * power, opens the manufacturing limits panel, and holds bot workshops and repair stations.
 */
namespace Planetbase
{
	/// <summary>
	/// Where bots are assembled and repaired.
	/// </summary>
	public class ModuleTypeFactory : ModuleType
	{
		public ModuleTypeFactory()
		{
			mFlags = Construction.Flags.Interior;
			mPanel = Panel.ManufacturingLimits;
			mMaxSize = 1;
			mRequiredModuleType = typeof(ModuleTypeProcessingPlant);
			mPowerGeneration = -1000;
			mComponentTypes = new System.Type[] { typeof(BotWorkshop), typeof(RepairStation) };
			addCost<Metal>(4);
			addCost<Bioplastic>(2);
		}
	}
}
