namespace Planetbase
{
	public class ModuleTypeTelescope : ModuleType
	{
		public ModuleTypeTelescope()
		{
			mFlags = Construction.Flags.Interior;
		}
	}
}
