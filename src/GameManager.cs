using UnityEngine;

namespace Planetbase
{
	/// <summary>
	/// The component the engine runs: it holds the current game state and passes it the frames.
	/// </summary>
	public class GameManager : MonoBehaviour
	{
		private static GameManager mInstance;

		private GameState mGameState;

		public static GameManager getInstance()
		{
			return mInstance;
		}

		private void Awake()
		{
			mInstance = this;
			QualitySettings.SetQualityLevel(Singleton<Profile>.getInstance().getQualitySetting());
			initQualitySettings();
			setGameStateTitle();
		}

		private void Update()
		{
			mGameState.update(Time.deltaTime);
			Singleton<MusicManager>.getInstance().update(Time.deltaTime);
		}

		private void OnGUI()
		{
			mGameState.onGui();
		}

		public void setGameStateTitle()
		{
			setGameState(new GameStateTitle());
		}

		public void setGameStateSettings()
		{
			setGameState(new GameStateSettings());
		}

		public void setGameStateCredits()
		{
			setGameState(new GameStateCredits());
		}

		public void setGameStatePlanetSelection()
		{
			setGameState(new GameStatePlanetSelection());
		}

		public void setGameStateGame(int planetIndex, bool tutorial = false)
		{
			setGameState(new GameStateGame(planetIndex, tutorial));
		}

		/// <summary>
		/// The current game is taken down before the saved one is read into the world.
		/// </summary>
		public void setGameStateGame(string savePath, int planetIndex)
		{
			setGameState(null);
			setGameState(new GameStateGame(savePath, planetIndex));
		}

		private void setGameState(GameState gameState)
		{
			if (mGameState != null)
			{
				mGameState.destroy();
			}
			mGameState = gameState;
		}

		/// <summary>
		/// Applies what depends on the current quality level: nothing beyond the level's own
		/// settings, so this only reports it.
		/// </summary>
		public static void initQualitySettings()
		{
			Debug.Log("Quality level: " + QualitySettings.GetQualityLevel());
		}
	}
}
