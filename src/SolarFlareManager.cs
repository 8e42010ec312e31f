/*
 * Schedules solar flares much as the sandstorm logic does, but without particles: a random
 * countdown, chance-based telescope warnings, then a flare whose intensity ramps up, holds and
 * ramps down, exposed through getIntensity. A flare starts only once the countdown has run out,
 * EnvironmentManager's time of day is below 0.25, and no sandstorm is in progress. Only the timing
 * state is saved, and mFirstUpdate reruns onStart after a load for a flare that is in progress.
 */
using UnityEngine;
using System.Xml;

namespace Planetbase
{
	public class SolarFlareManager : Singleton< SolarFlareManager >
	{
		// Intensity
		private float mIntensity;
		/// <summary>
		/// Set in the constructor and in deserialize, and cleared at the end of every update.
		/// </summary>
		private bool mFirstUpdate;

		// Serialized
		private bool mSolarFlareInProgress;
		private float mTimeToNextSolarFlare;
		private float mTime;
		private float mSolarFlareTime;

		/// <summary>
		/// The first solar flare comes after a full planned countdown.
		/// </summary>
		public SolarFlareManager()
		{
			mFirstUpdate = true;
			decideNextSolarFlare();
		}

		public override void destroy()
		{
			base.destroy();
		}

		private void decideNextSolarFlare()
		{
			// Picks 360 to 720 time units, and Low risk doubles this to 720 to 1440.
			mTimeToNextSolarFlare = Random.Range( 6*60.0f, 12*60.0f );

			Planet planet = PlanetManager.getCurrentPlanet();
			if ( planet.getSolarFlareRisk() == Planet.Quantity.Low )
				mTimeToNextSolarFlare *= 2.0f;
		}

		public void update( float timeStep )
		{
			Planet planet = PlanetManager.getCurrentPlanet();
			if ( planet.getSolarFlareRisk() != Planet.Quantity.None )
			{
				if ( mSolarFlareInProgress )
				{
					// Update music
					MusicManager.getInstance().onTension();

					if ( mFirstUpdate )
						onStart();

					// Update intensity
					mTime += timeStep;
					// Same ramp as the sandstorm: with mSolarFlareTime 100, an mTime of 10 gives
					// 0.4, 50 gives 1, and 95 gives 0.2.
					float normTime = mTime / mSolarFlareTime;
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
					if ( mTime > mSolarFlareTime )
					{
						mSolarFlareInProgress = false;

						onEnd();
					}
				}
				else
				{
					updateDetection( mTimeToNextSolarFlare, timeStep );

					mTimeToNextSolarFlare -= timeStep;
					// While the time of day or a sandstorm blocks it, the countdown keeps falling
					// below zero; the flare starts on the first step where all three conditions
					// hold.
					if ( mTimeToNextSolarFlare < 0.0f && EnvironmentManager.getInstance().getTimeOfDay() < 0.25f && !SandstormManager.getInstance().isSandstormInProgress() )
					{
						triggerSolarFlare();

						// The new delay only counts down after this flare ends.
						decideNextSolarFlare();
					}
				}
			}

			mFirstUpdate = false;
		}

		private void updateDetection( float timeLeft, float timeStep )
		{
			// Telescope has detected the solar flare
			if ( timeLeft > GameplayConstants.DisasterWarningTime1 && timeLeft - timeStep <= GameplayConstants.DisasterWarningTime1 &&
			     Random.value <= Colony.getInstance().getDisasterInterceptionChance() )
			{
				MessageLog.getInstance().addMessage( new Message( StringList.get( "message_solar_flare_detected" ), TypeList< ModuleType, ModuleTypeList >.find< ModuleTypeTelescope >().getIcon(), Message.FlagImportant ) );
			}

			// Telescope has predicted the solar flare
			if ( timeLeft > GameplayConstants.DisasterWarningTime2 && timeLeft - timeStep <= GameplayConstants.DisasterWarningTime2 &&
			     Random.value <= Colony.getInstance().getDisasterInterceptionChance() )
			{
				MessageLog.getInstance().addMessage( new Message( StringList.get( "message_solar_flare_soon" ), TypeList< ModuleType, ModuleTypeList >.find< ModuleTypeTelescope >().getIcon(), Message.FlagImportant ) );
			}
		}

		public bool isSolarFlareInProgress()
		{
			return mSolarFlareInProgress;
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

			// Show a message in the log
			MessageLog.getInstance().addMessage( new Message( StringList.get( "message_solar_flare_now" ), ResourceList.StaticIcons.MessageAlert, Message.FlagWarning ) );

			// Play the solar flare ambient sound loop
			EnvironmentManager.getInstance().refreshAmbientSound();
		}

		private void onEnd()
		{
			// Stop the solar flare ambient sound loop
			EnvironmentManager.getInstance().refreshAmbientSound();
		}

		/// <summary>
		/// The flare lasts 90 to 180 time units; calling this directly skips the time of day and
		/// sandstorm checks made in update.
		/// </summary>
		public void triggerSolarFlare()
		{
			mTime = 0.0f;
			mSolarFlareTime = Random.Range( 1.5f * 60.0f, 3.0f * 60.0f );
			mSolarFlareInProgress = true;

			// Some things that should happen on initial start
			onStart();
		}

		// Serialize/Deserialize

		public void serialize( XmlNode rootNode, string name )
		{
			XmlNode node = Serialization.createNode( rootNode, name, null );

			// Intensity is not saved; the ramp recomputes it from mTime and mSolarFlareTime on the
			// next update.
			Serialization.serializeBool( node, "solar-flare-in-progress", mSolarFlareInProgress );
			Serialization.serializeFloat( node, "time-to-next-solar-flare", mTimeToNextSolarFlare );
			Serialization.serializeFloat( node, "time", mTime );
			Serialization.serializeFloat( node, "solar-flare-time", mSolarFlareTime );
		}

		public void deserialize( XmlNode node )
		{
			// Skipped when the planet has no solar flare risk or the node is absent, which keeps
			// the constructor's countdown and leaves no flare in progress.
			if ( PlanetManager.getCurrentPlanet().getSolarFlareRisk() != Planet.Quantity.None && node != null )
			{
				mSolarFlareInProgress = Serialization.deserializeBool( node["solar-flare-in-progress"] );
				mTimeToNextSolarFlare = Serialization.deserializeFloat( node["time-to-next-solar-flare"] );
				mTime = Serialization.deserializeFloat( node["time"] );
				mSolarFlareTime = Serialization.deserializeFloat( node["solar-flare-time"] );
				// A flare in progress starts again (message, sound) on the first update.
				mFirstUpdate = true;
			}
		}
	}
}
