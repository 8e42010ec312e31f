namespace Planetbase
{
	/// <summary>
	/// Lets the colony make driller bots.
	/// </summary>
	public class TechDriller : Tech
	{
		public TechDriller()
		{
			mValue = 150;
			mMerchantCategory = MerchantCategory.Industrial;
			load();
		}
	}
}
