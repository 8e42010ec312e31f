namespace Planetbase
{
	/// <summary>
	/// Every module type, built on the first getInstance, in the order of the build menu.
	/// </summary>
	public class ModuleTypeList : TypeList<ModuleType, ModuleTypeList>
	{
		public ModuleTypeList()
		{
			add(new ModuleTypeAirlock());
			add(new ModuleTypeSolarPanel());
			add(new ModuleTypeWaterExtractor());
			add(new ModuleTypeOxygenGenerator());
			add(new ModuleTypePowerCollector());
			add(new ModuleTypeWaterTank());
			add(new ModuleTypeStorage());
			add(new ModuleTypeDorm());
			add(new ModuleTypeCanteen());
			add(new ModuleTypeBiodome());
			add(new ModuleTypeSickBay());
			add(new ModuleTypeMine());
			add(new ModuleTypeProcessingPlant());
			add(new ModuleTypeFactory());
			add(new ModuleTypeRadioAntenna());
			add(new ModuleTypeTelescope());
			add(new ModuleTypeLandingPad());
			add(new ModuleTypeSecurity());
			add(new ModuleTypeLaser());
		}
	}
}
