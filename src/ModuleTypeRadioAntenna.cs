namespace Planetbase
{
	/// <summary>
	/// An exterior mast: no flags, nobody goes inside.
	/// </summary>
	public class ModuleTypeRadioAntenna : ModuleType
	{
	}
}
