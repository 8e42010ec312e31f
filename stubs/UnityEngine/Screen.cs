// Stand-in for the engine: the game window. 1920x1080 by default; the display offers the sizes in resolutions
// (smallest first, as the engine lists them); SetResolution changes the size.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get; private set; } = 1920;
		public static int height { get; private set; } = 1080;
		public static bool fullScreen = true;

		public static Resolution[] resolutions = {
			new Resolution { width = 1280, height = 720 },
			new Resolution { width = 1366, height = 768 },
			new Resolution { width = 1600, height = 900 },
			new Resolution { width = 1920, height = 1080 }
		};

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}
	}
}
