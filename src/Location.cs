namespace Planetbase
{
	/// <summary>
	/// Where a character, resource or construction is: inside the base or outside on the surface.
	/// </summary>
	public enum Location
	{
		Unknown,
		Interior,
		Exterior
	}
}
