// Stand-in for the engine: a particle system kept as its play state and emission values. No particles are
// drawn; particleCount is what a steady emission gives: rate x the part of the last startLifetime seconds
// (of its own time, which runs with Time.time at playbackSpeed while playing) that it was emitting.
// The starting values are the engine's defaults.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		private bool mPlaying = true;
		private bool mEmitting = true;
		private float mTime;
		private float mLastUpdate = Time.time;
		private float mEmitStart;
		private float mEmitEnd = float.PositiveInfinity;

		public float emissionRate = 10.0f;
		public float playbackSpeed = 1.0f;
		public float startLifetime = 5.0f;
		public float startSpeed = 5.0f;

		public bool isPlaying { get { update(); return mPlaying; } }

		public bool enableEmission
		{
			get { return mEmitting; }
			set
			{
				update();
				if (value && !mEmitting)
				{
					mEmitStart = mTime;
					mEmitEnd = float.PositiveInfinity;
				}
				else if (!value && mEmitting)
				{
					mEmitEnd = mTime;
				}
				mEmitting = value;
			}
		}

		public int particleCount
		{
			get
			{
				update();
				float alive = Mathf.Min(mTime, mEmitEnd) - Mathf.Max(mTime - startLifetime, mEmitStart);
				return alive > 0.0f ? Mathf.CeilToInt(alive * emissionRate) : 0;
			}
		}

		public void Play()
		{
			update();
			mPlaying = true;
		}

		public void Pause()
		{
			update();
			mPlaying = false;
		}

		// A copy starts its own time now.
		internal override Component cloneFor(GameObject owner)
		{
			ParticleSystem copy = (ParticleSystem)base.cloneFor(owner);
			copy.mTime = 0.0f;
			copy.mLastUpdate = Time.time;
			copy.mEmitStart = 0.0f;
			return copy;
		}

		private void update()
		{
			if (mPlaying)
			{
				mTime += (Time.time - mLastUpdate) * playbackSpeed;
			}
			mLastUpdate = Time.time;
		}
	}
}
