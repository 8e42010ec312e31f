using UnityEngine;

namespace Planetbase
{
	/// <summary>
	/// Extra spacing between items.
	/// </summary>
	public class GuiWindowSpacing : GuiWindowItem
	{
		/// <summary>
		/// Height is always 2% of screen height; scale has no effect.
		/// </summary>
		public GuiWindowSpacing(float scale = 1.0f)
		{
			mHeight = Screen.height * 0.02f;
		}
	}
}
