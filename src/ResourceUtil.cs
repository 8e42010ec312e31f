/*
 * Static wrappers around Resources.Load that log an error when an asset is missing. The icon
 * helpers add the Textures/Icons/ prefix and run the result through Util.applyColor, with or
 * without a given color.
 */
using UnityEngine;

namespace Planetbase
{
	public class ResourceUtil
	{
		public static T load<T>(string path)
		{
			// The cast through object lets any T be requested; a missing asset comes back as null.
			T resource = (T)(object)Resources.Load(path);
			if ((object)resource == null)
			{
				Debug.LogError("Could not load " + typeof(T).Name + ": " + path);
			}
			return resource;
		}

		public static GameObject loadPrefab(string path)
		{
			GameObject prefab = load<GameObject>(path);
			if (prefab != null)
			{
				return prefab;
			}
			else
			{
				// A missing prefab is logged twice: the error from load and this warning; null is
				// still returned.
				Debug.LogWarning("Could not load prefab: " + path);
			}

			return prefab;
		}

		public static Texture2D loadIcon(string path)
		{
			return load<Texture2D>("Textures/Icons/" + path);
		}

		public static bool iconExists(string path)
		{
			// Checks existence without going through load, so nothing is logged when the icon is
			// absent.
			return Resources.Load("Textures/Icons/" + path) != null;
		}

		public static Texture2D loadIconColor(string path)
		{
			string fullPath = "Textures/Icons/" + path;
			Texture2D result = load<Texture2D>(fullPath);
			if (result == null)
			{
				Debug.LogWarning("Could not load icon: " + fullPath);
			}
			result = Util.applyColor(result);
			return result;
		}

		public static Texture2D loadIconColor(string path, Color color)
		{
			Texture2D result = load<Texture2D>("Textures/Icons/" + path);
			// This overload adds no warning of its own; load's error log is the only report of a
			// missing icon.
			result = Util.applyColor(result, color);
			return result;
		}
	}
} // namespace Planetbase
