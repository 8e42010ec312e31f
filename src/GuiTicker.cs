/*
 * Runs a scrolling ticker of resource totals and base summary figures. While visible, update
 * advances a scroll offset and drops the oldest item each time the offset passes 10. It adds one
 * new item per call until 13 are held. gatherItem produces items in a fixed cycle: each resource
 * total, then colonist count, bot count, power storage and water storage. A renderer reads the
 * items along with getOffset and getMaxOffset.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Planetbase
{
    /// <summary>
    /// Orders resource infos by ascending resource type index.
    /// </summary>
    public class ResourceInfoComparer : IComparer<ResourceInfo>
    {
        public int Compare(ResourceInfo x, ResourceInfo y)
        {
            return x.getResourceType().getTypeIndex() - y.getResourceType().getTypeIndex();
        }
    }

    public class GuiTickerItem
    {
        private GUIContent mContent;
        /// <summary>
        /// Builds a resource item whose text is the amount plus a signed change from the stats
        /// collector. Amount 120 with change −5 reads "120 (-5)", and with +3 reads "120 (+3)". A
        /// zero change shows the amount alone, and the tooltip carries the resource name with the
        /// same suffix.
        /// </summary>
        public GuiTickerItem(ResourceType resourceType, int amount)
        {
            mContent = new GUIContent();
            int evolution = Singleton<StatsCollector>.getInstance().getEvolution(resourceType.GetType());
            var sb = new System.Text.StringBuilder();
            string text = amount.ToString();
            if (evolution < 0)
            {
                sb.AppendFormat("{0} ({1})", resourceType.getName(), evolution);
                text = text + " (" + evolution + ")";
            }
            else if (evolution > 0)
            {
                sb.AppendFormat("{0} (+{1})", resourceType.getName(), evolution);
                text = text + " (+" + evolution + ")";
            }
            else
            {
                sb.Append(resourceType.getName());
            }

            mContent.tooltip = sb.ToString();
            mContent.text = text;
            mContent.image = resourceType.getIcon();
        }

        public GuiTickerItem(string text, Texture2D texture, string tooltip = null)
        {
            mContent = new GUIContent(text, texture, tooltip);
        }

        public GUIContent getContent()
        {
            return mContent;
        }
    }

    public class GuiTicker
    {
        /// <summary>
        /// Position in the gatherItem cycle.
        /// </summary>
        private int mLastItem;
        private float mOffset;
        private bool mVisible;
        private List<GuiTickerItem> mItems = new List<GuiTickerItem>();
        private float mMaxOffset = 10f;
        private const int MaxItems = 13;

        public GuiTicker()
        {
        }

        public void update(float timeStep)
        {
            if (mVisible)
            {
                mMaxOffset = Screen.height * 0.15f;
                // At 2.5 per time unit, the offset passes 10 after just over 4 units. With
                // timeStep 0.1 that takes 41 updates, each of which drops one item.
                mOffset += timeStep * 2.5f;
                if (mOffset > 10f)
                {
                    mOffset = 0f;
                    if (mItems.Count > 0)
                    {
                        mItems.RemoveAt(0);
                    }
                }
                if (mItems.Count < MaxItems)
                {
                    gatherItem();

                }
            }
        }

        public void setVisible(bool visible)
        {
            mVisible = visible;
        }

        public bool isVisible()
        {
            return mVisible;
        }
        /// <summary>
        /// Appends one item per call and advances mLastItem. Values below count show resource
        /// totals. count, count+1, count+2 and count+3 show colonists, bots, power storage and
        /// water storage, and the water step rewinds the counter; so does any value past it, left
        /// when a resource type runs out. With count 5, values 5 to 8 give
        /// the four summary items. With count 0, only the summary items appear.
        /// </summary>
        private void gatherItem()
        {
            var totalAmounts = Resource.getTotalAmounts();
            int count = totalAmounts.getCount();
            if (count == mLastItem)
            {
                mItems.Add(new GuiTickerItem(Character.getCountOfType<Colonist>().ToString(), ResourceList.StaticIcons.Male, StringList.get("colonist")));
            }
            else if (count + 1 == mLastItem)
            {
                mItems.Add(new GuiTickerItem(Character.getCountOfType<Bot>().ToString(), ResourceList.StaticIcons.Bot, StringList.get("bot")));
            }
            else if (count + 2 == mLastItem)
            {
                mItems.Add(new GuiTickerItem(Module.getOverallPowerStorage().ToString(), ResourceList.StaticIcons.PowerStorage, StringList.get("power_storage")));
            }
            else if (count + 3 <= mLastItem)
            {
                mItems.Add(new GuiTickerItem(Module.getOverallWaterStorage().ToString(), ResourceList.StaticIcons.Water, StringList.get("water_storage")));
                mLastItem = -1;
            }
            else if (count > 0)
            {
                var resourceAmount = totalAmounts.getAmount(mLastItem % count);
                mItems.Add(new GuiTickerItem(resourceAmount.getResourceType(), resourceAmount.getAmount()));
            }
            mLastItem++;
        }

        public GuiTickerItem getItem(int i)
        {
            return mItems[i];
        }

        public int getItemCount()
        {
            return mItems.Count;
        }

        public float getMaxOffset()
        {
            return mMaxOffset;
        }

        public float getOffset()
        {
            // Scales the internal 0–10 offset to 0–1.
            return mOffset * 0.1f;

        }
    }
}
