using System.Collections.Generic;

namespace Planetbase
{
	/// <summary>
	/// One square bucket of a NavigationGraph: the nodes lying in it.
	/// </summary>
	public class NavigationCell
	{
		private List<NavigationNode> mNodes = new List<NavigationNode>();

		public void addNode(NavigationNode node)
		{
			mNodes.Add(node);
		}

		public void remove(NavigationNode node)
		{
			mNodes.Remove(node);
		}

		public void clear()
		{
			mNodes.Clear();
		}

		public List<NavigationNode> getNodes()
		{
			return mNodes;
		}
	}
}
