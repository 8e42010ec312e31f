using UnityEngine;

namespace Planetbase
{
	/// <summary>
	/// A weapon: a colonist who fights intruders picks it up and is armed from then on.
	/// </summary>
	public class Gun : ResourceType
	{
		public Gun()
		{
			mStatsColor = new Color32(200, 60, 60, 255);
			mModel = loadModel();
			mIcon = loadIcon();
			mValue = 20;
			mSize = SmallResourceSize;
			mFlags = Flags.Weapon;
			mMerchantCategory = MerchantCategory.Industrial;
		}
	}
}
