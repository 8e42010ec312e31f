using System.Collections.Generic;
using System.Xml;

namespace Planetbase
{
	/// <summary>
	/// The techs the colony has acquired.
	/// </summary>
	public class TechManager : Singleton<TechManager>
	{
		private List<Tech> mAcquiredTechs = new List<Tech>();

		public void acquireTech(Tech tech)
		{
			if (!mAcquiredTechs.Contains(tech))
			{
				mAcquiredTechs.Add(tech);
			}
		}

		public bool isAcquired(Tech tech)
		{
			return mAcquiredTechs.Contains(tech);
		}

		public List<Tech> getAcquiredTechs()
		{
			return mAcquiredTechs;
		}

		public void serialize(XmlNode parent, string name)
		{
			XmlNode node = Serialization.createNode(parent, name);
			foreach (Tech tech in mAcquiredTechs)
			{
				Serialization.createNode(node, "tech", tech.GetType().Name);
			}
		}

		public void deserialize(XmlNode node)
		{
			foreach (XmlNode techNode in node.ChildNodes)
			{
				acquireTech(TypeList<Tech, TechList>.find(Serialization.deserializeType(techNode)));
			}
		}

		/// <summary>
		/// A bot specialization can be built once its required tech, if any, is acquired.
		/// </summary>
		public bool isBotSpecializationEnabled(Specialization specialization)
		{
			Tech requiredTech = specialization.getRequiredTech();
			return requiredTech == null || mAcquiredTechs.Contains(requiredTech);
		}
	}
}
