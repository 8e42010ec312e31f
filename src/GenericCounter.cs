/*
 * Keeps an integer tally per key in a dictionary. add creates or increases an entry, remove
 * decreases it and drops it once it reaches zero or below, and getCount reports zero for keys with
 * no entry.
 */
using System.Collections.Generic;

namespace Planetbase
{
    public class GenericCounter<T>
    {

        //--------------------------------------------------------------------------
        // Public methods
        //--------------------------------------------------------------------------
        public GenericCounter()
        {
        }
        public void add(T t, int amount)
        {
            if (mCounts.ContainsKey(t))
            {
                mCounts[t] += amount;
            }
            else
            {
                mCounts.Add(t, amount);
            }
        }
        /// <summary>
        /// The key must already have an entry, or the dictionary indexer throws
        /// KeyNotFoundException. With a count of 3, removing 5 gives -2, so the entry is deleted
        /// and getCount then returns 0.
        /// </summary>
        public void remove(T t, int amount)
        {
            int newAmount = mCounts[t] - amount;
            if (newAmount > 0)
            {
                mCounts[t] = newAmount;
            }
            else
            {
                mCounts.Remove(t);
            }
        }
        public int getCount(T t)
        {
            if (mCounts.ContainsKey(t))
            {
                return mCounts[t];
            }

            return 0;
        }
        public void clear()
        {
            mCounts.Clear();
        }

        //--------------------------------------------------------------------------
        // Private member data
        //--------------------------------------------------------------------------

        private Dictionary<T, int> mCounts = new Dictionary<T, int>();
    }
}
