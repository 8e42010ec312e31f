/*
 * Row container with a fixed column count; its height ignores children, unlike the base class.
 */
namespace Planetbase
{
	public class GuiRowItem : GuiWindowItem
	{
		public GuiRowItem(int columns)
		{
			mColumns = columns;
		}

		public int getColumns()
		{
			return mColumns;
		}

		public override float calculateTotalHeight()
		{
			return mHeight + mHeight * 0.25f;
		}

		private int mColumns;
	}
}
