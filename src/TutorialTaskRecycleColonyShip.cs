/*
 * Tutorial step completed once the game counts no ship of type ColonyShip, checked afresh on each
 * update.
 */
using System;

namespace Planetbase
{

    /// <summary>
    /// Tutorial task telling the player to recycle the colony ship.
    /// </summary>
    public class TutorialTaskRecycleColonyShip : TutorialTask
    {

        //--------------------------------------------------------------------------
        // Public methods
        //--------------------------------------------------------------------------

        public TutorialTaskRecycleColonyShip()
        {

        }
        public override String getString()
        {
            return StringList.get("tutorial_task_recycle_colony_ship");
        }
        public override bool update(bool allPreviousDone)
        {
            // mDone is not tested first, so every update returns true again while the count is
            // zero. allPreviousDone is not consulted.
            if (Ship.getCountOfType<ColonyShip>() == 0)
            {
                mDone = true;

                return true;
            }

            return false;
        }
    }
}
