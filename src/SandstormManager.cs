/*
 * Schedules and runs sandstorms on planets whose sandstorm risk is not None. While no storm is
 * running, update counts down a random delay, rolls chance-based telescope warnings as two
 * thresholds are crossed, and starts a storm when the delay runs out. During a storm it ramps the
 * intensity up, holds it, then ramps it down, scaling the emission of a particle system placed in
 * front of the camera. onStart and onEnd set up and tear down the particles, the log message and
 * the ambient sound. Only the timing state is saved, and mFirstUpdate makes the first update after
 * a load rerun onStart for a storm that is in progress.
 */
using UnityEngine;
using System.Xml;

namespace Planetbase
{
	public class SandstormManager : Singleton< SandstormManager >
	{
		// Particles
		private GameObject mParticles;
		private ParticleSystem mParticleSystem;
		/// <summary>
		/// Emission rate of the newly created particle system; the live rate is this value times
		/// mIntensity.
		/// </summary>
		private float mOriginalEmissionRate;
		/// <summary>
		/// Ramp factor from 0 to 1, exposed through getIntensity.
		/// </summary>
		private float mIntensity;
		/// <summary>
		/// True until the end of the first update after construction or deserialize.
		/// </summary>
		private bool mFirstUpdate;

		// Serialized
		private bool mSandstormInProgress;
		/// <summary>
		/// Countdown that update consumes only while no storm is running.
		/// </summary>
		private float mTimeToNextSandstorm;
		private float mTime;
		/// <summary>
		/// Length of the current storm, chosen in triggerSandstorm; mTime counts up from 0 until it
		/// passes this value.
		/// </summary>
		private float mSandstormTime;

		/// <summary>
		/// The first sandstorm comes after a full planned countdown.
		/// </summary>
		public SandstormManager()
		{
			mFirstUpdate = true;
			decideNextSandstorm();
		}

		public override void destroy()
		{
			base.destroy();

			destroyParticles();
		}

		private void decideNextSandstorm()
		{
			// Picks 240 to 480 in update's time units, and a Low-risk planet doubles this to 480
			// to 960. A current planet is needed here, even when this runs from the constructor.
			mTimeToNextSandstorm = Random.Range( 4*60.0f, 8*60.0f );

			Planet planet = PlanetManager.getCurrentPlanet();
			if ( planet.getSandstormRisk() == Planet.Quantity.Low )
				mTimeToNextSandstorm *= 2.0f;
		}

		public void onTimeScaleChanged( float timeScale, bool paused )
		{
			// Only a live storm's particles are retimed; the arguments are ignored in favor of
			// TimeManager's reduced time scale.
			if ( mSandstormInProgress && mParticleSystem != null )
				mParticleSystem.playbackSpeed = TimeManager.getInstance().getReducedTimeScale();
		}

		public void update( float timeStep )
		{
			Planet planet = PlanetManager.getCurrentPlanet();
			// With None risk nothing is counted or run, but mFirstUpdate is still cleared below.
			if ( planet.getSandstormRisk() != Planet.Quantity.None )
			{
				if ( mSandstormInProgress )
				{
					// Update music
					MusicManager.getInstance().onTension();

					if ( mFirstUpdate )
						onStart();

					updatePosition();

					// Update emission rate
					mTime += timeStep;
					// Ramp trace for a storm of 120: at mTime 12, normTime is 0.1, giving
					// intensity 0.4; from 30 to 90 the intensity is 1; at 108, normTime is 0.9,
					// giving 0.4 again.
					float normTime = mTime / mSandstormTime;
					if ( normTime < 0.25f )
					{
						mIntensity = Mathf.Clamp01( 4.0f * normTime );
					}
					else
					if ( normTime > 0.75f )
					{
						mIntensity = Mathf.Clamp01( 4.0f * (1.0f - normTime) );
					}
					else
					{
						mIntensity = 1.0f;
					}
					mParticleSystem.emissionRate = mOriginalEmissionRate * mIntensity;

					// Ends on the first step after mTime passes the duration; by then normTime is
					// above 1, so the intensity has been clamped to 0.
					if ( mTime > mSandstormTime )
					{
						mSandstormInProgress = false;

						onEnd();
					}
				}
				else
				{
					// Checked before the decrement, so the crossing test sees this step's starting
					// value and its ending value.
					updateDetection( mTimeToNextSandstorm, timeStep );

					mTimeToNextSandstorm -= timeStep;
					if ( mTimeToNextSandstorm < 0.0f )
					{
						triggerSandstorm();

						// The next delay is picked now but only counts down once this storm ends,
						// because the countdown branch is skipped while a storm is running.
						decideNextSandstorm();
					}
				}
			}

			mFirstUpdate = false;
		}

		/// <summary>
		/// A warning fires only on the step where the countdown crosses a threshold: with threshold
		/// T, a timeLeft of T+0.5 and a timeStep of 1 pass the test, and the next step starts at or
		/// below T and fails it. Each warning therefore gets one chance roll per storm and may
		/// never appear.
		/// </summary>
		private void updateDetection( float timeLeft, float timeStep )
		{
			// Telescope has detected the sandstorm
			if ( timeLeft > GameplayConstants.DisasterWarningTime1 && timeLeft - timeStep <= GameplayConstants.DisasterWarningTime1 &&
			     Random.value <= Colony.getInstance().getDisasterInterceptionChance() )
			{
				MessageLog.getInstance().addMessage( new Message( StringList.get( "message_sandstorm_detected" ), TypeList< ModuleType, ModuleTypeList >.find< ModuleTypeTelescope >().getIcon(), Message.FlagImportant ) );
			}

			// Telescope has predicted the sandstorm
			if ( timeLeft > GameplayConstants.DisasterWarningTime2 && timeLeft - timeStep <= GameplayConstants.DisasterWarningTime2 &&
			     Random.value <= Colony.getInstance().getDisasterInterceptionChance() )
			{
				MessageLog.getInstance().addMessage( new Message( StringList.get( "message_sandstorm_soon" ), TypeList< ModuleType, ModuleTypeList >.find< ModuleTypeTelescope >().getIcon(), Message.FlagImportant ) );
			}
		}

		public bool isSandstormInProgress()
		{
			return mSandstormInProgress;
		}

		public float getIntensity()
		{
			return mIntensity;
		}

		//
		// Callbacks
		//

		private void onStart()
		{
			// Slow the time right down
			TimeManager.getInstance().setNormalSpeed();

			// Create particles in front of the camera
			mParticles = GameObject.Instantiate( ResourceList.getInstance().Particles.Sandstorm );
			mParticleSystem = mParticles.GetComponent< ParticleSystem >();
			mParticleSystem.playbackSpeed = TimeManager.getInstance().getReducedTimeScale();
			// Sampled before any scaling, so the ramp always multiplies the particle system's own
			// rate.
			mOriginalEmissionRate = mParticleSystem.emissionRate;
			// Placed at once instead of waiting for the next update.
			updatePosition();

			// Show a message in the log
			MessageLog.getInstance().addMessage( new Message( StringList.get( "message_sandstorm_now" ), ResourceList.StaticIcons.MessageAlert, Message.FlagWarning ) );

			// Play the sandstorm ambient sound loop
			EnvironmentManager.getInstance().refreshAmbientSound();
		}

		private void onEnd()
		{
			// Stop the sandstorm ambient sound loop
			EnvironmentManager.getInstance().refreshAmbientSound();

			destroyParticles();
		}

		/// <summary>
		/// Does nothing when no particles exist, so both destroy and onEnd can call it; clearing
		/// mParticleSystem makes onTimeScaleChanged skip it afterwards.
		/// </summary>
		private void destroyParticles()
		{
			if ( mParticles != null )
			{
				GameObject.Destroy( mParticles );
				mParticles = null;
				mParticleSystem = null;
			}
		}

		private void updatePosition()
		{
			Transform cameraTransform = CameraManager.getInstance().getTransform();
			// Takes a point 30 units along the camera's view, forces its height to 10, and then
			// shifts the emitter 100 units back along its own forward axis.
			Vector3 position = cameraTransform.position + cameraTransform.forward * 30.0f;
			position.y = 10.0f;
			mParticles.transform.position = position;
			mParticles.transform.position -= mParticles.transform.forward * 100.0f;
		}

		public void triggerSandstorm()
		{
			mTime = 0.0f;
			// The storm lasts 90 to 180 time units, and resetting mTime makes the ramp start again
			// from 0.
			mSandstormTime = Random.Range( 1.5f * 60.0f, 3.0f * 60.0f );
			mSandstormInProgress = true;

			// Some things that should happen on initial start
			onStart();
		}

		// Serialize/Deserialize

		public void serialize( XmlNode rootNode, string name )
		{
			// The particle objects and the intensity are not written; update rebuilds them from
			// these four values.
			XmlNode node = Serialization.createNode( rootNode, name, null );

			Serialization.serializeBool( node, "sandstorm-in-progress", mSandstormInProgress );
			Serialization.serializeFloat( node, "time-to-next-sandstorm", mTimeToNextSandstorm );
			Serialization.serializeFloat( node, "time", mTime );
			Serialization.serializeFloat( node, "sandstorm-time", mSandstormTime );
		}

		public void deserialize( XmlNode node )
		{
			// With no node, the countdown chosen by the constructor stays in place.
			if ( node != null )
			{
				mSandstormInProgress = Serialization.deserializeBool( node["sandstorm-in-progress"] );
				mTimeToNextSandstorm = Serialization.deserializeFloat( node["time-to-next-sandstorm"] );
				mTime = Serialization.deserializeFloat( node["time"] );
				mSandstormTime = Serialization.deserializeFloat( node["sandstorm-time"] );
				// A storm in progress starts again (particles, message, sound) on the first update.
				mFirstUpdate = true;
			}
		}
	}
}
