using System.Xml;

namespace Planetbase
{
	/// <summary>
	/// A human visiting the colony from a visitor ship: it pays a fee and brings prestige.
	/// </summary>
	public class Guest : Human
	{
		private int mFee;
		private int mPrestige;

		public void setFee(int fee)
		{
			mFee = fee;
		}

		public void setPrestige(int prestige)
		{
			mPrestige = prestige;
		}

		/// <summary>
		/// Going back aboard, the guest pays its fee in coins, kept with the colony's stored
		/// resources, and brings the colony its prestige.
		/// </summary>
		public override void onReturnToShip()
		{
			for (int i = 0; i < mFee; ++i)
			{
				Resource.create(ResourceTypeList.CoinsInstance, getPosition(), getLocation()).drop(Resource.State.Stored);
			}
			Colony.getInstance().addPrestige(mPrestige);
			base.onReturnToShip();
		}

		public override void serialize(XmlNode parent, string name)
		{
			base.serialize(parent, name);
			XmlNode node = parent.LastChild;
			Serialization.serializeInt(node, "fee", mFee);
			Serialization.serializeInt(node, "prestige", mPrestige);
		}

		public override void deserialize(XmlNode node)
		{
			base.deserialize(node);
			mFee = Serialization.deserializeInt(node["fee"]);
			mPrestige = Serialization.deserializeInt(node["prestige"]);
		}
	}
}
