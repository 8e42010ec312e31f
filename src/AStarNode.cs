using UnityEngine;

namespace Planetbase
{
	/// <summary>
	/// A navigation node reached by the A* search: the cost of the best way found to it, the
	/// estimated cost left to the goal and the node it was reached from.
	/// </summary>
	public class AStarNode
	{
		private NavigationNode mNode;
		private AStarNode mParent;
		private float mCost;
		private float mEstimate;

		public AStarNode(NavigationNode node, AStarNode parent, float cost, float estimate)
		{
			mNode = node;
			mParent = parent;
			mCost = cost;
			mEstimate = estimate;
		}

		public NavigationNode getNode()
		{
			return mNode;
		}

		public AStarNode getParent()
		{
			return mParent;
		}

		public Vector3 getPosition()
		{
			return mNode.getPosition();
		}

		public float getCost()
		{
			return mCost;
		}

		public float getEstimate()
		{
			return mEstimate;
		}

		public float getTotalCost()
		{
			return mCost + mEstimate;
		}
	}
}
