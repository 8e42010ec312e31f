/*
 * Exclusive game-over dialog with scrollable text and an OK button, where both OK and cancel run
 * the given callback. Time is paused on construction, and destroying the window unpauses time and
 * returns the game to the title state.
 */
using UnityEngine;
namespace Planetbase
{
	public class GuiGameOverWindow : GuiWindow
	{
		public GuiGameOverWindow(GuiDefinitions.Callback callback)
			: base(new GuiLabelItem(StringList.get("game_over_title")))
		{
			GuiScrollTextItem text = new GuiScrollTextItem(StringList.get("game_over_text"));
			text.setHeight(GuiStyles.getIconSize() * 4.0f);
			mRootItem.addChild(text);
			mRootItem.addChild(new GuiButtonItem(StringList.get("ok"), callback, FontType.Normal));

			setOnCancelCallback(callback);

			Singleton<TimeManager>.getInstance().pause();
		}

		public override float getWidth()
		{
			return UnityEngine.Screen.height * 0.5f;
		}
		#region GuiWindowDestroyable
		/// <summary>
		/// Base cleanup runs first, then time resumes before the switch to the title state.
		/// </summary>
		public override void destroy()
		{
			base.destroy ();
			Singleton<TimeManager>.getInstance().unpause();
			GameManager.getInstance().setGameStateTitle();
		}
		#endregion // GuiWindowDestroyable
		#region GuiWindowExclusive
		public override GuiWindow.Exclusivity getExclusivity()
		{
			return GuiWindow.Exclusivity.Exclusive;
		}
		#endregion // GuiWindowExclusive
	}
}
