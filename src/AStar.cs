using System.Collections.Generic;
using UnityEngine;

namespace Planetbase
{
	/// <summary>
	/// A* search over the links of a NavigationGraph's nodes, from the node nearest the start to the
	/// node nearest the end, with the straight distance as estimate. A search runs at most
	/// MaxStepsPerUpdate steps per call: the path comes back Processing and is filled in by later
	/// update calls. It ends Full, Partial (the goal cannot be reached: the path leads to the node
	/// nearest it) or Blocked (no node near the start or the end).
	/// </summary>
	public class AStar
	{
		private const int MaxStepsPerUpdate = 1000;

		private Dictionary<NavigationNode, AStarNode> mOpenNodes = new Dictionary<NavigationNode, AStarNode>();
		private Dictionary<NavigationNode, AStarNode> mClosedNodes = new Dictionary<NavigationNode, AStarNode>();
		private PriorityQueue<AStarNode, float> mOpenQueue = new PriorityQueue<AStarNode, float>();
		private NavigationPath mPath;
		private Character mCharacter;
		private NavigationNode mEndNode;
		private bool mIncludeInactive;
		private AStarNode mNearestNode;

		/// <summary>
		/// Only one search runs at a time, so a pending one is finished first.
		/// </summary>
		public NavigationPath calculatePath(NavigationGraph graph, Character character, Vector3 startPosition, Vector3 endPosition, int flags)
		{
			while (isBusy())
			{
				search(int.MaxValue);
			}

			NavigationPath path = new NavigationPath();
			NavigationNode startNode = graph.findNearestNode(startPosition, flags);
			mEndNode = graph.findNearestNode(endPosition, flags);
			if (startNode == null || mEndNode == null)
			{
				path.setStatus(NavigationPath.Status.Blocked);
				return path;
			}

			mOpenNodes.Clear();
			mClosedNodes.Clear();
			mOpenQueue.Clear();
			mPath = path;
			mCharacter = character;
			mIncludeInactive = (flags & NavigationGraph.FlagIncludeInactive) != 0;
			mNearestNode = open(startNode, null, 0.0f);
			path.setStatus(NavigationPath.Status.Processing);
			search(MaxStepsPerUpdate);
			return path;
		}

		public bool isBusy()
		{
			return mPath != null;
		}

		public void update()
		{
			search(MaxStepsPerUpdate);
		}

		private AStarNode open(NavigationNode node, AStarNode parent, float cost)
		{
			AStarNode aStarNode = new AStarNode(node, parent, cost, (mEndNode.getPosition() - node.getPosition()).magnitude);
			mOpenNodes[node] = aStarNode;
			mOpenQueue.Enqueue(aStarNode, aStarNode.getTotalCost());
			return aStarNode;
		}

		private void search(int maxSteps)
		{
			AStarNode current = null;
			for (int step = 0; step < maxSteps && mPath != null; ++step)
			{
				// Queue entries replaced by a cheaper way to the same node are skipped.
				if (!mOpenQueue.TryDequeue(out current, out _))
				{
					finish(mNearestNode, NavigationPath.Status.Partial);
					return;
				}
				NavigationNode node = current.getNode();
				if (mOpenNodes.TryGetValue(node, out AStarNode openNode) && openNode == current)
				{
					mOpenNodes.Remove(node);
					mClosedNodes[node] = current;
					if (current.getEstimate() < mNearestNode.getEstimate())
					{
						mNearestNode = current;
					}

					if (node == mEndNode)
					{
						finish(current, NavigationPath.Status.Full);
						return;
					}

					foreach (NavigationNode link in node.getLinks())
					{
						if (!mClosedNodes.ContainsKey(link) && (link.isActive() || mIncludeInactive))
						{
							float cost = current.getCost() + (link.getPosition() - node.getPosition()).magnitude;
							if (!mOpenNodes.TryGetValue(link, out openNode) || cost < openNode.getCost())
							{
								open(link, current, cost);
							}
						}
					}
				}
			}

			if (current != null)
			{
				DebugManager.getInstance().onAStar(mCharacter, mOpenNodes, mClosedNodes, current);
			}
		}

		/// <summary>
		/// The path is built walking back from the last node.
		/// </summary>
		private void finish(AStarNode lastNode, NavigationPath.Status status)
		{
			for (AStarNode aStarNode = lastNode; aStarNode != null; aStarNode = aStarNode.getParent())
			{
				mPath.addNodeFront(aStarNode.getNode());
			}
			mPath.setStatus(status);
			mPath = null;
			mCharacter = null;
		}
	}
}
