using System.Collections.Generic;
using UnityEngine;

namespace Planetbase
{
	/// <summary>
	/// The game itself: a new colony on the chosen planet. It lays out the ground and its
	/// navigation graphs, lands the colony ship and lets the first colonists and bots out once it
	/// is down. Each frame it runs the world and draws the HUD: the ticker, the alerts, the
	/// selected object's panel and the open window.
	/// </summary>
	public class GameStateGame : GameState
	{
		/// <summary>
		/// The ship brings this many colonists, shared among the colonist specializations by their
		/// default ratios, and a bot of each kind.
		/// </summary>
		private const int ColonistCount = 10;

		/// <summary>
		/// How far from the ship's centre they come out: on the ground the ship keeps clear, so they
		/// walk off to free ground.
		/// </summary>
		private const float StepOutDistance = 3.0f;

		/// <summary>
		/// Windows update on one frame of this many.
		/// </summary>
		private const int FrameCycle = 10;

		private GameGui mGameGui;
		private GuiRenderer mGuiRenderer = new GuiRenderer();
		private GuiInfoPanelRenderer mInfoPanelRenderer;
		private GuiInfoPanel mInfoPanel;
		private GuiTicker mTicker = new GuiTicker();
		private ColonyShip mColonyShip;
		private bool mLanded;
		private bool mGameOver;
		private int mFrameIndex;

		public GameStateGame(int planetIndex)
		{
			PlanetManager.setCurrentPlanet(planetIndex);
			mGameGui = new GameGui(onCancelWindow);
			mInfoPanelRenderer = new GuiInfoPanelRenderer(mGuiRenderer);
			mTicker.setVisible(true);

			TerrainGenerator terrainGenerator = Singleton<TerrainGenerator>.getInstance();
			terrainGenerator.generate();
			Vector3 center = terrainGenerator.getCenter();
			NavigationGraph.getExterior().createGrid(center);
			NavigationGraph.getInterior().createGrid(center);

			mColonyShip = new ColonyShip(center, Quaternion.identity);
			CameraManager.getInstance().setCinematic(new IntroCinemetic(mColonyShip));
		}

		public override bool isTitleState()
		{
			return false;
		}

		public override void update(float timeStep)
		{
			updateInput();
			if (!mLanded && mColonyShip.isDone())
			{
				mLanded = true;
				landColonists();
			}

			Singleton<EnvironmentManager>.getInstance().update(timeStep);
			Character.updateAll(timeStep);
			Construction.updateAll(timeStep);
			Singleton<Colony>.getInstance().update(timeStep);
			Singleton<ParticleManager>.getInstance().update(timeStep);
			Singleton<SandstormManager>.getInstance().update(timeStep);
			Singleton<SolarFlareManager>.getInstance().update(timeStep);
			Singleton<StatsCollector>.getInstance().update(timeStep);
			Singleton<MessageLog>.getInstance().update(timeStep);
			mTicker.update(timeStep);
			Singleton<DebugManager>.getInstance().update(timeStep, mFrameIndex);
			NavigationGraph.update();
			// The camera answers the player while the game is paused too.
			CameraManager.getInstance().update(Time.unscaledDeltaTime);
			Singleton<ShortcutManager>.getInstance().update();
			Singleton<AchievementManager>.getInstance().update();
			mGameGui.update(mFrameIndex);
			mFrameIndex = (mFrameIndex + 1) % FrameCycle;

			Selectable selected = Selection.getSelected();
			if (selected == null)
			{
				mInfoPanel = null;
			}
			else if (mInfoPanel == null || mInfoPanel.getSelectable() != selected)
			{
				mInfoPanel = new GuiInfoPanel(selected);
			}

			if (mLanded && !mGameOver && Character.getCountOfType<Colonist>() == 0)
			{
				mGameOver = true;
				mGameGui.setWindow(new GuiGameOverWindow(onGameOver));
			}
		}

		/// <summary>
		/// Escape closes the open window or opens the game menu. With no window open, Space pauses
		/// and resumes, 1 and 2 set normal and fast speed, F12 shows the debug overlay and a click
		/// selects what is under the mouse.
		/// </summary>
		private void updateInput()
		{
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				if (mGameGui.isWindowVisible())
				{
					mGameGui.getWindow().onCancel();
				}
				else
				{
					GuiGameMenu menu = new GuiGameMenu();
					menu.addButton("resume", onCancelWindow, true);
					menu.addButton("exit", onExit, true);
					mGameGui.setWindow(menu);
				}
			}
			if (mGameGui.isWindowVisible())
			{
				return;
			}

			TimeManager timeManager = Singleton<TimeManager>.getInstance();
			if (Input.GetKeyDown(KeyCode.Space))
			{
				if (timeManager.isPaused())
				{
					timeManager.unpause();
				}
				else
				{
					timeManager.pause();
				}
			}
			if (Input.GetKeyDown(KeyCode.Alpha1))
			{
				timeManager.unpause();
				timeManager.setNormalSpeed();
			}
			if (Input.GetKeyDown(KeyCode.Alpha2))
			{
				timeManager.unpause();
				timeManager.setFastSpeed();
			}
			if (Input.GetKeyDown(KeyCode.F12))
			{
				Singleton<DebugManager>.getInstance().toggle();
			}

			Vector2 mouse = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
			if (Input.GetMouseButtonDown(0) && (mInfoPanel == null || !mInfoPanel.getRect(getBaseline()).Contains(mouse)))
			{
				RaycastHit hit;
				bool found = Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit);
				Selection.setSelected(found ? findSelectable(hit.transform) : null);
			}
		}

		/// <summary>
		/// The character, construction or ship whose object holds the transform, or null.
		/// </summary>
		private Selectable findSelectable(Transform transform)
		{
			List<Selectable> selectables = new List<Selectable>(Character.getCharacters());
			selectables.AddRange(Construction.getConstructions());
			if (!mColonyShip.isDestroyed())
			{
				selectables.Add(mColonyShip);
			}
			for (Transform parent = transform; parent != null; parent = parent.parent)
			{
				foreach (Selectable selectable in selectables)
				{
					if (selectable.getTransform() == parent)
					{
						return selectable;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// They come out around the ship, one after another, and each walks off to the nearest free
		/// ground (AiRuleGetOutOfTheWay).
		/// </summary>
		private void landColonists()
		{
			List<Specialization> specializations = new List<Specialization>();
			foreach (Specialization specialization in SpecializationList.getColonistSpecializations())
			{
				for (int i = 0; i < Mathf.RoundToInt(specialization.getDefaultRatio() * ColonistCount); ++i)
				{
					specializations.Add(specialization);
				}
			}
			specializations.AddRange(SpecializationList.getBotSpecializations());

			for (int i = 0; i < specializations.Count; ++i)
			{
				Vector3 direction = Quaternion.Euler(0.0f, i * 360.0f / specializations.Count, 0.0f) * Vector3.forward;
				Character.create(specializations[i], mColonyShip.getPosition() + direction * StepOutDistance, Location.Exterior);
			}
		}

		public override void onGui()
		{
			renderTicker();
			renderMessages();
			if (mInfoPanel != null)
			{
				mInfoPanelRenderer.render(mInfoPanel, onHelp, onCloseCamera, onPanel, getBaseline());
			}
			mGameGui.render(mGuiRenderer, onHelp);
			Singleton<DebugManager>.getInstance().onGui();
		}

		/// <summary>
		/// The items run along the top of the screen, the first one sliding out to the left.
		/// </summary>
		private void renderTicker()
		{
			GUIStyle style = mGuiRenderer.getLabelStyle(FontSize.Normal, FontStyle.Bold, TextAnchor.MiddleLeft, FontType.Normal);
			float margin = GuiStyles.getIconMargin();
			float width = mTicker.getMaxOffset();
			for (int i = 0; i < mTicker.getItemCount(); ++i)
			{
				Rect rect = new Rect(margin + (i - mTicker.getOffset()) * width, margin, width, GuiStyles.getIconSizeSmall());
				GUI.Label(rect, mTicker.getItem(i).getContent(), style);
			}
		}

		/// <summary>
		/// The alerts stand down the right edge, sliding in and out; a click on one acts on it.
		/// </summary>
		private void renderMessages()
		{
			MessageLog messageLog = Singleton<MessageLog>.getInstance();
			float margin = GuiStyles.getIconMargin();
			float width = Screen.height * 0.4f;
			float height = GuiStyles.getIconSizeSmall();
			float y = margin * 2.0f + height;
			for (int i = 0; i < messageLog.getMessageCount(); ++i)
			{
				Message message = messageLog.getMessage(i);
				Rect rect = new Rect(Screen.width - (width + margin) * (1.0f - message.getRenderOffset()), y, width, height);
				if (mGuiRenderer.renderButton(rect, new GUIContent(message.getDescription(), message.getIcon(), null), null))
				{
					message.onClick(0);
				}
				y += height + margin;
			}
		}

		/// <summary>
		/// The bottom of the info panel.
		/// </summary>
		private float getBaseline()
		{
			return Screen.height - GuiStyles.getIconMargin();
		}

		private void onCancelWindow(object parameter)
		{
			mGameGui.setWindow(null);
		}

		private void onExit(object parameter)
		{
			mGameGui.setWindow(new GuiConfirmExitGameWindow(onExitConfirmed));
		}

		private void onExitConfirmed(object parameter)
		{
			GameManager.getInstance().setGameStateTitle();
		}

		/// <summary>
		/// Closing the game over window takes the game back to the title.
		/// </summary>
		private void onGameOver(object parameter)
		{
			mGameGui.setWindow(null);
		}

		private void onHelp(object parameter)
		{
			mGameGui.setWindow(new GuiHelpWindow(Singleton<HelpManager>.getInstance().findItem((string)parameter), onHelp));
		}

		private void onCloseCamera(object parameter)
		{
			CameraManager.getInstance().scrollToPosition(((Selectable)parameter).getPosition());
		}

		private void onPanel(object parameter)
		{
			mGameGui.setWindow((GuiWindow)parameter);
		}

		/// <summary>
		/// Takes the colony down so a new game starts afresh. The open window is not closed
		/// through GameGui, since closing the game over window is what ends the game; the time
		/// any window paused runs again.
		/// </summary>
		public override void destroy()
		{
			Singleton<TimeManager>.getInstance().unpause();
			Singleton<TimeManager>.getInstance().setNormalSpeed();
			Selection.setSelected(null);
			Character.destroyAll();
			foreach (Construction construction in Construction.getConstructions().ToArray())
			{
				construction.destroy();
			}
			if (!mColonyShip.isDestroyed())
			{
				mColonyShip.destroy();
			}
			Singleton<TerrainGenerator>.getInstance().destroy();
			CameraManager.getInstance().onTitleScene();
			Singleton<Colony>.getInstance().destroy();
			Singleton<MessageLog>.getInstance().destroy();
			Singleton<StatsCollector>.getInstance().destroy();
			Singleton<EnvironmentManager>.getInstance().destroy();
			Singleton<IdGenerator>.getInstance().destroy();
			Singleton<SandstormManager>.getInstance().destroy();
			Singleton<SolarFlareManager>.getInstance().destroy();
		}
	}
}
