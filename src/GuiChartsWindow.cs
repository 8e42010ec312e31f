using System.Collections.Generic;
using UnityEngine;
namespace Planetbase
{
	/// <summary>
	/// Window for Charts.
	/// </summary>
	public class GuiChartsWindow : GuiWindow
	{
		public override float getWidth()
		{
			return (float)UnityEngine.Screen.height * 0.85f;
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
				RefBool boolean = new RefBool(false);
				// Automatically show chart for vegetables, as it is helpful for the player to know.
				if(statName == typeof(Vegetables).Name)
				{
					boolean.set (true);
				}
				mShowObjects.Add(statName, boolean);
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
