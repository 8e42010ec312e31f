/*
 * Base for a character passing through an airlock as a staged state machine, with subclasses
 * picking each next stage and target in onStageDone. The airlock's first interaction advances;
 * every other one is forced into Wait at a queue spot given by its index. For the active one,
 * update adds timeStep to mStageProgress and calls onStageDone when progress passes 1 or the stage
 * is Wait, and finishes after Exit. Each update also moves the character toward mTarget and
 * switches between the walk and idle animations. The four airlock points are read from the
 * construction on init and again after loading.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

namespace Planetbase
{
	public abstract class InteractionAirlock : InteractionConstruction
	{
		protected const string AnimationOpenInterior	= "airlock_open_interior";
		protected const string AnimationCloseInterior	= "airlock_close_interior";
		protected const string AnimationOpenExterior	= "airlock_open_exterior";
		protected const string AnimationCloseExterior	= "airlock_close_exterior";

		public const float AnimationSpeed	= 3.0f;

		protected enum Stage
		{
			Wait,
			GoEntry,
			GoChange,
			Change,
			GoDecompress,
			Decompress,
			Exit,
		};

		protected Vector3 mEntryPoint;
		protected Vector3 mChangePoint;
		protected Vector3 mDecompressionPoint;
		protected Vector3 mExitPoint;
		protected Stage mStage;
		protected float mStageProgress;
		protected Vector3 mTarget;
		protected CharacterAnimationType mAnimationType;

		public override List<CharacterAnimation> getCharacterAnimations(Character character)
		{
			// No scripted animations are supplied because update plays the walk and idle
			// animations directly.
			return null;
		}

		protected abstract void onStageDone();
		protected abstract Vector3 getQueuePosition(int i);

		protected override void serialize(XmlNode parent, string name)
		{
			base.serialize(parent, name);

			// Assumes base.serialize appended this interaction's node as the last child of parent.
			XmlNode node = parent.LastChild;
			Serialization.serializeInt(node, "stage", (int) mStage);
			Serialization.serializeFloat(node, "stage-progress", mStageProgress);
			Serialization.serializeVector3(node, "target", mTarget);
		}

		protected override void init(Character character, Selectable construction)
		{
			base.init(character, construction);

			initPoints();
		}

		protected override void deserialize(XmlNode node)
		{
			base.deserialize(node);

			mStage = (Stage) Serialization.deserializeInt(node["stage"]);
			mStageProgress = Serialization.deserializeFloat(node["stage-progress"]);
			mTarget = Serialization.deserializeVector3(node["target"]);

			// The points are not saved, so they are read again from the airlock; this also
			// restarts the walk animation.
			initPoints();
		}

		private void initPoints()
		{
			Construction airlock = (Construction)mSelectable;
			mEntryPoint = airlock.getPoint("entry_point").position;
			mChangePoint = airlock.getPoint("change_point").position;
			mDecompressionPoint = airlock.getPoint("decompression_point").position;
			mExitPoint = airlock.getPoint("exit_point").position;

			mCharacter.playWalkAnimation();
			mAnimationType = CharacterAnimationType.Walk;
		}

		public bool isWaiting()
		{
			return mStage == Stage.Wait;
		}

		public Construction getAirlock()
		{
			return (Construction)mSelectable;
		}

		public override bool update(float timeStep)
		{
			if (base.update(timeStep))
			{
				return true;
			}

			if (mSelectable.getFirstInteraction() == this)
			{
				mStageProgress += timeStep;

				// A Wait stage fires onStageDone on every update once this interaction is first in
				// line, so the subclass can start at once.
				if (mStageProgress > 1.0f || mStage == Stage.Wait)
				{
					// Captured before onStageDone, which may change mStage.
					bool willExit = mStage == Stage.Exit;
					onStageDone();
					mStageProgress = 0.0f;

					if (willExit)
					{
						return true;
					}
				}
			}
			else
			{
				mStage = Stage.Wait;
				mTarget = getQueuePosition(mSelectable.getInteractionIndex(this));
			}

			Vector3 toTarget = mTarget - mCharacter.getPosition();
			float distance = toTarget.magnitude;
			// The step is 4 units per time unit, capped at the remaining distance; with timeStep
			// 0.1 and 0.3 left, the move is 0.3, so it never overshoots.
			float speed = Mathf.Min(4.0f * timeStep, distance);
			if (distance > 0.25f)
			{
				Vector3 targetDirection;
				// Near its queue spot, a waiting character turns to face the airlock instead of
				// the spot.
				if (mStage == Stage.Wait && distance < 1.0f)
				{
					targetDirection = MathUtil.flatDirection(mSelectable.getPosition() - mCharacter.getPosition());
				}
				else
				{
					targetDirection = MathUtil.flatDirection(toTarget);
				}

				Vector3 oldDirection = mCharacter.getDirection();
				mCharacter.setPosition(mCharacter.getPosition() + toTarget.normalized * speed);
				// Turns at most 2π radians per time unit; 0.1 is the allowed change in vector
				// length.
				mCharacter.setDirection(Vector3.RotateTowards(oldDirection, targetDirection, 2.0f * Mathf.PI * timeStep, 0.1f));

				if (mAnimationType != CharacterAnimationType.Walk)
				{
					mAnimationType = CharacterAnimationType.Walk;
					mCharacter.playWalkAnimation();
				}
			}
			else
			{
				if (mStage == Stage.GoEntry)
				{
					// Arriving at the entry point completes GoEntry on the next update, when the
					// added timeStep pushes progress past 1.
					mStageProgress = 1.0f;
				}

				if (mAnimationType != CharacterAnimationType.Idle)
				{
					mAnimationType = CharacterAnimationType.Idle;
					mCharacter.playIdleAnimation();
				}
			}

			return false;
		}

		public override void destroy()
		{
			base.destroy();
		}
	}
} // namespace Planetbase
