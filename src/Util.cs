using System;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

namespace Planetbase
{
	public static class Util
	{
		/// <summary>
		/// Characters that separate words in help texts.
		/// </summary>
		public static readonly char[] Separators = { ' ', '\n', '\r', '\t', '.', ',', ';', ':', '!', '?', '(', ')', '"' };

		/// <summary>
		/// The player's own files (saves, extra translations) live in the engine's persistent data
		/// folder.
		/// </summary>
		public static string getFilesFolder()
		{
			return Application.persistentDataPath;
		}

		/// <summary>
		/// Tints a texture with the main UI color.
		/// </summary>
		public static Texture2D applyColor(Texture2D texture)
		{
			return applyColor(texture, GuiStyles.UiColorMain);
		}

		/// <summary>
		/// Returns a tinted copy: each pixel is multiplied by the color, so white icons take the
		/// color and keep their shading and alpha.
		/// </summary>
		public static Texture2D applyColor(Texture2D texture, Color32 color)
		{
			Color32[] pixels = texture.GetPixels32();
			for (int i = 0; i < pixels.Length; ++i)
			{
				Color32 p = pixels[i];
				pixels[i] = new Color32((byte)(p.r * color.r / 255), (byte)(p.g * color.g / 255), (byte)(p.b * color.b / 255), (byte)(p.a * color.a / 255));
			}
			Texture2D result = new Texture2D(texture.width, texture.height);
			result.name = texture.name;
			result.SetPixels32(pixels);
			result.Apply();
			return result;
		}

		/// <summary>
		/// Nearest-pixel rescale into a new texture of the given size.
		/// </summary>
		public static Texture2D createRescaled(Texture2D texture, int width, int height)
		{
			Color32[] source = texture.GetPixels32();
			Color32[] pixels = new Color32[width * height];
			if (source.Length > 0)
			{
				for (int y = 0; y < height; ++y)
				{
					for (int x = 0; x < width; ++x)
					{
						pixels[y * width + x] = source[(y * texture.height / height) * texture.width + x * texture.width / width];
					}
				}
			}
			Texture2D result = new Texture2D(width, height);
			result.name = texture.name;
			result.SetPixels32(pixels);
			result.Apply();
			return result;
		}

		/// <summary>
		/// "PowerGeneration" becomes "power_generation", the form string keys and icon names use.
		/// </summary>
		public static string camelCaseToLowercase(string text)
		{
			StringBuilder builder = new StringBuilder();
			for (int i = 0; i < text.Length; ++i)
			{
				if (i > 0 && char.IsUpper(text[i]))
				{
					builder.Append('_');
				}
				builder.Append(char.ToLowerInvariant(text[i]));
			}
			return builder.ToString();
		}

		public static string buildHighlighted(string text)
		{
			return "<color=" + GuiStyles.UiColorMainHex + ">" + text + "</color>";
		}

		/// <summary>
		/// Colors every occurrence of the word in the text.
		/// </summary>
		public static string highlightWord(string text, string word, string colorHex)
		{
			return text.Replace(word, "<color=" + colorHex + ">" + word + "</color>");
		}

		/// <summary>
		/// If the words of the title follow each other among the words of the text (any case), every
		/// whole occurrence of the title in the text that is not already highlighted gets
		/// highlighted; returns whether the title was found.
		/// </summary>
		public static bool smartHighlight(ref string text, string[] words, string title)
		{
			string[] titleWords = title.Split(Separators, StringSplitOptions.RemoveEmptyEntries);
			if (titleWords.Length == 0)
			{
				return false;
			}
			for (int i = 0; i + titleWords.Length <= words.Length; ++i)
			{
				bool match = true;
				for (int j = 0; j < titleWords.Length && match; ++j)
				{
					match = string.Equals(words[i + j], titleWords[j], StringComparison.OrdinalIgnoreCase);
				}
				if (match)
				{
					// Not next to a letter, and not right inside a color tag from an earlier, longer title.
					text = Regex.Replace(text, @"(?<![\w>])" + Regex.Escape(title) + @"(?![\w<])", m => buildHighlighted(m.Value), RegexOptions.IgnoreCase);
					return true;
				}
			}
			return false;
		}

		public static string keycodeToString(KeyCode keyCode)
		{
			return keyCode.ToString().Replace("Alpha", string.Empty);
		}

		/// <summary>
		/// Amounts of a thousand and more are shown in thousands with one decimal at most: 1500 reads
		/// "1.5k".
		/// </summary>
		public static string gridResourceToString(int amount)
		{
			if (Math.Abs(amount) >= 1000)
			{
				return (amount / 1000.0f).ToString("0.#") + "k";
			}
			return amount.ToString();
		}

		public static string powerToString(int power)
		{
			return gridResourceToString(power) + "W";
		}

		public static float range(System.Random random, float min, float max)
		{
			return min + (float)random.NextDouble() * (max - min);
		}
	}
}
