namespace Planetbase
{
	/// <summary>
	/// Chooses the music; a tense moment (a fight, a storm) switches it to the tension music.
	/// </summary>
	public class MusicManager : Singleton<MusicManager>
	{
		private bool mTension;

		public void onTension()
		{
			mTension = true;
		}
	}
}
