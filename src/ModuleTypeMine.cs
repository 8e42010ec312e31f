namespace Planetbase
{
	public class ModuleTypeMine : ModuleType
	{
		public ModuleTypeMine()
		{
			mFlags = Construction.Flags.Interior | Construction.Flags.Mine;
			mMaxUsers = 2;
		}
	}
}
