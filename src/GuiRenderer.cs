using System.Collections.Generic;
using UnityEngine;

namespace Planetbase
{
	/// <summary>
	/// Draws windows, buttons, icons, indicators and resource lists with the engine's immediate-mode
	/// GUI, so its methods are called on every GUI pass.
	/// </summary>
	public class GuiRenderer
	{
		private GuiChartItemRenderer mChartItemRenderer = new GuiChartItemRenderer();

		/// <summary>
		/// Size of a big menu button: twice the font's height, six times as wide.
		/// </summary>
		public static Vector2 getMenuButtonSize(FontSize fontSize)
		{
			float height = GuiStyles.getFontSize(fontSize) * 2.0f;
			return new Vector2(height * 6.0f, height);
		}

		public GUIStyle getLabelStyle()
		{
			return Singleton<GuiStyles>.getInstance().getLabelStyle();
		}

		public GUIStyle getLabelStyle(FontSize fontSize, FontStyle fontStyle, TextAnchor alignment, FontType fontType)
		{
			return Singleton<GuiStyles>.getInstance().getLabelStyle(fontSize, fontStyle, alignment, fontType);
		}

		public GUIStyle getBoxStyle(FontSize fontSize)
		{
			return getLabelStyle(fontSize, FontStyle.Bold, TextAnchor.UpperCenter, FontType.Normal);
		}

		public GUIContent getContent(string text, Texture icon, string tooltip)
		{
			return new GUIContent(text, icon, tooltip);
		}

		#region Buttons
		public bool renderBackButton()
		{
			return renderBackButton(new Vector2(Screen.width * 0.5f, Screen.height - getMenuButtonSize(FontSize.Huge).y * 2.0f));
		}

		/// <summary>
		/// The position is the top centre of the button.
		/// </summary>
		public bool renderBackButton(Vector2 position)
		{
			Vector2 size = getMenuButtonSize(FontSize.Huge);
			return renderBigButton(new Rect(position.x - size.x * 0.5f, position.y, size.x, size.y), StringList.get("back"), FontSize.Huge);
		}

		public bool renderBigButton(Rect rect, string text, FontSize fontSize)
		{
			return renderBigButton(rect, new GUIContent(text), fontSize);
		}

		public bool renderBigButton(Rect rect, GUIContent content, FontSize fontSize)
		{
			return GUI.Button(rect, content, getLabelStyle(fontSize, FontStyle.Bold, TextAnchor.MiddleCenter, FontType.Title));
		}

		public bool renderButton(Rect rect, Texture2D icon, SoundDefinition sound)
		{
			return renderButton(rect, new GUIContent(null, icon, null), sound);
		}

		/// <summary>
		/// A click plays the sound, when there is one.
		/// </summary>
		public bool renderButton(Rect rect, GUIContent content, SoundDefinition sound)
		{
			if (GUI.Button(rect, content, getLabelStyle(FontSize.Normal, FontStyle.Normal, TextAnchor.MiddleCenter, FontType.Normal)))
			{
				playSound(sound);
				return true;
			}
			return false;
		}
		#endregion // Buttons

		#region Panels
		/// <summary>
		/// The box is drawn inverted or normal; a highlighted box gets the highlight on top.
		/// </summary>
		public void renderBigBox(Rect rect, bool inverted, bool highlighted)
		{
			UiIcons ui = ResourceList.getInstance().Ui;
			GUI.DrawTexture(rect, inverted ? ui.BigBoxInverted : ui.BigBox);
			if (highlighted)
			{
				GUI.DrawTexture(rect, ui.ButtonBigHighlight);
			}
		}

		public void renderIcon(float x, float y, int size, Texture icon, string tooltip)
		{
			renderIcon(x, y, size, icon, tooltip, null);
		}

		/// <summary>
		/// The background, if any, is drawn under the icon; an empty slot has no icon.
		/// </summary>
		public void renderIcon(float x, float y, int size, Texture icon, string tooltip, Texture background)
		{
			Rect rect = new Rect(x, y, size, size);
			if (background != null)
			{
				GUI.DrawTexture(rect, background);
			}
			GUI.Label(rect, getContent(null, icon, tooltip), getLabelStyle());
		}

		/// <summary>
		/// Icon and text on one half-icon-high row; returns the width used.
		/// </summary>
		public float renderDescriptionItem(float x, float y, DescriptionItem item)
		{
			int size = GuiStyles.getIconSizeSmall();
			GUIStyle style = getLabelStyle(FontSize.Normal, FontStyle.Normal, TextAnchor.MiddleLeft, FontType.Normal);
			GUIContent content = getContent(item.getText(), null, item.getTooltip());
			float textWidth = style.CalcSize(content).x;
			renderIcon(x, y, size, item.getIcon(), item.getTooltip());
			GUI.Label(new Rect(x + size, y, textWidth, size), content, style);
			return size + textWidth;
		}

		/// <summary>
		/// Icons in rows of the given number of columns, each followed by its amount.
		/// </summary>
		public void renderResourceAmounts(ResourceAmounts resourceAmounts, float x, float y, int columns)
		{
			int size = GuiStyles.getIconSizeSmall();
			GUIStyle style = getLabelStyle(FontSize.Normal, FontStyle.Bold, TextAnchor.MiddleLeft, FontType.Normal);
			for (int i = 0; i < resourceAmounts.getCount(); ++i)
			{
				ResourceAmount resourceAmount = resourceAmounts.getAmount(i);
				float cellX = x + (i % columns) * size * 2.0f;
				float cellY = y + (i / columns) * size;
				renderIcon(cellX, cellY, size, resourceAmount.getResourceType().getIcon(), resourceAmount.getResourceType().getName());
				GUI.Label(new Rect(cellX + size, cellY, size, size), resourceAmount.getAmount().ToString(), style);
			}
		}

		/// <summary>
		/// Consumed resources left to right; alternatives (any one of them) are half an icon apart.
		/// </summary>
		public void renderResourceConsumption(List<ResourceType> consumption, float x, float y, string hint, bool alternative)
		{
			int size = GuiStyles.getIconSizeSmall();
			foreach (ResourceType resourceType in consumption)
			{
				renderIcon(x, y, size, resourceType.getIcon(), hint + ": " + resourceType.getName());
				x += alternative ? size * 1.5f : size;
			}
		}

		public void renderItemProduction(List<ProductionItem> production, float x, float y, string hint)
		{
			int size = GuiStyles.getIconSizeSmall();
			foreach (ProductionItem item in production)
			{
				renderIcon(x, y, size, item.getIcon(), hint + ": " + item.getName());
				x += size;
			}
		}
		#endregion // Panels

		#region Indicators
		/// <summary>
		/// Icon on the left, then the bar filled by the indicator's ratio in its colour, with its name
		/// and value on it.
		/// </summary>
		public void renderIndicator(Rect rect, Indicator indicator, GUIStyle style)
		{
			float iconSize = rect.height;
			float margin = GuiStyles.getIconMargin() * 0.5f;
			renderIcon(rect.x, rect.y, (int)iconSize, indicator.getIcon(), indicator.getTooltip());
			Rect bar = new Rect(rect.x + iconSize + margin, rect.y, rect.width - iconSize - margin, rect.height);
			renderBar(bar, indicator.getUiRatio(), indicator.getColor(), false);
			GUI.Label(bar, getContent(indicator.getName() + " " + indicator.getText(), null, indicator.getTooltip()), style);
		}

		/// <summary>
		/// Icon on top, then the bar filling upwards, with the value below it.
		/// </summary>
		public void renderIndicatorVertical(Rect rect, Indicator indicator, GUIStyle style)
		{
			float iconSize = rect.width;
			float textHeight = GuiStyles.getFontSize(FontSize.Normal) * 1.5f;
			renderIcon(rect.x, rect.y, (int)iconSize, indicator.getIcon(), indicator.getTooltip());
			Rect bar = new Rect(rect.x + iconSize * 0.25f, rect.y + iconSize, iconSize * 0.5f, rect.height - iconSize - textHeight);
			renderBar(bar, indicator.getUiRatio(), indicator.getColor(), true);
			GUI.Label(new Rect(rect.x, bar.y + bar.height, rect.width, textHeight), getContent(indicator.getText(), null, indicator.getTooltip()), style);
		}

		private void renderBar(Rect rect, float ratio, Color color, bool vertical)
		{
			Color previousColor = GUI.color;
			GUI.color = Color.gray;
			GUI.DrawTexture(rect, Texture2D.whiteTexture);
			GUI.color = color;
			if (vertical)
			{
				GUI.DrawTexture(new Rect(rect.x, rect.y + rect.height * (1.0f - ratio), rect.width, rect.height * ratio), Texture2D.whiteTexture);
			}
			else
			{
				GUI.DrawTexture(new Rect(rect.x, rect.y, rect.width * ratio, rect.height), Texture2D.whiteTexture);
			}
			GUI.color = previousColor;
		}
		#endregion // Indicators

		#region Windows
		/// <summary>
		/// Draws the window centred on the screen: a title row with the root item's icon and text,
		/// help and close buttons, then the root's children top to bottom, each taking its total
		/// height.
		/// </summary>
		public void renderWindow(GuiWindow window, GuiDefinitions.Callback onHelpCallback)
		{
			GuiLabelItem root = window.getRootItem();
			float margin = GuiStyles.getIconMargin();
			float width = window.getWidth();
			float height = root.calculateTotalHeight() + margin * 2.0f;
			Rect rect = new Rect((Screen.width - width) * 0.5f, (Screen.height - height) * 0.5f, width, height);
			renderBigBox(rect, false, false);

			float buttonSize = GuiStyles.getIconSizeSmall();
			float buttonX = rect.x + rect.width - buttonSize - margin;
			if (renderButton(new Rect(buttonX, rect.y + margin, buttonSize, buttonSize), new GUIContent(null, ResourceList.StaticIcons.Cancel, StringList.get("close")), null))
			{
				window.onCancel();
				return;
			}
			string helpId = window.getHelpId();
			if (helpId != null)
			{
				buttonX -= buttonSize + margin;
				if (renderButton(new Rect(buttonX, rect.y + margin, buttonSize, buttonSize), new GUIContent(null, ResourceList.StaticIcons.Help, StringList.get("help")), null))
				{
					onHelpCallback(helpId);
					return;
				}
			}
			GUIStyle titleStyle = getLabelStyle(FontSize.Large, FontStyle.Bold, TextAnchor.MiddleLeft, FontType.Title);
			GUI.Label(new Rect(rect.x + margin, rect.y + margin, buttonX - rect.x - margin * 2.0f, root.getHeight()), getContent(root.getText(), root.getIcon(), root.getTooltip()), titleStyle);

			renderChildren(window, root, rect.x + margin, rect.y + margin + root.getHeight() * 1.25f, width - margin * 2.0f, true);
		}

		/// <summary>
		/// Children are taken by index: a callback may rebuild the window's items while they are drawn.
		/// </summary>
		private void renderChildren(GuiWindow window, GuiWindowItem parent, float x, float y, float width, bool enabled)
		{
			List<GuiWindowItem> children = parent.getChildren();
			for (int i = 0; i < children.Count; ++i)
			{
				GuiWindowItem child = children[i];
				renderItem(window, child, x, y, width, enabled);
				y += child.calculateTotalHeight();
			}
		}

		private void renderItem(GuiWindow window, GuiWindowItem item, float x, float y, float width, bool enabled)
		{
			if (!item.isVisible())
			{
				return;
			}
			enabled = enabled && item.isEnabled();
			GUI.enabled = enabled;
			Rect rect = new Rect(x, y, width, item.getHeight());
			if (item is GuiRowItem)
			{
				// Children share the row's width in equal columns.
				List<GuiWindowItem> columns = item.getChildren();
				float columnWidth = width / ((GuiRowItem)item).getColumns();
				for (int i = 0; i < columns.Count; ++i)
				{
					renderItem(window, columns[i], x + i * columnWidth, y, columnWidth, enabled);
				}
				GUI.enabled = true;
				return;
			}

			if (item is GuiLabelItem)
			{
				renderLabel((GuiLabelItem)item, rect);
			}
			else if (item is GuiSectionItem)
			{
				GUI.Label(rect, ((GuiSectionItem)item).getText(), getLabelStyle(FontSize.Normal, FontStyle.Bold, TextAnchor.MiddleLeft, FontType.Title));
			}
			else if (item is GuiButtonItem)
			{
				GuiButtonItem button = (GuiButtonItem)item;
				float buttonWidth = Mathf.Min(width, getMenuButtonSize(FontSize.Large).x);
				Rect buttonRect = new Rect(x + (width - buttonWidth) * 0.5f, y, buttonWidth, item.getHeight());
				if (GUI.Button(buttonRect, new GUIContent(button.getText()), getLabelStyle(FontSize.Large, FontStyle.Bold, TextAnchor.MiddleCenter, button.getFontType())))
				{
					playSound(button.getSoundDefinition());
					button.callback();
				}
			}
			else if (item is GuiHelpLinkItem)
			{
				GuiHelpLinkItem link = (GuiHelpLinkItem)item;
				if (GUI.Button(rect, new GUIContent(link.getText(), link.getIcon(), null), getLabelStyle(FontSize.Normal, FontStyle.Normal, TextAnchor.MiddleLeft, FontType.Normal)))
				{
					link.invokeHelpCallback();
				}
			}
			else if (item is GuiScrollTextItem)
			{
				renderScrollText((GuiScrollTextItem)item, rect);
			}
			else if (item is GuiIndicatorItem)
			{
				renderIndicator(rect, ((GuiIndicatorItem)item).getIndicator(), getLabelStyle(FontSize.Normal, FontStyle.Normal, TextAnchor.MiddleLeft, FontType.Normal));
			}
			else if (item is GuiResourceAmountsItem)
			{
				renderResourceAmounts(((GuiResourceAmountsItem)item).getResourceAmounts(), x, y, Mathf.Max(1, (int)(width / (GuiStyles.getIconSizeSmall() * 2.0f))));
			}
			else if (item is GuiConfirmItem)
			{
				renderConfirm(window, (GuiConfirmItem)item, rect);
			}
			else if (item is GuiChartItem)
			{
				mChartItemRenderer.render(this, window, (GuiChartItem)item, x, y);
			}

			// Children of labels and sections go below the item.
			renderChildren(window, item, x, y + item.getHeight() * 1.25f, width, enabled);
			GUI.enabled = true;
		}

		/// <summary>
		/// A checkbox toggles its value and then calls its callback; a label with a callback is a
		/// button; any other label is text in the label's colour, on a box unless it has no
		/// background.
		/// </summary>
		private void renderLabel(GuiLabelItem label, Rect rect)
		{
			GUIStyle style = getLabelStyle(label.getFontSize(), FontStyle.Normal, TextAnchor.MiddleLeft, FontType.Normal);
			if (label.isCheckbox())
			{
				float iconSize = label.getIcon() != null ? rect.height : 0.0f;
				if (label.getIcon() != null)
				{
					renderIcon(rect.x, rect.y, (int)iconSize, label.getIcon(), label.getTooltip());
				}
				bool ticked = GUI.Toggle(new Rect(rect.x + iconSize, rect.y, rect.width - iconSize, rect.height), label.isTicked(), label.getText());
				if (ticked != label.isTicked())
				{
					label.setTicked(ticked);
					if (label.hasCallback())
					{
						label.invokeCallback();
					}
				}
			}
			else if (label.hasCallback())
			{
				style.alignment = TextAnchor.MiddleCenter;
				if (GUI.Button(rect, getContent(label.getText(), label.getIcon(), label.getTooltip()), style))
				{
					playSound(label.getSoundDefinition());
					label.invokeCallback();
				}
			}
			else
			{
				if (!label.hasFlag(GuiLabelItem.FlagNoBackground))
				{
					GUI.Box(rect, string.Empty, getBoxStyle(FontSize.Normal));
				}
				Color previousColor = GUI.color;
				GUI.color = label.getColor();
				GUI.Label(rect, getContent(label.getText(), label.getIcon(), label.getTooltip()), style);
				GUI.color = previousColor;
			}
		}

		/// <summary>
		/// The text scrolls inside the item's rect; its scroll position is kept in the item.
		/// </summary>
		private void renderScrollText(GuiScrollTextItem item, Rect rect)
		{
			GUIStyle style = getLabelStyle(FontSize.Normal, FontStyle.Normal, TextAnchor.UpperLeft, FontType.Normal);
			if (item.isBoxed())
			{
				GUI.Box(rect, string.Empty, getBoxStyle(FontSize.Normal));
			}
			GUIContent content = new GUIContent(item.getText());
			float textWidth = rect.width - GuiStyles.getIconMargin() * 2.0f;
			Rect textRect = new Rect(0.0f, 0.0f, textWidth, style.CalcHeight(content, textWidth));
			item.setScrollPosition(GUI.BeginScrollView(rect, item.getScrollPosition(), textRect));
			GUI.Label(textRect, content, style);
			GUI.EndScrollView();
		}

		/// <summary>
		/// OK calls the item's callback; cancel cancels the window.
		/// </summary>
		private void renderConfirm(GuiWindow window, GuiConfirmItem item, Rect rect)
		{
			float buttonWidth = Mathf.Min(rect.width * 0.5f, getMenuButtonSize(FontSize.Large).x);
			float margin = GuiStyles.getIconMargin();
			GUIStyle style = getLabelStyle(FontSize.Large, FontStyle.Bold, TextAnchor.MiddleCenter, FontType.Title);
			float center = rect.x + rect.width * 0.5f;
			bool ok = GUI.Button(new Rect(center - buttonWidth - margin * 0.5f, rect.y, buttonWidth, rect.height), new GUIContent(StringList.get("ok")), style);
			bool cancel = GUI.Button(new Rect(center + margin * 0.5f, rect.y, buttonWidth, rect.height), new GUIContent(StringList.get("cancel")), style);
			if (ok)
			{
				item.invokeCallback();
			}
			else if (cancel)
			{
				window.onCancel();
			}
		}

		private void playSound(SoundDefinition sound)
		{
			if (sound != null)
			{
				Singleton<AudioPlayer>.getInstance().play(sound);
			}
		}
		#endregion // Windows
	}
}
