namespace Planetbase
{
	/// <summary>
	/// The pad for medicinal plants; unlike the other pads it has a help page of its own.
	/// </summary>
	public class MedicinalPad : ComponentType
	{
	}
}
