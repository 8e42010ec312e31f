/*
 * Configures the Bioplastic resource: stats color, loaded model and icon, value 10, large size and
 * Industrial merchant category.
 */
using UnityEngine;

namespace Planetbase
{
	//
	// Resource: Bioplastic
	//
	public class Bioplastic : ResourceType
	{
		public Bioplastic()
		{
			mStatsColor = new Color32( 185, 253, 5, 255 );
			mModel = loadModel();
			mIcon = loadIcon();
			mValue = 10;
			mSize = ResourceType.LargeResourceSize;
			mMerchantCategory = MerchantCategory.Industrial;
		}
	}
}
