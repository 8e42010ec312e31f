/*
 * Builds a confirmation window as a column of items under a "confirm" title: spacing, the message,
 * an optional resource cost row, spacing, and then the OK/cancel row. That row hands the given
 * parameter and flags to the callback. The window's width starts as the base window's computed
 * width, and setWidth can replace it.
 */
using UnityEngine;

namespace Planetbase
{
    // Confirmation window before performing an action.
    public class GuiConfirmWindow : GuiWindow
    {
        public GuiConfirmWindow(string text, GuiDefinitions.Callback okCallback, object parameter = null, ResourceAmounts resourceAmounts = null, int flags = 0)
            : base(new GuiLabelItem(StringList.get("confirm")))
        {
            mRootItem.addChild(new GuiWindowSpacing());

            GuiLabelItem messageItem = new GuiLabelItem(text);
            // The message gets double the normal label height.
            messageItem.setHeight(messageItem.getHeight() * 2.0f);
            mRootItem.addChild(messageItem);

            if (resourceAmounts != null)
            {
                mRootItem.addChild(new GuiResourceAmountsItem(resourceAmounts));
            }

            mRootItem.addChild(new GuiWindowSpacing());

            GuiConfirmItem confirmItem = new GuiConfirmItem(okCallback, parameter, flags);
            confirmItem.setHeight(GuiStyles.getIconSizeMedium());
            mRootItem.addChild(confirmItem);

            // This is read once, after every child has been added. Later changes to the items do
            // not update it; only setWidth does.
            mWidth = base.getWidth();
        }

        public void setTitle(string title)
        {
            mRootItem.setText(title);
        }

        public void setWidth(float width)
        {
            mWidth = width;
        }

        /// <summary>
        /// Returns the stored width rather than the base computation, so a value given to setWidth
        /// always wins.
        /// </summary>
        public override float getWidth()
        {
            return mWidth;
        }

        private float mWidth;
    }
}
