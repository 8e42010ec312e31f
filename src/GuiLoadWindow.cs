using System.Collections.Generic;
using UnityEngine;

namespace Planetbase
{
	/// <summary>
	/// The saves, newest first. A click on one selects it and shows its screenshot; the selected
	/// save can be loaded, when it is of this version, or deleted. The game is paused while the
	/// window is open.
	/// </summary>
	public class GuiLoadWindow : GuiWindow
	{
		private GuiDefinitions.Callback mLoadCallback;
		private List<SaveData> mSaves;
		private SaveData mSelected;

		/// <summary>
		/// The callback receives the SaveData to load.
		/// </summary>
		public GuiLoadWindow(GuiDefinitions.Callback loadCallback) : base(new GuiLabelItem(StringList.get("load")))
		{
			mLoadCallback = loadCallback;
			mSaves = SaveData.loadAll();
			mSelected = mSaves.Count > 0 ? mSaves[0] : null;
			createItems();
		}

		private void createItems()
		{
			mRootItem.clear();
			foreach (SaveData save in mSaves)
			{
				GuiLabelItem item = new GuiLabelItem(save.getDescription());
				item.addCallback(onSelect, save);
				mRootItem.addChild(item);
			}
			if (mSelected == null)
			{
				mRootItem.addChild(new GuiLabelItem(StringList.get("no_saves")));
				return;
			}

			mRootItem.addChild(new GuiWindowSpacing());
			Texture2D screenshot = mSelected.getScreenshot();
			GuiLabelItem screenshotItem = new GuiLabelItem(mSelected.getDescription(), screenshot, screenshot != null ? StringList.get("screenshot") : null);
			screenshotItem.setHeight(GuiStyles.getIconSizeSmall() * 4.0f);
			mRootItem.addChild(screenshotItem);

			GuiRowItem row = new GuiRowItem(2);
			GuiLabelItem load = new GuiLabelItem(StringList.get("load"));
			load.addCallback(mLoadCallback, mSelected);
			load.setEnabled(mSelected.isValid());
			GuiLabelItem delete = new GuiLabelItem(StringList.get("delete"));
			delete.addCallback(onDelete);
			row.addChild(load);
			row.addChild(delete);
			mRootItem.addChild(row);
		}

		private void onSelect(object parameter)
		{
			mSelected = (SaveData)parameter;
			createItems();
		}

		/// <summary>
		/// The next save down the list is selected, else the one above.
		/// </summary>
		private void onDelete(object parameter)
		{
			int index = mSaves.IndexOf(mSelected);
			mSelected.delete();
			mSaves.RemoveAt(index);
			mSelected = mSaves.Count > 0 ? mSaves[Mathf.Min(index, mSaves.Count - 1)] : null;
			createItems();
		}

		public override void init()
		{
			Singleton<TimeManager>.getInstance().pause();
		}

		public override void destroy()
		{
			Singleton<TimeManager>.getInstance().unpause();
		}

		public override float getWidth()
		{
			return Screen.height * 0.8f;
		}
	}
}
