/*
 * Loads the help entries from the Xml/help text asset once, when the singleton is created, into a
 * map keyed by id. Missing titles, texts and icon names fall back to keys built from the id. After
 * loading, each item is asked to highlight against the full list of items, sorted longest title
 * first. findItem then looks entries up by id.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

namespace Planetbase
{
    // Contains help for game features.
    public class HelpManager : Singleton<HelpManager>
    {
        public HelpManager()
        {
            load();
        }

        // Load all items.
        private void load()
        {
            PerformanceTimer timer = new PerformanceTimer();

			TextAsset helpXmlAsset = (TextAsset) Resources.Load("Xml/help");
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(helpXmlAsset.text);

            mItems = new Dictionary<string, HelpItem>();
            // Items are read from the document's first child node. Only direct children named item
            // that are elements are loaded.
            XmlNode rootNode = doc.FirstChild;
			foreach (XmlNode itemNode in rootNode.ChildNodes)
			{
                if (itemNode.Name == "item")
                {
                    XmlElement itemElement = itemNode as XmlElement;
                    if (itemElement != null)
                    {
                        loadItem(itemElement);
                    }
                }
            }

            List<HelpItem> items = new List<HelpItem>();
            items.AddRange(mItems.Values);
            // Sorts by descending title length, so a 12-character title comes before a 5-character
            // one in the list given to highlight.
            items.Sort((HelpItem i1, HelpItem i2) => { return i2.getTitle().Length - i1.getTitle().Length; });
			foreach (HelpItem item in items)
			{
                item.highlight(items);
            }
            timer.log("Loaded " + mItems.Count + " help items");
        }

        // Load given item from its XML node.
        private void loadItem( XmlElement item )
        {
            string id = item.GetAttribute("id");
            string title = item.GetAttribute("title");
            string text = item.GetAttribute("text");
            string iconName = item.GetAttribute("icon");

            // A missing id only logs a warning; the item is still loaded, under the empty id.
            if (id.Length == 0)
            {
                Debug.LogWarning("Item has no id: " + item.Name);
            }

            if (title.Length > 0)
            {
                title = StringList.get(title);
            }
            else
            {
                // Without a title attribute, the string key is the id converted by
                // Util.camelCaseToLowercase.
                title = StringList.get(Util.camelCaseToLowercase(id));
            }
            
            if (text.Length > 0)
            {
                // An explicit text key is looked up and trimmed; the text found through the prefix
                // below is not trimmed.
                text = StringList.get( text ).Trim();
            }
            else
            {
                // Find text item using agreed prefix.
                string textKey = "help_" + Util.camelCaseToLowercase(id);
                if (StringList.exists(textKey))
                {
                    text = StringList.get(textKey);
                }
                else
                {
                    // Text stays null when neither the attribute nor the prefixed key gives a
                    // string.
                    text = null;
                }
            }

            if (iconName.Length == 0)
            {
                // The default icon name uses the same id conversion as the title and text keys.
                iconName = "icon_" + Util.camelCaseToLowercase(id);
            }

            HelpItem helpItem = new HelpItem(id, title, text, iconName);

            // Only links children are read. Each element inside one adds its id attribute as a
            // link, in document order, and a title attribute on links sets the heading for them.
            foreach (XmlElement child in item.ChildNodes)
            {
                if (child.Name == "links")
                {
                    string linksTitle = child.GetAttribute("title");
                    if (linksTitle.Length > 0)
                    {
                        helpItem.setLinksTitle(StringList.get(linksTitle));
                    }
                        
                    foreach (XmlElement linkElement in child.ChildNodes)
                    {
                        helpItem.addLink(linkElement.GetAttribute("id"));
                    }
                }
            }

            // Dictionary.Add throws on a key already present, so every id in the file must be
            // unique.
            mItems.Add(helpItem.getId(), helpItem);
        }

        // Find item with given ID.
        public HelpItem findItem(string id)
        {
            // Returns null for an unknown id.
            if (mItems.ContainsKey(id))
            {
                return mItems[id];
            }
            else
            {
                return null;
            }
        }

        private Dictionary<string, HelpItem> mItems;
    }
}
