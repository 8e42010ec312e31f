/*
 * Sets the vitromeat resource's stats color, model, icon, value of 5, small size, food merchant
 * category and food flag.
 */
using UnityEngine;

namespace Planetbase
{
	public class Vitromeat : ResourceType
	{
		public Vitromeat() : base()
		{
			mStatsColor = new Color32(255, 56, 56, 255);
			mModel = loadModel();
			mIcon = loadIcon();
			mValue = 5;
			mSize = SmallResourceSize;
			mMerchantCategory = MerchantCategory.Food;
			mFlags = Flags.Food;
		}
	}
} // namespace Planetbase
