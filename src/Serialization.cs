using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using UnityEngine;

namespace Planetbase
{
	/// <summary>
	/// XML helpers for saving and loading. A value is an element named after it with a "value"
	/// attribute (<time value="1.5"/>); vectors and quaternions keep their components in x, y, z
	/// (and w) attributes; a node may carry its type name in a "type" attribute.
	/// A save file is one document: <save version="8"><metadata><base-name value=".."/>
	/// <planet-index value=".."/></metadata><screenshot>..</screenshot>...</save>.
	/// </summary>
	public static class Serialization
	{
		public const int VersionNumber = 8;

		/// <summary>
		/// The screenshot is kept at an eighth of the screen's size.
		/// </summary>
		private const int ScreenshotScale = 8;

		private static readonly CultureInfo Culture = CultureInfo.InvariantCulture;

		public static XmlNode createNode(XmlNode parent, string name, string type)
		{
			XmlDocument document = parent as XmlDocument ?? parent.OwnerDocument;
			XmlElement element = document.CreateElement(name);
			if (type != null)
			{
				element.SetAttribute("type", type);
			}
			parent.AppendChild(element);
			return element;
		}

		public static XmlNode createNode(XmlNode parent, string name)
		{
			return createNode(parent, name, null);
		}

		public static string deserializeType(XmlNode node)
		{
			return ((XmlElement)node).GetAttribute("type");
		}

		private static void serializeValue(XmlNode parent, string name, string value)
		{
			((XmlElement)createNode(parent, name)).SetAttribute("value", value);
		}

		public static void serializeString(XmlNode parent, string name, string value)
		{
			serializeValue(parent, name, value);
		}

		public static void serializeInt(XmlNode parent, string name, int value)
		{
			serializeValue(parent, name, value.ToString(Culture));
		}

		public static void serializeFloat(XmlNode parent, string name, float value)
		{
			serializeValue(parent, name, value.ToString("R", Culture));
		}

		public static void serializeBool(XmlNode parent, string name, bool value)
		{
			serializeValue(parent, name, value ? "true" : "false");
		}

		public static void serializeVector3(XmlNode parent, string name, Vector3 value)
		{
			XmlElement element = (XmlElement)createNode(parent, name);
			element.SetAttribute("x", value.x.ToString("R", Culture));
			element.SetAttribute("y", value.y.ToString("R", Culture));
			element.SetAttribute("z", value.z.ToString("R", Culture));
		}

		public static void serializeQuaternion(XmlNode parent, string name, Quaternion value)
		{
			XmlElement element = (XmlElement)createNode(parent, name);
			element.SetAttribute("x", value.x.ToString("R", Culture));
			element.SetAttribute("y", value.y.ToString("R", Culture));
			element.SetAttribute("z", value.z.ToString("R", Culture));
			element.SetAttribute("w", value.w.ToString("R", Culture));
		}

		/// <summary>
		/// The items go space separated into the value: "3 5 8".
		/// </summary>
		public static void serializeList<T>(XmlNode parent, string name, List<T> list)
		{
			string[] items = new string[list.Count];
			for (int i = 0; i < list.Count; ++i)
			{
				items[i] = Convert.ToString(list[i], Culture);
			}
			serializeValue(parent, name, string.Join(" ", items));
		}

		public static string deserializeString(XmlElement element)
		{
			return element.GetAttribute("value");
		}

		public static int deserializeInt(XmlElement element)
		{
			return int.Parse(element.GetAttribute("value"), Culture);
		}

		public static int deserializeId(XmlElement element)
		{
			return deserializeInt(element);
		}

		public static float deserializeFloat(XmlElement element)
		{
			return parseFloat(element, "value");
		}

		public static bool deserializeBool(XmlElement element)
		{
			return element.GetAttribute("value") == "true";
		}

		public static Vector3 deserializeVector3(XmlElement element)
		{
			return new Vector3(parseFloat(element, "x"), parseFloat(element, "y"), parseFloat(element, "z"));
		}

		public static Quaternion deserializeQuaternion(XmlElement element)
		{
			return new Quaternion(parseFloat(element, "x"), parseFloat(element, "y"), parseFloat(element, "z"), parseFloat(element, "w"));
		}

		public static List<T> deserializeList<T>(XmlElement element)
		{
			List<T> list = new List<T>();
			foreach (string item in element.GetAttribute("value").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
			{
				list.Add((T)Convert.ChangeType(item, typeof(T), Culture));
			}
			return list;
		}

		private static float parseFloat(XmlElement element, string attribute)
		{
			return float.Parse(element.GetAttribute(attribute), Culture);
		}

		/// <summary>
		/// Reads only the root element of a save; -1 when the file is not a readable save.
		/// </summary>
		public static int getVersionNumber(string path)
		{
			try
			{
				using (XmlReader reader = XmlReader.Create(path))
				{
					reader.MoveToContent();
					return int.Parse(reader.GetAttribute("version"), Culture);
				}
			}
			catch (Exception e)
			{
				Debug.LogWarning("Could not read save version: " + path + ": " + e.Message);
				return -1;
			}
		}

		/// <summary>
		/// A new save: the root carries the version, and the metadata and the screenshot come
		/// first, so the list of saves reads them without reading the colony.
		/// </summary>
		public static XmlDocument createSave(string baseName, int planetIndex)
		{
			XmlDocument document = new XmlDocument();
			XmlElement root = document.CreateElement("save");
			root.SetAttribute("version", VersionNumber.ToString(Culture));
			document.AppendChild(root);
			XmlNode metadata = createNode(root, "metadata");
			serializeString(metadata, "base-name", baseName);
			serializeInt(metadata, "planet-index", planetIndex);

			// The capture goes to a file of its own first, which the save then carries.
			string path = SaveData.FolderName + "/screenshot.tmp";
			SaveData.saveScreenshot(Path.GetRelativePath(Directory.GetCurrentDirectory(), path));
			XmlElement screenshot = (XmlElement)createNode(root, "screenshot");
			screenshot.SetAttribute("width", (Screen.width / ScreenshotScale).ToString(Culture));
			screenshot.SetAttribute("height", (Screen.height / ScreenshotScale).ToString(Culture));
			screenshot.InnerText = Convert.ToBase64String(File.ReadAllBytes(path));
			File.Delete(path);
			return document;
		}

		public static bool getMetadata(string path, out string baseName, out int planetIndex)
		{
			baseName = null;
			planetIndex = 0;
			try
			{
				XmlElement metadata = readHeadElement(path, "metadata");
				baseName = deserializeString(metadata["base-name"]);
				planetIndex = deserializeInt(metadata["planet-index"]);
				return true;
			}
			catch (Exception e)
			{
				Debug.LogWarning("Could not read save metadata: " + path + ": " + e.Message);
				return false;
			}
		}

		/// <summary>
		/// A save with a capture gets a texture of its size loaded with the captured image, one
		/// without gets none.
		/// </summary>
		public static void getScreenshot(string path, out Texture2D screenshot)
		{
			screenshot = null;
			try
			{
				XmlElement element = readHeadElement(path, "screenshot");
				if (element != null)
				{
					screenshot = new Texture2D(int.Parse(element.GetAttribute("width"), Culture), int.Parse(element.GetAttribute("height"), Culture));
					screenshot.LoadImage(Convert.FromBase64String(element.InnerText));
				}
			}
			catch (Exception e)
			{
				Debug.LogWarning("Could not read save screenshot: " + path + ": " + e.Message);
			}
		}

		/// <summary>
		/// The first child of the root with the name, read without reading the rest of the file;
		/// null if there is none.
		/// </summary>
		private static XmlElement readHeadElement(string path, string name)
		{
			using (XmlReader reader = XmlReader.Create(path))
			{
				reader.MoveToContent();
				reader.ReadStartElement();
				while (reader.MoveToContent() == XmlNodeType.Element)
				{
					if (reader.Name == name)
					{
						return (XmlElement)new XmlDocument().ReadNode(reader);
					}
					reader.Skip();
				}
				return null;
			}
		}
	}
}
