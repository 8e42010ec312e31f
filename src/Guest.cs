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
