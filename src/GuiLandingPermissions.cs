namespace Planetbase
{
	/// <summary>
	/// Edits the colony's landing permissions: which ships may land and the wanted share of each
	/// colonist specialization, in steps of 5%.
	/// </summary>
	public class GuiLandingPermissions : GuiWindow
	{
		public GuiLandingPermissions() : base(new GuiLabelItem(StringList.get("landing_permissions"), ResourceList.StaticIcons.LandingPermissions))
		{
			updateUi();
		}

		/// <summary>
		/// The checkboxes and rows edit the permissions' own values in place.
		/// </summary>
		private void updateUi()
		{
			mRootItem.clear();
			LandingPermissions landingPermissions = Colony.getInstance().getLandingPermissions();

			GuiRowItem shipsRow = new GuiRowItem(3);
			shipsRow.addChild(createCheckbox(StringList.get("colonists"), ResourceList.StaticIcons.Male, landingPermissions.getColonistRefBool()));
			shipsRow.addChild(createCheckbox(StringList.get("visitors"), ResourceList.StaticIcons.Visitor, landingPermissions.getVisitorRefBool()));
			shipsRow.addChild(createCheckbox(StringList.get("merchants"), ResourceList.StaticIcons.Trade, landingPermissions.getMerchantRefBool()));
			mRootItem.addChild(shipsRow);

			GuiSectionItem specializations = new GuiSectionItem(StringList.get("specializations"));
			foreach (Specialization specialization in SpecializationList.getColonistSpecializations())
			{
				specializations.addChild(createAmountRow(specialization.getName(), specialization.getIcon(), landingPermissions.getSpecializationPercentage(specialization), 5, 100));
			}
			mRootItem.addChild(specializations);

			GuiLabelItem reset = new GuiLabelItem(StringList.get("reset"), ResourceList.StaticIcons.Reload);
			reset.addCallback(onReset);
			mRootItem.addChild(reset);
		}

		private void onReset(object parameter)
		{
			Colony.getInstance().getLandingPermissions().reset();
			updateUi();
		}
	}
}
