using System.Collections.Generic;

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
