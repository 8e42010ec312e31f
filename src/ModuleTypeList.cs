namespace Planetbase
{
	/// <summary>
	/// Every module type, built on the first getInstance.
	/// </summary>
	public class ModuleTypeList : TypeList<ModuleType, ModuleTypeList>
	{
		public ModuleTypeList()
		{
			add(new ModuleTypeOxygenGenerator());
			add(new ModuleTypeMine());
			add(new ModuleTypeFactory());
			add(new ModuleTypeRadioAntenna());
			add(new ModuleTypeTelescope());
		}
	}
}
