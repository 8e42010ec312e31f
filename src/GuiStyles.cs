using UnityEngine;

namespace Planetbase
{
	/// <summary>
	/// UI colours, icon sizes and label styles. Sizes are authored for a screen 1080 pixels high
	/// and scaled to the current screen height, so the GUI keeps its proportions.
	/// </summary>
	public class GuiStyles : Singleton<GuiStyles>
	{
		public static Color UiColorMain = new Color(0.4f, 0.8f, 1.0f);
		public static string UiColorMainHex = "#66CCFF";
		public static Color UiColorLow = new Color(1.0f, 0.8f, 0.2f);
		public static Color UiColorVeryLow = new Color(1.0f, 0.5f, 0.1f);
		public static Color UiColorExtremelyLow = new Color(1.0f, 0.2f, 0.2f);

		public static int getIconSize()
		{
			return scale(80);
		}

		public static float getIconSizeMedium()
		{
			return scale(60);
		}

		public static int getIconSizeSmall()
		{
			return scale(40);
		}

		public static float getIconMargin()
		{
			return scale(10);
		}

		/// <summary>
		/// Pixel size of a font size: 16, 20, 26 and 32 at 1080 lines.
		/// </summary>
		public static int getFontSize(FontSize fontSize)
		{
			return scale(FontSizes[(int)fontSize]);
		}

		public int scaleDimension(int dimension)
		{
			return scale(dimension);
		}

		public GUIStyle getLabelStyle()
		{
			return getLabelStyle(FontSize.Normal, FontStyle.Normal, TextAnchor.UpperLeft, FontType.Normal);
		}

		/// <summary>
		/// One style is kept per font size and font type; size, style and alignment are set again on
		/// every call, so a caller changing them does not affect the next caller.
		/// </summary>
		public GUIStyle getLabelStyle(FontSize fontSize, FontStyle fontStyle, TextAnchor alignment, FontType fontType)
		{
			GUIStyle style = mLabelStyles[(int)fontType, (int)fontSize];
			if (style == null)
			{
				// No font is loaded for the font type: the style keeps the default font.
				style = new GUIStyle();
				mLabelStyles[(int)fontType, (int)fontSize] = style;
			}
			style.fontSize = getFontSize(fontSize);
			style.fontStyle = fontStyle;
			style.alignment = alignment;
			return style;
		}

		private static int scale(int dimension)
		{
			return Mathf.RoundToInt(dimension * Screen.height / 1080.0f);
		}

		private static readonly int[] FontSizes = { 16, 20, 26, 32 };

		private GUIStyle[,] mLabelStyles = new GUIStyle[2, 4];
	}
}
