// Stand-in for the engine: the running program. Quit sets a flag the Player reads; a screenshot is the last
// frame's draw list as text, because the stand-in renders no pixels.
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public static bool isEditor
		{
			get { return false; }
		}

		// The language of the user's culture (its English name's first word), else Unknown.
		public static SystemLanguage systemLanguage
		{
			get
			{
				SystemLanguage language;
				string name = System.Globalization.CultureInfo.CurrentUICulture.EnglishName.Split(' ')[0];
				return System.Enum.TryParse(name, out language) ? language : SystemLanguage.Unknown;
			}
		}

		public static bool quitRequested { get; private set; }

		public static string persistentDataPath
		{
			get
			{
				string path = System.Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(path))
					path = Path.GetFullPath("UserData");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static void Quit()
		{
			quitRequested = true;
		}

		public static void CaptureScreenshot(string filename)
		{
			using (StreamWriter writer = new StreamWriter(filename))
			{
				foreach (DrawRecord draw in DrawRecord.lastFrame)
					writer.WriteLine(draw);
			}
		}
	}
}
