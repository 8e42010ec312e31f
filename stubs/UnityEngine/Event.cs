// Stand-in for the engine: the GUI event of the frame, built from Input by DrawRecord.beginFrame (mouse in GUI coordinates, y down).
namespace UnityEngine
{
	public class Event
	{
		public static Event current;

		public EventType type;
		public int button;
		public Vector2 mousePosition;

		public void Use()
		{
			type = EventType.Used;
		}

		public static Event fromInput()
		{
			Event e = new Event();
			Vector3 mouse = Input.mousePosition;
			e.mousePosition = new Vector2(mouse.x, Screen.height - mouse.y);
			e.type = EventType.Repaint;
			for (int i = 0; i < 3; i++)
			{
				if (Input.GetMouseButtonDown(i))
				{
					e.type = EventType.MouseDown;
					e.button = i;
					break;
				}
			}
			return e;
		}
	}
}
