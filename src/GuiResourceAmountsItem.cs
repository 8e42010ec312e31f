namespace Planetbase
{
	/// <summary>
	/// A row of resource icons with their amounts, such as the cost of an action.
	/// </summary>
	public class GuiResourceAmountsItem : GuiWindowItem
	{
		public GuiResourceAmountsItem(ResourceAmounts resourceAmounts)
		{
			mResourceAmounts = resourceAmounts;
		}

		public ResourceAmounts getResourceAmounts()
		{
			return mResourceAmounts;
		}

		private ResourceAmounts mResourceAmounts;
	}
}
