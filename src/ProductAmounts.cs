using System.Collections.Generic;

namespace Planetbase
{
	/// <summary>
	/// Amounts of products, one entry per product; an entry whose amount reaches zero is removed.
	/// </summary>
	public class ProductAmounts
	{
		private List<ProductAmount> mAmounts = new List<ProductAmount>();

		public void add(Product product)
		{
			ProductAmount productAmount = find(product);
			if (productAmount != null)
			{
				productAmount.add(1);
			}
			else
			{
				mAmounts.Add(new ProductAmount(product, 1));
			}
		}

		public void remove(Product product)
		{
			ProductAmount productAmount = find(product);
			if (productAmount != null)
			{
				productAmount.add(-1);
				if (productAmount.getAmount() <= 0)
				{
					mAmounts.Remove(productAmount);
				}
			}
		}

		public int getProductCount(Product product)
		{
			ProductAmount productAmount = find(product);
			return productAmount != null ? productAmount.getAmount() : 0;
		}

		/// <summary>
		/// Sum of the products' values.
		/// </summary>
		public int getValue()
		{
			int value = 0;
			foreach (ProductAmount productAmount in mAmounts)
			{
				value += productAmount.getAmount() * productAmount.getProduct().getValue();
			}
			return value;
		}

		/// <summary>
		/// Cargo space the products take up: the sum of their sizes.
		/// </summary>
		public int getCargoSpace()
		{
			int space = 0;
			foreach (ProductAmount productAmount in mAmounts)
			{
				space += productAmount.getAmount() * productAmount.getProduct().getSize();
			}
			return space;
		}

		public IEnumerator<ProductAmount> GetEnumerator()
		{
			return mAmounts.GetEnumerator();
		}

		private ProductAmount find(Product product)
		{
			return mAmounts.Find(amount => amount.getProduct() == product);
		}
	}
}
