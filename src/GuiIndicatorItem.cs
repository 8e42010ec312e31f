/*
 * Window item wrapping an Indicator, which can be swapped so the item shows fresh data.
 */
namespace Planetbase
{
	public class GuiIndicatorItem : GuiWindowItem
	{
		public GuiIndicatorItem(Indicator indicator)
		{
			mIndicator = indicator;
		}

		public Indicator getIndicator()
		{
			return mIndicator;
		}

		public void setIndicator(Indicator indicator)
		{
			mIndicator = indicator;
		}

		private Indicator mIndicator;
	}
}
