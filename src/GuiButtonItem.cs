/*
 * Window item holding a button's text, font and optional sound, and firing its stored callback
 * when callback() is called.
 */
namespace Planetbase
{
	public class GuiButtonItem : GuiWindowItem
	{
		public GuiButtonItem(string text, GuiDefinitions.Callback callback, FontType fontType)
		{
			mText = text;
			mCallback = callback;
			mFontType = fontType;
		}

		/// <summary>
		/// Height plus the icon margin; children are not counted, unlike the base class sum.
		/// </summary>
		public override float calculateTotalHeight()
		{
			return mHeight + GuiStyles.getIconMargin();
		}
		#region Getters
		public string getText()
		{
			return mText;
		}

		public void callback()
		{
			// Consumes the current GUI event first; the stored callback always receives null.
			UnityEngine.Event.current.Use();
			mCallback(null);
		}

		public FontType getFontType()
		{
			return mFontType;
		}
		#endregion // Getters

		#region Sound
		public void setSoundDefinition(SoundDefinition soundDefinition)
		{
			mSoundDefinition = soundDefinition;
		}
		
		public SoundDefinition getSoundDefinition()
		{
			return mSoundDefinition;
		}
		#endregion // Sound

		private SoundDefinition mSoundDefinition;

		private string mText;
		private FontType mFontType;
		private GuiDefinitions.Callback mCallback;
	}
}
