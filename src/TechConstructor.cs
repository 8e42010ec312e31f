namespace Planetbase
{
	/// <summary>
	/// Lets the colony make constructor bots.
	/// </summary>
	public class TechConstructor : Tech
	{
		public TechConstructor()
		{
			mValue = 150;
			mMerchantCategory = MerchantCategory.Industrial;
			load();
		}
	}
}
