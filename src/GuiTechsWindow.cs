using UnityEngine;
namespace Planetbase
{
	public class GuiTechsWindow : GuiWindow
	{
		/// <summary>
		/// Width is three quarters of screen height.
		/// </summary>
		public override float getWidth()
		{
			return (float)UnityEngine.Screen.height * 0.75f;
		}
	}
}
