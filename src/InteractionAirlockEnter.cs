using UnityEngine;

namespace Planetbase
{
	/*
	 * Interaction for going through an airlock and into the base.
	 */
	public class InteractionAirlockEnter : InteractionAirlock
	{
		protected override void init(Character character, Selectable construction)
		{
			base.init(character, construction);

			// Entering starts by walking to the exit point on the outside; the stages run in the
			// reverse order of exiting.
			mStage = Stage.GoEntry;
			mTarget = mExitPoint;
		}


		protected override void onStageDone()
		{
			// Advance to the next stage.
			Construction airlock = mSelectable as Construction;
			switch(mStage)
			{
				case Stage.Wait:
					{
						// Reset to the default stage.
						mStage = Stage.GoEntry;
						mTarget = mExitPoint;
					}
					break;

				case Stage.GoEntry:
					{
						// We made it into the airlock, so decompress.
						airlock.playAnimation(AnimationOpenExterior, WrapMode.ClampForever, 3.0f);
						airlock.playSound(SoundList.getInstance().AirlockOpen);
						mStage = Stage.GoDecompress;
						mTarget = mDecompressionPoint;
					}
					break;

				case Stage.GoDecompress:
					{
						// We are in the decompression point, which we wait for a while.
						mStage = Stage.Decompress;
						airlock.playAnimation(AnimationCloseExterior, WrapMode.ClampForever, 3.0f);
						airlock.playSound(SoundList.getInstance().AirlockClose);
					}
					break;

				case Stage.Decompress:
					{
						// We are done waiting for pressure so advance to the next stage.
						airlock.playAnimation(AnimationOpenInterior, WrapMode.ClampForever, 3.0f);
						mStage = Stage.GoChange;
						mTarget = mChangePoint;
					}
					break;

				case Stage.GoChange:
					{
						// We reached the change point, so do that last bit.
						mStage = Stage.Change;
						airlock.playAnimation(AnimationCloseInterior, WrapMode.ClampForever, 3.0f);
					}
					break;

				case Stage.Change:
					{
						// We've changed, so finish the stage.
						mCharacter.switchLocation();
						mStage = Stage.Exit;
						// A random offset of up to 0.5 spreads out characters arriving inside.
						mTarget = mEntryPoint + MathUtil.randFlatVector(0.5f);
					}
					break;
			}
		}


		protected override Vector3 getQueuePosition(int i)
		{
			// Queue along the inside of the airlock.
			Transform airlockTransform = mSelectable.getTransform();
			// The queue runs opposite to forward from the exit point, one unit to the right. Slot
			// 1 is exit − forward + right.
			return mExitPoint - airlockTransform.forward * i + airlockTransform.right;
		}
	}
}
