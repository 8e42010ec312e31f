/*
 * Tutorial step that records the camera position on its first update and completes once the camera
 * has moved more than one unit from it.
 */
using System;
using UnityEngine;

namespace Planetbase
{
    /// <summary>
    /// Tutorial task telling the player to pan the camera.
    /// </summary>
    public class TutorialTaskPanCamera : TutorialTask
    {

        //--------------------------------------------------------------------------
        // Public methods
        //--------------------------------------------------------------------------

        public TutorialTaskPanCamera()
        {
        }
        public override bool update(bool allPreviousDone)
        {
            // Record the initial camera position
            if (mCameraPosition == Vector3.zero)
            {
                // Vector3.zero doubles as the not-yet-recorded marker, so a camera sitting exactly
                // at the origin is recorded again on each call.
                mCameraPosition = CameraManager.getInstance().getPosition();
            }
            else if (!mDone && (mCameraPosition - CameraManager.getInstance().getPosition()).magnitude > 1.0f)
            {
                // For example, moving from (10,0,5) to (10.8,0,5.7) covers √1.13, about 1.06
                // units, which passes the 1.0 threshold.
                mDone = true;

                return true;
            }

            return false;
        }
        public override String getString()
        {
            return StringList.get("tutorial_task_pan_camera");
        }

        //--------------------------------------------------------------------------
        // Private member data
        //--------------------------------------------------------------------------

        private Vector3 mCameraPosition = Vector3.zero;
    }
}
