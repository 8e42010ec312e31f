/*
 * Pairs an arbitrary reference object with a float time that callers read and overwrite; it does
 * not count down on its own.
 */
namespace Planetbase
{
	public class Cooldown
	{
		private object mObject;
		private float mTime;

		public Cooldown(object refObject, float time)
		{
			mObject = refObject;
			mTime = time;
		}

		public object getObject()
		{
			return mObject;
		}

		public float getTime()
		{
			return mTime;
		}

		public void setTime(float time)
		{
			mTime = time;
		}
	}
} // namespace Planetbase
