/*
 * Plays the game through clicks and keys and checks the drawn output recorded in DrawRecord: help
 * pages, charts, achievements, milestones and the tutorial. Each test first calls startColony,
 * which waits for a colony ship and for any cinematic to end. Dispose then escapes back to the
 * game menu and confirms Exit, so every test must end inside a colony. The private helpers find a
 * stat's toggle from its icon's tooltip, read whether it is ticked, and count GL draws to tell how
 * many chart lines are shown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Planetbase.Tests
{
	/// <summary>
	/// Help, charts, achievements, milestones and the tutorial, each reached from the title as a
	/// player reaches them; each test leaves the colony through the game menu.
	/// </summary>
	public class HelpChartsTutorialTests : IDisposable
	{
		public void Dispose()
		{
			// Presses Escape at most five times, which closes open help, charts or menus until
			// Exit is drawn. The final assert checks that the title's New game button came back.
			for (int i = 0; i < 5 && DrawRecord.find("Exit") == null; ++i)
			{
				Game.key(KeyCode.Escape);
			}
			Game.click("Exit");
			Game.click("OK");
			Assert.NotNull(DrawRecord.find("New game"));
		}

		[Fact]
		public void HelpOpensFromAPanelFollowsALinkGoesBackAndHome()
		{
			startColony("New game");
			Module telescope = new Module(TypeList<ModuleType, ModuleTypeList>.find<ModuleTypeTelescope>(), 0, Singleton<TerrainGenerator>.getInstance().getCenter() + new Vector3(20.0f, 0.0f, 0.0f));
			CameraManager.getInstance().scrollToPosition(telescope.getPosition());
			Game.frames(60);
			// The camera was scrolled to the telescope, so a click at the screen's centre lands on
			// it and selects it.
			Game.clickAt(new Vector2(Screen.width * 0.5f, Screen.height * 0.5f));
			Assert.Same(telescope, Selection.getSelected());

			// The panel's help button is its top right one.
			Rect panel = new GuiInfoPanel(telescope).getRect(Screen.height - GuiStyles.getIconMargin());
			// Buttons with no text whose centres lie inside the info panel's rect are the panel's
			// icon buttons.
			List<DrawRecord> buttons = DrawRecord.lastFrame.FindAll(d => d.kind == "Button" && d.text == null && panel.Contains(d.rect.center));
			// Sorts by y ascending, then by x descending, so buttons[0] is the top-most button
			// and, among those, the right-most one.
			buttons.Sort((a, b) => (a.rect.y != b.rect.y) ? a.rect.y.CompareTo(b.rect.y) : b.rect.x.CompareTo(a.rect.x));
			Game.clickAt(buttons[0].rect.center);
			Assert.NotNull(DrawRecord.find("meteors"));
			// Help opened straight onto a page has no history yet, so no Previous button is drawn.
			Assert.Null(DrawRecord.find("Previous"));

			Game.click("Radio antenna");
			Assert.NotNull(DrawRecord.find("who may land"));
			Game.click("Previous");
			Assert.NotNull(DrawRecord.find("meteors"));
			Assert.Null(DrawRecord.find("Previous"));
			Game.click("Home");
			Assert.NotNull(DrawRecord.find("Topics"));
			Assert.Null(DrawRecord.find("Home"));
			// Time stays paused while help is open; Escape closes help and time runs again.
			Assert.True(Singleton<TimeManager>.getInstance().isPaused());

			Game.key(KeyCode.Escape);
			Assert.False(Singleton<TimeManager>.getInstance().isPaused());
			Game.key(KeyCode.F1);
			Assert.NotNull(DrawRecord.find("Topics"));

			// Every module type has its page, with its strings.
			foreach (ModuleType moduleType in TypeList<ModuleType, ModuleTypeList>.get())
			{
				// The help page key is the module type's class name, for example
				// ModuleTypeTelescope.
				HelpItem item = Singleton<HelpManager>.getInstance().findItem(moduleType.GetType().Name);
				Assert.DoesNotContain("[", item.getTitle() + item.getText());
			}
		}

		[Fact]
		public void ChartsShowTheTickedStatsAndCtrlClickShowsOneAlone()
		{
			startColony("New game");
			// A second sample, a sixth of a day on.
			EnvironmentManager environment = Singleton<EnvironmentManager>.getInstance();
			// Advancing the collector by one refresh interval plus a second makes it take a second
			// sample, so each chart has two points.
			Singleton<StatsCollector>.getInstance().update((environment.getDayTime() + environment.getNightTime()) / StatsCollector.RefreshesPerDay + 1.0f);
			Game.click("Charts");
			// The grid and the vegetables, ticked from the start.
			Assert.Equal(2, glDraws());
			Assert.True(isTicked("Vegetables"));

			clickStat("Colonists");
			clickStat("Bots");
			// Each ticked stat adds one GL draw. The grid plus Vegetables, Colonists and Bots make
			// four.
			Assert.Equal(4, glDraws());
			// A click with Ctrl held ticks only the clicked stat and unticks the rest, which
			// leaves the grid and Workers: two draws.
			Input.press(KeyCode.LeftControl);
			clickStat("Workers");
			Input.release(KeyCode.LeftControl);
			Assert.Equal(2, glDraws());
			Assert.True(isTicked("Workers"));
			Assert.False(isTicked("Colonists"));
			Assert.False(isTicked("Vegetables"));
			// The Colonist series holds both samples, the first one and the forced one, each
			// counting ten colonists.
			Assert.Equal(new List<int> { 10, 10 }, Singleton<StatsCollector>.getInstance().getData()["Colonist"].getList());
		}

		[Fact]
		public void AnAchievementIsKeptInTheProfileToldOnceAndListed()
		{
			startColony("New game");
			List<Resource> coins = new List<Resource>();
			// Creates 1001 coins. Two frames later the Capitalist achievement must be stored in
			// the profile and announced.
			for (int i = 0; i <= 1000; ++i)
			{
				coins.Add(Resource.create(ResourceTypeList.CoinsInstance, Vector3.zero, Location.Exterior));
			}
			Game.frames(2);
			Assert.True(Singleton<Profile>.getInstance().isAchievementCompleted("AchievementCapitalist"));
			Assert.NotNull(DrawRecord.find("Achievement completed: Capitalist"));

			// F12 opens a menu whose Show Achievements button toggles the list; pressing both
			// again closes them in reverse order.
			Game.key(KeyCode.F12);
			Game.click("Show Achievements");
			Assert.NotNull(DrawRecord.find("Local profile"));
			Assert.NotNull(DrawRecord.find("1: Capitalist -  completed: True"));
			Assert.NotNull(DrawRecord.find("5: Stargazer -  completed: False"));
			Game.click("Show Achievements");
			Game.key(KeyCode.F12);
			// Destroys the coins this test created.
			foreach (Resource resource in coins)
			{
				resource.destroy();
			}
		}

		[Fact]
		public void AMilestoneIsPlayedOnceWhenTheColonyGrows()
		{
			startColony("New game");
			Specialization worker = TypeList<Specialization, SpecializationList>.find<Worker>();
			for (int i = 0; i < 10; ++i)
			{
				// Adds ten workers. After sixty frames the Twenty colonists milestone cinematic
				// runs, with time paused.
				Character.create(worker, Singleton<TerrainGenerator>.getInstance().getCenter() + new Vector3(10.0f, 0.0f, i), Location.Exterior);
			}
			Game.frames(60);
			Assert.IsType<MilestoneCinemetic>(CameraManager.getInstance().getCinematic());
			Assert.NotNull(DrawRecord.find("Settlement"));
			Assert.NotNull(DrawRecord.find("Twenty colonists"));
			Assert.True(Singleton<TimeManager>.getInstance().isPaused());

			// After 390 more frames the cinematic has ended and time runs again.
			Game.frames(30 * 13);
			Assert.Null(CameraManager.getInstance().getCinematic());
			Assert.False(Singleton<TimeManager>.getInstance().isPaused());
		}

		[Fact]
		public void TheTutorialsTasksComeInTurnAsEachIsDone()
		{
			startColony("Tutorial");
			Assert.NotNull(DrawRecord.find("Move the camera"));
			Game.click("OK");
			// hold keeps W down for thirty frames and then waits two frames. Moving the camera
			// completes the first task and brings up the next one.
			hold(KeyCode.W);
			Assert.NotNull(DrawRecord.find("Turn the camera"));
			Game.click("OK");
			hold(KeyCode.E);
			Assert.NotNull(DrawRecord.find("Build a new medium Oxygen generator"));
			Game.click("OK");
			// Placing the oxygen generator through onPlaced is enough for the next task to show
			// two frames later.
			new Module(TypeList<ModuleType, ModuleTypeList>.find<ModuleTypeOxygenGenerator>(), 2, Singleton<TerrainGenerator>.getInstance().getCenter() + new Vector3(20.0f, 0.0f, 0.0f)).onPlaced();
			Game.frames(2);
			Assert.NotNull(DrawRecord.find("Build a new small Solar Panel"));
		}

		/// <summary>
		/// From the title to a landed colony, its intro over.
		/// </summary>
		private static void startColony(string titleButton)
		{
			Game.start();
			Game.click(titleButton);
			if (titleButton == "New game")
			{
				// Only a new game asks for a planet; the tutorial starts without asking.
				Game.click("Calm planet");
			}
			// Runs at most 1000 frames, until a colony ship exists and no cinematic is playing;
			// sixty more frames follow.
			for (int i = 0; i < 1000 && (Ship.getCountOfType<ColonyShip>() == 0 || CameraManager.getInstance().getCinematic() != null); ++i)
			{
				Game.frame();
			}
			Game.frames(60);
		}

		/// <summary>
		/// A stat's checkbox stands right of its icon.
		/// </summary>
		private static DrawRecord statToggle(string name)
		{
			// FindLast takes the latest label in the last frame that carries this tooltip.
			DrawRecord icon = DrawRecord.lastFrame.FindLast(d => d.kind == "Label" && d.tooltip == name);
			// A toggle matches only if its x is exactly the icon's right edge and its y is the
			// icon's top.
			return DrawRecord.lastFrame.Find(d => d.kind == "Toggle" && d.rect.x == icon.rect.xMax && d.rect.y == icon.rect.y);
		}

		private static bool isTicked(string name)
		{
			// The recorded text of a ticked toggle ends in "[on]".
			return statToggle(name).text.EndsWith("[on]");
		}

		private static void clickStat(string name)
		{
			Game.clickAt(statToggle(name).rect.center);
		}

		private static int glDraws()
		{
			// The charts draw the grid and each ticked stat's line as GL draws, so this count is
			// the number of ticked stats plus one.
			return DrawRecord.lastFrame.FindAll(d => d.kind == "GL").Count;
		}

		private static void hold(KeyCode keyCode)
		{
			Input.press(keyCode);
			Game.frames(30);
			Input.release(keyCode);
			Game.frames(2);
		}
	}
}
