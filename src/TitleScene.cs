using UnityEngine;

namespace Planetbase
{
	/// <summary>
	/// Places the title menus: they stand against the right edge of the screen, and a menu pushed
	/// aside by an offset slides back into place.
	/// </summary>
	public class TitleScene : Singleton<TitleScene>
	{
		private const float SlideSpeed = 8.0f;

		/// <summary>
		/// The top right corner of the title menu.
		/// </summary>
		public Vector2 getMenuLocation()
		{
			return new Vector2(Screen.width - Screen.height * 0.1f, Screen.height * 0.3f);
		}

		/// <summary>
		/// The top right corner of the settings panel.
		/// </summary>
		public Vector2 getSettingsLocation()
		{
			return new Vector2(Screen.width - Screen.height * 0.05f, Screen.height * 0.1f);
		}

		/// <summary>
		/// Moves the offset towards 0, closing most of the gap within a fraction of a second.
		/// </summary>
		public void updateOffset(ref float offset)
		{
			offset -= offset * Mathf.Min(1.0f, Time.unscaledDeltaTime * SlideSpeed);
		}
	}
}
