using UnityEngine;

namespace Planetbase
{
	/// <summary>
	/// Base for resource types; the strings, model and icon come from the class name.
	/// </summary>
	public class ResourceType : Localizable
	{
		/// <summary>
		/// Bits of mFlags.
		/// </summary>
		public static class Flags
		{
			public const int Large = 1;
			public const int Food = 4;
			public const int Weapon = 16;
		}

		public const int SmallResourceSize = 1;
		public const int LargeResourceSize = 2;

		protected string mName;
		protected GameObject mModel;
		protected GameObject[] mUnpackedModels;
		protected Texture2D mIcon;
		protected int mSize;
		protected int mValue;
		protected int mFlags;
		protected MerchantCategory mMerchantCategory;
		protected Color32 mStatsColor;
		protected CharacterIndicator mStatusRecovery = CharacterIndicator.Count;
		protected float mStatusRecoveryAmount;
		protected float mConsumptionTime;

		public ResourceType()
		{
			initStrings();
		}

		public void initStrings()
		{
			mName = StringList.get("resource_" + Util.camelCaseToLowercase(GetType().Name));
		}

		public static bool isMealSubtype(ResourceSubtype subtype)
		{
			return subtype >= ResourceSubtype.Basic && subtype <= ResourceSubtype.Burger;
		}

		protected GameObject loadModel()
		{
			return ResourceUtil.loadPrefab("Prefabs/Resources/PrefabResource" + GetType().Name);
		}

		protected GameObject loadModelUnpacked(string name)
		{
			return ResourceUtil.loadPrefab("Prefabs/Resources/PrefabResource" + GetType().Name + "Unpacked" + name);
		}

		protected Texture2D loadIcon()
		{
			return ResourceUtil.loadIconColor("Resources/icon_" + Util.camelCaseToLowercase(GetType().Name));
		}

		public string getName()
		{
			return mName;
		}

		public Texture2D getIcon()
		{
			return mIcon;
		}

		public GameObject getModel()
		{
			return mModel;
		}

		/// <summary>
		/// The model shown once the resource is unpacked for use: the meal variant for meal
		/// subtypes, else the first unpacked model; null when the type has none.
		/// </summary>
		public GameObject getUnpackedModel(ResourceSubtype subtype)
		{
			if (mUnpackedModels == null)
			{
				return null;
			}
			return isMealSubtype(subtype) ? mUnpackedModels[subtype - ResourceSubtype.Basic] : mUnpackedModels[0];
		}

		/// <summary>
		/// Position of this type in the resource type list.
		/// </summary>
		public int getTypeIndex()
		{
			return TypeList<ResourceType, ResourceTypeList>.get().IndexOf(this);
		}

		public bool hasFlag(int flag)
		{
			return (mFlags & flag) != 0;
		}

		public int getSize()
		{
			return mSize;
		}

		public int getValue()
		{
			return mValue;
		}

		public MerchantCategory getMerchantCategory()
		{
			return mMerchantCategory;
		}

		public Color getStatsColor()
		{
			return mStatsColor;
		}

		public CharacterIndicator getStatusRecovery()
		{
			return mStatusRecovery;
		}

		public float getStatusRecoveryAmount()
		{
			return mStatusRecoveryAmount;
		}

		public float getConsumptionTime()
		{
			return mConsumptionTime;
		}
	}
}
