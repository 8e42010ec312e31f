/*
 * Holds localized text. On first use it loads the profile's language from three XML files into a
 * key-value table, collects loading hints alongside, and serves lookups with placeholder
 * substitution. Files in the user files folder take precedence over the bundled Strings resources,
 * and language codes come from a fixed table plus any extra main files found there. clear drops
 * the data so the next lookup reloads it.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;

namespace Planetbase
{
	public static class StringList
	{
		private static readonly string DefaultStringsFolder = "Strings";

		private static readonly string ExtraStringsFolder = Util.getFilesFolder() + "/Strings";

		private static bool mInited = false;

		private static Dictionary<string, string> mStrings = null;

		private static List<string> mLoadingHints = null;

		private static Dictionary<SystemLanguage, string> mSystemLanguages = new Dictionary<SystemLanguage, string>
		{
			{
				SystemLanguage.English,
				"en"
			},
			{
				SystemLanguage.German,
				"de"
			},
			{
				SystemLanguage.French,
				"fr"
			},
			{
				SystemLanguage.Spanish,
				"es"
			}
		};

		public static void init()
		{
			mStrings = new Dictionary<string, string>();
			mLoadingHints = new List<string>();
			string language = Singleton<Profile>.getInstance().getLanguage();
			loadLanguage(language);
			mInited = true;
		}

		private static void loadLanguage(string code)
		{
			// Only the main file's presence picks the folder; the help and tutorial files are then
			// read from that same folder.
			if (File.Exists(ExtraStringsFolder + "/" + code + "_main.xml"))
			{
				loadFile(ExtraStringsFolder + "/" + code + "_main");
				loadFile(ExtraStringsFolder + "/" + code + "_help");
				loadFile(ExtraStringsFolder + "/" + code + "_tutorial");
			}
			else
			{
				loadFile(DefaultStringsFolder + "/" + code + "_main");
				loadFile(DefaultStringsFolder + "/" + code + "_help");
				loadFile(DefaultStringsFolder + "/" + code + "_tutorial");
			}
		}

		public static void clear()
		{
			mInited = false;
			mStrings.Clear();
			mLoadingHints.Clear();
		}

		private static void loadFile(string path)
		{
			// Tries Unity resources first, then the file system with an .xml extension appended.
			TextAsset textAsset = (TextAsset)Resources.Load(path);
			XmlDocument xmlDocument = new XmlDocument();
			string text;
			if (textAsset != null)
			{
				text = textAsset.text;
			}
			else
			{
				text = File.Exists(path + ".xml") ? File.ReadAllText(path + ".xml") : null;
			}
			if (text == null)
			{
				Debug.LogError("Could not load text file at path: " + path);
			}
			else
			{
				try
				{
					xmlDocument.LoadXml(text);
				}
				catch (XmlException ex)
				{
					Debug.LogError("Error loading XML file: " + path + ". Exception: " + ex);
					return;
				}
				XmlNode xmlNode = xmlDocument["strings"];
				foreach (XmlNode childNode in xmlNode.ChildNodes)
				{
					if (childNode.Name == "string")
					{
						// The key is the first attribute of each string element; the first
						// occurrence wins and later duplicates are only warned about.
						string key = childNode.Attributes[0].Value;
						string value = childNode.InnerText;
						if (!mStrings.ContainsKey(key))
						{
							mStrings.Add(key, value);
							// Any key containing loading_hint also feeds the hint list used by
							// getRandomLoadingHint.
							if (key.Contains("loading_hint"))
							{
								mLoadingHints.Add(value);
							}
						}
						else
						{
							Debug.LogWarning("Duplicate string: " + key);
						}
					}
				}
				// The count is cumulative across all files loaded so far.
				Debug.Log("Loaded " + mStrings.Count + " strings from " + path);
			}
		}

		/// <summary>
		/// Does not call init, so it reads whatever table an earlier init built.
		/// </summary>
		public static bool exists(string key)
		{
			return mStrings.ContainsKey(key);
		}

		public static string get(string key)
		{
			if (!mInited)
			{
				init();
			}
			if (mStrings.ContainsKey(key))
			{
				string text = mStrings[key];
				// Substitution runs only if the text contains a parenthesis; (game_title) expands
				// through a nested lookup.
				if (text.IndexOf("(") != -1)
				{
					text = text.Replace("(game_title)", get("game_title"));
					text = text.Replace("(n)", "\n");
				}
				return text;
			}
			// Missing keys come back bracketed, for example "[foo]", so gaps show on screen.
			return "[" + key + "]";
		}

		public static string get(string key, float param1)
		{
			return get(key, param1.ToString());
		}

		public static string get(string key, string param1)
		{
			// The parameter versions replace numbered markers and (n) but not (game_title).
			if (!mInited)
			{
				init();
			}
			if (mStrings.ContainsKey(key))
			{
				string text = mStrings[key];
				text = text.Replace("(1)", param1);
				text = text.Replace("(n)", "\n");
				return text;
			}
			return "[" + key + "]";
		}

		public static string get(string key, int param1, int param2)
		{
			return get(key, param1.ToString(), param2.ToString());
		}

		public static string get(string key, string param1, string param2)
		{
			if (!mInited)
			{
				init();
			}
			if (mStrings.ContainsKey(key))
			{
				string text = mStrings[key];
				text = text.Replace("(1)", param1);
				text = text.Replace("(2)", param2);
				text = text.Replace("(n)", "\n");
				return text;
			}
			return "[" + key + "]";
		}

		public static string get(string key, string param1, string param2, string param3)
		{
			if (!mInited)
			{
				init();
			}
			if (mStrings.ContainsKey(key))
			{
				string text = mStrings[key];
				text = text.Replace("(1)", param1);
				text = text.Replace("(2)", param2);
				text = text.Replace("(3)", param3);
				text = text.Replace("(n)", "\n");
				return text;
			}
			return "[" + key + "]";
		}

		public static string getRandomLoadingHint()
		{
			// The upper bound is exclusive for integers, so any index in the list can be picked.
			return mLoadingHints[Random.Range(0, mLoadingHints.Count)];
		}

		public static List<string> getAllLanguageCodes()
		{
			List<string> list = new List<string>();
			foreach (string value in mSystemLanguages.Values)
			{
				list.Add(value);
			}
			// Codes from extra files are appended after the built-in ones, so a code such as en
			// can appear twice.
			if (Directory.Exists(ExtraStringsFolder))
			{
				try
				{
					string[] files = Directory.GetFiles(ExtraStringsFolder, "*.xml");
					foreach (string path in files)
					{
						string code = string.Empty;
						if (isMainLanguageFile(Path.GetFileName(path), out code))
						{
							list.Add(code);
						}
					}
					return list;
				}
				catch (IOException ex)
				{
					Debug.LogError("Exception trying to enumerate translation files: " + ex.Message);
					return list;
				}
			}
			return list;
		}

		private static bool isMainLanguageFile(string filename, out string code)
		{
			code = null;
			// Accepts names like fr_main.xml: eleven characters, an underscore at index 2 and
			// ending in main.xml, which gives the code fr.
			if (filename.Length == "en_main.xml".Length && filename[2] == '_' && filename.EndsWith("main.xml"))
			{
				code = filename.Substring(0, 2);
				return true;
			}
			return false;
		}

		public static string getLanguageCode(SystemLanguage language)
		{
			// Languages missing from the table fall back to en.
			string value = "en";
			if (mSystemLanguages.TryGetValue(language, out value))
			{
				return value;
			}
			return "en";
		}
	}
}
