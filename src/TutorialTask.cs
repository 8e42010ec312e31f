using System;

namespace Planetbase
{

    /// <summary>
    /// Base class for a task in a tutorial.
    /// </summary>
    public abstract class TutorialTask
    {

        public bool isDone()
        {
            return mDone;
        }
        public bool isWaiting()
        {
            return mWaiting;
        }
        /// <summary>
        /// Update this task.
        /// </summary>
        public virtual bool update(bool allPreviousDone)
        {
            // The default reports no change, so a task that does not override update never
            // completes.
            return false;
        }

        public abstract String getString();

        /// <summary>
        /// Subclasses set these flags. Each flag is set once and never cleared.
        /// </summary>
        protected bool mWaiting = false;
        protected bool mDone = false;
    }
}
