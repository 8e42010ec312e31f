using System.Collections.Generic;
using UnityEngine;
namespace Planetbase
{
	/// <summary>
	/// Window for Charts.
	/// </summary>
	public class GuiChartsWindow : GuiWindow
	{
		private const int Columns = 10;

		/// <summary>
		/// The chart of StatsCollector's histories over rows of checkboxes, one a stat: the
		/// resources, the specializations and the kinds of people, then the grids.
		/// </summary>
		public GuiChartsWindow() : base(new GuiLabelItem(StringList.get("charts"), ResourceList.StaticIcons.Charts))
		{
			GuiChartItem chart = new GuiChartItem(Singleton<StatsCollector>.getInstance().getData(), mShowObjects);
			chart.setHeight(GuiStyles.getIconSize() * 5.0f);
			mRootItem.addChild(chart);

			GuiRowItem row = null;
			foreach (ResourceType resourceType in TypeList<ResourceType, ResourceTypeList>.get())
			{
				row = addStatToRow(resourceType.getName(), resourceType.getIcon(), resourceType.GetType().Name, row);
			}
			row = null;
			foreach (Specialization specialization in TypeList<Specialization, SpecializationList>.get())
			{
				row = addStatToRow(specialization.getNamePlural(), specialization.getIcon(), specialization.GetType().Name, row);
			}
			row = addStatToRow(StringList.get("colonists"), ResourceList.StaticIcons.Male, typeof(Colonist).Name, row);
			row = addStatToRow(StringList.get("bot"), ResourceList.StaticIcons.Bot, typeof(Bot).Name, row);
			row = addStatToRow(StringList.get("guests"), ResourceList.StaticIcons.Visitor, typeof(Guest).Name, row);
			row = addStatToRow(StringList.get("power"), ResourceList.StaticIcons.PowerGrid, StatsCollector.StatPowerBalance, null);
			row = addStatToRow(StringList.get("water"), ResourceList.StaticIcons.WaterGrid, StatsCollector.StatWaterBalance, row);
			row = addStatToRow(StringList.get("oxygen"), ResourceList.StaticIcons.OxygenGeneration, StatsCollector.StatOxygenBalance, row);
			row = addStatToRow(StringList.get("power_storage"), ResourceList.StaticIcons.PowerStorage, StatsCollector.StatPowerStorage, row);
			addStatToRow(StringList.get("water_storage"), ResourceList.StaticIcons.WaterConsumption, StatsCollector.StatWaterStorage, row);
		}

		/// <summary>
		/// Adds the stat's checkbox to the row, or to a new row when there is none or it is full,
		/// and gives the row it went to.
		/// </summary>
		private GuiRowItem addStatToRow(string name, Texture2D icon, string statName, GuiRowItem row)
		{
			if (row == null || row.getChildren().Count >= Columns)
			{
				row = new GuiRowItem(Columns);
				mRootItem.addChild(row);
			}
			addStat(name, icon, statName, row);
			return row;
		}

		public override float getWidth()
		{
			return UnityEngine.Screen.height * 0.85f;
		}

		/// <summary>
		/// Checkbox state is created once per stat name and kept; vegetables default to shown, all
		/// others to hidden.
		/// </summary>
		void addStat(string name, Texture2D icon, string statName, GuiWindowItem parentItem)
		{
			GuiLabelItem checkBox = new GuiLabelItem(string.Empty, icon, name);
			if(!mShowObjects.ContainsKey(statName))
			{
				RefBool showStat = new RefBool(false);
				// Automatically show chart for vegetables, as it is helpful for the player to know.
				if(statName == typeof(Vegetables).Name)
				{
					showStat.set (true);
				}
				mShowObjects.Add(statName, showStat);
			}

			checkBox.addCheckbox(mShowObjects[statName], onClick, mShowObjects[statName]);
			parentItem.addChild(checkBox);
		}

		public void onClick(object parameter)
		{
			// Holding left control while clicking clears every other stat, leaving only the
			// clicked one.
			if(Input.GetKey(KeyCode.LeftControl))
			{
				clearItems(parameter);
			}
		}
		// Clear the object list
		public void clearItems(object excludeditem)
		{
			foreach(RefBool rb in mShowObjects.Values)
			{
				// The excluded item is compared by reference, so it must be the same RefBool
				// instance.
				if(rb != excludeditem)
				{
					rb.set(false);
				}
			}
		}
		
		// Keep all objects in a static dictionary, otherwise they will be reset when window is closed.
		static Dictionary<string, RefBool> mShowObjects= new Dictionary<string, RefBool>();
	}
}
