/*
 * Holds an ordered table of playback rates with a cursor. Entries from minNormal to maxNormal form
 * the normal band, lower indices are the backward speeds and higher ones the faster forward
 * speeds. Each Get method saves the cursor in backIndex before it moves, so RollbackRateInfo can
 * undo one step. The table must be filled and SetRange called before any Get, because an empty
 * table throws on indexing.
 */
using System.Collections;

namespace CommonUIManaged.UIObjects
{
	public class RateInfoClass
	{
		public struct RateInfo
		{
			public double rateValue;
			public string rateName;
		};

		private ArrayList m_nRateInfoArray = null;
		private int minNormal = 0;
		private int maxNormal = 0;

		private int currentIndex = 0;
		private int backIndex = 0;

		public RateInfoClass()
		{
			m_nRateInfoArray = new ArrayList();
		}

		public void SetRange(int min,int max)
		{
			minNormal = min;
			maxNormal = max;
			// With 7 entries and SetRange(2,4), the cursor starts at 4.
			currentIndex = maxNormal;
		}

		public void AddRateInfo(double rate,string name)
		{
			RateInfo temp;
			temp.rateName = name;
			temp.rateValue = rate;
			m_nRateInfoArray.Add(temp);
		}

		public void AddRateInfo(RateInfo info)
		{
			m_nRateInfoArray.Add(info);
		}

		public void Reset()
		{
			currentIndex = maxNormal;
			backIndex = currentIndex;
		}

		public void RollbackRateInfo()
		{
			currentIndex = backIndex;
		}

		public void Clear()
		{
			m_nRateInfoArray.Clear();
		}

		public RateInfo GetCurrentRate()
		{
			return (RateInfo)m_nRateInfoArray[currentIndex];
		}

		public RateInfo GetNextRate(bool bfullSpeed)
		{
			backIndex = currentIndex;

			if (currentIndex == m_nRateInfoArray.Count-1)
			{
				return (RateInfo)m_nRateInfoArray[currentIndex];
			}

			// Inside [minNormal, maxNormal) a normal step jumps straight to maxNormal, while full
			// speed steps by one. For example, from 2 a normal step goes to 4 and a full-speed
			// step goes to 3.
			if (!(currentIndex>=minNormal && currentIndex<maxNormal))
			{
				currentIndex ++;
			}
			else if (bfullSpeed)
			{
				currentIndex ++;
			}
			else
			{
				currentIndex = maxNormal;
			}
			return (RateInfo)m_nRateInfoArray[currentIndex];
		}

		public RateInfo GetPrevRate(bool bfullSpeed)
		{
			backIndex = currentIndex;

			if (currentIndex == 0)
			{
				return (RateInfo)m_nRateInfoArray[0];
			}
			if (!(currentIndex>minNormal && currentIndex<=maxNormal))
			{
				currentIndex --;
			}
			else if (bfullSpeed)
			{
				currentIndex --;
			}
			else
			{
				currentIndex = minNormal;
			}
			return (RateInfo)m_nRateInfoArray[currentIndex];
		}

		public RateInfo GetForwardRate()
		{
			backIndex = currentIndex;
			// With range 2..4 and 7 entries, repeated calls go 4→5→6 and then wrap to 4.
			if (currentIndex<maxNormal)
				currentIndex = maxNormal;
			
			if (currentIndex!=m_nRateInfoArray.Count-1)
			{
				currentIndex ++;
			}
			else
			{
				currentIndex = maxNormal;
			}
			return (RateInfo)m_nRateInfoArray[currentIndex];
		}

		public RateInfo GetBackRate()
		{
			backIndex = currentIndex;
			// From 4 with range 2..4, repeated calls go 2→1→0 and then wrap to 4.
			if (currentIndex>minNormal)
				currentIndex = minNormal;
			else if (currentIndex!=0)
			{
				currentIndex --;
			}
			else
			{
				currentIndex = maxNormal;
			}
			return (RateInfo)m_nRateInfoArray[currentIndex];
		}

		public bool GetForwardRateByIndex(int index,bool bSetCurrent,ref RateInfo info)
		{
			// Index counts up from maxNormal: with 7 entries and maxNormal 4, indexes 0 to 2
			// select entries 4 to 6.
			if (index<0 || index>=m_nRateInfoArray.Count-maxNormal)
			{
				return false;
			}
			if (bSetCurrent)
			{
				backIndex = currentIndex;
				currentIndex = maxNormal+index;
			}
			info = (RateInfo)m_nRateInfoArray[maxNormal+index];
			return true;
		}

		public bool GetBackRateByIndex(int index,bool bSetCurrent,ref RateInfo info)
		{
			// Index counts down from minNormal: with minNormal 2, indexes 0 to 2 select entries 2,
			// 1 and 0.
			if (index<0 || index>minNormal)
			{
				return false;
			}
			if (bSetCurrent)
			{
				backIndex = currentIndex;
				currentIndex = minNormal-index;
			}
			info = (RateInfo)m_nRateInfoArray[minNormal-index];
			return true;
		}
	}
}
