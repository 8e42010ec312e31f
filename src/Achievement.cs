namespace Planetbase
{
	/// <summary>
	/// A goal of the colony; check() tells whether it is reached now.
	/// </summary>
	public abstract class Achievement
	{
		public abstract bool check();
	}
}
