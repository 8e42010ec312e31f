/*
 * Tutorial step that records the camera's facing direction on its first update and completes when
 * the current direction differs from it by more than 5 degrees.
 */
using System;
using UnityEngine;

namespace Planetbase
{

    /// <summary>
    /// Tutorial task telling the player to rotate the camera.
    /// </summary>
    public class TutorialTaskRotateCamera : TutorialTask
    {

        //--------------------------------------------------------------------------
        // Public methods
        //--------------------------------------------------------------------------

        public TutorialTaskRotateCamera()
        {

        }
        public override bool update(bool allPreviousDone)
        {
            // Record the initial camera direction
            if (mCameraDirection == Vector3.zero)
            {
                // A zero vector marks the direction as not yet recorded, so the first call only
                // records and returns false.
                mCameraDirection = CameraManager.getInstance().getDirection();
            }
            else if (!mDone && Math.Abs(Vector3.Angle(mCameraDirection, CameraManager.getInstance().getDirection())) > 5)
            {
                // Vector3.Angle is unsigned, from 0 to 180 degrees, so turning either way counts:
                // a 7 degree turn completes the step, and a 4 degree turn does not.
                mDone = true;

                return true;
            }

            return false;
        }
        public override String getString()
        {
            return StringList.get("tutorial_task_rotate_camera");
        }

        //--------------------------------------------------------------------------
        // Private member data
        //--------------------------------------------------------------------------

        private Vector3 mCameraDirection = Vector3.zero;
    }
}
