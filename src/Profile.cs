/*
 * Holds the player's language, graphics quality, anti-aliasing, sound and music volumes and
 * completed achievements, and stores them as XML. The constructor first sets defaults from the
 * system language and the current quality level, and load then overwrites them when the file
 * exists. save rebuilds the whole document from the fields and replaces the file. The setters only
 * change memory, so settings last only once save is called, while setAchievementCompleted saves by
 * itself.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;

namespace Planetbase
{
	/// <summary>
	/// The player's settings and completed achievements, kept in profile.xml in the player's files
	/// folder. Loaded on creation; save() writes it back.
	/// </summary>
	public class Profile
	{
		/// <summary>
		/// Evaluated once, when the class is first used, so the path stays fixed from then on.
		/// </summary>
		private static readonly string FilePath = Util.getFilesFolder() + "/profile.xml";

		private string mLanguage;
		private int mQualitySetting;
		/// <summary>
		/// Defaults kept when there is no profile file: anti-aliasing 1, both volumes 10.
		/// </summary>
		private int mAaSetting = 1;
		private int mSfxVolumeSetting = 10;
		private int mMusicVolumeSetting = 10;
		private List<string> mCompletedAchievements = new List<string>();

		public Profile()
		{
			mLanguage = StringList.getLanguageCode(Application.systemLanguage);
			mQualitySetting = QualitySettings.GetQualityLevel();
			if (File.Exists(FilePath))
			{
				load();
			}
		}

		private void load()
		{
			XmlDocument document = new XmlDocument();
			// Only XmlException is caught. A malformed file is logged and all defaults stay, while
			// other exceptions from Load leave the constructor.
			try
			{
				document.Load(FilePath);
			}
			catch (XmlException e)
			{
				Debug.LogError("Error loading profile: " + FilePath + ". Exception: " + e);
				return;
			}
			XmlNode node = document["profile"];
			mLanguage = Serialization.deserializeString(node["language"]);
			mQualitySetting = Serialization.deserializeInt(node["quality"]);
			mAaSetting = Serialization.deserializeInt(node["anti-aliasing"]);
			mSfxVolumeSetting = Serialization.deserializeInt(node["sfx-volume"]);
			mMusicVolumeSetting = Serialization.deserializeInt(node["music-volume"]);
			// Each stored achievement is appended to a list that starts empty, so one load gives
			// one entry per element.
			foreach (XmlNode achievementNode in node["achievements"].ChildNodes)
			{
				mCompletedAchievements.Add(Serialization.deserializeString((XmlElement)achievementNode));
			}
		}

		public void save()
		{
			XmlDocument document = new XmlDocument();
			// A fresh document every time, so the file holds exactly the current fields and
			// nothing left over from earlier saves.
			XmlNode node = Serialization.createNode(document, "profile");
			Serialization.serializeString(node, "language", mLanguage);
			Serialization.serializeInt(node, "quality", mQualitySetting);
			Serialization.serializeInt(node, "anti-aliasing", mAaSetting);
			Serialization.serializeInt(node, "sfx-volume", mSfxVolumeSetting);
			Serialization.serializeInt(node, "music-volume", mMusicVolumeSetting);
			XmlNode achievementsNode = Serialization.createNode(node, "achievements");
			foreach (string achievement in mCompletedAchievements)
			{
				// One achievement element per entry, matching what load reads back from the
				// achievements node.
				Serialization.serializeString(achievementsNode, "achievement", achievement);
			}
			document.Save(FilePath);
		}

		public string getLanguage()
		{
			return mLanguage;
		}

		public void setLanguage(string language)
		{
			mLanguage = language;
		}

		public int getQualitySetting()
		{
			return mQualitySetting;
		}

		public void setQualitySetting(int quality)
		{
			mQualitySetting = quality;
		}

		public int getAaSetting()
		{
			return mAaSetting;
		}

		public void setAaSetting(int aaSetting)
		{
			mAaSetting = aaSetting;
		}

		public int getSfxVolumeSetting()
		{
			return mSfxVolumeSetting;
		}

		public void setSfxVolumeSetting(int volume)
		{
			mSfxVolumeSetting = volume;
		}

		public int getMusicVolumeSetting()
		{
			return mMusicVolumeSetting;
		}

		public void setMusicVolumeSetting(int volume)
		{
			mMusicVolumeSetting = volume;
		}

		public bool isAchievementCompleted(string name)
		{
			// List.Contains compares strings exactly and case-sensitively.
			return mCompletedAchievements.Contains(name);
		}

		/// <summary>
		/// Saves at once, so an achievement is never lost.
		/// </summary>
		public void setAchievementCompleted(string name)
		{
			// A name already present is added again, and the next save writes a second element for
			// it.
			mCompletedAchievements.Add(name);
			save();
		}
	}
}
