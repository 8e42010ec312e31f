/*
 * Moves the camera around the colony ship as it arrives, rising and closing in over time while
 * staying above the terrain. Once the ship reports done, it waits two seconds, then fades the
 * black bars out over about a second and clears itself as the active cinematic.
 */
using UnityEngine;

namespace Planetbase
{
	public class IntroCinemetic : Cinematic
	{
		private float mTime;

		private ColonyShip mColonyShip;

		private float mWaitTime = 2f;

		private float mBlackBars = 1f;

		public IntroCinemetic(ColonyShip colonyShip)
		{
			mColonyShip = colonyShip;
		}

		public override float getBlackBars()
		{
			return mBlackBars;
		}

		public override void update(float timeStep)
		{
			Vector3 position = mColonyShip.getPosition();
			// The height offset runs from -8 up to +7 at 4 per second, and the distance ahead of
			// the ship shrinks from 70 to 45.
			position.y += -8f + Mathf.Clamp(mTime * 4f, 0f, 15f);
			position += MathUtil.flatDirection(mColonyShip.getDirection()) * (70f - Mathf.Clamp(mTime * 4f, 0f, 25f));
			PhysicsUtil.findFloor(position, out var endPos, 256);
			float minHeight = endPos.y + 18f;
			if (position.y < minHeight)
			{
				position.y = minHeight;
			}
			Transform transform = CameraManager.getInstance().getTransform();
			transform.position = position;
			transform.LookAt(mColonyShip.getPosition());
			if (mColonyShip.isDone())
			{
				if (mWaitTime > 0f)
				{
					mWaitTime -= timeStep;
				}
				else
				{
					// This is true only on the first fade step, before any decrement, so the
					// camera handoff happens once.
					if (mBlackBars == 1f)
					{
						CameraManager.getInstance().lookAtColonyShip(Ship.getFirstOfType<ColonyShip>(), 1.5f);
					}
					mBlackBars -= timeStep;
					if (mBlackBars < 0f)
					{
						mBlackBars = 0f;
						onEnd();
					}
				}
			}
			mTime += timeStep;
		}

		public override float getFade()
		{
			if (mTime < 1f)
			{
				return 1f - mTime;
			}
			return 0f;
		}

		private void onEnd()
		{
			CameraManager.getInstance().setCinematic(null);
		}
	}
}
