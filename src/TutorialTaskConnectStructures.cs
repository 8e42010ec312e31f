/*
 * Tutorial step that waits for every earlier step to finish and then for the grid to report as
 * connected. Its text names two module types or refers to all structures.
 */
using System;
using UnityEngine;

namespace Planetbase
{

    /// <summary>
    /// Tutorial task telling the player to connect all structures with corridors.
    /// </summary>
    public class TutorialTaskConnectStructures : TutorialTask
    {

        //--------------------------------------------------------------------------
        // Public methods
        //--------------------------------------------------------------------------

        public TutorialTaskConnectStructures(ModuleType moduleType1 = null, ModuleType moduleType2 = null)
        {
            // Both types default to null, which selects the generic all-structures text.
            mModuleType1 = moduleType1;
            mModuleType2 = moduleType2;
        }
        public override String getString()
        {
            // Only the first type is tested; when it is set, the second type's name is read as
            // well.
            if (mModuleType1 != null)
            {
                return StringList.get("tutorial_task_connect_structures", mModuleType1.getName(), mModuleType2.getName());
            }
            else
            {
                return StringList.get("tutorial_task_connect_all_structures");
            }
        }
        public override bool update(bool allPreviousDone)
        {
            // Grid.isGridConnected is asked with false to complete the task and with true to set
            // the separate built flag. Each result is reported on its own call, and nothing
            // happens until allPreviousDone is true.
            if (!mDone)
            {
                if (allPreviousDone && Grid.isGridConnected(false))
                {
                    mDone = true;

                    return true;
                }
            }
            if (!mBuilt)
            {
                if (allPreviousDone && Grid.isGridConnected(true))
                {
                    mBuilt = true;

                    return true;
                }
            }

            return false;
        }
        public ModuleType getModuleType1()
        {
            return mModuleType1;
        }
        public ModuleType getModuleType2()
        {
            return mModuleType2;
        }
        //--------------------------------------------------------------------------
        // Private member data
        //--------------------------------------------------------------------------

        private bool mBuilt;
        private ModuleType mModuleType1;
        private ModuleType mModuleType2;
    }
}
