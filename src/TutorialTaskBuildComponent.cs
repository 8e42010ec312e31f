/*
 * Tutorial step completed once a component of the given type is placed, with a second, separate
 * flag for when it has finished building. Both are checked through ConstructionComponent on each
 * update.
 */
using System;
using UnityEngine;

namespace Planetbase
{

    /// <summary>
    /// Tutorial task telling the player to build a component.
    /// </summary>
    public class TutorialTaskBuildComponent : TutorialTask
    {

        //--------------------------------------------------------------------------
        // Public methods
        //--------------------------------------------------------------------------

        public TutorialTaskBuildComponent(ComponentType componentType, ModuleType moduleType)
        {
            mComponentType = componentType;
            mModuleType = moduleType;
        }
        /// <summary>
        /// Returns true only on the call that flips a flag, and flips at most one flag per call. If
        /// placement and building are both already true, the first call sets mDone and the next
        /// sets mBuilt. allPreviousDone is ignored.
        /// </summary>
        public override bool update(bool allPreviousDone)
        {
            if (!mDone && ConstructionComponent.isComponentTypePlaced(mComponentType))
            {
                mDone = true;

                return true;
            }
            if (!mBuilt && ConstructionComponent.isComponentTypeBuilt(mComponentType))
            {
                mBuilt = true;

                return true;
            }

            return false;
        }
        public override String getString()
        {
            return StringList.get("tutorial_task_build_component", mComponentType.getName());
        }
        public ComponentType getComponentType()
        {
            return mComponentType;
        }
        public ModuleType getModuleType()
        {
            return mModuleType;
        }
        //--------------------------------------------------------------------------
        // Private member data
        //--------------------------------------------------------------------------

        private bool mBuilt;
        private ComponentType mComponentType;
        private ModuleType mModuleType;
    }
}
