namespace Planetbase
{
	/// <summary>
	/// An exterior mast: no flags, nobody goes inside.
	/// </summary>
	public class ModuleTypeRadioAntenna : ModuleType
	{
		public ModuleTypeRadioAntenna()
		{
			mPowerGeneration = -500;
			addCost<Metal>(3);
			addCost<Bioplastic>(1);
		}
	}
}
