/*
 * Ordered list of navigation nodes plus a status, which defaults to Full. addNodeFront prepends,
 * so a caller tracing back from the end builds the nodes in travel order. The path is then
 * consumed from the front with getFirstNode and popNode.
 */
using System.Collections.Generic;

namespace Planetbase
{
	public class NavigationPath
	{
		public enum Status
		{
			Processing,
			Full,
			Partial,
			Blocked,
		};

		private Status mStatus = Status.Full;

		private List<NavigationNode> mNodes = new List<NavigationNode>();
		
		public void setStatus(Status status)
		{
			mStatus = status;
		}

		public void addNodeFront(NavigationNode node)
		{
			// Inserting at index 0 shifts every existing node.
			mNodes.Insert(0, node);
		}

		public List<NavigationNode> getNodes()
		{
			return mNodes;
		}

		public bool contains(NavigationNode node)
		{
			return mNodes.Contains(node);
		}

		public bool anyNodes()
		{
			return mNodes.Count > 0;
		}
	
		/// <summary>
		/// Throws on an empty path; check anyNodes first.
		/// </summary>
		public NavigationNode getFirstNode()
		{
			return mNodes[0];
		}

		public void popNode()
		{
			mNodes.RemoveAt(0);
		}

		public Status getStatus()
		{
			return mStatus;
		}

		public bool isPartial()
		{
			return mStatus == Status.Partial;
		}

		public override string ToString()
		{
			return "NavPath(status: " + mStatus.ToString() + ", nodes: " + mNodes.Count + ")";
		}
	}
} // namespace Planetbase
