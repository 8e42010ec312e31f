using UnityEngine;
namespace Planetbase
{
	public class GuiLabelItem : GuiWindowItem
	{
		// Item for getting a label with rich text and icon.
		public GuiLabelItem(string text, Texture2D icon = null, string tooltip = null, int flags = 0, FontSize fontSize = FontSize.Normal)
		{
			mIcon = icon;
			mText = text;
			mTooltip = tooltip;
			mColor = Color.white;
			mFlags = flags;
			mFontSize = fontSize;
		}
		
		// Add a bool definition to this item, also adds Callback to that bool.
		public void addCheckbox(RefBool ticked, GuiDefinitions.Callback callback = null, object callbackParameter= null)
		{
			mTicked = ticked;
			mCallback = callback;
			mCallbackParameter = callbackParameter;
		}
		
		// Add a callback function and a parameter to this item.
		// The parameter will be filled with the object this item originate from.
		public void addCallback(GuiDefinitions.Callback callback, object callbackParameter = null)
		{
			mCallback = callback;
			mCallbackParameter = callbackParameter;
		}
		
		public Texture2D getIcon()
		{
			return mIcon;
		}
		
		public string getText()
		{
			return mText;
		}

		public string getTooltip()
		{
			return mTooltip;
		}

		/// <summary>
		/// Only valid on checkboxes; mTicked is null otherwise.
		/// </summary>
		public bool isTicked()
		{
			return mTicked.get ();
		}

		public void setTicked(bool ticked)
		{
			mTicked.set(ticked);
		}
		
		public bool isCheckbox()
		{
			return mTicked != null;
		}

		public bool hasCallback()
		{
			return mCallback != null;
		}

		/// <summary>
		/// Must only be called after hasCallback is true.
		/// </summary>
		public void invokeCallback()
		{
			mCallback(mCallbackParameter);
		}

		public void setTooltip(string tooltip)
		{
			mTooltip = tooltip;
		}

		public void setColor(Color color)
		{
			mColor = color;
		}
		
		public Color getColor()
		{
			return mColor;
		}

		public bool hasFlag(int flag)
		{
			return (mFlags & flag) != 0;
		}

		public void setFontSize(FontSize fontSize)
		{
			mFontSize = fontSize;
		}

		public FontSize getFontSize()
		{
			return mFontSize;
		}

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

		#region Multi Click
		public string getMultiClickId()
		{
			return mMultiClickId;
		}
		
		public void setMultiClickId(string multiClickId)
		{
			mMultiClickId = multiClickId;
		}
		#endregion // Multi Click

		#region Flags
		public const int FlagNoBackground = 1;
		#endregion // Flags

		public void setText(string text)
		{
			mText = text;
		}

		private SoundDefinition mSoundDefinition;

		private Texture2D mIcon;
		private string mText;
		private string mTooltip;
		private Color mColor;
		private int mFlags;
		private FontSize mFontSize = FontSize.Normal;
		
		#region Checkbox
		private string mMultiClickId;
		// Does this item contain a checkbox? If so, this will not be null.
		private RefBool mTicked;
		private GuiDefinitions.Callback mCallback;
		private object mCallbackParameter;
		#endregion // Checkbox
	}
}
