/*
 * Tutorial step asking the player to build a module of a given type and size, optionally tied to a
 * preset position that callers can read back. Updates query Module for placement and for finished
 * building at that size, and the size also chooses which text is shown.
 */
using System;
using UnityEngine;

namespace Planetbase
{

    /// <summary>
    /// Tutorial task telling the player to build a module.
    /// </summary>
    public class TutorialTaskBuildModule : TutorialTask
    {

        //--------------------------------------------------------------------------
        // Public methods
        //--------------------------------------------------------------------------

        public TutorialTaskBuildModule(ModuleType moduleType, int size, UnityEngine.Vector3 presetPosition)
        {
            mModuleType = moduleType;
            // A size of -1 means the module type's minimum size.
            if (size == -1)
            {
                size = moduleType.getMinSize();
            }
            mSize = size;
            mPresetPosition = presetPosition;
        }
        /// <summary>
        /// With no position given, the preset is Vector3.zero. A call with only a type and a
        /// position picks this overload, so the size is then always the minimum.
        /// </summary>
        public TutorialTaskBuildModule(ModuleType moduleType, Vector3 presetPosition = default(Vector3))
        {
            mModuleType = moduleType;
            mSize = moduleType.getMinSize();
            mPresetPosition = presetPosition;
        }
        public override bool update(bool allPreviousDone)
        {
            // Uses the same two-stage pattern as the other build tasks: one flag change is
            // reported per call, with placement first.
            if (!mDone && Module.isModuleTypePlaced(mModuleType, mSize))
            {
                mDone = true;

                return true;
            }
            if (!mBuilt && Module.isModuleTypeBuilt(mModuleType, mSize))
            {
                mBuilt = true;

                return true;
            }

            return false;
        }
        public override String getString()
        {
            if (mSize == mModuleType.getMinSize())
            {
                return StringList.get("tutorial_task_build_module", mModuleType.getName());
            }
            else
            {
                // A size of 3, for example, looks up the key size_3 and lowercases it before
                // inserting it into the message.
                return StringList.get("tutorial_task_build_module_size", mModuleType.getName(), StringList.get("size_" + mSize).ToLower());
            }
        }
        public ModuleType getModuleType()
        {
            return mModuleType;
        }
        public Vector3 getPresetPosition()
        {
            return mPresetPosition;
        }
        public int getSize()
        {
            return mSize;
        }

        //--------------------------------------------------------------------------
        // Private member data
        //--------------------------------------------------------------------------

        private bool mBuilt;
        private int mSize;
        private ModuleType mModuleType;
        Vector3 mPresetPosition;
    }
}
