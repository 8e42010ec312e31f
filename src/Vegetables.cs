using UnityEngine;

namespace Planetbase
{
	/// <summary>
	/// Small food resource, grown on pads.
	/// </summary>
	public class Vegetables : ResourceType
	{
		public Vegetables()
		{
			mStatsColor = new Color32(46, 204, 64, 255);
			mModel = loadModel();
			mIcon = loadIcon();
			mValue = 5;
			mSize = SmallResourceSize;
			mMerchantCategory = MerchantCategory.Food;
			mFlags = Flags.Food;
		}
	}
}
