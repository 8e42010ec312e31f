// Stand-in for the engine: a light kept as its values (nothing is lit).
namespace UnityEngine
{
	public class Light : Behaviour
	{
		public Color color = Color.white;
		public float intensity = 1.0f;
	}
}
