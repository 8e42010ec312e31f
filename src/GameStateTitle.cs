/*
 * Draws the title screen on each GUI pass as a column: the title, then Continue when a recent save
 * exists, followed by New game, Tutorial, Settings, Credits and Quit. A click switches the game
 * manager to the matching state, and Quit closes the application. The most recent save is looked
 * up only once, when this state is created.
 */
using UnityEngine;

namespace Planetbase
{
	/// <summary>
	/// The title screen: the game's name over a column of menu buttons, each leading to another
	/// title state.
	/// </summary>
	public class GameStateTitle : GameState
	{
		private GuiRenderer mGuiRenderer = new GuiRenderer();
		// The save Continue loads, null when there is none.
		private string mMostRecentSave;
		private int mMostRecentPlanetIndex;

		public GameStateTitle()
		{
			mMostRecentSave = SaveData.getMostRecentSave(out mMostRecentPlanetIndex);
		}

		public override bool isTitleState()
		{
			return true;
		}

		public override void onGui()
		{
			Vector2 location = Singleton<TitleScene>.getInstance().getMenuLocation();
			Vector2 size = GuiRenderer.getMenuButtonSize(FontSize.Huge);
			// Rows are 1.2 button heights apart: with a height of 50, each row is 60 lower, and
			// the title takes two rows.
			float step = size.y * 1.2f;

			GUIStyle titleStyle = mGuiRenderer.getLabelStyle(FontSize.Huge, FontStyle.Bold, TextAnchor.MiddleCenter, FontType.Title);
			// Each rect starts one button width left of the menu location, so the column ends at
			// that point.
			GUI.Label(new Rect(location.x - size.x, location.y, size.x, size.y), StringList.get("game_title"), titleStyle);
			location.y += step * 2.0f;

			// Without a save the Continue row is skipped, and every later button moves up one
			// step.
			if (mMostRecentSave != null)
			{
				// renderBigButton draws the button and returns true on the pass where it is
				// clicked, so state changes happen inside onGui.
				if (mGuiRenderer.renderBigButton(new Rect(location.x - size.x, location.y, size.x, size.y), StringList.get("continue"), FontSize.Huge))
				{
					GameManager.getInstance().setGameStateGame(mMostRecentSave, mMostRecentPlanetIndex);
				}
				location.y += step;
			}

			if (mGuiRenderer.renderBigButton(new Rect(location.x - size.x, location.y, size.x, size.y), StringList.get("new_game"), FontSize.Huge))
			{
				GameManager.getInstance().setGameStatePlanetSelection();
			}
			location.y += step;

			// The tutorial is played on the calm planet.
			if (mGuiRenderer.renderBigButton(new Rect(location.x - size.x, location.y, size.x, size.y), StringList.get("tutorial"), FontSize.Huge))
			{
				GameManager.getInstance().setGameStateGame(0, true);
			}
			location.y += step;

			if (mGuiRenderer.renderBigButton(new Rect(location.x - size.x, location.y, size.x, size.y), StringList.get("settings"), FontSize.Huge))
			{
				GameManager.getInstance().setGameStateSettings();
			}
			location.y += step;

			if (mGuiRenderer.renderBigButton(new Rect(location.x - size.x, location.y, size.x, size.y), StringList.get("credits"), FontSize.Huge))
			{
				GameManager.getInstance().setGameStateCredits();
			}
			location.y += step;

			if (mGuiRenderer.renderBigButton(new Rect(location.x - size.x, location.y, size.x, size.y), StringList.get("quit"), FontSize.Huge))
			{
				Application.Quit();
			}
		}
	}
}
