using UnityEngine;

namespace Planetbase
{
	/// <summary>
	/// The game speed: the engine's time scale is the speed, or 0 while paused. Every change is
	/// passed on to what runs on its own clock (particles, component animations, the sandstorm).
	/// </summary>
	public class TimeManager : Singleton<TimeManager>
	{
		private const float NormalTimeScale = 1.0f;
		private const float FastTimeScale = 3.0f;

		private float mTimeScale = NormalTimeScale;
		private bool mPaused;

		public void pause()
		{
			mPaused = true;
			onTimeScaleChanged();
		}

		public void unpause()
		{
			mPaused = false;
			onTimeScaleChanged();
		}

		public void setNormalSpeed()
		{
			mTimeScale = NormalTimeScale;
			onTimeScaleChanged();
		}

		public void setFastSpeed()
		{
			mTimeScale = FastTimeScale;
			onTimeScaleChanged();
		}

		public bool isPaused()
		{
			return mPaused;
		}

		/// <summary>
		/// For effects that should not race at high speeds: half of the speed-up above normal, 0
		/// while paused.
		/// </summary>
		public float getReducedTimeScale()
		{
			return mPaused ? 0.0f : NormalTimeScale + (mTimeScale - NormalTimeScale) * 0.5f;
		}

		private void onTimeScaleChanged()
		{
			Time.timeScale = mPaused ? 0.0f : mTimeScale;
			Singleton<ParticleManager>.getInstance().onTimeScaleChanged(mTimeScale, mPaused);
			Singleton<SandstormManager>.getInstance().onTimeScaleChanged(mTimeScale, mPaused);
			ConstructionComponent.onTimeScaleChanged(mTimeScale, mPaused);
		}
	}
}
