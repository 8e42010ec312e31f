/*
 * Draws an immediate-mode debug panel while enabled and keeps the switches set there, exposing
 * them through getters. Each onGui pass rebuilds the panel top-down: the add helpers step a shared
 * cursor, mPosition, down by Spacing before placing each control, so controls appear in call
 * order. The class also draws navigation data into named DebugRenderer groups (the graph near the
 * camera, a character's path, A* search sets), clearing each group before redrawing it. AI log
 * lines reach the Unity console only when the AI messages switch is on, and optionally only for
 * the selected character.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Planetbase
{
    public class DebugManager : Singleton<DebugManager>
    {
        /// <summary>
        /// Layout constants in pixels: Spacing is both the row height and the step the cursor moves
        /// per control, and PositionX and PositionY are where the control column starts.
        /// </summary>
        private const float Spacing = 20.0f;
        private const float PositionX = 20.0f;
        private const float PositionY = 100.0f;
        private const float Width = 240.0f;

        /// <summary>
        /// Layout cursor shared by the add helpers; onGui resets it to (PositionX, PositionY) at
        /// the start of each pass.
        /// </summary>
        private Vector2 mPosition = Vector2.zero;
        private bool mEnabled = false;
        private bool mRenderInteriorNavGraph = false;
        private bool mRenderExteriorNavGraph = false;
        private bool mRenderNavPath = false;
        private bool mRenderAStar = false;
        /// <summary>
        /// Together with mDebugAiSelectionOnly this gates logAi: when off nothing is logged, and
        /// with selection-only on only the selected character is logged.
        /// </summary>
        private bool mDebugAiMessages = false;
        private bool mDebugAiSelectionOnly = false;
        private bool mDebugCamera = false;
        private bool mHideAllTops = false;
        private bool mExtraDescriptionInfo = false;
        private bool mInexpensiveBuildings = false;
        private bool mHideConnections = false;
        private bool mDebugGround = false;
        private bool mShowAchievements = false;
        private bool m100PercentInterceptionChance = false;

        /// <summary>
        /// Camera position captured the last time renderGraph ran.
        /// </summary>
        private Vector3 mLastCameraPos = Vector3.zero;
        private GameObject mGroundBox = null;

        private string mInfoString;

        /// <summary>
        /// Uses Unity's immediate-mode GUI calls, so it must run inside the GUI pass; nothing is
        /// drawn while mEnabled is false, and toggle flips that flag.
        /// </summary>
        public void onGui()
        {
            if (mEnabled)
            {
                mPosition = new Vector2(PositionX, PositionY);
                // The controls below take 19 steps of 20 pixels from y 100, putting the last
                // control at y 480, inside this box, which ends at y 550.
                GUI.Box(new Rect(10.0f, PositionY, 260.0f, 450.0f), "Debug");
                {
                    // The two nav graph switches go into locals first, so a change can be detected
                    // below and the graph redrawn only when one of them flips.
                    bool renderInteriorNavGraph = addToggle(mRenderInteriorNavGraph, "Interior Nav Graph");
                    bool renderExteriorNavGraph = addToggle(mRenderExteriorNavGraph, "Exterior Nav Graph");
                    mRenderNavPath = addToggle(mRenderNavPath, "Nav Path");
                    mRenderAStar = addToggle(mRenderAStar, "A*");

                    addSpacing();

                    mDebugAiMessages = addToggle(mDebugAiMessages, "Debug AI Messages");
                    mDebugAiSelectionOnly = addToggle(mDebugAiSelectionOnly, "Debug AI Selection Only");

                    addSpacing();

                    addLabel("Time of day");
                    float timeOfDay = EnvironmentManager.getInstance().getTimeOfDay();
                    float newTimeOfDay = addSlider(timeOfDay);
                    // Only a moved slider writes a new time back to the EnvironmentManager.
                    if (newTimeOfDay != timeOfDay)
                    {
                        EnvironmentManager.getInstance().setTimeOfDay(newTimeOfDay);
                    }

                    addSpacing();

                    mInexpensiveBuildings = addToggle(mInexpensiveBuildings, "Inexpensive Buildings");
                    mExtraDescriptionInfo = addToggle(mExtraDescriptionInfo, "Extra Description Info");
                    mDebugCamera = addToggle(mDebugCamera, "Debug Camera");
                    mHideAllTops = addToggle(mHideAllTops, "Show tops affects all buildings");
                    mHideConnections = addToggle(mHideConnections, "Hide Connections");
                    mDebugGround = addToggle(mDebugGround, "Debug Ground");
                    mShowAchievements = addToggle(mShowAchievements, "Show Achievements");
                    m100PercentInterceptionChance = addToggle(m100PercentInterceptionChance, "100% meteor interception chance");

                    // refreshRendering runs after both fields are updated, so it sees the new
                    // switch states.
                    if (renderInteriorNavGraph != mRenderInteriorNavGraph || renderExteriorNavGraph != mRenderExteriorNavGraph)
                    {
                        mRenderInteriorNavGraph = renderInteriorNavGraph;
                        mRenderExteriorNavGraph = renderExteriorNavGraph;
                        refreshRendering();
                    }

                    if (mDebugCamera)
                    {
                        GUI.Box(new Rect(20.0f, 600.0f, 200.0f, 20.0f), "Camera Pos:" + CameraManager.getInstance().getPosition());
                    }
                }

                if (mShowAchievements)
                {
                    GUI.Box(new Rect(400.0f, PositionY, 500.0f, 600.0f), AchievementManager.getInstance().getInterfaceName());
                    // One label per achievement, 20 pixels apart starting at y 150, numbered from
                    // 1.
                    for (int i = 0; i < AchievementList.getCount(); ++i)
                    {
                        Achievement achievement = AchievementList.get()[i];
                       
                        Rect labelRect = new Rect(420.0f, 150.0f + i * 20.0f, 500.0f, 25.0f);
                        GUI.Label(labelRect, (i + 1) + ": " + achievement + " -  completed: " + AchievementManager.getInstance().isAchievementCompleted(achievement));
                    }
                }

                // Drawn on every enabled pass, whatever the other switches are.
                GUI.Label(new Rect(300.0f, 200.0f, 500.0f, 300.0f), mInfoString, GuiStyles.getInstance().getLabelStyle());
            }
        }

        /// <summary>
        /// Each helper advances the cursor by Spacing before drawing, so the first control sits one
        /// row below PositionY, at y 120.
        /// </summary>
        private bool addToggle(bool state, string text)
        {
            mPosition.y += Spacing;
            return GUI.Toggle(new Rect(mPosition.x, mPosition.y, Width, Spacing), state, text);
        }

        private void addLabel(string text)
        {
            mPosition.y += Spacing;
            GUI.Label(new Rect(mPosition.x, mPosition.y, Width, Spacing), text);
        }

        private bool addButton(string text)
        {
            mPosition.y += Spacing;
            return GUI.Button(new Rect(mPosition.x, mPosition.y, 120.0f, Spacing), text);
        }

        /// <summary>
        /// The slider spans 204 pixels, has a range of 0 to 0.99, and prints its value to two
        /// decimals to its right.
        /// </summary>
        private float addSlider(float value)
        {
            mPosition.y += Spacing;
            GUI.Label(new Rect(mPosition.x + 216.0f, mPosition.y, 36.0f, Spacing), value.ToString("n2"));
            return GUI.HorizontalSlider(new Rect(mPosition.x, mPosition.y, 204.0f, Spacing), value, 0.0f, 0.99f);
        }

        private string addTextArea(string text)
        {
            mPosition.y += Spacing;
            return GUI.TextArea(new Rect(mPosition.x, mPosition.y, Width, Spacing), text);
        }

        private void addSpacing()
        {
            mPosition.y += Spacing;
        }

        public void update(float timeStep, int frameIndex)
        {
        }

        /// <summary>
        /// Clears both the nav graph and the A* groups, then redraws whichever graphs are switched
        /// on.
        /// </summary>
        private void refreshRendering()
        {
            DebugRenderer.clearGroup("NavGraph");
            DebugRenderer.clearGroup("AStar");
            if (mRenderInteriorNavGraph)
            {
                renderGraph(NavigationGraph.getInterior());
            }
            if (mRenderExteriorNavGraph)
            {
                renderGraph(NavigationGraph.getExterior());
            }
        }

        /// <summary>
        /// Draws only the 3 by 3 block of cells around the camera, clamped to the grid: a camera in
        /// cell (0, 5) draws columns 0 to 1 and rows 4 to 6. Cells alternate white and gray by
        /// index parity.
        /// </summary>
        public void renderGraph(NavigationGraph graph)
        {
            DebugRenderer.clearGroup("NavGraph");

            Vector3 cubeOffset = new Vector3(0.0f, 0.5f, 0.0f);
            mLastCameraPos = Camera.main.transform.position;
            Vector2i center = graph.getCellIndices(mLastCameraPos);
            Vector2i minIndices = center - new Vector2i(1, 1);
            Vector2i maxIndices = center + new Vector2i(1, 1);
            minIndices.x = Mathf.Clamp(minIndices.x, 0, NavigationGraph.CellCount - 1);
            minIndices.y = Mathf.Clamp(minIndices.y, 0, NavigationGraph.CellCount - 1);
            maxIndices.x = Mathf.Clamp(maxIndices.x, 0, NavigationGraph.CellCount - 1);
            maxIndices.y = Mathf.Clamp(maxIndices.y, 0, NavigationGraph.CellCount - 1);

            for (int cellX = minIndices.x; cellX <= maxIndices.x; ++cellX)
            {
                for (int cellY = minIndices.y; cellY <= maxIndices.y; ++cellY)
                {
                    List<NavigationNode> nodes = graph.getCell(cellX, cellY).getNodes();
                    Color color = ((cellX + cellY) % 2 != 0) ? Color.gray : Color.white;
                    foreach (var node in nodes)
                    {
                        int blockers = node.getBlockerCount();
                        Color nodeColor = color;
                        // Inactive nodes turn red; more than one blocker halves every colour
                        // component, alpha included, so one blocker shows only as red while two or
                        // more give a dimmer red. Tagged nodes lose 0.5 of blue, e.g. white
                        // becomes (1, 1, 0.5).
                        if (!node.isActive())
                        {
                            nodeColor = Color.red;
                        }
                        if (blockers > 1)
                        {
                            nodeColor *= 0.5f;
                        }
                        if (node.getTag() != null)
                        {
                            nodeColor.b -= 0.5f;
                        }

                        DebugRenderer.addCube("NavGraph", node.getPosition() + cubeOffset, nodeColor, 0.5f);
                        // Lines go from every node to each of its links, so a two-way link is
                        // drawn once from each end.
                        foreach (var link in node.getLinks())
                        {
                            DebugRenderer.addLine("NavGraph", node.getPosition() + cubeOffset, link.getPosition() + cubeOffset, Color.black, 0.1f);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws the character as a yellow cube and the path nodes as blue cubes chained by blue
        /// lines starting at the character, then a yellow line and cube to the target; with a null
        /// path the yellow line runs straight from the character.
        /// </summary>
        public void renderPath(Character character, NavigationPath path)
        {
            DebugRenderer.clearGroup("NavPath");

            Vector3 cubeOffset = new Vector3(0.0f, 0.5f, 0.0f);
            DebugRenderer.addCube("NavPath", character.getPosition() + cubeOffset, Color.yellow, 0.5f);

            Vector3 lastPos = character.getPosition();
            if (path != null)
            {
                foreach (var node in path.getNodes())
                {
                    DebugRenderer.addCube("NavPath", node.getPosition() + cubeOffset, Color.blue, 0.5f);
                    DebugRenderer.addLine("NavPath", node.getPosition() + cubeOffset, lastPos + cubeOffset, Color.blue, 0.2f);
                    lastPos = node.getPosition();
                }
            }


            if (character.getTarget() != null)
            {
                DebugRenderer.addLine("NavPath", lastPos + cubeOffset, character.getTargetPosition() + cubeOffset, Color.yellow, 0.2f);
                DebugRenderer.addCube("NavPath", character.getTargetPosition() + cubeOffset, Color.yellow, 0.5f);
            }
        }

        /// <summary>
        /// Open nodes are drawn yellow and then closed nodes red; minOpenNode must not be null and
        /// is marked by a larger green cube.
        /// </summary>
        public void renderAStar(Dictionary<NavigationNode, AStarNode> openNodes, Dictionary<NavigationNode, AStarNode> closedNodes, AStarNode minOpenNode)
        {
            DebugRenderer.clearGroup("AStar");

            Vector3 cubeOffset = new Vector3(0.0f, 0.5f, 0.0f);
            foreach (var node in openNodes.Keys)
            {
                DebugRenderer.addCube("AStar", node.getPosition() + cubeOffset, Color.yellow, 0.4f);
            }
            foreach (var node in closedNodes.Keys)
            {
                DebugRenderer.addCube("AStar", node.getPosition() + cubeOffset, Color.red, 0.4f);
            }

            DebugRenderer.addCube("AStar", minOpenNode.getPosition() + cubeOffset, Color.green, 0.75f);
        }

        public void toggle()
        {
            mEnabled = !mEnabled;
        }

        /// <summary>
        /// Messages are prefixed with the character's string form in brackets.
        /// </summary>
        public void logAi(Character character, string message)
        {
            if (mDebugAiMessages)
            {
                if (character.isSelected() || !mDebugAiSelectionOnly)
                {
                    Debug.Log("[" + character + "] " + message);
                }
            }
        }

        public bool isDebugCamera()
        {
            return mDebugCamera;
        }

        public bool isHideAllTops()
        {
            return mHideAllTops;
        }

        public bool isHideConnections()
        {
            return mHideConnections;
        }

        public bool showExtraDescriptionInfo()
        {
            return mExtraDescriptionInfo;
        }

        public bool inexpensiveBuildings()
        {
            return mInexpensiveBuildings;
        }

        public bool is100PercentInterceptionChance()
        {
            return m100PercentInterceptionChance;
        }

        /// <summary>
        /// Renders only when the A* switch is on and the character is the current selection.
        /// </summary>
        public void onAStar(Character character, Dictionary<NavigationNode, AStarNode> openNodes, Dictionary<NavigationNode, AStarNode> closedNodes, AStarNode minOpenNode)
        {
            if (mRenderAStar && Selection.getSelected() == character)
            {
                renderAStar(openNodes, closedNodes, minOpenNode);
            }
        }
    }
}
