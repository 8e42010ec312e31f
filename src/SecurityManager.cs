using System.Collections.Generic;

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
