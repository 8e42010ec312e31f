// Stand-in for the engine: the base of textures (size only; nothing is drawn).
namespace UnityEngine
{
	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}
}
