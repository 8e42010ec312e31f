using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using Planetbase;
using UnityEngine;
using Xunit;

// The tests share the game's static state (singletons, string tables), so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Planetbase.Tests
{
	/// <summary>
	/// Runs the game as the Player does: the GameManager component, its frames and the clicks.
	/// </summary>
	public static class Game
	{
		private static GameManager mManager;

		// The player's files go to a fresh temp folder, set before any class reads it.
		[ModuleInitializer]
		internal static void initFolder()
		{
			string folder = Path.Combine(Path.GetTempPath(), "planetbase-tests-" + Guid.NewGuid().ToString("N"));
			Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", folder);
		}

		public static void start()
		{
			mManager = new GameObject("GameManager").AddComponent<GameManager>();
			call("Awake");
			frame();
		}

		/// <summary>
		/// From the title: a new colony on the planet.
		/// </summary>
		public static void newColony(string planet)
		{
			start();
			click("New game");
			click(planet);
		}

		/// <summary>
		/// Escape closes the open windows, then opens the game menu, whose Exit leaves to the title.
		/// </summary>
		public static void leave()
		{
			for (int i = 0; i < 3 && DrawRecord.find("Exit") == null; ++i)
			{
				key(KeyCode.Escape);
			}
			click("Exit");
			click("OK");
		}

		public static void frame()
		{
			Time.beginFrame(1.0f / 30.0f);
			call("Update");
			DrawRecord.beginFrame();
			call("OnGUI");
			DrawRecord.endFrame();
			Input.endFrame();
		}

		public static void frames(int count)
		{
			for (int i = 0; i < count; ++i)
			{
				frame();
			}
		}

		/// <summary>
		/// Runs frames until the condition holds, for at most the seconds of game time, a frame
		/// lasting frameTime (the engine's time sped up to match while the game is not paused).
		/// </summary>
		public static bool runUntil(Func<bool> condition, float seconds, float frameTime = 1.0f / 30.0f)
		{
			for (float time = 0.0f; time < seconds; time += frameTime)
			{
				if (condition())
				{
					return true;
				}
				if (!Singleton<TimeManager>.getInstance().isPaused())
				{
					Time.timeScale = frameTime * 30.0f;
				}
				frame();
			}
			return condition();
		}

		/// <summary>
		/// runUntil, a frame lasting a second unless told otherwise. The colony has no base to live
		/// in, so its colonists' needs are kept met.
		/// </summary>
		public static bool runColonyUntil(Func<bool> condition, float seconds, float frameTime = 1.0f)
		{
			return runUntil(() =>
			{
				foreach (Character colonist in Character.getCharacters().FindAll(c => c is Colonist))
				{
					foreach (CharacterIndicator need in new[] { CharacterIndicator.Oxygen, CharacterIndicator.Nutrition, CharacterIndicator.Hydration, CharacterIndicator.Sleep })
					{
						colonist.restoreStatus(need, 1.0f);
					}
				}
				return condition();
			}, seconds, frameTime);
		}

		/// <summary>
		/// Runs the colony for the seconds of game time, a second a frame.
		/// </summary>
		public static void runColony(float seconds)
		{
			runColonyUntil(() => false, seconds);
		}

		public static void key(KeyCode keyCode)
		{
			Input.press(keyCode);
			frame();
			Input.release(keyCode);
			frame();
		}

		public static void clickAt(Vector2 point)
		{
			Input.setMouseGuiPosition(point.x, point.y);
			Input.pressMouse(0);
			frame();
			Input.releaseMouse(0);
			frame();
		}

		public static void click(string text)
		{
			clickAt(DrawRecord.find(text).rect.center);
		}

		/// <summary>
		/// Clicks the button with the text on the row of the label.
		/// </summary>
		public static void click(string label, string text)
		{
			float y = DrawRecord.find(label).rect.y;
			clickAt(DrawRecord.lastFrame.Find(d => d.kind == "Button" && d.text == text && d.rect.y == y).rect.center);
		}

		private static void call(string method)
		{
			typeof(GameManager).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(mManager, null);
		}
	}
}
