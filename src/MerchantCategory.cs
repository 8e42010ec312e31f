namespace Planetbase
{
	/// <summary>
	/// The kind of goods a merchant deals in.
	/// </summary>
	public enum MerchantCategory
	{
		Food,
		Industrial,
		Medical
	}
}
