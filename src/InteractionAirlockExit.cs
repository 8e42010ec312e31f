using UnityEngine;

namespace Planetbase
{
	/*
	 * Interaction for going out through an airlock.
	 */
	public class InteractionAirlockExit : InteractionAirlock
	{
		protected override void init(Character character, Selectable construction)
		{
			base.init(character, construction);

			// Exiting starts at the change point inside the base.
			mStage = Stage.GoChange;
			mTarget = mChangePoint;
		}


		protected override void onStageDone()
		{
			// Advance to the next stage.
			Construction airlock = mSelectable as Construction;
			switch(mStage)
			{
				// Wait restarts the whole sequence from the change point.
				case Stage.Wait:
					{
						// Reset to the default stage.
						mStage = Stage.GoChange;
						mTarget = mChangePoint;
					}
					break;

				case Stage.GoChange:
					{
						// We reached the change point, so do the change.
						mStage = Stage.Change;
					}
					break;

				case Stage.Change:
					{
						// Switch location, consume some oxygen and head to the decompression point.
						mCharacter.switchLocation();
						// Each exit uses 10 oxygen; entering uses none.
						airlock.decreaseOxygen(10.0f);
						mStage = Stage.GoDecompress;
						airlock.playAnimation(AnimationOpenInterior, WrapMode.ClampForever, 3.0f);
						mTarget = mDecompressionPoint;
					}
					break;

				case Stage.GoDecompress:
					{
						// We've reached the decompression point, so do that too.
						mStage = Stage.Decompress;
						airlock.playAnimation(AnimationCloseInterior, WrapMode.ClampForever, 3.0f);
					}
					break;

				case Stage.Decompress:
					{
						// We've advanced to the outside, now go to the target point.
						mStage = Stage.Exit;
						airlock.playAnimation(AnimationOpenExterior, WrapMode.ClampForever, 3.0f);
						airlock.playSound(SoundList.getInstance().AirlockOpen);
						// A random flat offset of up to 0.5 keeps exiting characters from stacking
						// on one spot.
						mTarget = mExitPoint + MathUtil.randFlatVector(0.5f);
					}
					break;

				// Exit does not change mStage; it only closes the exterior door at the end.
				case Stage.Exit:
					{
						// We've reached the end point, so finish the interaction.
						airlock.playAnimation(AnimationCloseExterior, WrapMode.ClampForever, 3.0f);
						airlock.playSound(SoundList.getInstance().AirlockClose);
					}
					break;
			}
		}


		protected override Vector3 getQueuePosition(int i)
		{
			// Queue along the outside of the airlock.
			Transform airlockTransform = mSelectable.getTransform();
			// Slot i lies i units along forward from the entry point and one unit to the right.
			// Slot 2 is entry + 2·forward + right.
			return mEntryPoint + airlockTransform.forward * i + airlockTransform.right;
		}
	}
}
