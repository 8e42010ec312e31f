    /*
     * Singleton registry of every character specialization, created on first use through
     * TypeList.getInstance. The constructor registers the roles in a fixed order: five colonist
     * roles, then the visitor and intruder roles, then three bot roles. get() returns entries in
     * that order and findPartial searches them in it. Colonist and bot roles are also kept in
     * their own lists. Visitor and intruder appear only in the full list and are reached through
     * static fields set as the singleton is constructed.
     */
    namespace Planetbase
    {
        using System;
        using System.Collections.Generic;
        using UnityEngine;
        using Random = UnityEngine.Random;

        public class SpecializationList : TypeList<Specialization, SpecializationList>
        {
            private List<Specialization> mColonistSpecializations = new List<Specialization>();
            private List<Specialization> mBotSpecializations = new List<Specialization>();

            /// <summary>
            /// These stay null until the list is first instantiated, which any static lookup on it
            /// triggers.
            /// </summary>
            public static Specialization VisitorInstance;
            public static Specialization IntruderInstance;

            public SpecializationList()
            {
                VisitorInstance = new Visitor();
                IntruderInstance = new Intruder();

                addColonistSpecialization(new Worker());
                addColonistSpecialization(new Biologist());
                addColonistSpecialization(new Engineer());
                addColonistSpecialization(new Medic());
                addColonistSpecialization(new Guard());
                addSpecialization(VisitorInstance);
                addSpecialization(IntruderInstance);

                addBotSpecialization(new Carrier());
                addBotSpecialization(new Constructor());
                addBotSpecialization(new Driller());
            }

            private void addColonistSpecialization(Specialization specialization)
            {
                mColonistSpecializations.Add(specialization);
                base.add(specialization);
            }

            private void addBotSpecialization(Specialization specialization)
            {
                mBotSpecializations.Add(specialization);
                base.add(specialization);
            }

            private void addSpecialization(Specialization specialization)
            {
                base.add(specialization);
            }

            public static List<Specialization> getColonistSpecializations()
            {
                return getInstance().mColonistSpecializations;
            }

            public static List<Specialization> getBotSpecializations()
            {
                return getInstance().mBotSpecializations;
            }
        }
    }
