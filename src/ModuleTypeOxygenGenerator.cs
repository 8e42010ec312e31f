namespace Planetbase
{
	public class ModuleTypeOxygenGenerator : ModuleType
	{
		public ModuleTypeOxygenGenerator()
		{
			mFlags = Construction.Flags.Interior | Construction.Flags.OxygenProvider;
		}
	}
}
