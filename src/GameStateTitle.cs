namespace Planetbase
{
	/// <summary>
	/// The title screen.
	/// </summary>
	public class GameStateTitle : GameState
	{
		public override bool isTitleState()
		{
			return true;
		}

		public override void onGui()
		{
		}
	}
}
