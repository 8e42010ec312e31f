// Stand-in for the engine: what a GUI control shows (text, image, tooltip).
namespace UnityEngine
{
	public class GUIContent
	{
		public string text;
		public Texture image;
		public string tooltip;

		public GUIContent()
		{
		}

		public GUIContent(string text)
		{
			this.text = text;
		}

		public GUIContent(string text, Texture image, string tooltip)
		{
			this.text = text;
			this.image = image;
			this.tooltip = tooltip;
		}
	}
}
