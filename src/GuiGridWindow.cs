using UnityEngine;
namespace Planetbase
{
	/// <summary>
	/// Window for stats about resource grids.
	/// </summary>
	public class GuiGridWindow : GuiWindow
	{
		public GuiGridWindow() : base(new GuiLabelItem(StringList.get("grids"), ResourceList.StaticIcons.Stats))
		{
			// Help id links this window to the "grids_panel" help item.
			mHelpId = "grids_panel";

			// Current grid for indicators.
			Grid grid = Grid.getLargest();
			// Always create at least one empty grid, so GuiIndicatorItems will still be available.
			if(grid == null)
			{
				grid = new Grid();
			}

			ResourceList resourceList = ResourceList.getInstance();

			// Height of all buttons and indicators.
			float height = GuiStyles.getIconSizeMedium();

			// Grids on and off tools.

			GuiSectionItem powerSection = new GuiSectionItem(StringList.get("power"));

			GuiRowItem row = new GuiRowItem(3);
			GuiLabelItem disable = new GuiLabelItem(StringList.get("disable"), resourceList.Icons.Disable, StringList.get("tooltip_disable_non_vital_structures"));
			GuiLabelItem enable = new GuiLabelItem(StringList.get("enable"), resourceList.Icons.Enable, StringList.get("tooltip_enable_all_Structures"));

			// The buttons act on the largest grid when clicked; this one only when there is none.
			disable.addCallback(onDisable, grid);
			disable.setHeight(height);
			disable.setSoundDefinition(SoundList.getInstance().GridDisable);
			enable.addCallback(onEnable, grid);
			enable.setHeight(height);
			enable.setSoundDefinition(SoundList.getInstance().GridEnable);

			row.addChild(new GuiWindowSpacing());
			row.addChild(disable);
			row.addChild(enable);
			row.addChild(new GuiWindowSpacing());
			row.setHeight(height);

			// Indicators.
			mPowerGridIndicator = new GuiIndicatorItem(grid.getPowerGridIndicator());
			mPowerGridStorageIndicator = new GuiIndicatorItem(grid.getPowerStorageIndicator());
			mWaterGridIndicator = new GuiIndicatorItem(grid.getWaterGridIndicator());
			mWaterGridStorageIndicator = new GuiIndicatorItem(grid.getWaterStorageIndicator());

			mPowerGridIndicator.setHeight(height);
			mPowerGridStorageIndicator.setHeight(height);
			mWaterGridIndicator.setHeight(height);
			mWaterGridStorageIndicator.setHeight(height);

			// Oxygen Balance.
			mOxygenBalanceIndicator = new GuiIndicatorItem(new Indicator(StringList.get("oxygen_balance"), ResourceList.StaticIcons.Oxygen, IndicatorType.OxygenBalance, 0.0f, 1.0f, SignType.Unknown));
			mOxygenBalanceIndicator.setHeight(height);

			// The switch row goes above the power section.
			mRootItem.addChild(row);

			mRootItem.addChild(powerSection);
			powerSection.addChild(mPowerGridIndicator);
			powerSection.addChild(mPowerGridStorageIndicator);

			GuiSectionItem waterSection = new GuiSectionItem(StringList.get("water"));
			mRootItem.addChild(waterSection);
			waterSection.addChild(mWaterGridIndicator);
			waterSection.addChild(mWaterGridStorageIndicator);

			GuiSectionItem oxygenSection = new GuiSectionItem(StringList.get("oxygen"));
			mRootItem.addChild(oxygenSection);
			oxygenSection.addChild(mOxygenBalanceIndicator);

			// Called once here so values show before the first frame.
			update();
		}

		#region GuiWindow
		/// <summary>
		/// Indicators are replaced each update from the current largest grid; with no grid the old
		/// values stay.
		/// </summary>
		public override void update()
		{
			base.update();

			Grid grid = Grid.getLargest();
			if(grid != null)
			{
				mPowerGridIndicator.setIndicator(grid.getPowerGridIndicator());
				mPowerGridStorageIndicator.setIndicator(grid.getPowerStorageIndicator());
				mWaterGridIndicator.setIndicator(grid.getWaterGridIndicator());
				mWaterGridStorageIndicator.setIndicator(grid.getWaterStorageIndicator());

				// Oxygen balance is shown as human count against overall oxygen generation, so 10
				// humans with generation 12 reads 10 of 12.
				int humanCount = Character.getHumanCount();
				int oxygenGeneration = Module.getOverallOxygenGeneration();
				mOxygenBalanceIndicator.getIndicator().setValue(humanCount);
				mOxygenBalanceIndicator.getIndicator().setMax(oxygenGeneration);
			}
		}
		#endregion // GuiWindow

		/// <summary>
		/// Called when player wants to disable all non-vital constructions in the largest grid.
		/// </summary>
		private void onDisable(object parameter)
		{
			Grid largestGrid = Grid.getLargest() ?? (Grid)parameter;
			largestGrid.disableAllNonVitalConstructions();
		}

		/// <summary>
		/// Called when player wants to enable all constructions in the largest grid.
		/// </summary>
		private void onEnable(object parameter)
		{
			Grid largestGrid = Grid.getLargest() ?? (Grid)parameter;
			largestGrid.enableAllConstructions();
		}

		public override float getWidth()
		{
			return UnityEngine.Screen.height * 0.7f;
		}

		private GuiIndicatorItem mPowerGridIndicator;
		private GuiIndicatorItem mPowerGridStorageIndicator;
		private GuiIndicatorItem mWaterGridIndicator;
		private GuiIndicatorItem mWaterGridStorageIndicator;

		private GuiIndicatorItem mOxygenBalanceIndicator;
	}
}
