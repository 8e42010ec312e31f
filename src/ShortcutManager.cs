using System;
using System.Collections.Generic;
using UnityEngine;

namespace Planetbase
{
	/// <summary>
	/// Keyboard shortcuts: each key calls the action registered last for it, once per press.
	/// </summary>
	public class ShortcutManager : Singleton<ShortcutManager>
	{
		public void addShortcut(KeyCode key, Action<object> action)
		{
			mShortcuts[key] = action;
		}

		/// <summary>
		/// Called once per frame by the game state.
		/// </summary>
		public void update()
		{
			// A copy of the keys, since an action may register new shortcuts.
			foreach (KeyCode key in new List<KeyCode>(mShortcuts.Keys))
			{
				if (Input.GetKeyDown(key))
				{
					mShortcuts[key](null);
				}
			}
		}

		private Dictionary<KeyCode, Action<object>> mShortcuts = new Dictionary<KeyCode, Action<object>>();
	}
}
