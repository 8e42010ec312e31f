/*
 * Plays a fourteen-second milestone sequence. The screen fades to black by one second; from one to
 * thirteen seconds the game is paused, building tops are shown and the camera frames the focus
 * module or the base centre, with black bars and the milestone text. Around thirteen seconds it
 * fades again, unpauses, restores the caller's tops setting and puts the camera back where it
 * started.
 */
using UnityEngine;

namespace Planetbase
{
	public class MilestoneCinemetic : Cinematic
	{
		private const float TotalTime = 14f;

		private bool mRenderTopsState;

		private bool mRestoredTops;

		private float mTime;

		private Milestone mMilestone;

		private SimpleTransform mOriginalTransform;

		private Vector3 mTargetPosition;

		public MilestoneCinemetic(Milestone milestone, bool renderTopsState)
		{
			mFirstUpdate = true;
			mMilestone = milestone;
			mRenderTopsState = renderTopsState;
			// The starting camera is saved so it can be put back outside the framed window.
			mOriginalTransform = new SimpleTransform(CameraManager.getInstance().getTransform());
			mTargetPosition = Construction.getAveragePosition() + Vector3.up * 10f;
			ModuleType focusModuleType = milestone.getFocusModuleType();
			if (focusModuleType != null)
			{
				Module module = Module.findOfType(focusModuleType);
				if (module != null)
				{
					mTargetPosition = module.getPosition() + Vector3.up * 10f;
				}
			}
		}

		private bool mFirstUpdate;

		public override void update(float timeStep)
		{
			if (mTime >= 1f && mTime < 13f)
			{
				if (mFirstUpdate)
				{
					TimeManager.getInstance().pause();
					Construction.setRenderTops(renderTops: true, ignoreDisability: true);
					mFirstUpdate = false;
				}
				Transform transform = CameraManager.getInstance().getTransform();
				Vector3 cameraPosition = mTargetPosition + new Vector3(70f, 20f, 70f);
				Vector3 viewDirection = (mTargetPosition - cameraPosition).normalized;
				float viewDistance = (mTargetPosition - cameraPosition).magnitude;
				// If anything blocks the line of sight, the camera swaps to the mirrored side on
				// the x axis.
				if (Physics.Raycast(new Ray(cameraPosition, viewDirection), viewDistance))
				{
					cameraPosition = mTargetPosition + new Vector3(-70f, 20f, 70f);
				}
				transform.position = cameraPosition;
				transform.LookAt(mTargetPosition);
			}
			else
			{
				CameraManager.getInstance().setCameraTransform(mOriginalTransform);
			}
			mTime += timeStep;
			// The flag makes the unpause and the tops restore run once, even though later frames
			// still pass this check.
			if (mTime > 13f && !mRestoredTops)
			{
				TimeManager.getInstance().unpause();
				Construction.setRenderTops(mRenderTopsState, ignoreDisability: true);
				mRestoredTops = true;
			}
			if (mTime > TotalTime)
			{
				onEnd();
			}
		}

		public override string getText()
		{
			return mMilestone.getName();
		}

		public override string getSubText()
		{
			return mMilestone.getText();
		}

		public override float getBlackBars()
		{
			if (!(mTime > 1f) || !(mTime < 13f))
			{
				return 0f;
			}
			return 1f;
		}

		public override float getFade()
		{
			if (mTime < 2f)
			{
				// The fade peaks at 1 at t=1 and t=13, so the camera cuts happen under full black;
				// for example, t=1.5 gives 0.5.
				return 1f - Mathf.Abs(1f - mTime);
			}
			if (mTime > 12f)
			{
				return 1f - Mathf.Abs(13f - mTime);
			}
			return 0f;
		}

		private void onEnd()
		{
			CameraManager.getInstance().setCinematic(null);
		}
	}
}
