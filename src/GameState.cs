namespace Planetbase
{
	/// <summary>
	/// One screen of the game (title, settings, credits, the game itself), run by GameManager.
	/// </summary>
	public abstract class GameState
	{
		public virtual void update(float timeStep)
		{
		}

		public abstract void onGui();

		public abstract bool isTitleState();

		public virtual void destroy()
		{
		}
	}
}
