// Stand-in for the engine: kinds of GUI event the stand-in makes.
namespace UnityEngine
{
	public enum EventType
	{
		MouseDown = 0,
		Repaint = 7,
		Used = 12
	}
}
