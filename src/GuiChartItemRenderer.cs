/*
 * Draws a line chart for one chart item on the immediate-mode GUI. render first draws the
 * background box and the axis labels with GUI calls. It then draws gray grid lines and one colored
 * polyline for each enabled stat with low-level GL triangle strips. The scale comes from the
 * largest value among enabled stats, rounded up by calculateMax. Every drawSegment call must sit
 * between beginDrawLine and endDrawLine, which share the single material held in mMaterial.
 */
using UnityEngine;

namespace Planetbase
{
    public class GuiChartItemRenderer : GuiWindowItem
    {
        /// <summary>
        /// Shared line material; beginDrawLine overwrites its color before every batch, so the grid
        /// and each stat line get their own color.
        /// </summary>
        private Material mMaterial = ResourceList.getInstance().Materials.ChartLine;

        public void render(GuiRenderer guiRenderer, GuiWindow window, GuiChartItem item, float x, float y)
        {
            var data = item.getData();

            // The chart is inset three icon margins from each window edge, then shifted right by
            // one margin.
            float inset = GuiStyles.getIconMargin() * 3f;
            float width = window.getWidth() - inset * 2f;
            float height = item.getHeight();
            x += GuiStyles.getIconMargin();

            // Background box
            GUI.Box(
                new Rect(x, y, width, height),
                string.Empty,
                guiRenderer.getBoxStyle(FontSize.Normal)
                );

            // Find scale
            int max = 1;
            int length = 0;
            foreach (var pair in data)
            {
                if (item.isStatEnabled(pair.Key))
                {
                    int countMax = pair.Value.getMax();
                    if (countMax > max)
                    {
                        max = countMax;
                    }
                    if (pair.Value.getList().Count > length)
                    {
                        length = pair.Value.getList().Count;
                    }
                }
            }

            // Round maximum up
            max = calculateMax(max);
            // Both axis labels use integer division, so 2300 shows as 2K and an odd max such as
            // 150 gives a half label of 75.
            int half = max / 2;
            string maxText = max >= 1000 ? (max / 1000).ToString() + "K" : max.ToString();
            string halfText = half >= 1000 ? (half / 1000).ToString() + "K" : half.ToString();
            GUIStyle labelStyle = guiRenderer.getLabelStyle();
            float maxTextWidth = labelStyle.CalcSize(new GUIContent(maxText)).x;
            float halfTextWidth = labelStyle.CalcSize(new GUIContent(halfText)).x;
            var zeroSize = labelStyle.CalcSize(new GUIContent("0"));
            // Top of the zero label, placed so the label ends at the bottom of the box.
            float bottom = y + item.getHeight() - zeroSize.y;

            // Label
            GUI.Label(new Rect(x - maxTextWidth, y, 100f, 100f), maxText, labelStyle);
            GUI.Label(new Rect(x - halfTextWidth, y + item.getHeight() * 0.5f - zeroSize.y * 0.5f, 100f, 100f), halfText, labelStyle);
            GUI.Label(new Rect(x - zeroSize.x, bottom, 100f, 100f), "0", labelStyle);

            int segments = 8;
            // Centered text lets each 40-pixel-wide day label sit on its grid line at x plus 25,
            // 50 or 75 percent of the width, minus 20.
            labelStyle.alignment = TextAnchor.UpperCenter;
            string day = StringList.get("charts_day_initial");
            float lineHeight = labelStyle.CalcSize(new GUIContent("100")).y;
            // With 8 segments the three labels read 6, 4 and 2 followed by the localized day
            // suffix, from left to right.
            GUI.Label(new Rect(x + width * 0.25f - 20f, bottom + lineHeight, 40f, 25f), Mathf.RoundToInt(segments * 0.75f) + day, labelStyle);
            GUI.Label(new Rect(x + width * 0.5f - 20f, bottom + lineHeight, 40f, 25f), Mathf.RoundToInt(segments * 0.5f) + day, labelStyle);
            GUI.Label(new Rect(x + width * 0.75f - 20f, bottom + lineHeight, 40f, 25f), Mathf.RoundToInt(segments * 0.25f) + day, labelStyle);

            // GUI rectangles measure y down from the top of the screen, but GL.LoadPixelMatrix
            // measures it up from the bottom, so y is flipped to the chart's bottom edge for the
            // GL pass.
            y = Screen.height - y - item.getHeight();

            // Segments
            beginDrawLine(Color.gray);
            float sizeMargin = GuiStyles.getIconMargin() * 0.5f;
            float lineSize = item.getHeight() * 0.0025f;
            float graphWidth = width - sizeMargin * 2f;
            float graphHeight = height - sizeMargin * 2f;
            float graphX = x + sizeMargin;
            float graphY = y + sizeMargin;
            // Steps 0.25, 0.5 and 0.75 give three horizontal lines here and three vertical lines
            // below, splitting the plot into a four-by-four grid.
            for (float step = 0.25f; step < 1f; step += 0.25f)
            {
                drawSegment(new Vector2(graphX, graphY + graphHeight * step), new Vector2(graphX + graphWidth, graphY + graphHeight * step), lineSize);
            }
            for (float step = 0.25f; step < 1f; step += 0.25f)
            {
                drawSegment(new Vector2(graphX + graphWidth * step, graphY), new Vector2(graphX + graphWidth * step, graphY + graphHeight), lineSize);
            }
            endDrawLine();

            // Data
            int i = 0;
            foreach (var pair in data)
            {
                if (item.isStatEnabled(pair.Key))
                {
                    var color = GuiStyles.UiColorMain;
                    // The default color is replaced by a matching resource type's stats color,
                    // then by a matching specialization's color scaled by two if the key names a
                    // specialization.
                    var resourceType = TypeList<ResourceType, ResourceTypeList>.find(pair.Key);
                    if (resourceType != null)
                    {
                        color = resourceType.getStatsColor();
                    }
                    var specialization = TypeList<Specialization, SpecializationList>.find(pair.Key);
                    if (specialization != null)
                    {
                        color = specialization.getColor() * 2f;
                    }
                    renderHistory(color, inset, max, window, item, x, y, pair.Value);
                    i++;
                }
            }
        }

        /// <summary>
        /// Rounds up to the next multiple of 10, or of 100 from 100 on, and always returns more
        /// than the input: 45 gives 50, 237 gives 300, 100 gives 200, and 1 gives 10.
        /// </summary>
        public int calculateMax(int max)
        {
            int step = max >= 100 ? 100 : 10;
            return max / step * step + step;
        }

        /// <summary>
        /// Plots one history as connected segments, one per pair of neighbouring samples, spread
        /// evenly across the plot width. Lists with fewer than two samples draw nothing.
        /// </summary>
        private void renderHistory(Color color, float margin, float max, GuiWindow window, GuiChartItem item, float x, float y, CountHistory history)
        {
            float sizeMargin = GuiStyles.getIconMargin() * 0.5f;
            var list = history.getList();
            int length = list.Count;
            beginDrawLine(color);
            float width = window.getWidth() - margin * 2f - sizeMargin * 2f;
            float height = item.getHeight() - sizeMargin * 2f;
            // For 9 samples over a 400-pixel plot, stepX is 50.
            float stepX = width / (length - 1);
            float stepY = height / max;
            // Twice the relative thickness of the grid lines.
            float lineSize = height * 0.005f;
            var position = new Vector2(x + sizeMargin, y + sizeMargin);
            for (int i = 0; i < list.Count - 1; ++i)
            {
                // Negative samples are clamped to zero so the line never drops below the chart's
                // bottom edge.
                int value = Mathf.Max(list[i], 0);
                int nextValue = Mathf.Max(list[i + 1], 0);
                var point = position + new Vector2(i * stepX, value * stepY);
                var nextPoint = position + new Vector2((i + 1) * stepX, nextValue * stepY);
                drawSegment(point, nextPoint, lineSize);
            }
            endDrawLine();

        }

        /// <summary>
        /// SetPass must come before GL.Begin for the material and its new color to apply. The
        /// pushed pixel matrix lets vertices be given in screen pixels and is restored by
        /// endDrawLine.
        /// </summary>
        private void beginDrawLine(Color color)
        {
            mMaterial.color = color;
            mMaterial.SetPass(0);

            GL.PushMatrix();
            GL.LoadPixelMatrix();
            GL.Begin(GL.TRIANGLE_STRIP);
        }

        private void endDrawLine()
        {
            GL.End();
            GL.PopMatrix();
        }

        /// <summary>
        /// Turns a segment into a quad by rotating its unit direction a quarter turn and offsetting
        /// both ends by size on each side, so the band is 2 × size thick. The four vertices are
        /// emitted in triangle-strip order.
        /// </summary>
        private void drawSegment(Vector2 a, Vector2 b, float size)
        {
            var direction = (b - a).normalized;
            direction = new Vector2(-direction.y, direction.x);
            var firstVertex1 = a - direction * size;
            var secondVertex1 = a + direction * size;
            GL.Vertex(firstVertex1);
            GL.Vertex(secondVertex1);
            var secondVertex2 = b - direction * size;
            var firstVertex2 = b + direction * size;
            GL.Vertex(secondVertex2);
            GL.Vertex(firstVertex2);
        }
    }
}
