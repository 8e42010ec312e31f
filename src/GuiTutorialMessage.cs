namespace Planetbase
{
	/// <summary>
	/// A tutorial step's text with an OK button that closes it. While it is shown, GameGui does not
	/// let another window replace it.
	/// </summary>
	public class GuiTutorialMessage : GuiWindow
	{
		public GuiTutorialMessage(string text) : base(new GuiLabelItem(StringList.get("tutorial")))
		{
			GuiScrollTextItem textItem = new GuiScrollTextItem(text);
			textItem.setHeight(GuiStyles.getIconSize() * 2.0f);
			mRootItem.addChild(textItem);
			mRootItem.addChild(new GuiButtonItem(StringList.get("ok"), onOk, FontType.Normal));
		}

		private void onOk(object parameter)
		{
			onCancel();
		}
	}
}
