/*
 * Holds one UI gauge: a value against a maximum, a type that steers formatting, and four ratio
 * thresholds that sort the value into levels. getLevel divides value by max and walks the
 * thresholds, and getColor, getSignSeverity, getLevelString and most of the is* helpers build on
 * that level. Grid-style types (power, water, oxygen balance, cargo) are always treated as valid
 * and may exceed max, while other types are valid only between 0 and max. Text and tooltips are
 * formatted per type, and the tooltip is cached until the value it shows would change.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Planetbase
{
	// Indicator showed on the UI.
	//
	public class Indicator
	{
		/// <summary>
		/// The icon is optional; with a null icon the list stays empty and getIcon returns null.
		/// Default thresholds are ratios of max, so with max 1 a value of 0.6 lands in Low (0.5
		/// &lt;= 0.6 &lt; 0.75).
		/// </summary>
		public Indicator(string name, Texture2D icon, IndicatorType type = IndicatorType.Normal, float value = 0f, float max = 1f, SignType sign = SignType.Unknown)
		{
			mName = name;
			mValue = value;
			mMax = max;
			mType = type;

			if (icon != null)
			{
				mIcons.Add(icon);
			}

			mLevels = new float[4];
			mLevels[0] = 0.25f;
			mLevels[1] = 0.5f;
			mLevels[2] = 0.75f;
			mLevels[3] = 0.9f;

			mSignType = sign;
		}

		/// <summary>
		/// getLevel tests the thresholds in order from level0 upward, so they should ascend; a
		/// ratio at or above level3 is Optimal.
		/// </summary>
		public void setLevels(float level0, float level1, float level2, float level3)
		{
			mLevels[0] = level0;
			mLevels[1] = level1;
			mLevels[2] = level2;
			mLevels[3] = level3;
		}
		
		public void setOrientation(IndicatorOrientation orientation)
		{
			mOrientation = orientation;
		}
		
		public void setName(string value)
		{
			mName = value;
		}

		public void setValue(float value)
		{
			mValue = value;
		}
		
		/// <summary>
		/// Replaces every stored icon with this single one.
		/// </summary>
		public void setIcon(Texture2D icon)
		{
			mIcons.Clear();
			mIcons.Add(icon);
		}
				
		public void setMax(float max)
		{
			mMax = max;
		}

		public float[] getLevels()
		{
			return mLevels;
		}

		public string getName()
		{
			return mName;
		}
		
		public float getValue()
		{
			return mValue;
		}
		
		public float getMax()
		{
			return mMax;
		}
		
		public IndicatorType getType()
		{
			return mType;
		}
		
		/// <summary>
		/// Lowers the value and returns true only when it had to be clamped at 0; an out-of-range
		/// value is left unchanged and only logged. Grid types always count as valid, so they also
		/// clamp at 0.
		/// </summary>
		public bool decrease(float amount)
		{
			if (isValidValue())
			{
				mValue -= amount;
				if (mValue < 0f)
				{
					mValue = 0f;
					return true;
				}
			}
			else
			{
				Debug.LogWarning("Trying to decrease invalid indicator: " + mName);
			}
			return false;
		}
		
		/// <summary>
		/// Raises the value, clamping at max and returning true when clamped. An out-of-range value
		/// is reset to 0 without adding the amount, and false is returned.
		/// </summary>
		public bool increase(float amount)
		{
			if (isValidValue())
			{
				mValue += amount;
				if (mValue > mMax)
				{
					mValue = mMax;
					return true;
				}
			}
			else
			{
				mValue = 0f;
			}
			return false;
		}
		
		/// <summary>
		/// Time, progress and storage always use the main color; grid types change only when value
		/// exceeds max; all others map their level, with Suboptimal, Optimal and Invalid falling
		/// back to the main color.
		/// </summary>
		public Color getColor()
		{
			if (mType == IndicatorType.Time || mType == IndicatorType.Progress || mType == IndicatorType.Storage)
			{
				return GuiStyles.UiColorMain;
			}
			
			if (mType == IndicatorType.PowerGrid || mType == IndicatorType.WaterGrid || mType == IndicatorType.OxygenBalance || mType == IndicatorType.Cargo)
			{
				// Show red indicator if balance is a net loss.
				//
				return mValue > mMax ? GuiStyles.UiColorExtremelyLow : GuiStyles.UiColorMain;
			}

			IndicatorLevel level = getLevel();
			if (level == IndicatorLevel.ExtremelyLow)
			{
				return GuiStyles.UiColorExtremelyLow;
			}
			else if (level == IndicatorLevel.VeryLow)
			{
				return GuiStyles.UiColorVeryLow;
			}
			else if (level == IndicatorLevel.Low)
			{
				return GuiStyles.UiColorLow;
			}
			else
			{
				return GuiStyles.UiColorMain;
			}
		}
		
		public IndicatorLevel getLevel()
		{
			// Non-grid values outside 0..max give Invalid before any division happens.
			if (!isValidValue())
			{
				return IndicatorLevel.Invalid;
			}
			
			// Example with default thresholds and max 200: value 40 gives 0.2, below 0.25, so
			// ExtremelyLow; value 180 gives 0.9, not below 0.9, so Optimal.
			float ratio = mValue / mMax;
			if (ratio < mLevels[0])
			{
				return IndicatorLevel.ExtremelyLow;
			}
			else if (ratio < mLevels[1])
			{
				return IndicatorLevel.VeryLow;
			}
			else if (ratio < mLevels[2])
			{
				return IndicatorLevel.Low;
			}
			else if (ratio < mLevels[3])
			{
				return IndicatorLevel.Suboptimal;
			}
			else
			{
				return IndicatorLevel.Optimal;
			}
		}
		
		public Sign.Severity getSignSeverity()
		{
			// Only the two lowest levels raise severity; every other level, Invalid included, maps
			// to Low.
			switch (getLevel())
			{
				case IndicatorLevel.ExtremelyLow:
					return Sign.Severity.Critical;
					
				case IndicatorLevel.VeryLow:
					return Sign.Severity.High;
					
				default:
					return Sign.Severity.Low;
			}
		}
		
		public string getLevelString()
		{
			IndicatorLevel level = getLevel();
			// Condition indicators use quality words instead of the low/optimal scale; Invalid
			// matches no case in either switch and falls through to the empty string.
			if (mType != IndicatorType.Condition)
			{
				switch (level)
				{
					case IndicatorLevel.Optimal:
						return Planetbase.StringList.get("optimal");
						
					case IndicatorLevel.Suboptimal:
						return Planetbase.StringList.get("suboptimal");
						
					case IndicatorLevel.Low:
						return Planetbase.StringList.get("low");
						
					case IndicatorLevel.VeryLow:
						return Planetbase.StringList.get("very_low");
						
					case IndicatorLevel.ExtremelyLow:
						return Planetbase.StringList.get("extremely_low");
				}
			}
			else
			{
				switch (level)
				{
					case IndicatorLevel.Optimal:
						return Planetbase.StringList.get("excellent");
						
					case IndicatorLevel.Suboptimal:
						return Planetbase.StringList.get("good");
						
					case IndicatorLevel.Low:
						return Planetbase.StringList.get("decent");
						
					case IndicatorLevel.VeryLow:
						return Planetbase.StringList.get("poor");
						
					case IndicatorLevel.ExtremelyLow:
						return Planetbase.StringList.get("very_poor");
				}
			}
			return string.Empty;
		}

		/// <summary>
		/// Compares enum values, so the result follows the declaration order of IndicatorLevel.
		/// </summary>
		public bool isLessOrEquals(IndicatorLevel refLevel)
		{
			return getLevel() <= refLevel;
		}

		public bool isExtremelyLow()
		{
			return getLevel() == IndicatorLevel.ExtremelyLow;
		}
		
		public bool isLow()
		{
			IndicatorLevel level = getLevel();
			return level == IndicatorLevel.ExtremelyLow || level == IndicatorLevel.VeryLow || level == IndicatorLevel.Low;
		}
		
		public bool isVeryLow()
		{
			IndicatorLevel level = getLevel();
			return level == IndicatorLevel.ExtremelyLow || level == IndicatorLevel.VeryLow;
		}
		
		/// <summary>
		/// These two compare the raw value and skip the validity check used by the level helpers.
		/// </summary>
		public bool isMaxedOut()
		{
			return mValue >= mMax;
		}
		
		public bool isMin()
		{
			return mValue <= 0f;
		}
		
		public Texture2D getIcon()
		{
			if (mType == IndicatorType.Time)
			{
				// Sun or moon icon depending on time.
				//
				return mValue < 0.5f ? ResourceList.StaticIcons.Day : ResourceList.StaticIcons.Night;
			}
			
			// Non-time types show their first icon, or null when none are stored.
			return mIcons.Count > 0 ? mIcons[0] : null;
		}
		
		public bool isValidValue()
		{
			// Grid types may run above max and are always valid; every other type must stay within
			// 0..max.
			return mType == IndicatorType.PowerGrid || mType == IndicatorType.WaterGrid || mType == IndicatorType.OxygenBalance || mType == IndicatorType.Cargo ? true : mValue >= 0f && mValue <= mMax;
		}
		
		public string getText()
		{
			string text = string.Empty;
			// Plain types show whole numbers only when max is not 1, e.g. value 3.7 of 10 gives "3
			// / 10" because the casts truncate; with max 1 no text is shown.
			if (mType == IndicatorType.Normal || mType == IndicatorType.Cargo || mType == IndicatorType.OxygenBalance)
			{
				if (mMax != 1f)
				{
					text += (int)mValue + " / " + (int)mMax;
				}
			}
			else if (mType == IndicatorType.Oxygen)
			{
				text += Mathf.RoundToInt(mValue * 22f) + "%";
			}
			else if (mType == IndicatorType.PowerGrid || mType == IndicatorType.WaterGrid || mType == IndicatorType.Storage)
			{
				text += Util.gridResourceToString(Mathf.RoundToInt(mValue)) + " / " + Util.gridResourceToString(Mathf.RoundToInt(mMax));
			}
			else if (mType == IndicatorType.Condition)
			{
				text += getLevelString();
			}
			else if (mType == IndicatorType.Progress)
			{
				// Example: value 0.5 of max 2 gives 25%.
				text += Mathf.RoundToInt(100f * mValue / mMax) + "%";
			}
			else if (mType == IndicatorType.InterceptionChance)
			{
				// Scales the value by 100 without dividing by max, e.g. 0.37 gives 37%.
				text += Mathf.RoundToInt(mValue * 100) + "%";
			}

			// Types not handled above, such as Wind and Time, produce empty text here.
			return text;
		}
		
		private string generateTooltip()
		{
			if (mType == IndicatorType.Wind)
			{
				return mName + " " + getWindMs(mValue) + " m/s";
			}
			else if (mType == IndicatorType.PowerGrid)
			{
				// Each grid tooltip appends an overloaded note whenever value exceeds max.
				string value = Planetbase.StringList.get("power_grid_tooltip", Util.powerToString(Mathf.RoundToInt(mValue)), Util.powerToString(Mathf.RoundToInt(mMax)));
				if (mValue > mMax)
				{
					value += " (" + Planetbase.StringList.get("overloaded") + ")";
				}
				return value;
			}
			else if (mType == IndicatorType.WaterGrid)
			{
				string value = Planetbase.StringList.get("water_grid_tooltip", Util.gridResourceToString(Mathf.RoundToInt(mValue)), Util.gridResourceToString(Mathf.RoundToInt(mMax)));
				if (mValue > mMax)
				{
					value += " (" + Planetbase.StringList.get("overloaded") + ")";
				}
				return value;
			}
			else if (mType == IndicatorType.OxygenBalance)
			{
				string value = Planetbase.StringList.get("oxygen_balance_tooltip", Mathf.RoundToInt(mValue).ToString(), Mathf.RoundToInt(mMax).ToString());
				if (mValue > mMax)
				{
					value += " (" + Planetbase.StringList.get("overloaded") + ")";
				}
				return value;
			}
			else if (mType == IndicatorType.Time)
			{
				// Whole game days elapsed: game time divided by one day's length, truncated.
				int day = (int)(Colony.getInstance().getGameTime() / EnvironmentManager.getInstance().getTime1Day());
				return Planetbase.StringList.get("time_tooltip", day, getTimeHour(mValue));
			}
			else
			{
				// Falls back to the name alone when getText yields nothing.
				string value = getText();
				if (value.Length > 0)
				{
					return mName + ": " + getText();
				}
				return mName;
			}
		}
		
		/// <summary>
		/// Maps a 0..1 day fraction to an hour with 0 at hour 6, e.g. 0.75 gives (18 + 6) % 24 = 0.
		/// </summary>
		private int getTimeHour(float value)
		{
			return (int)((value * 24f + 6f) % 24f);
		}

		/// <summary>
		/// Example: 0.5 gives 30 m/s; the cast truncates any fraction.
		/// </summary>
		private int getWindMs(float value)
		{
			return (int)(value * 60f);
		}

		public string getTooltip()
		{
			// Wind and Time reuse the cached tooltip while the displayed whole number is
			// unchanged; other types reuse it only for an identical value. PowerGrid is excluded
			// from the last test, so its tooltip is rebuilt on every call.
			if ((mType == IndicatorType.Wind && getWindMs(mTooltipValue) == getWindMs(mValue) && mTooltip != null) ||
				(mType == IndicatorType.Time && getTimeHour(mTooltipValue) == getTimeHour(mValue) && mTooltip != null) ||
				(mType != IndicatorType.PowerGrid && mTooltipValue == mValue && mTooltip != null))
			{
				return mTooltip;
			}
			
			// mTooltipValue records the value the cache was built for; its initial -1 together
			// with a null mTooltip forces the first build.
			mTooltip = generateTooltip();
			mTooltipValue = mValue;
			
			return mTooltip;
		}
	
		public float getRatio()
		{
			// A zero max or an invalid value gives 0; clamping keeps grid types that exceed max at
			// 1.
			if (mMax == 0f || !isValidValue())
			{
				return 0f;
			}

			float ratio = mValue / mMax;
			return Mathf.Clamp01(ratio);
		}
		
		public float getUiRatio()
		{
			// Example: 0.75 gives 0.25 * 2 = 0.5, halfway through the night.
			if (mType == IndicatorType.Time)
			{
				// The first 0.5 day is day and the last 0.5 is night.
				// Double the ratio to have day between 0 and 1, then night starting at 0.
				//
				return (mValue % 0.5f) * 2f;
			}
			return getRatio();
		}
		
		public SignType getSignType()
		{
			return mSignType;
		}
		
		public IndicatorOrientation getOrientation()
		{
			return mOrientation;
		}
		
		public void clearIcons()
		{
			mIcons.Clear();
		}

		public void addIcon(Texture2D icon)
		{
			mIcons.Add(icon);
		}

		public int getIconCount()
		{
			return mIcons.Count;
		}

		public Texture2D getIcon(int i)
		{
			// Time indicators ignore the index and return the day or night icon.
			if (mType == IndicatorType.Time)
			{
				return getIcon();
			}

			return mIcons[i];
		}

		public const float InvalidValue = -1f;
		private string mName;
		private float mValue;
		private float mMax;
		private IndicatorType mType;
		/// <summary>
		/// Four ascending ratio thresholds separating ExtremelyLow, VeryLow, Low, Suboptimal and
		/// Optimal.
		/// </summary>
		private float[] mLevels;
		private IndicatorOrientation mOrientation;
		/// <summary>
		/// Cached tooltip text, paired with mTooltipValue and managed only by getTooltip.
		/// </summary>
		private string mTooltip;
		private List<Texture2D> mIcons = new List<Texture2D>();
		private SignType mSignType = SignType.Unknown;
		private float mTooltipValue = InvalidValue;
	}
}
