using System.Collections.Generic;
using System.Xml;

namespace Planetbase
{
	/// <summary>
	/// How each specialization reacts to intruders, set by a switch per specialization: when on,
	/// it fights, and stays on alert while intruders are in the colony; when off, it flees. The
	/// switch starts on for fearless specializations (security and aggressive ones).
	/// </summary>
	public class SecurityManager : Singleton<SecurityManager>
	{
		private Dictionary<Specialization, RefBool> mCombatSwitches = new Dictionary<Specialization, RefBool>();

		public RefBool getCombatRefBool(Specialization specialization)
		{
			if (!mCombatSwitches.ContainsKey(specialization))
			{
				mCombatSwitches.Add(specialization, new RefBool(specialization.isFearless()));
			}
			return mCombatSwitches[specialization];
		}

		/// <summary>
		/// Each switch is saved under its specialization's class name.
		/// </summary>
		public void serialize(XmlNode parent, string name)
		{
			XmlNode node = Serialization.createNode(parent, name);
			foreach (KeyValuePair<Specialization, RefBool> combatSwitch in mCombatSwitches)
			{
				Serialization.serializeBool(node, combatSwitch.Key.GetType().Name, combatSwitch.Value.get());
			}
		}

		public void deserialize(XmlNode node)
		{
			foreach (XmlNode switchNode in node.ChildNodes)
			{
				getCombatRefBool(TypeList<Specialization, SpecializationList>.find(switchNode.Name)).set(Serialization.deserializeBool((XmlElement)switchNode));
			}
		}

		public bool isSpecializationCombating(Specialization specialization)
		{
			return getCombatRefBool(specialization).get();
		}

		public bool isSpecializationFleeing(Specialization specialization)
		{
			return !getCombatRefBool(specialization).get();
		}

		public bool isSpecializationOnAlert(Specialization specialization)
		{
			return getCombatRefBool(specialization).get() && Character.getCountOfSpecialization(TypeList<Specialization, SpecializationList>.find<Intruder>()) > 0;
		}
	}
}
