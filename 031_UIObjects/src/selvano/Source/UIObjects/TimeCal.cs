/*
 * Times up to five overlapping operations with static slots of start ticks. start stores the
 * current tick count in the first free slot and returns that slot's index, or -1 when all five
 * slots are in use; stop frees the slot it is given.
 */
using System;

namespace CommonUIManaged.UIObjects
{
	/// <summary>
	/// TimeCal 对有些操作进行统计，可供调试所用。
	/// </summary>
	public class TimeCal
	{
		public TimeCal()
		{
		}
		private const int mCount = 5;
		private static long[] mStartList;

		static TimeCal()
		{
			TimeCal.mStartList = new long[mCount];
		}

		public static int start()
		{
			DateTime now = DateTime.Now;
			long ticks = now.Ticks;
			int index = 0;
			while (index < mCount)
			{
				// A zero slot counts as free, and stop sets its slot back to zero.
				if (TimeCal.mStartList[index] == 0L)
				{
					break;
				}
				index++;
			}
			if (index >= mCount)
			{
				return -1;
			}
			TimeCal.mStartList[index] = ticks;
			return index;
		}

		public static void stop(string message, int i)
		{
			// A -1 returned by a start that found no free slot is accepted here and ignored.
			if (i == -1)
			{
				return;
			}
			DateTime now = DateTime.Now;
			long elapsed = now.Ticks - TimeCal.mStartList[i];
			string text = message + ": " + elapsed.ToString();
			TimeCal.mStartList[i] = 0L;
		}
	}
}
