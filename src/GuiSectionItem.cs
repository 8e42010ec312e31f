/*
 * Titled section whose height is the medium icon size, with its children summed in plus an icon
 * margin.
 */
namespace Planetbase
{
	public class GuiSectionItem : GuiWindowItem
	{
		public GuiSectionItem(string text)
		{
			mText = text;
			mHeight = GuiStyles.getIconSizeMedium();
		}

		public override float calculateTotalHeight()
		{
			return base.calculateTotalHeight() + GuiStyles.getIconMargin();
		}

		public string getText()
		{
			return mText;
		}

		private string mText;
	}
}
