/*
 * Plain serializable holder of six Texture2D fields, which Unity can serialize as part of a
 * containing object.
 */
using UnityEngine;
namespace Planetbase
{
	[System.Serializable]
	public class TitleTextures
	{
		public Texture2D GameTitle;
		public Texture2D BackgroundRight;
		public Texture2D BackgroundLoadRight;
		public Texture2D BackgroundSettingsRight;
		public Texture2D BackgroundTopLeft;
		public Texture2D BackgroundBottomLeft;
	}
}
