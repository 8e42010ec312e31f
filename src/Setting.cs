/*
 * A cyclable option made of parallel lists of stored values and display texts, plus the current
 * index mValue. increaseValue and decreaseValue wrap around at both ends and both return true.
 * setStringValue selects by stored value and leaves the index unchanged when nothing matches.
 */
#region Using

using System.Collections.Generic;

#endregion

namespace Planetbase
{
	public class Setting
	{
		#region Members

		private string mName;

		private int mValue;

		private List<string> mValues = new List<string>();

		private List<string> mVisibleValues = new List<string>();

		#endregion // Members

		public Setting( string name )
		{
			mName = name;
		}

		public string getName()
		{
			return mName;
		}

		public int getValue()
		{
			return mValue;
		}

		public List<string> getValues()
		{
			return mValues;
		}

		public void addValue( string value )
		{
			addValue( value, value );
		}

		/// <summary>
		/// Both lists grow together, so the same index refers to the stored value and its display
		/// text.
		/// </summary>
		public void addValue( string value, string visibleValue )
		{
			mValues.Add( value );
			mVisibleValues.Add( visibleValue );
		}

		public bool increaseValue()
		{
			// Example: with 3 values and index 2, the next index is (2 + 1) % 3 = 0.
			mValue = ( mValue + 1 ) % mValues.Count;
			return true;
		}

		public bool decreaseValue()
		{
			--mValue;
			if( mValue < 0 )
			{
				// Stepping below 0 wraps to the last entry.
				mValue = mValues.Count - 1;
			}
			return true;
		}

		public void setValue( int value )
		{
			mValue = value;
		}

		public string getStringValue()
		{
			return mValues[mValue];
		}

		public string getVisibleValue()
		{
			// An index outside the list yields an empty label.
			if( mValue >= 0 && mValue < mVisibleValues.Count )
			{
				return mVisibleValues[mValue];
			}

			return string.Empty;
		}

		public void setStringValue( string value )
		{
			int count = mValues.Count;
			for( int i = 0; i < count; ++i )
			{
				if( mValues[i] == value )
				{
					mValue = i;
					break;
				}
			}
		}
	}
} // namespace Planetbase
