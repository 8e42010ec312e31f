/*
 * Tutorial step with two stages. It enters a waiting state as soon as all earlier steps are done,
 * and completes once Construction and ConstructionComponent both report everything built.
 */
using System;
using UnityEngine;

namespace Planetbase
{

    /// <summary>
    /// Tutorial task telling the player to wait for all buildings to be built.
    /// </summary>
    public class TutorialTaskWaitForConstruction : TutorialTask
    {

        //--------------------------------------------------------------------------
        // Public methods
        //--------------------------------------------------------------------------
        public TutorialTaskWaitForConstruction()
        {

        }
        public override String getString()
        {
            return StringList.get("tutorial_task_wait_for_construction");
        }
        public override bool update(bool allPreviousDone)
        {
            // The done check runs first. If both stages become true on the same call, mDone is set
            // and returned, and mWaiting follows on the next call, so each call reports at most
            // one change.
            if (!mDone)
            {
                if (allPreviousDone &&
                    Construction.allBuilt() &&
                    ConstructionComponent.allBuilt())
                {
                    mDone = true;

                    return true;
                }
            }
            if (!mWaiting)
            {
                if (allPreviousDone)
                {
                    mWaiting = true;

                    return true;
                }
            }

            return false;
        }
    }
}
