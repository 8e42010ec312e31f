/*
 * The two kinds of visitor ship, Civillian and Military.
 */
namespace Planetbase
{
	public enum VisitorShipType
	{
		Civillian,
		Military
	}
}
