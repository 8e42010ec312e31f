/*
 * Sets the medical supplies resource's stats color, model, icon, value of 25, medical merchant
 * category, flags and small size.
 */
using UnityEngine;

namespace Planetbase
{
	public class MedicalSupplies : ResourceType
	{
		public MedicalSupplies()
		{
			mStatsColor = new Color32(220, 220, 220, 255);
			mModel = loadModel();
			mIcon = loadIcon();
			mValue = 25;
			mMerchantCategory = MerchantCategory.Medical;
			mFlags = 100;
			mSize = SmallResourceSize;
		}
	}
} // namespace Planetbase
