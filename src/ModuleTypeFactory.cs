namespace Planetbase
{
	public class ModuleTypeFactory : ModuleType
	{
		public ModuleTypeFactory()
		{
			mFlags = Construction.Flags.Interior;
			mPanel = Panel.ManufacturingLimits;
		}
	}
}
