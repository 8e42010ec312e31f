using UnityEngine;

namespace Planetbase
{
	/// <summary>
	/// Base for the kinds of visitor events; the description comes from the class name with
	/// "VisitorEvent" removed, turned into lowercase. Visitors show the visitor icon unless the
	/// event sets its own.
	/// </summary>
	public abstract class VisitorEventType
	{
		protected int mCoinsReward;
		protected int mPrestigeReward;
		protected Texture2D mHumanIcon;
		protected Texture2D[] mConditionIcons;
		protected VisitorShipType mShipType;

		public VisitorEventType()
		{
			mHumanIcon = TypeList<Specialization, SpecializationList>.find<Visitor>().getIcon();
		}

		/// <summary>
		/// Sets the needs, condition and reward of a visitor arriving with this event.
		/// </summary>
		public abstract void setStatus(Guest visitor);

		public string getVisitorDescription()
		{
			return StringList.get("visitor_" + Util.camelCaseToLowercase(GetType().Name.Replace("VisitorEvent", string.Empty)));
		}

		public int getCoinsReward()
		{
			return mCoinsReward;
		}

		public int getPrestigeReward()
		{
			return mPrestigeReward;
		}

		public Texture2D getHumanIcon()
		{
			return mHumanIcon;
		}

		public Texture2D[] getConditionIcons()
		{
			return mConditionIcons;
		}
	}
}
