using UnityEngine;

namespace Planetbase
{
	// One short line in an info panel: an icon with a text and a tooltip.
	public class DescriptionItem
	{
		public static DescriptionItem Relaxing;

		private string mText;
		private Texture2D mIcon;
		private string mTooltip;

		static DescriptionItem()
		{
			initStrings();
		}

		public DescriptionItem( string text, Texture2D icon, string tooltip, string helpId = null )
		{
			mText = text;
			mIcon = icon;
			mTooltip = tooltip;
		}

		// Shared items are rebuilt when the language changes.
		public static void initStrings()
		{
			Relaxing = new DescriptionItem( string.Empty, ResourceList.StaticIcons.Morale, StringList.get( "tooltip_relaxing" ) );
		}

		public void setText( string text )
		{
			mText = text;
		}

		public void setIcon( Texture2D icon )
		{
			mIcon = icon;
		}

		public void setTooltip( string tooltip )
		{
			mTooltip = tooltip;
		}

		public string getText()
		{
			return mText;
		}

		public Texture2D getIcon()
		{
			return mIcon;
		}

		public string getTooltip()
		{
			return mTooltip;
		}
	}
}
