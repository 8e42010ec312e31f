// Stand-in for the engine: a GUI style. Sizes use a plain text metric: a character is 0.6 x font size wide, a line 1 x font size high.
namespace UnityEngine
{
	public class GUIStyle
	{
		public const int DefaultFontSize = 14;

		public TextAnchor alignment;
		public int fontSize;
		public FontStyle fontStyle;

		public GUIStyle()
		{
		}

		public GUIStyle(GUIStyle other)
		{
			alignment = other.alignment;
			fontSize = other.fontSize;
			fontStyle = other.fontStyle;
		}

		public Vector2 CalcSize(GUIContent content)
		{
			string[] lines = (content.text ?? "").Split('\n');
			int longest = 0;
			foreach (string line in lines)
				longest = Mathf.Max(longest, line.Length);
			return new Vector2(longest * charWidth(), lines.Length * size());
		}

		// Height of the text wrapped to the width.
		public float CalcHeight(GUIContent content, float width)
		{
			int count = 0;
			foreach (string line in (content.text ?? "").Split('\n'))
				count += Mathf.Max(1, (int)System.Math.Ceiling(line.Length * charWidth() / width));
			return count * size();
		}

		private float size()
		{
			return fontSize > 0 ? fontSize : DefaultFontSize;
		}

		private float charWidth()
		{
			return size() * 0.6f;
		}
	}
}
