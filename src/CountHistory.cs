using System;
using System.Collections.Generic;
using System.Xml;
namespace Planetbase
{
	/// <summary>
	/// Keep track of count history for one object type.
	/// </summary>
	public class CountHistory
	{
		public CountHistory(string typeName, int capacity)
		{
			mTypeName = typeName;
			mCapacity = capacity;
		}

		/// <summary>
		/// Keeps only the newest mCapacity counts; with capacity 20 the 21st add drops the oldest.
		/// </summary>
		public void add(int amount)
		{
			mCounts.Add(amount);
			if(mCounts.Count > mCapacity)
			{
				// Remove first item.
				mCounts.RemoveAt(0);
			}
		}

		public List<int> getList()
		{
			return mCounts;
		}

		/// <summary>
		/// Get the evolution for the last two points in the history.
		/// </summary>
		/// <returns>The evolution for the last two points.</returns>
		public int getEvolution()
		{
			if(mCounts.Count >= 2)
			{
				return mCounts[mCounts.Count - 1] - mCounts[mCounts.Count - 2];
			}
			else
			{
				return 0;
			}
		}

		/// <summary>
		/// Serialize this object to the specified xml-node.
		/// </summary>
		public void serialize(XmlNode parent, string name)
		{
			// Counts are written space separated with a trailing space, such as "3 5 8 ".
			XmlNode countsNode = Serialization.createNode(parent, name, mTypeName);
			string valueString= string.Empty;
			foreach(int count in mCounts)
			{
				valueString += count + " ";
			}
			Serialization.serializeString(countsNode, "type-name", mTypeName);
			Serialization.serializeString(countsNode, "counts", valueString);
		}

		/// <summary>
		/// Deserialize this object from the specified xml-node.
		/// </summary>
		public void deserialize(XmlNode node)
		{
			mTypeName = Serialization.deserializeString(node["type-name"]);
			string valueString = Serialization.deserializeString(node["counts"]);
			string[] counts = valueString.Split(new char[]{' '});
			foreach(string countString in counts)
			{
				if(countString.Length > 0)
				{
					mCounts.Add(int.Parse(countString.Trim()));
				}
			}
		}

		/// <summary>
		/// Get the highest count in the history.
		/// </summary>
		/// <returns>The highest count in the history.</returns>
		public int getMax()
		{
			int max = 0;
			foreach(int count in mCounts)
			{
				if(count > max)
				{
					max = count;
				}
			}
			return max;
		}

		/// <summary>
		/// Name of the item class this history is connected to.
		/// </summary>
		private string mTypeName;
		/// <summary>
		/// Capacity of history, how many history points to keep.
		/// </summary>
		private int mCapacity = 20;
		/// <summary>
		/// History of counts.
		/// </summary>
		/// <returns>
		/// Count history.
		/// </returns>
		private List<int> mCounts = new List<int>();
	}
}
