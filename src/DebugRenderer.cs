/*
 * Creates debug cubes and lines as cube primitives filed under group names. Each shape stays in
 * the scene until clearGroup destroys its whole group at once. Groups are created on first use.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Planetbase
{
	/// <summary>
	/// Debug shapes in the scene, kept in named groups that are cleared together. Lines are thin
	/// boxes stretched between their ends.
	/// </summary>
	public static class DebugRenderer
	{
		private static Dictionary<string, List<GameObject>> mGroups = new Dictionary<string, List<GameObject>>();

		public static void addCube(string group, Vector3 position, Color color, float size)
		{
			GameObject cube = add(group, color);
			cube.transform.position = position;
			cube.transform.localScale = new Vector3(size, size, size);
		}

		public static void addLine(string group, Vector3 start, Vector3 end, Color color, float width)
		{
			GameObject line = add(group, color);
			// The box sits at the midpoint, LookAt turns its local z toward the end, and z is
			// scaled to the distance. From (0,0,0) to (0,0,4) this gives a box centred at (0,0,2)
			// that is four long.
			line.transform.position = (start + end) * 0.5f;
			line.transform.LookAt(end);
			line.transform.localScale = new Vector3(width, width, (end - start).magnitude);
		}

		public static void clearGroup(string group)
		{
			List<GameObject> objects;
			if (mGroups.TryGetValue(group, out objects))
			{
				foreach (GameObject gameObject in objects)
				{
					Object.Destroy(gameObject);
				}
				// The emptied list stays in the table for later adds to the same group; an unknown
				// group is ignored.
				objects.Clear();
			}
		}

		private static GameObject add(string group, Color color)
		{
			GameObject gameObject = GameObject.CreatePrimitive(PrimitiveType.Cube);
			// Debug shapes are not hit by raycasts.
			Object.Destroy(gameObject.GetComponent<Collider>());
			gameObject.name = "Debug " + group;
			// Reading material gives this renderer its own material copy, so each shape keeps its
			// own colour.
			gameObject.GetComponent<Renderer>().material.color = color;
			List<GameObject> objects;
			if (!mGroups.TryGetValue(group, out objects))
			{
				objects = new List<GameObject>();
				mGroups.Add(group, objects);
			}
			objects.Add(gameObject);
			return gameObject;
		}
	}
}
