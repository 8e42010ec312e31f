using UnityEngine;

namespace Planetbase
{
	/// <summary>
	/// Raw rock dug out of a mine, processed into metal.
	/// </summary>
	public class Ore : ResourceType
	{
		public Ore()
		{
			mStatsColor = new Color32(150, 110, 80, 255);
			mModel = loadModel();
			mIcon = loadIcon();
			mValue = 5;
			mSize = LargeResourceSize;
			mMerchantCategory = MerchantCategory.Industrial;
		}
	}
}
