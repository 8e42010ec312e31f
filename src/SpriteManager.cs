using System.Collections.Generic;
using UnityEngine;

namespace Planetbase
{
	/// <summary>
	/// Creates textured quads that face the camera and uses the shared sprite material for size and
	/// vertical offset. Each quad is a child of a given object and is kept in a static set until
	/// remove destroys it.
	/// </summary>
	public class SpriteManager
	{
		private static HashSet<GameObject> mSprites = new HashSet<GameObject>();

		public static GameObject add(Texture2D texture, float size, float yOffset, Color color, GameObject parentObject)
		{
			GameObject sprite = GameObject.CreatePrimitive(PrimitiveType.Quad);
			// Removing the quad's collider keeps sprites out of raycasts and physics.
			Object.Destroy(sprite.GetComponent<Collider>());
			sprite.name = "Sprite";
			sprite.tag = "Sprite";
			// Faces the camera direction only at creation; nothing here turns the sprite later.
			sprite.transform.forward = CameraManager.getInstance().getDirection();
			// With worldPositionStays set to false, the sprite keeps its local transform, so it
			// sits at the parent's origin.
			sprite.transform.SetParent(parentObject.transform, false);

			Renderer renderer = sprite.GetComponent<Renderer>();
			renderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
			renderer.receiveShadows = false;
			renderer.material = ResourceList.getInstance().Materials.Sprite;
			// Reading renderer.material gives this renderer its own material copy, so the color
			// and texture affect only this sprite.
			renderer.material.SetColor(ShaderProperty.MainColor, color);
			renderer.material.SetTexture(ShaderProperty.MainTex, texture);
			renderer.material.SetFloat(ShaderProperty.Scale, size);
			renderer.material.SetFloat(ShaderProperty.YOffset, yOffset);

			mSprites.Add(sprite);

			return sprite;
		}

		public static void remove(GameObject sprite)
		{
			mSprites.Remove(sprite);
			Object.Destroy(sprite);
		}

		public static void destroyAll()
		{
			// Only empties the tracking set; the GameObjects are not destroyed here.
			mSprites.Clear();
		}
	}
} // namespace Planetbase
