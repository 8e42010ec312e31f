// Stand-in for the engine: loads assets by path. A file under Resources beside the running assemblies
// (path + .xml or .txt) is a TextAsset. Any other path is missing art and gives a blank placeholder of the
// kind its folder holds (Prefabs: GameObject, Textures: Texture2D, Materials: Material, Sounds/Music/Audio:
// AudioClip, Animations: AnimationClip, Meshes/Models: Mesh); elsewhere it is null, as for a missing file.
// The same path gives the same object each time.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		private static Dictionary<string, Object> mLoaded = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			return Load(path, null);
		}

		// type null: the kind is taken from the path.
		public static Object Load(string path, Type type)
		{
			type = type ?? kindOf(path);
			string key = path + "|" + type;
			Object asset;
			if (!mLoaded.TryGetValue(key, out asset))
			{
				asset = loadFile(path) ?? placeholder(path, type);
				mLoaded[key] = asset;
			}
			return asset;
		}

		private static Object loadFile(string path)
		{
			foreach (string extension in new string[] { ".xml", ".txt" })
			{
				string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + extension);
				if (File.Exists(file))
				{
					TextAsset text = new TextAsset(File.ReadAllText(file));
					text.name = Path.GetFileName(path);
					return text;
				}
			}
			return null;
		}

		private static Type kindOf(string path)
		{
			string folder = path.Split('/')[0];
			switch (folder)
			{
				case "Prefabs": return typeof(GameObject);
				case "Textures": return typeof(Texture2D);
				case "Materials": return typeof(Material);
				case "Sounds": case "Music": case "Audio": return typeof(AudioClip);
				case "Animations": return typeof(AnimationClip);
				case "Meshes": case "Models": return typeof(Mesh);
				default: return null;
			}
		}

		private static Object placeholder(string path, Type type)
		{
			Object asset;
			if (type == typeof(GameObject))
			{
				asset = new GameObject(Path.GetFileName(path), false, true);
			}
			else if (type == typeof(Texture2D) || type == typeof(Texture))
			{
				asset = new Texture2D(4, 4);
			}
			else if (type == typeof(Material))
			{
				asset = new Material() { mPlaceholder = true };
			}
			else if (type != null && type != typeof(TextAsset) && typeof(Object).IsAssignableFrom(type) && !type.IsAbstract)
			{
				asset = (Object)Activator.CreateInstance(type, true);
			}
			else
			{
				return null;
			}
			asset.name = Path.GetFileName(path);
			return asset;
		}
	}
}
