using System.Collections.Generic;
using UnityEngine;
namespace Planetbase
{
	public class GuiChartItem : GuiWindowItem
	{
		/// <summary>
		/// objectsToShow is the charts window's own map of ticked stats, so ticking one there
		/// shows it here.
		/// </summary>
		public GuiChartItem(Dictionary<string, CountHistory> data, Dictionary<string, RefBool> objectsToShow)
		{
			mData = data;
			mObjectsToShow = objectsToShow;
		}

		public Dictionary<string, CountHistory> getData()
		{
			return mData;
		}

		public bool isStatEnabled(string name)
		{
			// Return false if mObjectsToShow dont contain the name of the stat, otherwise return its value
			return mObjectsToShow.ContainsKey(name) && mObjectsToShow[name].get ();
		}
		private Dictionary<string, CountHistory> mData;
		// Sets a bool if a stat should be shown my chart
		private Dictionary<string, RefBool> mObjectsToShow;
	}
}
