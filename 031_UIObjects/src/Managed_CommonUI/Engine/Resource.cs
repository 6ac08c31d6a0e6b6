using System;

namespace CommonUIManaged.Engine
{
	/// <summary>
	/// The usage count is kept apart from disposal. Release never destroys the resource and can
	/// take the count below zero.
	/// </summary>
	public class Resource : IDisposable
	{
		private string m_szID;

		public string ID
		{
			get { return m_szID; }
		}

		protected int m_count = 0;
		protected bool m_bDisposed = false;
		
		public Resource(string szID)
		{			
			this.m_szID = szID;
		}

		/*resource를 사용할때 AddUsage()로 사용량을 기록합니다*/
		public void AddUsage()
		{
			m_count++;
		}

		/*resource가 사용된 횟수를 반환합니다.*/
		public int UsageCount()
		{
			return m_count;
		}

		/* resource가 사용된 횟수를 1줄입니다. 남은 횟수를 반환합니다 */
		public int Release()
		{
			return --m_count;
		}

		/* 파괴자 */
		protected virtual void Destroy()
		{	
			// This makes repeated Dispose calls and the finalizer run after Dispose do nothing.
			if(m_bDisposed)
				return;
			
			m_bDisposed = true;

			m_count = 0;
		}
		
		/* Resource가 메모리를 릴리즈 할때 사용 */
		public void Dispose()
		{
			Destroy();
			GC.SuppressFinalize(this);
		}
		
		~Resource()
		{
			Destroy();
		}
	}
}
