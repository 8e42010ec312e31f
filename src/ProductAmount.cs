/*
 * Pairs a product with a count. add changes the count in place, and the ResourceAmounts
 * constructor reads these pairs to keep only the resource products.
 */
namespace Planetbase
{
	public class ProductAmount
	{
		private Product mProduct;
		private int mAmount;

		public ProductAmount(Product product, int amount)
		{
			mProduct = product;
			mAmount = amount;
		}

		public void add(int amount)
		{
			mAmount += amount;
		}

		public int getAmount()
		{
			return mAmount;
		}

		public Product getProduct()
		{
			return mProduct;
		}
	}
}
