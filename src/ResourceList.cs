using System.Reflection;
using UnityEngine;

namespace Planetbase
{
	/// <summary>
	/// The art the scripts use by name: each field is loaded from Resources under a path built from
	/// its name (PowerConsumption in Icons is Textures/Icons/Misc/icon_power_consumption).
	/// </summary>
	public class ResourceList : Singleton<ResourceList>
	{
		public class MaterialContainer
		{
			public Material ComponentUnderConstruction;
			public Material Sprite;
			public Material ChartLine;
		}

		public class ParticleContainer
		{
			public GameObject Sparks;
			public GameObject SparksSmall;
			public GameObject Gun;
			public GameObject Sandstorm;
		}

		private const int MeteorCount = 3;

		public IconContainer Icons = load(new IconContainer(), "Textures/Icons/Misc/icon_");
		public UiIcons Ui = load(new UiIcons(), "Textures/Ui/");
		public TitleTextures Title = load(new TitleTextures(), "Textures/Title/");
		public MaterialContainer Materials = load(new MaterialContainer(), "Materials/");
		public ParticleContainer Particles = load(new ParticleContainer(), "Prefabs/Particles/Prefab");
		public GameObject PrefabHumanAnimations = ResourceUtil.loadPrefab("Prefabs/Characters/PrefabHumanAnimations");
		public GameObject[] PrefabMeteors = new GameObject[MeteorCount];
		public Texture2D TextureSlot = loadTexture("Textures/Ui/slot");
		public Texture2D TextureTransform = loadTexture("Textures/Ui/transform");

		/// <summary>
		/// The icons, reachable without the instance.
		/// </summary>
		public static IconContainer StaticIcons
		{
			get { return getInstance().Icons; }
		}

		public ResourceList()
		{
			for (int i = 0; i < MeteorCount; ++i)
			{
				PrefabMeteors[i] = ResourceUtil.loadPrefab("Prefabs/Meteors/PrefabMeteor" + (i + 1));
			}
			// Tinted once, after loading.
			Icons.process();
			Ui.load();
		}

		public static Texture2D loadTexture(string path)
		{
			return ResourceUtil.load<Texture2D>(path);
		}

		/// <summary>
		/// Fills every public field of the holder with the asset at prefix + the field's name (in
		/// lowercase with underscores for texture folders).
		/// </summary>
		private static T load<T>(T holder, string prefix)
		{
			foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				string name = prefix.StartsWith("Textures/") ? Util.camelCaseToLowercase(field.Name) : field.Name;
				Object asset = Resources.Load(prefix + name, field.FieldType);
				if (asset == null)
				{
					Debug.LogError("Could not load " + field.FieldType.Name + ": " + prefix + name);
				}
				field.SetValue(holder, asset);
			}
			return holder;
		}
	}
}
