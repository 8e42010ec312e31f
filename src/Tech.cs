/*
 * Base for techs. The class name minus "Tech" gives the key for the localized name, the
 * description and a cyan-tinted icon. Subclasses call load to fill these, and they set the value
 * and merchant category that the getters return.
 */
using UnityEngine;

namespace Planetbase
{
	public class Tech : Localizable
	{
		protected int mValue;
		protected Texture2D mIcon;
		protected string mName;
		protected string mDescription;
		protected MerchantCategory mMerchantCategory;

		protected void load()
		{
			// Until load runs, the name, description and icon are null.
			initStrings();
			mIcon = ResourceUtil.loadIconColor("Techs/icon_" + Util.camelCaseToLowercase(getTypeId()), Color.cyan);
		}

		public void initStrings()
		{
			mName = StringList.get("tech_" + Util.camelCaseToLowercase(getTypeId()));
			mDescription = StringList.get("tech_" + Util.camelCaseToLowercase(getTypeId()) + "_description");
		}

		private string getTypeId()
		{
			// Replace removes every occurrence of "Tech" in the class name, not only a suffix.
			return GetType().Name.Replace("Tech", string.Empty);
		}

		public string getName()
		{
			return mName;
		}

		public string getDescription()
		{
			return mDescription;
		}

		public Texture2D getIcon()
		{
			return mIcon;
		}

		public int getValue()
		{
			return mValue;
		}

		public MerchantCategory getMerchantCategory()
		{
			return mMerchantCategory;
		}
	}

} // namespace Planetbase
