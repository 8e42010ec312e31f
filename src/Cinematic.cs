namespace Planetbase
{
	/// <summary>
	/// A scripted camera sequence: black bars and fade are 0 to 1, text and subtext are shown over
	/// it (none by default).
	/// </summary>
	public abstract class Cinematic
	{
		public abstract void update(float timeStep);

		public abstract float getBlackBars();

		public abstract float getFade();

		public virtual string getText()
		{
			return null;
		}

		public virtual string getSubText()
		{
			return null;
		}
	}
}
