namespace Planetbase
{
	// A ship that lands at the base, in one of two sizes.
	public abstract class LandingShip : Selectable
	{
		public enum Size
		{
			Small,
			Large
		}
	}
}
