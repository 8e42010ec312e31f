/*
 * Describes one save file on disk: its path, file name, last-write time and whether its version
 * matches the current one. Metadata (base name and planet index) and the screenshot are read
 * lazily the first time they are asked for, and a failed metadata read marks the save invalid.
 * Static helpers list all saves newest first, find the most recent valid save, and pick paths for
 * new, quick and auto saves.
 */
#region Using

using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

#endregion

namespace Planetbase
{
	public class SaveData
	{
		#region Classes

		class DescendedDateComparer : IComparer<SaveData>
		{
			public DescendedDateComparer()
			{
			}

			public int Compare( SaveData x, SaveData y )
			{
				// Negating the default ascending comparison sorts the latest date first.
				return ( 0 - Comparer<DateTime>.Default.Compare( x.getDate(), y.getDate() ) );
			}
		}

		#endregion // Classes

		#region Constants

		public static readonly string FolderName = Util.getFilesFolder() + "/Saves";

		#endregion // Constants

		#region Members

		string mName;
		string mBaseName;
		int mPlanetIndex;
		string mPath;
		DateTime mDate;
		Texture2D mScreenshot;
		bool mValid;
		bool mMetadataLoaded;
		bool mScreenshotLoaded;

		#endregion // Members

		public SaveData( string path, DateTime date )
		{
			mName = Path.GetFileName( path );
			mPath = path;
			mDate = date;

			// A save whose stored version number differs from Serialization.VersionNumber starts
			// out invalid.
			mValid = Serialization.getVersionNumber( path ) == Serialization.VersionNumber;
		}

		public static string getSavePath()
		{
			// Returns the first unused number. Example: if save1.sav and save2.sav exist, the
			// result is save3.sav.
			string savePath = FolderName + "/save1.sav";
			int number = 1;
			while( File.Exists( savePath ) )
			{
				++number;
				savePath = FolderName + "/save" + number + ".sav";
			}

			return savePath;
		}

		#region Access

		public string getName()
		{
			return mName;
		}

		public string getPath()
		{
			return mPath;
		}

		public string getDescription()
		{
			// LAZY LOAD: Load the metadata.
			if( !mMetadataLoaded )
			{
				// The flag is set before the read, so a failed read is not retried. getBaseName
				// and getPlanetIndex use the same guard, and whichever runs first does the load.
				mMetadataLoaded = true;
				if( !Serialization.getMetadata( mPath, out mBaseName, out mPlanetIndex ) )
				{
					mValid = false;
				}
			}

			// Builds "base name - file name without .sav - date". The date is formatted as day,
			// abbreviated month and 24-hour time.
			string description = mBaseName + " - " + mName.Replace( ".sav", string.Empty ) + " - " + mDate.ToString( "dd MMM H:mm" );

			if( !mValid )
			{
				description += " (not valid)";
			}

			return description;
		}

		public DateTime getDate()
		{
			return mDate;
		}

		public Texture2D getScreenshot()
		{
			// LAZY LOAD: Load the screenshot.
			if( !mScreenshotLoaded )
			{
				// Marked loaded before the read, so each call after the first returns the cached
				// texture.
				mScreenshotLoaded = true;
				Serialization.getScreenshot( mPath, out mScreenshot );
			}

			return mScreenshot;
		}

		public string getBaseName()
		{
			// LAZY LOAD: Load the metadata.
			if( !mMetadataLoaded )
			{
				mMetadataLoaded = true;
				if( !Serialization.getMetadata( mPath, out mBaseName, out mPlanetIndex ) )
				{
					mValid = false;
				}
			}

			return mBaseName;
		}

		public int getPlanetIndex()
		{
			// LAZY LOAD: Load the metadata.
			if( !mMetadataLoaded )
			{
				mMetadataLoaded = true;
				if( !Serialization.getMetadata( mPath, out mBaseName, out mPlanetIndex ) )
				{
					mValid = false;
				}
			}

			return mPlanetIndex;
		}

		public void delete()
		{
			try
			{
				File.Delete( mPath );
			}
			catch( System.Exception e )
			{
				// Failures are logged and swallowed, so the caller is not told whether the delete
				// worked.
				Debug.LogWarning( "Could not dele file: " + mPath + ": " + e );
			}
		}

		public bool isValid()
		{
			return mValid;
		}

		#endregion // Access

		public static void saveScreenshot( string path )
		{
			// The path is taken relative to the current working directory.
			Application.CaptureScreenshot( Directory.GetCurrentDirectory() + "/" + path );
		}

		public static string getMostRecentSave( out int planetIndex )
		{
			// loadAll returns saves newest first, so the first entry that stays valid after its
			// metadata loads is the most recent usable save.
			List<SaveData> list = loadAll();
			if( list.Count > 0 )
			{
				int count = list.Count;
				for( int i = 0; i < count; ++i )
				{
					// getPlanetIndex loads the metadata and clears mValid when it cannot be read, so
					// mValid is read again after it.
					if( list[i].mValid )
					{
						planetIndex = list[i].getPlanetIndex();
						if( list[i].mValid )
						{
							return list[i].getPath();
						}
					}
				}
			}

			// With no valid save, the result is null and planetIndex is 0.
			planetIndex = 0;
			return null;
		}

		public static bool anySaveGames()
		{
			int planetIndex;
			return getMostRecentSave( out planetIndex ) != null;
		}

		#region Deserialize

		public static string getQuicksavePath()
		{
			return getPresetsavePath( "quick" );
		}

		public static string getAutosavePath()
		{
			return getPresetsavePath( "auto" );
		}

		/// <summary>
		/// Each prefix rotates through three slots. The first missing slot is returned; if all
		/// three exist, the one with the oldest write time is overwritten. Example: with quick1
		/// present and quick2 missing, the result is quick2.sav.
		/// </summary>
		public static string getPresetsavePath( string prefix )
		{
			// Find the oldest preset save to overwrite.
			string path = getPresetsavePath( prefix, 1 );
			if( !File.Exists( path ) )
			{
				return path;
			}

			DateTime date = File.GetLastWriteTime( path );

			for( int i = 2; i <= 3; ++i )
			{
				string candidatePath = getPresetsavePath( prefix, i );

				if( File.Exists( candidatePath ) )
				{
					DateTime candidateDate = File.GetLastWriteTime( candidatePath );
					if( candidateDate < date )
					{
						date = candidateDate;
						path = candidatePath;
					}
				}
				else
				{
					return candidatePath;
				}
			}

			return path;
		}

		private static string getPresetsavePath( string prefix, int index )
		{
			return FolderName + "/" + prefix + index + ".sav";
		}

		public static List<SaveData> loadAll()
		{
			List<SaveData> result = new List<SaveData>();

			if( Directory.Exists( FolderName ) )
			{
				string[] paths = Directory.GetFiles( FolderName );
				foreach( string path in paths )
				{
					// Takes any file whose path contains ".sav" anywhere, not only at the end.
					if( path.Contains( ".sav" ) )
					{
						DateTime timestamp = File.GetLastWriteTime( path );
						result.Add( new SaveData( path, timestamp ) );
					}
				}
			}

			// Sorting after the scan makes the order independent of how Directory.GetFiles lists
			// the files.
			result.Sort( new DescendedDateComparer() );

			return result;
		}

		#endregion // Deserialize
	}
}
