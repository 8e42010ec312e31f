/*
 * Configures the Metal resource: stats color, loaded model and icon, large size, value 15 and
 * Industrial merchant category.
 */
using UnityEngine;

namespace Planetbase
{
	//
	// Resource: Metal
	//
	public class Metal : ResourceType
	{
		public Metal()
		{
			mStatsColor = new Color32( 0, 164, 244, 255 );
			mModel = loadModel();
			mIcon = loadIcon();
			mSize = ResourceType.LargeResourceSize;
			mValue = 15;
			mMerchantCategory = MerchantCategory.Industrial;
		}
	}
}
