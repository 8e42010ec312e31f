/*
 * Holds a named list of menu items that is shown as a grid with a given number of columns, and
 * sizes the panel that shows them. Items keep the order in which they were added. addBackItem also
 * remembers the back item so callers can fetch it later. getRect turns the item count and the icon
 * metrics from GuiStyles into a rectangle placed one half-margin in from the top-left corner.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Planetbase
{
    public class GuiMenu
    {
        public GuiMenu(string name, int columns = 5, int flags = 0)
        {
            mName = name;
            mColumns = columns;
            // Only the FlagLastLevel bit of flags is read; any other bits are ignored.
            mLastLevel = !((flags & FlagLastLevel) == 0);
        }

        public void clear()
        {
            mItems.Clear();
        }

        public void addItem(GuiMenuItem menuItem)
        {
            mItems.Add(menuItem);
        }

        public void addBackItem(GuiDefinitions.Callback callback)
        {
            // The back item is appended like any other item, so it sits after every item added
            // before this call.
            mBackItem = new GuiMenuItem(ResourceList.StaticIcons.Back, StringList.get("back"), callback, null, GuiMenuItem.FlagMenuSwitch);
            mItems.Add(mBackItem);
        }

        public GuiMenuItem getBackItem()
        {
            return mBackItem;
        }

        public List<GuiMenuItem> getItems()
        {
            return mItems;
        }

        public GuiMenuItem getItem(int i)
        {
            return mItems[i];
        }

        public int getItemCount()
        {
            return mItems.Count;
        }

        public bool hasCancelItem()
        {
            return mHasCancelItem;
        }

        public string getName()
        {
            return mName;
        }

        public int getColumns()
        {
            return mColumns;
        }

        public bool isLastLevel()
        {
            return mLastLevel;
        }

        public Rect getRect()
        {
            int itemCount = mItems.Count;
            // A bit of padding, between buttons and screen edge.
            float width = GuiStyles.getIconSize();
            float height = GuiStyles.getIconSize();
            float margin = GuiStyles.getIconMargin() * 0.5f;

            if (itemCount < 2)
            {
                // Minimum height is 2 items.
                itemCount = 2;
            }
            // menu_x is the number of columns in use and menu_y the number of rows beyond the
            // first. With 7 items and 5 columns, menu_x is 5 and menu_y is (7-1)/5 = 1, so the
            // panel is two rows tall. Because the count is raised to 2 first, a one-item menu is
            // two columns wide. With icon size s and half-margin m, five columns give a width of
            // 5s + 7m.
            int menu_x = Mathf.Min(itemCount, mColumns);
            int menu_y = (itemCount - 1) / mColumns;
            // Some extra height to fit the panel label.
            return new Rect()
            {
                x = margin,
                y = margin,
                width = width * menu_x + margin * (menu_x + 1) + margin,
                height = height * menu_y + margin * (menu_y + 1) + height + margin * 2,
            };
        }

        private const int FlagLastLevel = 1;
        private bool mLastLevel;
        private string mName;
        private List<GuiMenuItem> mItems = new List<GuiMenuItem>();
        private GuiMenuItem mBackItem;
        private bool mHasCancelItem;
        private int mColumns;
    }
}
