/*
 * Runs a background thread over a CacheStorage. StartService launches Service on that thread, and
 * StopService sets a volatile flag and then joins the thread. Service returns at once when the
 * storage has no cache file name; otherwise it keeps running until the flag is set. CloseCache
 * stops the thread and drops the storage.
 */
using System;
using System.Threading;
using System.Text;

namespace CommonUIManaged.UIObjects
{
    /// <summary>
    /// CacheService: 用来维护文件
    /// </summary>
	public class CacheService
    {
		public CacheService()
		{
		}
		
		public CacheService(CacheStorage st)
		{
			mCacheStorage = st;
		}
		
		public void StartService()                                                  
		{
			mCheckThread = new Thread(new ThreadStart(this.Service));
			mCheckThread.IsBackground = true;
			mThreadStop = false;
			mCheckThread.Start();
		}
		
		public void StopService()
		{
			// The flag is set before Join so the loop can end; Join then blocks until the thread
			// has exited.
			mThreadStop = true;
			if (mCheckThread != null)
			{
				mCheckThread.Join();
				mCheckThread = null;
			}
		}
		
		public virtual void Service()
		{
			string filename = mCacheStorage.GetCacheFileName();
			if (filename == null)
				return;
			StringBuilder str = new StringBuilder(filename);
			String str2 = ThumbCache.CACHEFILENAME;
			str.Remove(str.Length - str2.Length, str2.Length);
			str.ToString();
			
			do
			{
			}
			while (!mThreadStop);
		}
		
		public void CloseCache()
		{
			StopService();
			mCacheStorage = null;
		}
		
		
		private Thread mCheckThread;
		
		private CacheStorage mCacheStorage;
		
		/// <summary>
		/// Volatile so the worker thread sees the change that StopService makes from another
		/// thread.
		/// </summary>
		private volatile bool mThreadStop;
	}


}
