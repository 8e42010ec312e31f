// Stand-in for the engine: marks a field the editor does not show (no effect here).
namespace UnityEngine
{
	public class HideInInspectorAttribute : System.Attribute
	{
	}
}
