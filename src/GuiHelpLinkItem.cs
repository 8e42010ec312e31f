using UnityEngine;
namespace Planetbase
{
	public class GuiHelpLinkItem : GuiWindowItem
	{
		public GuiHelpLinkItem(string text, Texture2D icon, GuiDefinitions.Callback helpCallback, string helpItemId)
		{
			mText = text;
			mHelpCallback = helpCallback;
			mHelpItemId = helpItemId;
			mIcon = icon;
		}
		
		public string getText()
		{
			return mText;
		}
		
		/// <summary>
		/// Passes the stored id so the window can open the linked topic.
		/// </summary>
		public void invokeHelpCallback()
		{
			mHelpCallback(mHelpItemId);
		}

		public Texture2D getIcon()
		{
			return mIcon;
		}

		private string mText;
		private string mHelpItemId;
		/// <summary>
		/// Store icon in this class too to allow smaller icons in this link item.
		/// </summary>
		private Texture2D mIcon;
		// Callback initiated when link item is clicked, defined in GuiWindow.
		private GuiDefinitions.Callback mHelpCallback;
	}
}
