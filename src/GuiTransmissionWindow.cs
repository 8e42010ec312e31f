/*
 * Builds a transmission dialog for a VisitorEvent: a title with the visitor type's icon, the event
 * description, a two-column row of needs and rewards, a footer text and a confirm item that calls
 * okCallback with the given parameter. All content is read from the event and its VisitorEventType
 * at construction, so the window does not reflect later changes.
 */
using UnityEngine;
namespace Planetbase
{
	/// <summary>
	/// A dialog window with information about an incoming event.
	/// </summary>
	public class GuiTransmissionWindow : GuiWindow
	{
		public GuiTransmissionWindow(VisitorEvent visitorEvent, GuiDefinitions.Callback okCallback, object parameter = null)
			: base(new GuiLabelItem(StringList.get("transmission"), TypeList<ModuleType, ModuleTypeList>.find<ModuleTypeRadioAntenna>().getIcon()))
		{
			VisitorEventType visitorType = visitorEvent.getVisitorEventType();
			GuiLabelItem title = new GuiLabelItem(StringList.get("visitor_event_title"), visitorType.getHumanIcon());
			title.setFontSize(FontSize.Large);
			title.setHeight(GuiStyles.getIconSize());
			mRootItem.addChild(title);

			// Scrolable text part.
			GuiScrollTextItem scrollText = new GuiScrollTextItem(visitorEvent.getDescription());
			// The description gets a short scroll area of one and a half icon heights.
			scrollText.setHeight(GuiStyles.getIconSize() * 1.5f);
			mRootItem.addChild(scrollText);

			GuiRowItem needsRewardSection = new GuiRowItem(2);
			mRootItem.addChild(needsRewardSection);

			GuiLabelItem needsSection = new GuiLabelItem(StringList.get("visitor_event_needs"));
			needsRewardSection.addChild(needsSection);

			// Condition icons share one twelve-column row with empty text; with no icons array,
			// the needs heading has no row under it.
			Texture2D[] conditionIcons = visitorType.getConditionIcons();
			if(conditionIcons != null)
			{
				GuiRowItem row = new GuiRowItem(12);
				for(int i=0; i<conditionIcons.Length; i++)
				{
					row.addChild(new GuiLabelItem("", conditionIcons[i]));
				}
				needsSection.addChild(row);
			}

			GuiLabelItem rewardSection = new GuiLabelItem(StringList.get("visitor_event_reward"));
			needsRewardSection.addChild(rewardSection);

			GuiRowItem rewardRow = new GuiRowItem(3);

			// A reward appears only when positive; for example, prestige 0 and coins 50 give one
			// coin label whose tooltip reads the coins string, a colon and 50.
			int prestigeReward = visitorType.getPrestigeReward();
			// No prestige for very small visits.
			if(prestigeReward > 0)
			{
				rewardRow.addChild(new GuiLabelItem (prestigeReward.ToString(), ResourceList.getInstance().Icons.Prestige, StringList.get("prestige") + ": " + prestigeReward));
			}
			int coinReward = visitorType.getCoinsReward();
			// No coins for very small visits.
			if(coinReward > 0)
			{
				rewardRow.addChild(new GuiLabelItem (coinReward.ToString(), ResourceTypeList.CoinsInstance.getIcon(), StringList.get("coins") + ": " + coinReward));
			}
			rewardSection.addChild(rewardRow);

			mRootItem.addChild(new GuiWindowSpacing(1.0f));

			mRootItem.addChild(new GuiWindowSpacing(1.0f));

			// Scrolable text part with more information.
			GuiScrollTextItem moreText = new GuiScrollTextItem(StringList.get("visitor_event_footer"));
			moreText.setHeight(GuiStyles.getIconSize() * 1.0f);

			title.setHeight(GuiStyles.getIconSize());

			mRootItem.addChild(moreText);

			// OK button.
			GuiConfirmItem okItem = new GuiConfirmItem(okCallback, parameter);
			okItem.setHeight(GuiStyles.getIconSizeMedium());
			mRootItem.addChild(okItem);
		}

		public override float getWidth()
		{
			return UnityEngine.Screen.height * 0.6f;
		}
	}
}
