namespace Planetbase
{
	/// <summary>
	/// The day/night cycle. The time of day runs from 0 to 1 over a whole day: day first, from
	/// sunrise at 0, then night. It also keeps the ambient sound loop that suits the weather.
	/// </summary>
	public class EnvironmentManager : Singleton<EnvironmentManager>
	{
		private const float DayTime = 8.0f * 60.0f;
		private const float NightTime = 4.0f * 60.0f;

		private float mTimeOfDay;
		private int mAmbientSoundId = -1;

		public void update(float timeStep)
		{
			mTimeOfDay = (mTimeOfDay + timeStep / getTime1Day()) % 1.0f;
		}

		public float getDayTime()
		{
			return DayTime;
		}

		public float getNightTime()
		{
			return NightTime;
		}

		/// <summary>
		/// The length of a whole day and night, in seconds.
		/// </summary>
		public int getTime1Day()
		{
			return (int)(DayTime + NightTime);
		}

		public float getTimeOfDay()
		{
			return mTimeOfDay;
		}

		public void setTimeOfDay(float timeOfDay)
		{
			mTimeOfDay = timeOfDay;
		}

		public bool isDay()
		{
			return mTimeOfDay < DayTime / (DayTime + NightTime);
		}

		/// <summary>
		/// Restarts the ambient loop: the storm's or the flare's while one is going on, else the
		/// usual one.
		/// </summary>
		public void refreshAmbientSound()
		{
			AudioPlayer audioPlayer = Singleton<AudioPlayer>.getInstance();
			SoundList soundList = SoundList.getInstance();
			SoundDefinition sound = soundList.Ambient;
			if (SandstormManager.getInstance().isSandstormInProgress())
			{
				sound = soundList.AmbientSandstorm;
			}
			else if (SolarFlareManager.getInstance().isSolarFlareInProgress())
			{
				sound = soundList.AmbientSolarFlare;
			}
			audioPlayer.stopSound(mAmbientSoundId);
			mAmbientSoundId = audioPlayer.playLoop(sound, null);
		}
	}
}
