// Stand-in for the engine's run time: it loads the scene (one GameObject carrying the game's GameManager),
// runs frames (Awake and Start once, then Update, LateUpdate and OnGUI on every active MonoBehaviour) and
// reads commands from a script file or standard input. Everything the game logs goes to standard output.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;

namespace Player
{
	public static class Program
	{
		private const float FrameTime = 1.0f / 30.0f;

		private static HashSet<MonoBehaviour> mAwake = new HashSet<MonoBehaviour>();
		private static HashSet<MonoBehaviour> mStarted = new HashSet<MonoBehaviour>();

		public static int Main(string[] args)
		{
			TextReader reader = args.Length > 0 ? new StreamReader(args[0]) : Console.In;

			GameObject scene = new GameObject("GameManager");
			scene.AddComponent<Planetbase.GameManager>();
			runFrame();

			string line;
			while (!Application.quitRequested && (line = reader.ReadLine()) != null)
			{
				line = line.Trim();
				if (line.Length == 0 || line.StartsWith("#"))
				{
					continue;
				}
				Console.WriteLine("> " + line);
				string[] words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
				string rest = words.Length > 1 ? words[1].Trim() : "";
				if (!runCommand(words[0], rest))
				{
					break;
				}
			}
			return 0;
		}

		private static bool runCommand(string command, string rest)
		{
			switch (command)
			{
				case "frames":
					runFrames(int.Parse(rest));
					break;
				case "wait":
					runFrames((int)Math.Ceiling(float.Parse(rest, CultureInfo.InvariantCulture) / FrameTime));
					break;
				case "click":
					DrawRecord found = DrawRecord.find(rest);
					if (found == null)
					{
						Console.WriteLine("nothing drawn with text: " + rest);
					}
					else
					{
						click(found.rect.center.x, found.rect.center.y);
					}
					break;
				case "clickat":
					string[] point = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
					click(float.Parse(point[0], CultureInfo.InvariantCulture), float.Parse(point[1], CultureInfo.InvariantCulture));
					break;
				case "key":
					Input.press(parseKey(rest));
					runFrame();
					Input.release(parseKey(rest));
					runFrame();
					break;
				case "hold":
					Input.press(parseKey(rest));
					break;
				case "release":
					Input.release(parseKey(rest));
					break;
				case "mouse":
					string[] position = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
					Input.setMouseGuiPosition(float.Parse(position[0], CultureInfo.InvariantCulture), float.Parse(position[1], CultureInfo.InvariantCulture));
					runFrame();
					break;
				case "screen":
					foreach (DrawRecord draw in DrawRecord.lastFrame)
					{
						Console.WriteLine("  " + draw);
					}
					break;
				case "objects":
					printObjects(rest);
					break;
				case "quit":
					return false;
				default:
					Console.WriteLine("unknown command: " + command);
					break;
			}
			return !Application.quitRequested;
		}

		private static KeyCode parseKey(string name)
		{
			return (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
		}

		private static void click(float x, float y)
		{
			Input.setMouseGuiPosition(x, y);
			Input.pressMouse(0);
			runFrame();
			Input.releaseMouse(0);
			runFrame();
		}

		private static void printObjects(string filter)
		{
			Camera camera = Camera.main;
			foreach (GameObject gameObject in new List<GameObject>(GameObject.all))
			{
				if (!gameObject.activeInHierarchy || (filter.Length > 0 && !gameObject.name.Contains(filter)))
				{
					continue;
				}
				Vector3 position = gameObject.transform.position;
				string text = "  " + gameObject.name + " " + position;
				if (camera != null)
				{
					Vector3 screenPoint = camera.WorldToScreenPoint(position);
					if (screenPoint.z > 0.0f)
					{
						text += " screen (" + Mathf.RoundToInt(screenPoint.x) + ", " + Mathf.RoundToInt(Screen.height - screenPoint.y) + ")";
					}
				}
				Console.WriteLine(text);
			}
		}

		private static void runFrames(int count)
		{
			for (int i = 0; i < count && !Application.quitRequested; ++i)
			{
				runFrame();
			}
		}

		private static void runFrame()
		{
			// Every frame advances by a fixed 1/30 second, while in the engine the frame time
			// follows real elapsed time.
			Time.beginFrame(FrameTime);
			List<MonoBehaviour> behaviours = new List<MonoBehaviour>(MonoBehaviour.all);
			foreach (MonoBehaviour behaviour in behaviours)
			{
				if (mAwake.Add(behaviour))
				{
					// Awake runs here for every behaviour, even one on an inactive object, while
					// the engine calls Awake only once the object is active.
					call(behaviour, "Awake");
				}
			}
			foreach (MonoBehaviour behaviour in behaviours)
			{
				if (isActive(behaviour) && mStarted.Add(behaviour))
				{
					call(behaviour, "Start");
				}
			}
			callAll("Update");
			callAll("LateUpdate");
			DrawRecord.beginFrame();
			// OnGUI runs once per frame here, while the engine calls it once per GUI event, so
			// several times a frame.
			callAll("OnGUI");
			DrawRecord.endFrame();
			Input.endFrame();
		}

		private static bool isActive(MonoBehaviour behaviour)
		{
			return behaviour != null && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
		}

		private static void callAll(string message)
		{
			foreach (MonoBehaviour behaviour in new List<MonoBehaviour>(MonoBehaviour.all))
			{
				if (isActive(behaviour) && mStarted.Contains(behaviour))
				{
					call(behaviour, message);
				}
			}
		}

		private static void call(MonoBehaviour behaviour, string message)
		{
			MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null)
			{
				return;
			}
			try
			{
				method.Invoke(behaviour, null);
			}
			catch (TargetInvocationException e)
			{
				Console.WriteLine("Exception in " + behaviour.GetType().Name + "." + message + ": " + e.InnerException);
			}
		}
	}
}
