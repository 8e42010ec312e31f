// Stand-in for the engine: the immediate-mode GUI. Nothing is rendered: every draw is recorded in DrawRecord,
// and controls answer the frame's mouse click (Event.current) when it falls in their rect.
namespace UnityEngine
{
	public static class GUI
	{
		public static bool enabled = true;
		public static Color color = Color.white;

		public static void Box(Rect position, string text)
		{
			DrawRecord.add("Box", position, text);
		}

		public static void Box(Rect position, string text, GUIStyle style)
		{
			DrawRecord.add("Box", position, text);
		}

		public static void Label(Rect position, string text)
		{
			DrawRecord.add("Label", position, text);
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			DrawRecord.add("Label", position, text);
		}

		public static void Label(Rect position, GUIContent content, GUIStyle style)
		{
			DrawRecord.add("Label", position, content.text, content.tooltip);
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			DrawRecord.add("Texture", position, image != null ? image.name : null);
		}

		public static bool Button(Rect position, string text)
		{
			DrawRecord.add("Button", position, text);
			return clicked(position);
		}

		public static bool Button(Rect position, GUIContent content, GUIStyle style)
		{
			DrawRecord.add("Button", position, content.text, content.tooltip);
			return clicked(position);
		}

		public static bool Toggle(Rect position, bool value, string text)
		{
			DrawRecord.add("Toggle", position, text + (value ? " [on]" : " [off]"));
			return clicked(position) ? !value : value;
		}

		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
		{
			DrawRecord.add("Slider", position, value.ToString());
			if (clicked(position))
			{
				float t = Mathf.Clamp01((Event.current.mousePosition.x - DrawRecord.onScreen(position).x) / position.width);
				value = leftValue + (rightValue - leftValue) * t;
			}
			return value;
		}

		// There is no typing in the stand-in: the text comes back as it was.
		public static string TextArea(Rect position, string text)
		{
			DrawRecord.add("TextArea", position, text);
			return text;
		}

		// Draws until EndScrollView are placed in viewRect, shown at position moved by scrollPosition. The mouse wheel
		// over the view scrolls it (a notch of 0.1 moves 60 pixels), within the view's height.
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
		{
			DrawRecord.add("ScrollView", position, null);
			Rect screen = DrawRecord.onScreen(position);
			if (screen.Contains(Event.current.mousePosition))
				scrollPosition.y -= Input.GetAxis("Mouse ScrollWheel") * 600.0f;
			scrollPosition.y = Mathf.Clamp(scrollPosition.y, 0.0f, Mathf.Max(0.0f, viewRect.height - position.height));
			DrawRecord.offsets.Push(new Vector2(screen.x - scrollPosition.x, screen.y - scrollPosition.y));
			return scrollPosition;
		}

		public static void EndScrollView()
		{
			DrawRecord.offsets.Pop();
		}

		// True (and the event used) when the frame's unused left click falls in the rect of an enabled control.
		private static bool clicked(Rect position)
		{
			Event e = Event.current;
			if (!enabled || e == null || e.type != EventType.MouseDown || e.button != 0 || !DrawRecord.onScreen(position).Contains(e.mousePosition))
				return false;
			e.Use();
			return true;
		}
	}
}
