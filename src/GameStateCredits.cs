/*
 * Scrolls the localized credits text upward on the right side of the title screen. The constructor
 * loads the text once, doubles its line breaks and turns (h)…(/h) markers into rich-text size
 * tags. onGui measures the text height on the first frame and draws it at y = -mOffset. update
 * moves the offset upward at a rate tied to screen height and wraps it once the text has left the
 * top.
 */
#region Using


using UnityEngine;

#endregion

namespace Planetbase
{
	public class GameStateCredits : GameState
	{
		private GuiRenderer mGuiRenderer = new GuiRenderer();
		private GUIStyle mStyle;
		private string mCreditsString;

		private float mOffset;
		private float mHeight;

		public GameStateCredits()
		{
			// A "(h)" marker becomes a size tag scaled from 26 by GuiStyles, and each "(/h)"
			// marker closes it.
			this.mCreditsString = StringList.get( "credits_content" );
			this.mCreditsString = this.mCreditsString.Replace( "\n", "\n\n" );
            this.mCreditsString = this.mCreditsString.Replace("(h)", "<size="+Singleton<GuiStyles>.getInstance().scaleDimension(26)+">");
            this.mCreditsString = this.mCreditsString.Replace("(/h)", "</size>");
		}

		public override bool isTitleState()
		{
			return true;
		}

		public override void destroy()
		{
			base.destroy();
		}

		public override void onGui()
		{
			float textWidth = Screen.width * 0.3f;
			GUIStyle style = Singleton<GuiStyles>.getInstance().getLabelStyle(FontSize.Large, FontStyle.Bold, TextAnchor.MiddleCenter, FontType.Title);

			// A zero mHeight means the text has not been measured yet. Starting mOffset at
			// -Screen.height draws the text at y = Screen.height, just below the bottom edge.
			if (mHeight == 0.0f)
			{
				mHeight = style.CalcHeight(new GUIContent(mCreditsString), textWidth);
				mOffset = -Screen.height;
			}

			// The label is centred at three quarters of the screen width, and its width is 30% of
			// the screen.
			GUI.Label(new Rect(Screen.width * 0.75f - textWidth * 0.5f, -mOffset, textWidth, mHeight), mCreditsString, style);
			if (this.mGuiRenderer.renderBackButton())
			{
				GameManager.getInstance().setGameStateTitle();
			}
		}

		public override void update(float timeStep)
		{
			base.update(timeStep);

			// The passed timeStep is replaced with Unity's smoothed frame delta.
			timeStep = Time.smoothDeltaTime;
			// Example: on a 1080-pixel-tall screen the text rises 54 pixels per second. Once
			// mOffset passes mHeight the text is fully above the top, and it restarts from below.
			this.mOffset += timeStep * Screen.height * 0.05f;
			if (this.mOffset > this.mHeight)
				this.mOffset = -Screen.height;
		}

	}
}
