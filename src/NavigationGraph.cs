/*
 * Holds a walkable node grid for path finding, with one static graph for the interior and one for
 * the exterior, both sharing a single A* solver. createGrid samples a 202 by 202 lattice around a
 * centre, drops the samples onto the floor, links neighbours and files every node into a 16 by 16
 * array of spatial cells, so queries scan only the cells near a position. Cell lookups depend on
 * mPosition, which createGrid sets. Blockers added and removed around a position switch nodes off
 * while their count stays positive, and calculatePath and the static update drive the shared A*.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Planetbase
{
    public class NavigationGraph
    {
        /// <summary>
        /// Bit flag for findNearestNode that lets inactive nodes be returned.
        /// </summary>
        public const int FlagIncludeInactive = 1 << 0;

        public const int CellCount = 16;
        public const float GraphSize = 790.0f;
        /// <summary>
        /// 790 / 16 = 49.375 world units per cell side.
        /// </summary>
        public const float CellSize = GraphSize / CellCount;
        
        public const int NodeCount = 202;
        /// <summary>
        /// 202 nodes at 3.9 apart span 201 × 3.9 = 783.9 units, just inside GraphSize.
        /// </summary>
        public const float Separation = 3.9f;

        /// <summary>
        /// Indexed [x, y] by the values from getCellIndices; the constructor creates every cell, so
        /// lookups never see null.
        /// </summary>
        private NavigationCell[,] mCells = null;

        public NavigationGraph()
        {
            mCells = new NavigationCell[CellCount,CellCount];

            for (int row = 0; row < CellCount; ++row)
            {
                for (int col = 0; col < CellCount; ++col)
                {
                    mCells[row, col] = new NavigationCell();
                }
            }
        }

        /// <summary>
        /// World x and z of the grid centre, set by createGrid and read by getCellIndices.
        /// </summary>
        private Vector2 mPosition = Vector2.zero;

        private static NavigationGraph mExterior = new NavigationGraph();
        private static NavigationGraph mInterior = new NavigationGraph();
        private static AStar mAStar = new AStar();

        /// <summary>
        /// Any location other than Interior, Unknown included, gets the exterior graph.
        /// </summary>
        public static NavigationGraph getInstance(Location location)
        {
            if (location == Location.Interior)
            {
                return mInterior;
            }
            else
            {
                return mExterior;
            }
        }

        public static NavigationGraph getExterior()
        {
            return mExterior;
        }

        public static NavigationGraph getInterior()
        {
            return mInterior;
        }

        public void clear()
        {
            foreach (NavigationCell cell in mCells)
            {
                cell.clear();
            }
        }

        /// <summary>
        /// Rebuilds the graph around position, discarding all previous nodes first.
        /// </summary>
        public void createGrid(Vector3 position)
        {
            PerformanceTimer timer = new PerformanceTimer();
            timer.start();

            mPosition = new Vector2(position.x, position.z);
            clear();

            List<NavigationNode> allNodes = new List<NavigationNode>();
            for (int row = 0; row < NodeCount; ++row)
            {
                NavigationNode previousOfRow = null;
                for (int column = 0; column < NodeCount; ++column)
                {
                    // Offsets run from -101 to 100 steps of Separation, because NodeCount / 2 is
                    // 101: column 0 sits 393.9 units before the centre and column 201 sits 390
                    // units after it.
                    Vector3 nodePosition = position + new Vector3(Separation * (column - (NodeCount / 2)), 0.0f, Separation * (row - (NodeCount / 2)));
                    Vector3 floorPosition, floorNormal;
                    // When no floor is found, the sample keeps the height of position.
                    if (PhysicsUtil.findFloor(nodePosition, out floorPosition, out floorNormal))
                    {
                        nodePosition = floorPosition;
                    }

                    NavigationNode node = new NavigationNode(nodePosition);
                    // Samples at height 7.5 or above are disabled and never linked.
                    if (nodePosition.y < 7.5f)
                    {
                        // Links go only to neighbours already built: the one to the left in this
                        // row, then the three in the row above, each only if it is active.
                        if (previousOfRow != null && previousOfRow.isActive())
                        {
                            NavigationNode.link(previousOfRow, node);
                        }

                        if (row > 0)
                        {
                            // Before this node is added, allNodes holds row * NodeCount + column
                            // entries, so subtracting NodeCount gives the node directly above; one
                            // less is above-left and one more is above-right. E.g. row 1, column 5
                            // reads indices 5, 4 and 6.
                            NavigationNode prevAbove = allNodes[allNodes.Count - NodeCount];
                            if (prevAbove.isActive())
                            {
                                NavigationNode.link(node, prevAbove);
                            }

                            // The index arithmetic is valid from column 1 onward.
                            if (column > 0)
                            {
                                NavigationNode prevLeftAbove = allNodes[allNodes.Count - NodeCount - 1];
                                if (prevLeftAbove.isActive())
                                {
                                    NavigationNode.link(node, prevLeftAbove);
                                }
                            }

                            // On the last column there is no above-right neighbour, and +1 would
                            // land on the first node of the current row.
                            if (column < (NodeCount - 1))
                            {
                                NavigationNode prevRightAbove = allNodes[allNodes.Count - NodeCount + 1];
                                if (prevRightAbove.isActive())
                                {
                                    NavigationNode.link(node, prevRightAbove);
                                }
                            }
                        }
                    }
                    else
                    {
                        node.setEnabled(false);
                    }

                    // Disabled nodes still become previousOfRow, but the isActive check stops the
                    // next node from linking to them.
                    previousOfRow = node;

                    // Every sample is placed in a cell, disabled ones included; deleteInvalidNodes
                    // prunes them afterwards.
                    getCell(getCellIndices(node.getPosition())).addNode(node);
                    allNodes.Add(node);
                }
            }

            // Removes nodes left unlinked or inactive; links are only made between active nodes,
            // so no remaining node links to a removed one.
            deleteInvalidNodes();

            timer.log("Generated nav graph: " + NodeCount + "x" + NodeCount + " nodes");
        }

        public NavigationNode addNode(Vector3 position)
        {
            NavigationNode node = new NavigationNode(position);
            getCell(getCellIndices(position)).addNode(node);

            return node;
        }

        /// <summary>
        /// The node is disabled and loses its own link array, then is taken out of the cell found
        /// from its current position.
        /// </summary>
        public void removeNode(NavigationNode node)
        {
            node.destroy();
            getCell(getCellIndices(node.getPosition())).remove(node);
        }

        /// <summary>
        /// Scans the cells touched by a square of half-size Separation around position, at most 2
        /// by 2 cells given the 49.375 cell size, and returns null when those cells hold no
        /// eligible node. Distance is full 3D, and excludedObject is matched against node tags by
        /// reference.
        /// </summary>
        public NavigationNode findNearestNode(Vector3 position, int flags = 0, object excludedObject = null)
        {
            Vector2 searchPos = new Vector2(position.x, position.z);
            Vector2 searchHalfSize = new Vector2(Separation, Separation);
            Vector2i minCell = getCellIndices(searchPos - searchHalfSize);
            Vector2i maxCell = getCellIndices(searchPos + searchHalfSize);

            NavigationNode nearestNode = null;
            float nearestDistSqr = float.MaxValue;
            for (int cellY = minCell.x; cellY <= maxCell.x; ++cellY)
            {
                for (int cellX = minCell.y; cellX <= maxCell.y; ++cellX)
                {
                    List<NavigationNode> nodes = getCell(cellY, cellX).getNodes();
                    for (int i = 0, count = nodes.Count; i < count; i++)
                    {
                        NavigationNode node = nodes[i];
                        // Inactive nodes count only when FlagIncludeInactive is set in flags.
                        if (node.isActive() || ((flags & FlagIncludeInactive) != 0))
                        {
                            if (excludedObject == null || node.getTag() != excludedObject)
                            {
                                float distSqr = (node.getPosition() - position).sqrMagnitude;
                                if ((nearestNode == null) || (distSqr < nearestDistSqr))
                                {
                                    nearestDistSqr = distSqr;
                                    nearestNode = node;
                                }
                            }
                        }
                    }
                }
            }

            return nearestNode;
        }

        /// <summary>
        /// Moves each active node within radius of position (3D distance) onto the floor below it;
        /// only the cells around a Separation-sized square are scanned.
        /// </summary>
        public void snapNodesToFloor(Vector3 position, float radius)
        {
            Vector2 searchPos = new Vector2(position.x, position.z);
            Vector2 searchHalfSize = new Vector2(Separation, Separation);
            Vector2i minCell = getCellIndices(searchPos - searchHalfSize);
            Vector2i maxCell = getCellIndices(searchPos + searchHalfSize);

            float radiusSqr = radius * radius;
            for (int cellY = minCell.x; cellY <= maxCell.x; ++cellY)
            {
                for (int cellX = minCell.y; cellX <= maxCell.y; ++cellX)
                {
                    List<NavigationNode> nodes = getCell(cellY, cellX).getNodes();
                    for (int i = 0, count = nodes.Count; i < count; i++)
                    {
                        var node = nodes[i];

                        if (node.isActive())
                        {
                            float distSqr = (node.getPosition() - position).sqrMagnitude;
                            if (distSqr < radiusSqr)
                            {
                                Vector3 floorPos;
                                if (PhysicsUtil.findFloor(node.getPosition(), out floorPos))
                                {
                                    node.setPosition(floorPos);
                                }
                                else
                                {
                                    // A node with no floor found keeps its position, and only a
                                    // warning is logged.
                                    Debug.LogWarning("snapNodesToFloor, could not find floor for position: " + node.getPosition());
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns every node within radius, active or not, in cell scan order rather than sorted
        /// by distance; only the cells around a Separation-sized square are scanned.
        /// </summary>
        public List<NavigationNode> findNearestNodes(Vector3 position, float radius)
        {
            Vector2 searchPos = new Vector2(position.x, position.z);
            Vector2 searchHalfSize = new Vector2(Separation, Separation);
            Vector2i minCell = getCellIndices(searchPos - searchHalfSize);
            Vector2i maxCell = getCellIndices(searchPos + searchHalfSize);

            var nearestNodes = new List<NavigationNode>();

            float radiusSqr = radius * radius;
            for (int cellY = minCell.x; cellY <= maxCell.x; ++cellY)
            {
                for (int cellX = minCell.y; cellX <= maxCell.y; ++cellX)
                {
                    List<NavigationNode> nodes = getCell(cellY, cellX).getNodes();
                    foreach (var node in nodes)
                    {
                        float distSqr = (node.getPosition() - position).sqrMagnitude;
                        if (distSqr < radiusSqr)
                        {
                            nearestNodes.Add(node);
                        }
                    }
                }
            }

            return nearestNodes;
        }

        public NavigationPath calculatePath(Character character, Vector3 startPosition, Vector3 endPosition, int flags)
        {
            return mAStar.calculatePath(this, character, startPosition, endPosition, flags);
        }

        public void addBlocker(Vector3 position, float radius)
        {
            addRemoveBlocker(position, radius, true);
        }

        public void removeBlocker(Vector3 position, float radius)
        {
            addRemoveBlocker(position, radius, false);
        }

        /// <summary>
        /// A radius of zero or less does nothing. The cell search widens by radius, and nodes
        /// exactly on the radius are included; each call changes a node's count by one, so add and
        /// remove calls with the same position and radius cancel out while the nodes have not
        /// moved.
        /// </summary>
        private void addRemoveBlocker(Vector3 position, float radius, bool add)
        {
            if (radius > 0.0f)
            {
                Vector2 searchPos = new Vector2(position.x, position.z);
                Vector2 searchHalfSize = new Vector2(Separation + radius, Separation + radius);
                Vector2i minCell = getCellIndices(searchPos - searchHalfSize);
                Vector2i maxCell = getCellIndices(searchPos + searchHalfSize);

                float radiusSqr = radius * radius;
                for (int cellY = minCell.x; cellY <= maxCell.x; ++cellY)
                {
                    for (int cellX = minCell.y; cellX <= maxCell.y; ++cellX)
                    {
                        List<NavigationNode> nodes = getCell(cellY, cellX).getNodes();
                        for (int i = 0, count = nodes.Count; i < count; i++)
                        {
                            var node = nodes[i];
                            float distSqr = (node.getPosition() - position).sqrMagnitude;
                            if (distSqr <= radiusSqr)
                            {
                                if (add)
                                {
                                    node.addBlocker();
                                }
                                else
                                {
                                    node.removeBlocker();
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each cell's node list is copied before iterating, because remove changes the list being
        /// walked.
        /// </summary>
        private void deleteInvalidNodes()
        {
            foreach (NavigationCell cell in mCells)
            {
                var nodes = new List<NavigationNode>(cell.getNodes());
                foreach (var node in nodes)
                {
                    if (node.getLinkCount() == 0 || !node.isActive())
                    {
                        cell.remove(node);
                    }
                }
            }
        }

        public Vector2i getCellIndices(Vector3 position)
        {
            return getCellIndices(new Vector2(position.x, position.z));
        }

        /// <summary>
        /// Maps world x/z to cell indices relative to mPosition minus half of GraphSize, clamped to
        /// 0-15, so positions outside the graph fall into edge cells; e.g. 100 units right of
        /// centre gives (100 + 395) / 49.375 = 10.03, which is cell 10.
        /// </summary>
        public Vector2i getCellIndices(Vector2 position)
        {
            const float Size = GraphSize / 2.0f;
            Vector2 minPos = mPosition - new Vector2(Size, Size);
            int x = Mathf.Clamp((int) ((position.x - minPos.x) / CellSize), 0, CellCount - 1);
            int y = Mathf.Clamp((int) ((position.y - minPos.y) / CellSize), 0, CellCount - 1);
            return new Vector2i(x, y);
        }

        public NavigationCell getCell(Vector2i pos)
        {
            return mCells[pos.x, pos.y];
        }

        public NavigationCell getCell(int x, int y)
        {
            return mCells[x, y];
        }

        /// <summary>
        /// Advances the shared A* only while it reports being busy.
        /// </summary>
        public static void update()
        {
            if (mAStar.isBusy())
            {
                mAStar.update();
            }
        }
    }
}
