using System.Collections.Generic;
using UnityEngine;

namespace Planetbase
{
	/*
	 * Interaction that makes character start building a structure at a build target
	 * with their welder.
	 */
	public class InteractionBuild : InteractionBuildable
	{
		protected State mState;											// Current state of this interaction since we can have the character moving around.
		protected int mSoundId = -1;											// Sound id so we know which sound to stop when this interaction ends.
		protected ParticleSystemData mSparks;							// Sparks that are created coming out of the item the character is carrying as part of this interaction.


		private const float BuildDistance = 0.25f;						// How close to the build target we need to be before it's built.
		private const float MoveSpeed = 4.0f;							// How fast they move when close to the build target.
		/// <summary>
		/// This is the cosine of the largest allowed angle, so a larger dot product means the
		/// character is facing more directly at the target.
		/// </summary>
		private const float BuildCosAngle = 0.9961946f;					// Cos value of the angle that the character must be within to start the build. About 5 degrees.

		protected enum State
		{
			Invalid,													// Invalid state.
			Building,													// Character is building the structure, playing the build sound.
			Walking														// Character is walking around the structure to get to the build target.
		}


		/// <summary>
		/// Sparks are created with emission off; update() turns them on only once the character is
		/// in range and facing the target.
		/// </summary>
		protected override void postInit()
		{
			base.postInit();
			Debug.Assert(mSelectable is Buildable);

			// Tell the build to start building.
			((Buildable)mSelectable).startBuilding();

			// Setup the sparks particles.
			mSparks = ParticleManager.getInstance().create(ResourceList.getInstance().Particles.Sparks);
			Transform anchorPoint = mCharacter.getAnchorPoint();
			Transform particlePoint = mCharacter.getParticlePoint();
			GameObject sparksGameObject = mSparks.getGameObject();
			// A sparks-specific particle point is preferred, then the anchor point, then the
			// character root with a fixed offset.
			if(particlePoint != null)
			{
				// Particle point is special sparks-specific point.
				sparksGameObject.transform.SetParent(particlePoint, false);
			}
			else if(anchorPoint != null)
			{
				// Fallback to anchor point and hope that it works.
				sparksGameObject.transform.localPosition = Vector3.forward * 0.75f;
				// With worldPositionStays false, the local position set above is kept relative to
				// the anchor, so the sparks sit 0.75 units forward of it.
				sparksGameObject.transform.SetParent(anchorPoint, false);
			}
			else
			{
				Debug.LogWarning("Character doesn't have anchor point for sparks: " + mCharacter.getName());
				sparksGameObject.transform.SetParent(mCharacter.getTransform(), false);
				sparksGameObject.transform.localPosition = Vector3.forward * 0.5f + Vector3.up;
			}
			mSparks.setEmissionEnabled(false);
		}


		public override void destroy()
		{
			// Stop build sound.
			mSelectable.stopSound(ref mSoundId);

			// mSparks is nulled after stopping, so calling destroy twice does not stop the sparks
			// twice.
			base.destroy();

			// Stop particle effects.
			if(mSparks != null)
			{
				ParticleManager.getInstance().stop(mSparks);
				mSparks = null;
			}
		}


		public override bool update(float timeStep)
		{
			Buildable buildable = mSelectable as Buildable;
			if(buildable.isDestroyed())
			{
				// If somehow the build target gets destroyed without this interaction being destroyed.
				return true;
			}

			// Get build target and work out angle between character and target.
			Vector3 surfaceNormal;
			// The target depends on the character's position and can move, so it is fetched again
			// on every update.
			Vector3 buildTarget = buildable.getBuildTarget(mCharacter.getPosition(), out surfaceNormal);

			// Check if we are in the distance and angle range for the build target.
			float distance = (mCharacter.getPosition() - buildTarget).magnitude;
			// This equals the cosine of the angle between facing and the surface normal only while
			// both vectors are unit length.
			float directionCosAngle = Vector3.Dot(mCharacter.getDirection(), surfaceNormal);
			// Both conditions must hold; a character that is close enough but turned away only
			// rotates in the branch below.
			if(distance < BuildDistance && directionCosAngle > BuildCosAngle)
			{
				// Snap to the build target since it's close enough but the target may change so we have to update on the fly.
				mCharacter.setPosition(buildTarget);

				// Update build.
				if(buildable.updateBuild(timeStep * mCharacter.getWorkSpeed()))
				{
					// Buildable has been completed. Create notification.
					Message message = new Message(StringList.get("message_structure_completed", buildable.getName()), ResourceList.StaticIcons.Build, buildable);
					if(buildable is ConstructionComponent)
					{
						// Specific build message for components so we don't drown the player in notifications.
						message.setCondensedMessage(Message.ComponentsBuilt);
					}
					else
					{
						// Full build message for structures.
						message.setCondensedMessage(Message.StructuresBuilt);
					}
					MessageLog.getInstance().addMessage(message);
					// Returning true ends the interaction, and destroy() then stops the loop sound
					// and the sparks.
					return true;
				}

				// Start build sounds and animations if this is the first update where we are near the buildable.
				if(mState != State.Building)
				{
					mSoundId = mSelectable.playSoundLoop(SoundList.getInstance().ConstructionProcess);
					mSparks.setEmissionEnabled(true);
					mCharacter.playAnimation(new CharacterAnimation(CharacterAnimationType.Build, CharacterProp.Count, CharacterProp.Welder), WrapMode.Loop);
				}

				// Update state.
				mState = State.Building;
			}
			else
			{
				// Get direction of build target relative to character.
				if(distance > BuildDistance)
				{
					// Turn towards build target and move closer.
					Vector3 directionToBuildTarget = (buildTarget - mCharacter.getPosition()).normalized;
					// Until the character is almost aligned with the target it only turns, so it
					// never walks sideways toward it.
					if(Vector3.Dot(mCharacter.getDirection(), directionToBuildTarget) < 0.9998476f)
					{
						// Special hackery to get them to face the right way
						mCharacter.setDirection(Vector3.RotateTowards(mCharacter.getDirection(), directionToBuildTarget, timeStep * 2.0f * (float)System.Math.PI, 1.0f));
					}
					else
					{
						mCharacter.setDirection(directionToBuildTarget);
						// This is clamped to the remaining distance to avoid overshooting. At 0.1
						// units away with a 0.05 step, it moves 0.1 rather than 0.2.
						float frameDistance = Mathf.Min(distance, MoveSpeed * timeStep);
						mCharacter.setPosition(mCharacter.getPosition() + mCharacter.getDirection() * frameDistance);
					}
				}
				else if(directionCosAngle < BuildCosAngle)
				{
					// Move to directly in front of the build target.
					mCharacter.setDirection(Vector3.RotateTowards(mCharacter.getDirection(), surfaceNormal, timeStep * 2.0f * (float)System.Math.PI, 1.0f));
				}

				// Stop build sounds and animations if this is the first update where we are not close to the buildable.
				if(mState != State.Walking)
				{
					mSparks.setEmissionEnabled(false);
					mCharacter.playAnimation(new CharacterAnimation(CharacterAnimationType.Walk), WrapMode.Loop);
					// -1 means no loop sound is playing, so this runs once and destroy() has no
					// old id to stop.
					if(mSoundId != -1)
					{
						Singleton<AudioPlayer>.getInstance().stopSound(mSoundId);
						mSoundId = -1;
					}
				}

				// Update state.
				mState = State.Walking;
			}

			return false;
		}


		public override string getDescription()
		{
			return base.getDescription() + StringList.get("building", mSelectable.getName());
		}


		/// <summary>
		/// Returns null because update() plays the build and walk animations directly.
		/// </summary>
		public override List<CharacterAnimation> getCharacterAnimations(Character character)
		{
			// Animations are handled in the update() function.
			return null;
		}
	}
}
