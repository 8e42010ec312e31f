/*
 * Keeps a rolling history of colony figures. There is one CountHistory per resource type, per
 * specialization and per character class, plus five power, water and oxygen measures, each keyed
 * by a name. update counts game time and calls refresh once per sampling period, a sixth of a full
 * day and night, adding one sample to every history. getEvolution reads a history by type or by
 * name. serialize and deserialize save the timer and the histories, skipping saved counters whose
 * name is not registered.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

namespace Planetbase
{
    // Periodically samples the colony state and tracks the changes.
    public class StatsCollector : Singleton<StatsCollector>
    {
        public const float RefreshesPerDay = 6;
        /// <summary>
        /// Histories keep 6 × 8 = 48 samples, which is eight days at six samples per day.
        /// </summary>
        public const int Backlog = (int)(RefreshesPerDay * 8);

        public const string StatPowerBalance = "PowerBalance";
        public const string StatWaterBalance = "WaterBalance";
        public const string StatOxygenBalance = "OxygenBalance";
        public const string StatPowerStorage = "PowerStorage";
        public const string StatWaterStorage = "WaterStorage";

        public StatsCollector()
        {
			// Keys come from the runtime class name of each type object. Two entries sharing a
			// class would make Dictionary.Add throw.
			foreach (ResourceType resource_type in TypeList<ResourceType, ResourceTypeList>.get())
			{
                addStat(resource_type.GetType());
            }
			foreach (Specialization spec in TypeList<Specialization, SpecializationList>.get())
			{
                addStat(spec.GetType());
            }
            addStat(typeof(Colonist));
            addStat(typeof(Bot));
            addStat(typeof(Guest));
            addStat(StatPowerBalance);
            addStat(StatWaterBalance);
            addStat(StatOxygenBalance);
            addStat(StatPowerStorage);
            addStat(StatWaterStorage);

            // With a 300-second day and a 180-second night, a sample is taken every (300 + 180) /
            // 6 = 80 seconds.
            mRefreshPeriod = (Singleton<EnvironmentManager>.getInstance().getDayTime() + Singleton<EnvironmentManager>.getInstance().getNightTime()) / RefreshesPerDay;
            // Starting the timer at a full period makes the first update with a positive time step
            // take a sample.
            mTime = mRefreshPeriod;
        }

        private void addStat(Type type)
        {
            addStat(type.Name);
        }

        private void addStat(string name)
        {
            mData.Add(name, new CountHistory(name, Backlog));
        }

        public void update(float timeStep)
        {
            mTime += timeStep;
            if (mTime > mRefreshPeriod)
            {
                refresh();
                // Resets to zero rather than subtracting the period, so any time beyond the period
                // is dropped.
                mTime = 0;
            }
        }

        private void refresh()
        {
			// Every resource type gets a sample, none left counting as 0.
			ResourceAmounts totals = Resource.getTotalAmounts();
			foreach (ResourceType resource_type in TypeList<ResourceType, ResourceTypeList>.get())
			{
                // Uses the same class-name keys as the constructor; getAmount supplies the value
                // for types with no resources.
                mData[resource_type.GetType().Name].add(totals.getAmount(resource_type));
            }
			foreach (Specialization spec in TypeList<Specialization, SpecializationList>.get())
			{
				int count = Character.getCountOfSpecialization(spec);
				mData[spec.GetType().Name].add(count);
            }
            
            int colonist_count = Character.getCountOfType<Colonist>();
            int guest_count = Character.getCountOfType<Guest>();

            mData[typeof(Colonist).Name].add(colonist_count);
            mData[typeof(Bot).Name].add(Character.getCountOfType<Bot>());
            mData[typeof(Guest).Name].add(guest_count);

            mData[StatPowerBalance].add(Module.getOverallPowerBalance());
            mData[StatWaterBalance].add(Module.getOverallWaterBalance());
            // Oxygen use is counted as one unit per colonist and per guest, with bots left out. A
            // generation of 10 with 6 colonists and 2 guests records 2.
            mData[StatOxygenBalance].add(Module.getOverallOxygenGeneration() - (colonist_count + guest_count));
            mData[StatPowerStorage].add(Module.getOverallPowerStorage());
            mData[StatWaterStorage].add(Module.getOverallWaterStorage());
        }
		
		public int getEvolution(Type type)
		{
			return getEvolution(type.Name);
		}

		public int getEvolution(string name)
		{
            // Indexing the dictionary throws KeyNotFoundException for a name that was never
            // registered.
            return mData[name].getEvolution();
        }

        public void serialize(XmlNode parent, string name)
        {
            XmlNode data_node = Serialization.createNode(parent, name);
            // The time since the last sample too, so a loaded game does not sample at once.
            Serialization.serializeFloat(data_node, "time", mTime);
			foreach (CountHistory data in mData.Values)
			{
                data.serialize(data_node, "counter");
            }
        }

        public void deserialize(XmlNode node)
        {
            // The saved time restores the progress toward the next sample.
            mTime = Serialization.deserializeFloat(node["time"]);
			foreach (XmlNode stat_node in node.ChildNodes)
			{
                if (stat_node.Name == "counter")
                {
                    // The counter's saved name picks its history. Counters whose name is not
                    // registered now are skipped.
                    string type = Serialization.deserializeType(stat_node);
                    if (mData.ContainsKey(type))
                    {
                        mData[type].deserialize(stat_node);
                    }
                }
            }
        }

        public Dictionary<string, CountHistory> getData()
        {
            // Returns the live dictionary, so changes made by the caller affect the collector.
            return mData;
        }

        private float mTime;
        private float mRefreshPeriod;
        private Dictionary<string, CountHistory> mData = new Dictionary<string, CountHistory>();
    }
}
