/*
 * Tutorial step completed when an operational oxygen generator module has its top turned off.
 */
using System;

namespace Planetbase
{

    /// <summary>
    /// Tutorial task telling the player to hide the tops of modules.
    /// </summary>
    public class TutorialTaskHideTops : TutorialTask
    {

        //--------------------------------------------------------------------------
        // Public methods
        //--------------------------------------------------------------------------

        public TutorialTaskHideTops()
        {

        }
        public override bool update(bool allPreviousDone)
        {
            Module module = Module.findOperational(TypeList<ModuleType, ModuleTypeList>.find<ModuleTypeOxygenGenerator>());
            // A missing or non-operational generator leaves the task undone. There is no mDone
            // check, so true is returned on every call while the top stays off, whatever
            // allPreviousDone is.
            if (module != null && !module.isTopOn())
            {
                mDone = true;

                return true;
            }

            return false;
        }
        public override String getString()
        {
            return StringList.get("tutorial_task_hide_tops");
        }
    }
}
