// Stand-in for the engine: a light component (nothing is lit).
namespace UnityEngine
{
	public class Light : Behaviour
	{
	}
}
