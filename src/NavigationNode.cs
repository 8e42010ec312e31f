/*
 * A single graph point with a position, an optional tag object, a blocker count and a set of
 * neighbours. A node is usable only while it is enabled and unblocked; link and unlink keep the
 * arrays at both ends in step, while linkOneWay changes one side only.
 */
using System;
using UnityEngine;

namespace Planetbase
{
    public class NavigationNode
    {
        /// <summary>
        /// Starts empty rather than null; destroy sets it to null, after which getLinks returns
        /// null and getLinkCount and getLink throw.
        /// </summary>
        private NavigationNode[] mLinks = new NavigationNode[0];
        private object mTag = null;
        private Vector3 mPosition = Vector3.zero;
        private int mBlockerCount = 0;
        private bool mEnabled = true;

        public NavigationNode(Vector3 position)
        {
            mPosition = position;
        }

        public void destroy()
        {
            mEnabled = false;
            mLinks = null;
        }

        public Vector3 getPosition()
        {
            return mPosition;
        }

        public NavigationNode[] getLinks()
        {
            return mLinks;
        }

        public NavigationNode getLink(int i)
        {
            return mLinks[i];
        }

        public int getLinkCount()
        {
            return mLinks.Length;
        }

        public void setEnabled(bool enabled)
        {
            mEnabled = enabled;
        }

        /// <summary>
        /// Blockers stack, so each addBlocker needs a matching removeBlocker before the node
        /// becomes active again; removal stops at zero.
        /// </summary>
        public void addBlocker()
        {
            ++mBlockerCount;
        }

        public void removeBlocker()
        {
            if (mBlockerCount > 0)
            {
                --mBlockerCount;
            }
        }

        public bool isActive()
        {
            return mEnabled && (mBlockerCount <= 0);
        }

        public int getBlockerCount()
        {
            return mBlockerCount;
        }

        public void setTag(object tag)
        {
            mTag = tag;
        }

        public object getTag()
        {
            return mTag;
        }

        public void setPosition(Vector3 position)
        {
            mPosition = position;
        }

        /// <summary>
        /// Gives the blocker count on its own line, followed by the tag's name when the tag is a
        /// Selectable.
        /// </summary>
        public string getDescription()
        {
            string description = string.Empty;

            description += "Blockers: " + mBlockerCount + "\n";

            Selectable selectable = mTag as Selectable;
            if (selectable != null)
            {
                description += selectable.getName();
            }

            return description;
        }

        private void addLink(NavigationNode node)
        {
            // A duplicate is ignored with a warning; each new link grows the array by one element.
            int index = Array.IndexOf(mLinks, node);
            if (index == -1)
            {
                Array.Resize(ref mLinks, mLinks.Length + 1);
                mLinks[mLinks.Length - 1] = node;
            }
            else
            {
                Debug.LogWarning("Trying to add existing link to navigation node");
            }
        }

        private void removeLink(NavigationNode node)
        {
            int index = Array.IndexOf(mLinks, node);
            if (index != -1)
            {
                // The last entry fills the removed slot, so link order is not kept; a missing link
                // only logs a warning.
                mLinks[index] = mLinks[mLinks.Length - 1];
                Array.Resize(ref mLinks, mLinks.Length - 1);
            }
            else
            {
                Debug.LogWarning("Could not delete navigation node");
            }
        }

        /// <summary>
        /// Adds node2 to node1 and node1 to node2; a link already present on either side only
        /// triggers a warning.
        /// </summary>
        public static void link(NavigationNode node1, NavigationNode node2)
        {
            node1.addLink(node2);
            node2.addLink(node1);
        }

        /// <summary>
        /// Only node1 gets the link. unlink on such a pair logs a warning for the missing back-link
        /// on node2.
        /// </summary>
        public static void linkOneWay(NavigationNode node1, NavigationNode node2)
        {
            node1.addLink(node2);
        }

        public static void unlink(NavigationNode node1, NavigationNode node2)
        {
            node1.removeLink(node2);
            node2.removeLink(node1);
        }
    }
}
