/*
 * Builds an exclusive help page for one HelpItem: a large title with icon, its text in a boxed
 * scroll area when present, rows of links to related items, and links back and to the help home.
 * Each link item passes its target id to the shared help callback, which decides what to open.
 * Game time is paused in init and resumed in destroy, so the two are meant to run as a pair.
 */
using System.Collections.Generic;
using UnityEngine;
namespace Planetbase
{
	/// <summary>
	/// Help window for the help system.
	/// </summary>
	public class GuiHelpWindow : GuiWindow
	{
		public GuiHelpWindow(HelpItem helpItem, GuiDefinitions.Callback helpCallback, string previousItem = null)
			: base(new GuiLabelItem(StringList.get("help"), ResourceList.StaticIcons.Help))
		{
			mHelpItem = helpItem;

			// Label with icon and tooltip.
			GuiLabelItem label = new GuiLabelItem(helpItem.getTitle(), helpItem.getIcon());
			label.setFontSize(FontSize.Large);
			label.setHeight(GuiStyles.getIconSizeMedium());
			mRootItem.addChild(label);

			// Scrolable text part.
			if(helpItem.getText() != null)
			{
				GuiScrollTextItem scrollText = new GuiScrollTextItem(helpItem.getText());
				scrollText.setHeight(GuiStyles.getIconSize() * 6.0f);
				scrollText.setBoxed(true);
				mRootItem.addChild(scrollText);
			}

			// List of related help items.
			IEnumerable<string> links = helpItem.getLinks();
			if(links != null)
			{
				GuiLabelItem linksSection = new GuiLabelItem(helpItem.getLinksTitle());
				// A null links title still keeps the section as the parent of the link rows, only
				// at zero height.
				if(helpItem.getLinksTitle() == null)
				{
					linksSection.setHeight(0.0f); // Hide "Related Topics" title.
				}
				mRootItem.addChild(linksSection);
				GuiRowItem row = new GuiRowItem(3);
				linksSection.addChild(row);

				// Links are packed three per row, opening a new row as soon as the current one
				// fills; for example, five found links give rows of three and two. Unknown ids are
				// skipped with a warning.
				foreach(string link in links)
				{
					HelpItem linkHelpItem = Singleton<HelpManager>.getInstance().findItem(link);
					if(linkHelpItem != null)
					{
						row.addChild(new GuiHelpLinkItem(linkHelpItem.getTitle(), linkHelpItem.getIcon(), helpCallback, link));
						if(row.getChildren().Count >= 3)
						{
							row = new GuiRowItem(3);
							linksSection.addChild(row);
						}
					}
					else
					{
						UnityEngine.Debug.LogWarning("Could not find help item: " + link);
					}
				}
			}

			// Main topics.
			GuiRowItem homeRow = new GuiRowItem(3);
			mRootItem.addChild(homeRow);
			// previousItem is the id the back link opens; the home link is left out on the page
			// whose id is help itself.
			if(previousItem != null)
			{
				homeRow.addChild(new GuiHelpLinkItem(StringList.get("previous"), ResourceList.StaticIcons.Back, helpCallback, previousItem));
			}
			if(helpItem.getId() != "help")
			{
				homeRow.addChild(new GuiHelpLinkItem(StringList.get("home"), ResourceList.StaticIcons.Help, helpCallback, "help"));
			}
		}

		public override float getWidth()
		{
			return UnityEngine.Screen.height * 0.9f;
		}

		public string getHelpItemId()
		{
			return mHelpItem.getId();
		}
		#region GuiWindow
		public override void init()
		{
			Singleton<TimeManager>.getInstance().pause();
		}
		#endregion // GuiWindow
		#region GuiWindowDestroyable
		public override void destroy()
		{
			Singleton<TimeManager>.getInstance().unpause();
		}
		#endregion // GuiWindowDestroyable
		#region GuiWindowExclusive
		public override GuiWindow.Exclusivity getExclusivity()
		{
			return GuiWindow.Exclusivity.Exclusive;
		}
		#endregion // GuiWindowExclusive

		private HelpItem mHelpItem;
	}
}
