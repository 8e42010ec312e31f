/*
 * Generic base for registries of game type objects, keyed by each object's class name. LT is the
 * concrete registry class; getInstance lazily creates one instance per LT, and that instance
 * registers itself with TypeListManager in its constructor. Subclass constructors fill the
 * registry through add, which keeps insertion order in mTypeList and an exact-name index in
 * mTypeDictionary. Every static lookup goes through getInstance, so the first lookup triggers
 * construction.
 */
namespace Planetbase
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public abstract class TypeList<T, LT> : TypeListBase where LT : TypeList<T, LT>, new()
    {
        private static LT mInstance;

        protected List<T> mTypeList = new List<T>();
        protected Dictionary<string, T> mTypeDictionary = new Dictionary<string, T>();

        protected TypeList()
        {
            Singleton<TypeListManager>.getInstance().addList(this);
        }

        /// <summary>
        /// A duplicate name is logged, then Dictionary.Add throws ArgumentException after the entry
        /// has already been appended to mTypeList.
        /// </summary>
        protected void add(T t)
        {
            string typeName = t.GetType().Name;
            if (mTypeDictionary.ContainsKey(typeName))
            {
                Debug.LogWarning("Type list already contains entry: " + typeName);
            }

            mTypeList.Add(t);
            mTypeDictionary.Add(typeName, t);
        }

        public override void initStrings()
        {
            for (int i = 0, count = mTypeList.Count; i < count; ++i)
            {
                Localizable type = mTypeList[i] as Localizable;
                if (type != null)
                {
                    type.initStrings();
                }
            }
        }

        /// <summary>
        /// Looks up by the simple name of S, so find&lt;Driller&gt;() returns the entry whose class
        /// is named "Driller", or default(T), null for reference types, when there is none.
        /// </summary>
        public static T find<S>()
        {
            TypeList<T, LT> inst = getInstance();
            string typeName = typeof(S).Name;

            if (inst.mTypeDictionary.ContainsKey(typeName))
            {
                return getInstance().mTypeDictionary[typeName];
            }
            return default(T);
        }

        /// <summary>
        /// Linear scan in insertion order that returns the first entry whose lowercased class name
        /// equals the lowercased input.
        /// </summary>
        public static T findCaseInsensitive(string typeName)
        {
            TypeList<T, LT> inst = getInstance();

            typeName = typeName.ToLower();
            for (int i = 0, count = inst.mTypeList.Count; i < count; ++i)
            {
                T t = inst.mTypeList[i];
                if (t.GetType().Name.ToLower() == typeName)
                {
                    return inst.mTypeList[i];
                }
            }
            return default(T);
        }

        public static T find(string typeName)
        {
            TypeList<T, LT> inst = getInstance();

            if (inst.mTypeDictionary.ContainsKey(typeName))
            {
                return inst.mTypeDictionary[typeName];
            }
            return default(T);
        }

        /// <summary>
        /// Returns the first entry, in insertion order, whose lowercased name contains the
        /// lowercased input; in SpecializationList, "er" matches Worker before Engineer.
        /// </summary>
        public static T findPartial(string typeName)
        {
            TypeList<T, LT> inst = getInstance();

            for (int i = 0, count = inst.mTypeList.Count; i < count; ++i)
            {
                T t = inst.mTypeList[i];
                if (t.GetType().Name.ToLower().Contains(typeName.ToLower()))
                {
                    return inst.mTypeList[i];
                }
            }
            return default(T);
        }

        /// <summary>
        /// Returns the registry's own list rather than a copy, so changes made by callers affect
        /// lookups.
        /// </summary>
        public static List<T> get()
        {
            return getInstance().mTypeList;
        }

        public static int getCount()
        {
            return getInstance().mTypeList.Count;
        }

        /// <summary>
        /// On the first call the instance is built with the parameterless constructor that the
        /// new() constraint on LT guarantees.
        /// </summary>
        public static LT getInstance()
        {
            if (mInstance == null)
            {
                mInstance = Activator.CreateInstance<LT>();
            }
            return mInstance;
        }
    }
}
