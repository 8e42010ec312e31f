using UnityEngine;
namespace Planetbase
{
	/// <summary>
	/// A menu for main gameplay.
	/// </summary>
	public class GuiGameMenu : GuiWindow
	{
		/// <summary>
		/// Add a new item to the window with the specified key, callback delegate and enabled status.
		/// </summary>
		public void addButton(string key, GuiDefinitions.Callback callback, bool enabled)
		{
			GuiButtonItem item = new GuiButtonItem(StringList.get(key), callback, FontType.Title);
			item.setEnabled(enabled);
			mRootItem.addChild(item);
		}
		
		#region GameCursorState
		public override void onCancel()
		{
			base.onCancel();
		}
		#endregion // GameCursorState
		#region GuiWindow
		/// <summary>
		/// Opening the menu pauses game time; destroy resumes it, so the two calls must stay
		/// paired.
		/// </summary>
		public override void init()
		{
			Singleton<TimeManager>.getInstance().pause();
		}
		#endregion // GuiWindow
		#region GuiWindowDestroyable
		public override void destroy()
		{
			Singleton<TimeManager>.getInstance().unpause();
		}
		#endregion // GuiWindowDestroyable
		#region GuiWindowExclusive
		/// <summary>
		/// Exclusive, so no other window is shown while the pausing menu is open.
		/// </summary>
		public override GuiWindow.Exclusivity getExclusivity()
		{
			return GuiWindow.Exclusivity.Exclusive;
		}
		#endregion // GuiWindowExclusive
	}
}
