using System.Collections.Generic;
using UnityEngine;
namespace Planetbase
{
	/// <summary>
	/// An item in the in game help system.
	/// </summary>
	public class HelpItem
	{
		/// <summary>
		/// Text is trimmed, then any "(recipe_list)" marker is replaced by the recipes of the
		/// component type found from the id; if none is found the marker stays in the text.
		/// </summary>
		public HelpItem(string id, string title, string text = null, string icon = null)
		{
			mId = id;
			mTitle = title;
			mText = text;
			if (mText != null)
			{
				mText = mText.Trim ();
			}
			if(mText != null && mText.Contains("(recipe_list)"))
			{
				ComponentType componentType = TypeList<ComponentType, ComponentTypeList>.findPartial(id);
				if(componentType != null)
				{
					string recipes = componentType.getRecipeDescription();
					mText = mText.Replace("(recipe_list)", recipes);
				}
			}
			// Folders are searched in array order and the first folder holding the icon wins; if
			// none does, the icon stays null and a warning is logged.
			if(icon != null && mIcon == null)
			{
				// Look in all different folders.
				for(int i=0; i<IconFolders.Length; i++)
				{
					if(ResourceUtil.iconExists(IconFolders[i] + "/" + icon))
					{
						mIcon = ResourceUtil.loadIconColor(IconFolders[i] + "/" + icon);
						break;
					}
				}

				if(mIcon == null)
				{
					Debug.LogWarning("Could not load icon for help item: " + icon);
				}
			}
		}

		/// <summary>
		/// Set the links titles.
		/// </summary>
		public void setLinksTitle(string linksTitle)
		{
			mLinksTitle = linksTitle;
		}

		#region Getters
		public string getId()
		{
			return mId;
		}

		public string getTitle()
		{
			return mTitle;
		}

		public string getText()
		{
			return mText;
		}

		/// <summary>
		/// Add a link to a related item.
		/// </summary>
		/// <param name="link">Link to add.</param>
		public void addLink(string link)
		{
			if(mLinks == null)
			{
				mLinks = new List<string>();
			}
			mLinks.Add(link);
		}

		/// <summary>
		/// Get the icon for this help item.
		/// </summary>
		public Texture2D getIcon()
		{
			return mIcon;
		}

		public string getLinksTitle()
		{
			return mLinksTitle;
		}

		/// <summary>
		/// Returns null, not an empty list, when no link was added; callers test for null.
		/// </summary>
		public IEnumerable<string> getLinks()
		{
			if(mLinks != null)
			{
				return mLinks;
			}
			return null;
		}
		#endregion // Getters

		/// <summary>
		/// Check the text and other texts for related links and highlight them.
		/// </summary>
		/// <param name="allHelpItems">All help items to check.</param>
		public void highlight(List<HelpItem> allHelpItems)
		{
			if(mText != null)
			{
				char[] separators= Util.Separators;
				
				string[] words = mText.Split(separators);
				foreach(HelpItem helpItem in allHelpItems)
				{
					// Look for occurances of the help item title in the description text.
					bool highlight = false;
					highlight |= Util.smartHighlight(ref mText, words, helpItem.getTitle());
					if(highlight)
					{
						string link = helpItem.getId();
						// A link is added only once, and never to the item itself or to the "help"
						// home page, which has its own button.
						if((mLinks == null || !mLinks.Contains(link)) && link != mId && link != "help")
						{
							addLink(link);
						}
					}
				}
			}
		}

		private string mId;
		private string mTitle;
		private string mText;
		private string mLinksTitle;

		private Texture2D mIcon;

		private string[] IconFolders= {
			"Modules",
			"Help",
			"Misc",
			"Characters",
			"Specializations",
			"Resources",
			"Components",
			"Indicators",
			"Ships",
			"Conditions",
			"Techs",
		};

		private List<string> mLinks;
	}
}
