using System.Collections.Generic;
using System.IO;
using System.Xml;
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
		private GuiMenuSystem mMenuSystem;
		private LandingShipManager mLandingShipManager;
		private ColonyShip mColonyShip;
		private bool mLanded;
		private bool mGameOver;
		private int mFrameIndex;
		private List<string> mHelpHistory = new List<string>();
		// The milestones still to reach, null until the colony's first check.
		private List<Milestone> mMilestones;
		private Tutorial mTutorial;
		private int mPlanetIndex;
		// Game time since the last autosave.
		private float mAutosaveTime;

		/// <summary>
		/// A tutorial game runs the tutorial's tasks once the colony has landed.
		/// </summary>
		public GameStateGame(int planetIndex, bool tutorial = false)
		{
			mTutorial = tutorial ? new Tutorial() : null;
			init(planetIndex);
			mColonyShip = new ColonyShip(Singleton<TerrainGenerator>.getInstance().getCenter(), Quaternion.identity);
			CameraManager.getInstance().setCinematic(new IntroCinemetic(mColonyShip));
		}

		/// <summary>
		/// A saved colony, on the same ground as a new one, read back from the file.
		/// </summary>
		public GameStateGame(string savePath, int planetIndex)
		{
			init(planetIndex);
			XmlDocument document = new XmlDocument();
			document.Load(savePath);
			deserialize(document.DocumentElement);
		}

		private void init(int planetIndex)
		{
			mPlanetIndex = planetIndex;
			PlanetManager.setCurrentPlanet(planetIndex);
			mGameGui = new GameGui(onCancelWindow);
			mInfoPanelRenderer = new GuiInfoPanelRenderer(mGuiRenderer);
			mMenuSystem = new GuiMenuSystem(onPanel);
			mLandingShipManager = new LandingShipManager(onPanel);
			ShortcutManager shortcutManager = Singleton<ShortcutManager>.getInstance();
			shortcutManager.addShortcut(KeyCode.F5, parameter => mGameGui.toggleWindow<GuiLandingPermissions>());
			shortcutManager.addShortcut(KeyCode.F6, parameter => mGameGui.toggleWindow<GuiSecurityWindow>());
			shortcutManager.addShortcut(KeyCode.F7, parameter => mGameGui.toggleWindow<GuiManufactureLimitsWindow>());
			mTicker.setVisible(true);

			TerrainGenerator terrainGenerator = Singleton<TerrainGenerator>.getInstance();
			terrainGenerator.generate();
			Vector3 center = terrainGenerator.getCenter();
			NavigationGraph.getExterior().createGrid(center);
			NavigationGraph.getInterior().createGrid(center);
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
				mColonyShip.unloadCargo();
			}

			Singleton<EnvironmentManager>.getInstance().update(timeStep);
			Character.updateAll(timeStep);
			Construction.updateAll(timeStep);
			Singleton<Colony>.getInstance().update(timeStep);
			Singleton<ParticleManager>.getInstance().update(timeStep);
			Singleton<SandstormManager>.getInstance().update(timeStep);
			Singleton<SolarFlareManager>.getInstance().update(timeStep);
			Singleton<MeteorManager>.getInstance().update(timeStep);
			mLandingShipManager.update(timeStep);
			Singleton<StatsCollector>.getInstance().update(timeStep);
			Singleton<MessageLog>.getInstance().update(timeStep);
			mTicker.update(timeStep);
			Singleton<DebugManager>.getInstance().update(timeStep, mFrameIndex);
			NavigationGraph.update();
			// The camera answers the player while the game is paused too.
			CameraManager.getInstance().update(Time.unscaledDeltaTime);
			Singleton<ShortcutManager>.getInstance().update();
			Singleton<AchievementManager>.getInstance().update();
			if (mLanded)
			{
				updateMilestones();
			}
			if (mTutorial != null && mLanded && CameraManager.getInstance().getCinematic() == null)
			{
				mTutorial.update(mGameGui);
			}
			mGameGui.update(mFrameIndex);
			mFrameIndex = (mFrameIndex + 1) % FrameCycle;
			mAutosaveTime += timeStep;
			if (mLanded && mAutosaveTime > GameplayConstants.AutoSaveFrequency)
			{
				save(SaveData.getAutosavePath());
			}

			Selectable selected = Selection.getSelected();
			if (selected == null)
			{
				mInfoPanel = null;
			}
			else if (mInfoPanel == null || mInfoPanel.getSelectable() != selected)
			{
				mInfoPanel = new GuiInfoPanel(selected);
			}
			mMenuSystem.update(selected);

			if (mLanded && !mGameOver && Character.getCountOfType<Colonist>() == 0)
			{
				mGameOver = true;
				mGameGui.setWindow(new GuiGameOverWindow(onGameOver));
			}
		}

		/// <summary>
		/// The milestones the colony has at its first check are taken as reached; each one reached
		/// after is played once no other cinematic runs.
		/// </summary>
		private void updateMilestones()
		{
			if (mMilestones == null)
			{
				mMilestones = new List<Milestone>(Milestone.getMilestones());
				mMilestones.RemoveAll(milestone => milestone.isReached());
			}
			else if (CameraManager.getInstance().getCinematic() == null)
			{
				Milestone milestone = mMilestones.Find(m => m.isReached());
				if (milestone != null)
				{
					mMilestones.Remove(milestone);
					CameraManager.getInstance().setCinematic(new MilestoneCinemetic(milestone, Construction.isRenderTops()));
				}
			}
		}

		/// <summary>
		/// Escape closes the open window or opens the game menu. With no window open, Space pauses
		/// and resumes, 1 and 2 set normal and fast speed, F1 opens the help, F9 quick-saves, F12 shows
		/// the debug overlay and a click selects what is under the mouse.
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
					menu.addButton("save", onSave, true);
					menu.addButton("load", onLoad, true);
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
			if (Input.GetKeyDown(KeyCode.F9))
			{
				save(SaveData.getQuicksavePath());
			}
			if (Input.GetKeyDown(KeyCode.F1))
			{
				onHelp("help");
			}

			Vector2 mouse = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
			if (Input.GetMouseButtonDown(0) && (mInfoPanel == null || !mInfoPanel.getRect(getBaseline()).Contains(mouse)) && !mMenuSystem.getRect().Contains(mouse))
			{
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				RaycastHit hit;
				if (mMenuSystem.isPlacing())
				{
					mMenuSystem.place(ray);
				}
				else
				{
					bool found = Physics.Raycast(ray, out hit);
					Selection.setSelected(found ? findSelectable(hit.transform) : null);
				}
			}
		}

		/// <summary>
		/// The character, component, construction or ship whose object holds the transform, or null.
		/// </summary>
		private Selectable findSelectable(Transform transform)
		{
			List<Selectable> selectables = new List<Selectable>(Character.getCharacters());
			foreach (Construction construction in Construction.getConstructions())
			{
				for (int i = 0; i < construction.getComponentCount(); ++i)
				{
					selectables.Add(construction.getComponent(i));
				}
			}
			selectables.AddRange(Construction.getConstructions());
			selectables.AddRange(mLandingShipManager.getShips());
			if (mColonyShip != null && !mColonyShip.isDestroyed())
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
			// Nothing is built while a cinematic runs.
			if (CameraManager.getInstance().getCinematic() == null)
			{
				mMenuSystem.render(mGuiRenderer);
			}
			if (mInfoPanel != null)
			{
				mInfoPanelRenderer.render(mInfoPanel, onHelp, onCloseCamera, onPanel, getBaseline());
			}
			renderHudButtons();
			mGameGui.render(mGuiRenderer, onHelp);
			Singleton<DebugManager>.getInstance().onGui();
			renderCinematic();
		}

		/// <summary>
		/// A cinematic runs between black bars, fades through black and shows its text in the
		/// lower bar.
		/// </summary>
		private void renderCinematic()
		{
			Cinematic cinematic = CameraManager.getInstance().getCinematic();
			if (cinematic == null)
			{
				return;
			}
			float barHeight = Screen.height * 0.12f * cinematic.getBlackBars();
			Color previousColor = GUI.color;
			GUI.color = Color.black;
			GUI.DrawTexture(new Rect(0.0f, 0.0f, Screen.width, barHeight), Texture2D.whiteTexture);
			GUI.DrawTexture(new Rect(0.0f, Screen.height - barHeight, Screen.width, barHeight), Texture2D.whiteTexture);
			GUI.color = new Color(0.0f, 0.0f, 0.0f, cinematic.getFade());
			GUI.DrawTexture(new Rect(0.0f, 0.0f, Screen.width, Screen.height), Texture2D.whiteTexture);
			GUI.color = previousColor;
			if (cinematic.getText() != null && cinematic.getBlackBars() > 0.0f)
			{
				float height = barHeight * 0.5f;
				GUI.Label(new Rect(0.0f, Screen.height - barHeight, Screen.width, height), cinematic.getText(), mGuiRenderer.getLabelStyle(FontSize.Huge, FontStyle.Bold, TextAnchor.MiddleCenter, FontType.Title));
				GUI.Label(new Rect(0.0f, Screen.height - height, Screen.width, height), cinematic.getSubText(), mGuiRenderer.getLabelStyle(FontSize.Large, FontStyle.Normal, TextAnchor.MiddleCenter, FontType.Normal));
			}
		}

		/// <summary>
		/// The bottom right corner holds the buttons that open and close the charts and that hide
		/// and show the tops of the structures (of the disabled ones too, if the debug switch says so).
		/// </summary>
		private void renderHudButtons()
		{
			float size = GuiStyles.getIconSizeSmall();
			float margin = GuiStyles.getIconMargin();
			Rect rect = new Rect(Screen.width - size - margin, Screen.height - size - margin, size, size);
			if (mGuiRenderer.renderButton(rect, new GUIContent(null, ResourceList.StaticIcons.Charts, StringList.get("charts")), SoundList.getInstance().ButtonClickInfo))
			{
				mGameGui.toggleWindow<GuiChartsWindow>();
			}
			rect.x -= size + margin;
			bool renderTops = Construction.isRenderTops();
			GUIContent topsContent = new GUIContent(null, renderTops ? ResourceList.StaticIcons.RenderTopsOff : ResourceList.StaticIcons.RenderTopsOn, StringList.get(renderTops ? "hide_tops" : "show_tops"));
			if (mGuiRenderer.renderButton(rect, topsContent, SoundList.getInstance().ButtonClickInfo))
			{
				Construction.setRenderTops(!renderTops, Singleton<DebugManager>.getInstance().isHideAllTops());
			}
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

		private void onSave(object parameter)
		{
			mGameGui.setWindow(null);
			save(SaveData.getSavePath());
		}

		private void onLoad(object parameter)
		{
			mGameGui.setWindow(new GuiLoadWindow(onLoadConfirmed));
		}

		private void onLoadConfirmed(object parameter)
		{
			SaveData saveData = (SaveData)parameter;
			GameManager.getInstance().setGameStateGame(saveData.getPath(), saveData.getPlanetIndex());
		}

		/// <summary>
		/// The colony is known by the name of its planet.
		/// </summary>
		private void save(string path)
		{
			mAutosaveTime = 0.0f;
			Directory.CreateDirectory(SaveData.FolderName);
			XmlDocument document = Serialization.createSave(StringList.get("planet_" + mPlanetIndex), mPlanetIndex);
			serialize(document.DocumentElement);
			document.Save(path);
			Singleton<MessageLog>.getInstance().addMessage(new Message(StringList.get("message_game_saved"), ResourceList.StaticIcons.MessageAlert, Message.FlagWarning));
		}

		/// <summary>
		/// Resources come first and the id counters last: reading back, whatever holds a resource
		/// names it by its place among those read, and building the constructions takes new ids
		/// that the saved counters then replace.
		/// </summary>
		private void serialize(XmlNode root)
		{
			Serialization.serializeBool(root, "landed", mLanded);
			if (mColonyShip != null && !mColonyShip.isDestroyed())
			{
				Serialization.serializeVector3(root, "colony-ship-position", mColonyShip.getPosition());
				Serialization.serializeQuaternion(root, "colony-ship-orientation", mColonyShip.getTransform().rotation);
			}
			Serialization.serializeFloat(root, "time-of-day", Singleton<EnvironmentManager>.getInstance().getTimeOfDay());
			Resource.serializeAll(root, "resources");
			Construction.serializeAll(root, "constructions");
			Character.serializeAll(root, "characters");
			Singleton<Colony>.getInstance().serialize(root, "colony");
			mLandingShipManager.serialize(root, "landing-ships");
			Singleton<StatsCollector>.getInstance().serialize(root, "stats");
			Singleton<SandstormManager>.getInstance().serialize(root, "sandstorm");
			Singleton<SolarFlareManager>.getInstance().serialize(root, "solar-flare");
			Singleton<MeteorManager>.getInstance().serialize(root, "meteors");
			Singleton<TechManager>.getInstance().serialize(root, "techs");
			Singleton<SecurityManager>.getInstance().serialize(root, "security");
			Singleton<ManufactureLimits>.getInstance().serialize(root, "manufacture-limits");
			Singleton<IdGenerator>.getInstance().serialize(root, "id-generator");
		}

		private void deserialize(XmlNode root)
		{
			mLanded = Serialization.deserializeBool(root["landed"]);
			if (root["colony-ship-position"] != null)
			{
				mColonyShip = new ColonyShip(Serialization.deserializeVector3(root["colony-ship-position"]), Serialization.deserializeQuaternion(root["colony-ship-orientation"]));
			}
			Singleton<EnvironmentManager>.getInstance().setTimeOfDay(Serialization.deserializeFloat(root["time-of-day"]));
			Resource.deserializeAll(root["resources"]);
			Construction.deserializeAll(root["constructions"]);
			Character.deserializeAll(root["characters"]);
			ConstructionComponent.onPostLoad();
			mLandingShipManager.deserialize(root["landing-ships"]);
			Singleton<Colony>.getInstance().deserialize(root["colony"]);
			Singleton<StatsCollector>.getInstance().deserialize(root["stats"]);
			Singleton<SandstormManager>.getInstance().deserialize(root["sandstorm"]);
			Singleton<SolarFlareManager>.getInstance().deserialize(root["solar-flare"]);
			Singleton<MeteorManager>.getInstance().deserialize(root["meteors"]);
			Singleton<TechManager>.getInstance().deserialize(root["techs"]);
			Singleton<SecurityManager>.getInstance().deserialize(root["security"]);
			Singleton<ManufactureLimits>.getInstance().deserialize(root["manufacture-limits"]);
			Singleton<IdGenerator>.getInstance().deserialize(root["id-generator"]);
			CameraManager.getInstance().scrollToPosition(mColonyShip != null ? mColonyShip.getPosition() : Construction.getAveragePosition());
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

		/// <summary>
		/// A page opened from another help page keeps that page for Previous; going back to it
		/// drops it from the pages kept.
		/// </summary>
		private void onHelp(object parameter)
		{
			string id = (string)parameter;
			GuiHelpWindow helpWindow = mGameGui.getWindow() as GuiHelpWindow;
			if (helpWindow == null)
			{
				mHelpHistory.Clear();
			}
			else if (mHelpHistory.Count > 0 && mHelpHistory[mHelpHistory.Count - 1] == id)
			{
				mHelpHistory.RemoveAt(mHelpHistory.Count - 1);
			}
			else
			{
				mHelpHistory.Add(helpWindow.getHelpItemId());
			}
			string previous = (mHelpHistory.Count > 0) ? mHelpHistory[mHelpHistory.Count - 1] : null;
			mGameGui.setWindow(new GuiHelpWindow(Singleton<HelpManager>.getInstance().findItem(id), onHelp, previous));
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
			if (mColonyShip != null && !mColonyShip.isDestroyed())
			{
				mColonyShip.destroy();
			}
			foreach (Resource resource in Resource.getResources().ToArray())
			{
				resource.destroy();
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
			Singleton<MeteorManager>.getInstance().destroy();
			mLandingShipManager.destroy();
			Singleton<TechManager>.getInstance().destroy();
			Singleton<SecurityManager>.getInstance().destroy();
			Singleton<ManufactureLimits>.getInstance().destroy();
		}
	}
}
