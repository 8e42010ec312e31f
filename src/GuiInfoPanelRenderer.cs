/*
 * Draws the information panel for the current selection inside a big box. The header holds a title
 * that shrinks if too wide, a subtitle and an icon, with up to three small buttons packed leftward
 * from the top-right corner. Below it, the sections are laid out top to bottom with a running y
 * cursor: production diagram, resource slots, indicators, pending resources, production choice,
 * description items and the main description. Each section advances y only when it is actually
 * drawn. Button clicks are passed back through the callbacks given to render, and render returns
 * false on every path.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Planetbase
{
    public class GuiInfoPanelRenderer
    {
        private GuiRenderer mGuiRenderer;
        /// <summary>
        /// Number of resource slots per row in renderSlots. Its wrap test compares against 14,
        /// which is this value minus one.
        /// </summary>
        public const float ResourceColumns = 15f;
        public GuiInfoPanelRenderer(GuiRenderer guiRenderer)
        {
            mGuiRenderer = guiRenderer;
        }

        public bool render(GuiInfoPanel panel, GuiDefinitions.Callback helpCallback, GuiDefinitions.Callback closeCameraCallback, GuiDefinitions.Callback panelCallback, float baseline)
        {
            float iconSize = GuiStyles.getIconSize();
            float margin = GuiStyles.getIconMargin();
            GUIStyle titleStyle = new GUIStyle(mGuiRenderer.getLabelStyle(FontSize.Large, FontStyle.Bold, TextAnchor.UpperLeft, FontType.Normal));
            GUIStyle subtitleStyle = new GUIStyle(mGuiRenderer.getLabelStyle(FontSize.Normal, FontStyle.Bold, TextAnchor.UpperLeft, FontType.Normal));

            var rect = panel.getRect(baseline);
            var relatedPanel = panel.getRelatedPanel();
            mGuiRenderer.renderBigBox(rect, false, false);

            float x1 = rect.x + margin;
            float x2 = rect.x + margin * 2f + iconSize;
            // Title width leaves room for the icon and the help button, losing another half icon
            // for each extra header button, so the title does not run under them.
            float width = rect.width - iconSize * 2.5f;
            if (panel.getSelectable().isCloseCameraAvailable())
            {
                width -= iconSize * 0.5f;
            }
            if (relatedPanel != ModuleType.Panel.Invalid)
            {
                width -= iconSize * 0.5f;
            }

            // Title
            var titleContent = new GUIContent(panel.getTitle());
            // Shrinks the font once to 90 percent using integer math, for example 20 to 18. A
            // title that is still too wide is not reduced further.
            if (titleStyle.CalcSize(titleContent).x > width)
            {
                titleStyle.fontSize = titleStyle.fontSize * 9 / 10;
            }
            GUI.Label(new Rect(x2, rect.y + margin, width, iconSize), panel.getTitle(), titleStyle);

            // Subtitle
            GUI.Label(new Rect(x2, rect.y + iconSize * 0.5f + margin, width, iconSize), panel.getSubtitle(), subtitleStyle);

            // Icon
            GUI.DrawTexture(new Rect(rect.x + margin, rect.y + margin, iconSize, iconSize), ResourceList.getInstance().Ui.IconBig);
            // Drawn over the frame texture in the same rectangle, so the frame must be drawn
            // first.
            GUI.DrawTexture(new Rect(rect.x + margin, rect.y + margin, iconSize, iconSize), panel.getIcon());

            // Buttons
            float y = rect.y + iconSize + margin * 2f;
            float resourceSize = iconSize * 0.5f;
            float iconSizeSmall = iconSize * 0.5f;
            // Height of one small-icon row plus half a margin, used to step y past single-row
            // sections.
            float iconSmallOffset = iconSizeSmall + margin * 0.5f;
            // Rightmost button slot. With iconSize 64 and margin 8 it sits 40 pixels left of the
            // panel's right edge.
            float iconSmallX = rect.x + rect.width - iconSize * 0.5f - margin * 1f;
            float buttonSize = iconSize * 0.5f;
            var helpItem = panel.getHelpItem();
            if (helpItem != null)
            {
                var helpIcon = ResourceList.StaticIcons.Help;
                var sound = SoundList.getInstance().ButtonClickInfo;
                if (mGuiRenderer.renderButton(new Rect(iconSmallX, rect.y + margin, buttonSize, buttonSize), helpIcon, sound))
                {
                    helpCallback(helpItem.getId());
                }
            }
            if (panel.getSelectable().isCloseCameraAvailable())
            {
                // Each later button moves one button width plus 0.2 margin to the left. This
                // happens whether or not the help button was drawn, so the rightmost slot stays
                // empty when there is no help item.
                iconSmallX -= buttonSize + margin * 0.2f;
                var closeCameraIcon = ResourceList.StaticIcons.Camera;
                if (mGuiRenderer.renderButton(new Rect(iconSmallX, rect.y + margin, buttonSize, buttonSize), closeCameraIcon, null))
                {
                    closeCameraCallback(panel.getSelectable());
                }
            }
            if (relatedPanel != ModuleType.Panel.Invalid)
            {
                iconSmallX -= buttonSize + margin * 0.2f;
                if (mGuiRenderer.renderButton(new Rect(iconSmallX, rect.y + margin, buttonSize, buttonSize), getPanelContent(relatedPanel), SoundList.getInstance().ButtonClickInfo))
                {
                    onPanelCallback(panelCallback, relatedPanel);
                }
            }

            // Production diagram
            bool production = panel.needsProductionDiagram();
            if (production)
            {
                renderProductionDiagram(x1, y, resourceSize, panel);
                y += iconSmallOffset;
            }

            // Resources
            var resourceContainer = panel.getResourceContainer();
            if (resourceContainer != null)
            {
                // With a production diagram and at most 6 slots, the slots are right-aligned on
                // the diagram's row, one row above the current y, and y does not advance. With
                // capacity 4, iconSize 64 and margin 8, they start 140 pixels left of the right
                // edge.
                if (production && resourceContainer.getCapacity() <= 6)
                {
                    float condensedX = rect.x + rect.width - resourceContainer.getCapacity() * iconSize * 0.5f - margin * 1.5f;
                    renderSlots(resourceContainer.getResources(), condensedX, y - iconSmallOffset, resourceContainer.getCapacity(), StringList.get("contains"));
                }
                else
                {
                    renderSlots(resourceContainer.getResources(), x1, y, resourceContainer.getCapacity(), StringList.get("contains"));
                    y += iconSmallOffset;
                }
            }

            // Indicators
            var indicators = panel.getIndicators();
            float x3 = rect.x + margin;
            float maxIndicatorHeight = 0f;
            if (indicators != null)
            {
                float indicatorSize = iconSize * 0.5f;
                foreach (var indicator in indicators)
                {
                    if ((indicator != null) && indicator.isValidValue())
                    {
                        // Horizontal indicators stack full-width rows and advance y. Vertical ones
                        // sit side by side and advance x3, and their shared height is added to y
                        // once after the loop.
                        if (indicator.getOrientation() == IndicatorOrientation.Horizontal)
                        {
                            var indicatorRect = new Rect(x3, y, rect.width - margin * 2.5f, indicatorSize);
                            mGuiRenderer.renderIndicator(indicatorRect, indicator, subtitleStyle);
                            y += indicatorSize + margin * 0.5f;
                        }
                        else
                        {
                            var indicatorRect = new Rect(x3, y, rect.width / indicators.Count, rect.height * 0.5f);
                            // Overrides the width computed from the indicator count. Every
                            // vertical indicator is 0.7 icon wide and half the panel high.
                            indicatorRect.width = iconSize * 0.7f;
                            mGuiRenderer.renderIndicatorVertical(indicatorRect, indicator, subtitleStyle);
                            x3 += indicatorRect.width + margin;
                            maxIndicatorHeight = indicatorRect.height + margin * 0.5f;
                        }
                    }
                }
            }
            y += maxIndicatorHeight;

            // Pending resources
            var pendingResources = panel.getPendingResources();
            // A panel with no pending resources but with pending products shows those products in
            // the same slot.
            if (pendingResources == null && panel.getPendingProducts() != null)
            {
                // Convert pending products into pending resources
                pendingResources = new ResourceAmounts(panel.getPendingProducts());
            }
            if (pendingResources != null && pendingResources.getCount() > 0)
            {
                y += margin;
                mGuiRenderer.renderResourceAmounts(pendingResources, x1, y, 4);
                y += iconSmallOffset * 2.5f;
            }

            // Production selection
            if (panel.isAlternativeProduction() && (panel.getPendingResources() == null))
            {
                var productionItems = panel.getProduction();
                // A choice is only offered when there are at least two products.
                if ((productionItems != null) && productionItems.Count > 1)
                {
                    y += margin * 0.5f;
                    renderProductionSelection(x1, y, productionItems, panel.getComponent());
                    y += iconSize + margin;
                }
            }

            // Descriptions
            float maxHeight = 0f;
            var descriptions = panel.getDescriptionItems();
            if (descriptions != null)
            {
                float totalWidth = 0f;
                float height = iconSize * 0.5f;
                int j = 0;
                foreach (var description in descriptions)
                {
                    // Description items run left to right, and each call returns the width it
                    // used. Their row height is a fixed half icon, added only if at least one item
                    // was drawn.
                    float descriptionWidth = mGuiRenderer.renderDescriptionItem(rect.x + margin + totalWidth, y, description);
                    totalWidth += descriptionWidth + margin;
                    maxHeight = height;
                    j++;
                }
            }
            y += maxHeight;
            y += margin * 0.5f;

            // Debug
            if (Singleton<DebugManager>.getInstance().showExtraDescriptionInfo())
            {
                // Moves the main description 450 pixels up while the debug manager's extra
                // description info is on.
                y -= 450f;
            }

            // Main description
            GUI.Label(new Rect(x1, y, rect.width - iconSize * 0.5f, rect.height * 0.7f), panel.getDescription(), subtitleStyle);
            return false;
        }

        /// <summary>
        /// Lays out a left-to-right flow: consumed resources, a transform arrow, an optional
        /// operator icon followed by another arrow, then the products. x advances by one size per
        /// icon. With consumption present and an operator, both arrows appear. With only an
        /// operator, the diagram starts at the operator icon.
        /// </summary>
        private void renderProductionDiagram(float x, float y, float size, GuiInfoPanel panel)
        {
            var consumption = panel.getResourceConsumption();
            var production = panel.getProduction();
            var operatorSpecialization = panel.getOperatorSpecialization();
            float sizeX = size;
            float sizeY = size;

            if (consumption != null)
            {
                mGuiRenderer.renderResourceConsumption(consumption, x, y, StringList.get("consumes"), panel.isAlternativeConsumption());
                x += consumption.Count * sizeX;
                if (panel.isAlternativeConsumption())
                {
                    // Alternative consumption adds half a slot between each pair of inputs: 3
                    // inputs advance x by 3 + 1 sizes.
                    x += (consumption.Count - 1f) * sizeX * 0.5f;
                }
            }
            if ((consumption != null) || (production != null))
            {
                if ((consumption != null) || (operatorSpecialization == null))
                {
                    GUI.DrawTexture(new Rect(x, y, sizeX, sizeY), ResourceList.getInstance().TextureTransform);
                    x += sizeX;
                }
                if (operatorSpecialization != null)
                {
                    string tooltip = StringList.get("tooltip_operator") + " " + operatorSpecialization.getName();
                    mGuiRenderer.renderIcon(x, y, GuiStyles.getIconSizeSmall(), operatorSpecialization.getIcon(), tooltip);
                    x += sizeX;
                    GUI.DrawTexture(new Rect(x, y, sizeX, sizeY), ResourceList.getInstance().TextureTransform);
                    x += sizeX;
                }
            }
            if (panel.isAlternativeProduction())
            {
                // For a switchable producer, only the currently selected product is shown, picked
                // by the component's produced-item index.
                var item = production[panel.getComponent().getProducedItemIndex()];
                mGuiRenderer.renderIcon(x, y, GuiStyles.getIconSizeSmall(), item.getIcon(), item.getName());
            }
            else
            {
                mGuiRenderer.renderItemProduction(production, x, y, StringList.get("produces"));
            }
        }

        /// <summary>
        /// Draws totalSlots slot frames. Slots beyond the resource list are drawn empty with no
        /// tooltip. Slots shrink to 4/5 of the small icon size when there are more than 10.
        /// </summary>
        private void renderSlots(List<Resource> resources, float x, float y, int totalSlots, string hint)
        {
            int size = (totalSlots <= 10) ? GuiStyles.getIconSizeSmall() : (GuiStyles.getIconSizeSmall() * 4 / 5);
            int count = (resources != null) ? resources.Count : 0;
            int row = 0;
            int column = 0;
            for (int i = 0; i < totalSlots; i++)
            {
                var resource = (i >= count) ? null : resources[i];
                var icon = (i >= count) ? null : resources[i].getIcon();
                string text = (i >= count) ? string.Empty : resources[i].getName();
                if ((resource != null) && (resource.getSubtype() != ResourceSubtype.None))
                {
                    text = text + " (" + resources[i].getSubtitle() + ")";
                }
                // The hint prefix is added only to filled slots, so empty slots keep an empty
                // tooltip.
                if (hint != null && (text.Length > 0))
                {
                    text = hint + ": " + text;
                }
                mGuiRenderer.renderIcon(x + column * size, y + row * size, size, icon, text, ResourceList.getInstance().TextureSlot);
                column++;
                // Wraps after every 15th slot. With 20 slots, row 0 holds columns 0–14 and row 1
                // holds columns 0–4. Drawing stops after 10 full rows, so at most 150 slots
                // appear.
                if (i % ResourceColumns == 14f)
                {
                    column = 0;
                    row++;
                    if (row >= 10)
                    {
                        break;
                    }
                }
            }
        }

        private void renderProductionSelection(float x, float y, List<ProductionItem> production, ConstructionComponent component)
        {
            int i = 0;
            float size = GuiStyles.getIconSize();
            foreach (var item in production)
            {
                bool isEnabled = true;
                if (item.getBotType() != null)
                {
                    isEnabled = Singleton<TechManager>.getInstance().isBotSpecializationEnabled(item.getBotType());
                }
                // Disables the button while the item needs a bot specialization that TechManager
                // reports as not enabled. GUI.enabled is reset to true at the end of each loop
                // pass.
                GUI.enabled = isEnabled;
                var tooltip = item.getName();
                if (!isEnabled)
                {
                    tooltip = tooltip + " (" + StringList.get("tech_required") + ")";
                }
                if (mGuiRenderer.renderBigButton(new Rect(x, y, size, size), mGuiRenderer.getContent(null, item.getIcon(), tooltip), FontSize.Huge))
                {
                    // A click stores the chosen index, consumes the event and ends the loop, so
                    // the buttons after it are skipped for this frame.
                    component.setProducedItemIndex(i);
                    Event.current.Use();
                    break;
                }
                if (component.getProducedItemIndex() == i)
                {
                    // Highlight overlay drawn on top of the button for the currently selected
                    // product.
                    GUI.DrawTexture(new Rect(x, y, size, size), ResourceList.getInstance().Ui.ButtonBigHighlight);
                }
                x += size * 1.5f;
                i++;
                GUI.enabled = true;
            }
        }

        /// <summary>
        /// Creates the window that belongs to the related panel and hands it to the callback. Other
        /// panel values do nothing.
        /// </summary>
        private void onPanelCallback(GuiDefinitions.Callback panelCallback, ModuleType.Panel panel)
        {
            switch (panel)
            {
                case ModuleType.Panel.LandingPermissions:
                    panelCallback.Invoke(new GuiLandingPermissions());
                    break;

                case ModuleType.Panel.SecurityControls:
                    panelCallback.Invoke(new GuiSecurityWindow());
                    break;

                case ModuleType.Panel.ManufacturingLimits:
                    panelCallback.Invoke(new GuiManufactureLimitsWindow());
                    break;
            }
        }

        /// <summary>
        /// Builds the icon and tooltip for the related-panel button. The tooltip adds the panel's
        /// shortcut key (F5, F6 or F7) in highlighted text. Invalid and any unlisted value return
        /// null.
        /// </summary>
        private GUIContent getPanelContent(ModuleType.Panel panel)
        {
            switch (panel)
            {
                case ModuleType.Panel.LandingPermissions:
                    return newContent(ResourceList.StaticIcons.LandingPermissions, "landing_permissions", KeyCode.F5);

                case ModuleType.Panel.SecurityControls:
                    return newContent(ResourceList.StaticIcons.Security, "security_controls", KeyCode.F6);

                case ModuleType.Panel.ManufacturingLimits:
                    return newContent(TypeList<ModuleType, ModuleTypeList>.find<ModuleTypeFactory>().getIcon(), "manufacture_limits", KeyCode.F7);

                case ModuleType.Panel.Invalid:
                    return null;
            }
            return null;
        }
        private GUIContent newContent(Texture2D icon, string textKey, KeyCode shortcut)
        {
            return new GUIContent(null, icon, StringList.get(textKey) + " (" + Util.buildHighlighted(Util.keycodeToString(shortcut)) + ")");
        }
    }
}
