/*
 * Runs a ThumbList's RefreshAtThread on a separate thread at highest priority, holding one thread
 * at a time.
 */
using System.Threading;

namespace MyPictures.Controls
{
	public class RefreshThread
	{
		private MyPictures.Controls.ThumbList m_ThumbList;
		private System.Threading.Thread m_Thread;

		public RefreshThread(MyPictures.Controls.ThumbList aList)
		{
			m_ThumbList = aList;
		}

		private void StartRefresh()
		{
			m_ThumbList.RefreshAtThread();
		}

		public void End()
		{
			if(m_Thread != null)
			{
				// Blocks the caller until the refresh returns; clearing the field lets later calls
				// skip the join.
				m_Thread.Join();
				m_Thread = null;
			}
		}

		public void WaiteForEnd()
		{
			if(m_Thread != null)
			{
				m_Thread.Join();
				m_Thread = null;
			}
		}

		public void Start()
		{
			// Joins any running refresh first, so refreshes started here don't overlap.
			End();
			m_Thread = new Thread(new ThreadStart(this.StartRefresh));
			m_Thread.Priority = ThreadPriority.Highest;
			m_Thread.Start();
		}
	}
}
