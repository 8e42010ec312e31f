namespace Planetbase
{
	/// <summary>
	/// One shared instance per type, created on the first getInstance(); destroy() drops it so the
	/// next getInstance() starts a fresh one.
	/// </summary>
	public class Singleton<T> where T : new()
	{
		private static T mInstance;

		public static T getInstance()
		{
			if (mInstance == null)
			{
				mInstance = new T();
			}
			return mInstance;
		}

		public virtual void destroy()
		{
			mInstance = default(T);
		}
	}
}
