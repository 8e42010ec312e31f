/*
 * Scrollable text item that keeps its own scroll position and an optional box flag.
 */
using UnityEngine;
namespace Planetbase
{
	public class GuiScrollTextItem : GuiWindowItem
	{
		public GuiScrollTextItem(string text)
		{
			mText = text;
			if(mText != null)
			{
				// Turns literal backslash-n sequences in the text into real line breaks.
				mText = mText.Replace("\\n", "\n");
			}
			// Starts at eight times the default item height; callers may override it with
			// setHeight.
			mHeight *= 8.0f;
		}

		public string getText()
		{
			return mText;
		}

		public Vector2 getScrollPosition()
		{
			return mScrollPosition;
		}

		public void setScrollPosition(Vector2 scrollPosition)
		{
			mScrollPosition = scrollPosition;
		}

		public override float calculateTotalHeight()
		{
			return mHeight + GuiStyles.getIconMargin();
		}

		public void setBoxed(bool boxed)
		{
			mBoxed = boxed;
		}
		
		public bool isBoxed()
		{
			return mBoxed;
		}

		private string mText;
		private bool mBoxed;
		private Vector2 mScrollPosition = Vector2.zero;
	}
}
