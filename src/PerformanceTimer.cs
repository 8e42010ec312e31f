/*
 * Times code sections with a Stopwatch, keeping the last elapsed tick count and a running average,
 * and reports them in seconds, milliseconds or microseconds. A named timer registers itself with
 * the ProfileManager. The log and check methods call stop themselves, so start must come first.
 */
using UnityEngine;

namespace Planetbase
{
	/*
	 * Performance timing/profiling class.
	 */
	public class PerformanceTimer
	{
		public PerformanceTimer(string name, int page = 0)
		{
			mName = name;
			mPage = page;
			ProfileManager.getInstance().addTimer(this);
		}


		public PerformanceTimer()
		{
			mName = "Temp";
			mPage = -1;
		}


		public void start()
		{
			mStopwatch.Reset();
			mStopwatch.Start();
		}


		public void stop()
		{
			mStopwatch.Stop();
			mLast = mStopwatch.ElapsedTicks;
			// Incremental mean in ticks with integer division: with 2 runs averaging 100 and a
			// last time of 130, (2*100+130)/3 gives 110. Once mRuns stops at 1000, each new sample
			// weighs 1/1001 of the average.
			mAverage = (mRuns * mAverage + mLast) / (mRuns + 1);
			if(mRuns < 1000)
			{
				mRuns++;
			}
		}


		public void log(string context)
		{
			stop();
			long lastTime = getLastMicros();
			Debug.Log(context + ": " + formatTime(lastTime));
		}


		public void check(string context, int thresholdMillis)
		{
			stop();
			long lastTime = getLastMillis();
			if(lastTime > thresholdMillis)
			{
				Debug.LogWarning(context + " is taking " + formatTime(getLastMicros()));
			}
		}


		private string formatTime(long micros)
		{
			if(micros > 1e6)
			{
				float seconds = (float)(micros * 1e-6);
				return seconds.ToString("n2") + "s";
			}
			else if(micros > 1000.0)
			{
				return (micros * 1e-3f).ToString("n2") + "ms";
			}

			return getLastMicros() + "us";
		}


		public long getLastMicros()
		{
			// Converts Stopwatch ticks to microseconds using the ticks-per-second frequency.
			return 1000000 * mLast / System.Diagnostics.Stopwatch.Frequency;
		}


		public long getLastMillis()
		{
			return 1000 * mLast / System.Diagnostics.Stopwatch.Frequency;
		}


		public long getAverageMicros()
		{
			return 1000000 * mAverage / System.Diagnostics.Stopwatch.Frequency;
		}


		public string getName()
		{
			return mName;
		}


		public int getPage()
		{
			return mPage;
		}


		public void clear()
		{
			mAverage = -1;
			mLast = 0;
			mRuns = 0;
		}


		private System.Diagnostics.Stopwatch mStopwatch = new System.Diagnostics.Stopwatch();
		private int mPage;
		private long mLast;
		private long mAverage = -1;
		private long mRuns;
		private string mName;
	}
}
