using System.Collections.Generic;
using UnityEngine;

namespace Planetbase
{
	// Operations on a game object and everything below it in the hierarchy.
	public static class GameObjectExtensions
	{
		// Models are placed by the game, not pushed around by physics or hit by other bodies.
		public static void disablePhysics( this GameObject gameObject )
		{
			foreach( Collider collider in gameObject.GetComponentsInChildren<Collider>( true ) )
			{
				collider.enabled = false;
			}
			foreach( Rigidbody rigidbody in gameObject.GetComponentsInChildren<Rigidbody>( true ) )
			{
				rigidbody.isKinematic = true;
				rigidbody.detectCollisions = false;
			}
		}

		// The first object (this one or below) with the tag; null if none.
		public static GameObject findTaggedObject( this GameObject gameObject, string tag )
		{
			List<GameObject> taggedObjects = gameObject.findTaggedObjects( tag );
			return taggedObjects.Count > 0 ? taggedObjects[0] : null;
		}

		// Every object (this one or below) with the tag, parents before children.
		public static List<GameObject> findTaggedObjects( this GameObject gameObject, string tag )
		{
			List<GameObject> taggedObjects = new List<GameObject>();
			foreach( Transform transform in gameObject.GetComponentsInChildren<Transform>( true ) )
			{
				if( transform.gameObject.CompareTag( tag ) )
				{
					taggedObjects.Add( transform.gameObject );
				}
			}
			return taggedObjects;
		}

		public static Material getFirstMaterial( this GameObject gameObject )
		{
			Renderer renderer = gameObject.GetComponentInChildren<Renderer>( true );
			return renderer != null ? renderer.material : null;
		}

		// Colours the renderers on the layers of the mask (-1: all layers).
		public static void setColorRecursive( this GameObject gameObject, Color color, int layerMask )
		{
			foreach( Renderer renderer in gameObject.GetComponentsInChildren<Renderer>( true ) )
			{
				if( ( layerMask & ( 1 << renderer.gameObject.layer ) ) != 0 )
				{
					renderer.material.SetColor( ShaderProperty.MainColor, color );
				}
			}
		}

		public static void setLayerRecursive( this GameObject gameObject, int layer )
		{
			foreach( Transform transform in gameObject.GetComponentsInChildren<Transform>( true ) )
			{
				transform.gameObject.layer = layer;
			}
		}

		public static void setMaterialRecursive( this GameObject gameObject, Material material, bool includeInactive )
		{
			foreach( Renderer renderer in gameObject.GetComponentsInChildren<Renderer>( includeInactive ) )
			{
				renderer.sharedMaterial = material;
			}
		}
	}
}
