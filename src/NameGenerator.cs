/*
 * Lazily created singleton that loads male, female and last-name lists from text resources.
 * generate adds an optional "Dr. " prefix and picks one of three first-name patterns at random. It
 * then appends a last name, which sometimes joins the halves of two hyphenated names. clear drops
 * the instance so the next getInstance reloads the lists.
 */
using System;
using UnityEngine;

namespace Planetbase
{
	class NameGenerator
	{
		private string[] mMaleFirstNames;
		private string[] mFemaleFirstNames;
		private string[] mLastNames;
		private System.Random mRandom;

		private static NameGenerator mInstance = null;

		/// <summary>
		/// Lines may end in LF or CRLF; the empty entries that splitting leaves are dropped.
		/// </summary>
		private static readonly char[] Separators = new char[] { '\n', '\r' };

		public NameGenerator()
		{
			mMaleFirstNames = loadList("male_names");
			mFemaleFirstNames = loadList("female_names");
			mLastNames = loadList("last_names");
			mRandom = new System.Random();
		}

		public static NameGenerator getInstance()
		{
			if (mInstance == null)
			{
				mInstance = new NameGenerator();
			}

			return mInstance;
		}

		public void clear()
		{
			mInstance = null;
		}

		public string generate(Human.Gender gender, bool doctor)
		{
			string[] firstNames = gender == Human.Gender.Male ? mMaleFirstNames : mFemaleFirstNames;

			string name = string.Empty;
			if (doctor)
			{
				name += "Dr. ";
			}
			// Next(0, 8) returns 0 to 7: 0 gives a full first name plus an initial, 1 gives two
			// initials with no space between them, and the other six give one first name.
			int firstNameType = mRandom.Next(0, 8);
			if (firstNameType == 0)
			{
				name += firstNames[mRandom.Next(0, firstNames.Length)] + " ";
				// The initial comes from a second random draw, so it may match the first name's
				// own initial.
				name += firstNames[mRandom.Next(0, firstNames.Length)][0] + ". ";
			}
			else if (firstNameType == 1)
			{
				name += firstNames[mRandom.Next(0, firstNames.Length)][0] + ".";
				name += firstNames[mRandom.Next(0, firstNames.Length)][0] + ". ";
			}
			else
			{
				name += firstNames[mRandom.Next(0, firstNames.Length)] + " ";
			}

			name += getRandomLastName();

			return name;
		}

		private string getRandomLastName()
		{
			int hyphenType = mRandom.Next(0, 4);

			string lastName = mLastNames[mRandom.Next(0, mLastNames.Length)];
			string[] lastNameWords = lastName.Split('-');
			// A name without a hyphen, or a 1-in-4 draw of 0, returns the drawn name with its
			// hyphens removed.
			if (lastNameWords.Length <= 1 || hyphenType == 0)
			{
				return lastName.Replace("-", string.Empty);
			}

			string[] secondLastNameWords = null;
			// Ends because this branch is only reached after drawing a hyphenated name, so the
			// list holds at least one.
			while (secondLastNameWords == null || secondLastNameWords.Length <= 1)
			{
				secondLastNameWords = mLastNames[mRandom.Next(0, mLastNames.Length)].Split('-');
			}

			// Joins the first part of one name with the last part of another, without a hyphen;
			// "Ab-Cd" and "Ef-Gh" give "AbGh".
			return lastNameWords[0] + secondLastNameWords[secondLastNameWords.Length - 1];
		}

		private string[] loadList(string name)
		{
			TextAsset textAsset = (TextAsset)Resources.Load("Text/" + name);
			return textAsset.text.Split(Separators, StringSplitOptions.RemoveEmptyEntries);
		}
	}
} // namespace Planetbase
