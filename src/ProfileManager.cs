using System.Collections.Generic;

namespace Planetbase
{
	/// <summary>
	/// Keeps the named performance timers, which register themselves on creation.
	/// </summary>
	public class ProfileManager : Singleton<ProfileManager>
	{
		private List<PerformanceTimer> mTimers = new List<PerformanceTimer>();

		public void addTimer(PerformanceTimer timer)
		{
			mTimers.Add(timer);
		}
	}
}
