// Stand-in for the engine: the shapes GameObject.CreatePrimitive makes.
namespace UnityEngine
{
	public enum PrimitiveType
	{
		Sphere,
		Capsule,
		Cylinder,
		Cube,
		Plane,
		Quad
	}
}
