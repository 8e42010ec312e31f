// Stand-in for the engine: one thing the GUI drew this frame (kind, rect in GUI coordinates, text), kept for the Player.
using System.Collections.Generic;

namespace UnityEngine
{
	public class DrawRecord
	{
		public string kind;
		public Rect rect;
		public string text;
		public string tooltip;

		// Draws of the frame being drawn, and of the last finished frame (what the Player shows and clicks).
		public static List<DrawRecord> frame = new List<DrawRecord>();
		public static List<DrawRecord> lastFrame = new List<DrawRecord>();

		// Origins of the open scroll views, innermost on top.
		public static Stack<Vector2> offsets = new Stack<Vector2>();

		public static void add(string kind, Rect rect, string text, string tooltip = null)
		{
			frame.Add(new DrawRecord { kind = kind, rect = onScreen(rect), text = text, tooltip = tooltip });
		}

		// A rect of the current scroll view in screen GUI coordinates.
		public static Rect onScreen(Rect rect)
		{
			if (offsets.Count == 0)
				return rect;
			Vector2 offset = offsets.Peek();
			return new Rect(rect.x + offset.x, rect.y + offset.y, rect.width, rect.height);
		}

		// Called by the Player before the frame's OnGUI calls: the GUI state is reset and the frame's event is built from Input.
		public static void beginFrame()
		{
			frame = new List<DrawRecord>();
			offsets.Clear();
			GUI.enabled = true;
			GUI.color = Color.white;
			Event.current = Event.fromInput();
		}

		// Called by the Player after the frame's OnGUI calls.
		public static void endFrame()
		{
			lastFrame = frame;
		}

		// The last frame's topmost draw whose text or tooltip contains the text, buttons and toggles first; else null.
		public static DrawRecord find(string text)
		{
			DrawRecord found = null;
			foreach (DrawRecord d in lastFrame)
			{
				if ((d.text != null && d.text.Contains(text)) || (d.tooltip != null && d.tooltip.Contains(text)))
				{
					if (found == null || rank(d, text) >= rank(found, text))
						found = d;
				}
			}
			return found;
		}

		// Buttons and toggles first, and among them one whose text or tooltip is exactly the text.
		private static int rank(DrawRecord d, string text)
		{
			return (isClickable(d) ? 2 : 0) + (d.text == text || d.tooltip == text ? 1 : 0);
		}

		private static bool isClickable(DrawRecord d)
		{
			return d.kind == "Button" || d.kind == "Toggle";
		}

		public override string ToString()
		{
			return kind + " (" + rect.x + ", " + rect.y + ", " + rect.width + ", " + rect.height + ") " + text + (tooltip != null ? " [" + tooltip + "]" : "");
		}
	}
}
