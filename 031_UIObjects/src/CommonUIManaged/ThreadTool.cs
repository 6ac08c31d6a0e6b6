using System.Threading;

namespace CommonUIManaged
{
	/// <summary>
	/// Ensures only one thread can run at one time.
	/// </summary>
	public class ThreadTool
	{
		/// <summary>
		/// private ThreadTool to force singleton pattern
		/// </summary>
		private ThreadTool()
		{
		}

		/// <summary>
		/// Sets up an exclusive thread
		/// </summary>
		public static void StartLock()
		{
			// Enter a critical section. Critical sections can only be manipulated
			// within on thread at a time. Other threads will wait until the thread
			// that entered this mode exits
			Monitor.Enter( ThreadTool.ThreadLock );
		}

		/// <summary>
		/// Ends exclusive setting of the current thread.
		/// </summary>
		public static void EndLock()
		{
			// This thread has completed its actions. We can now exit the critical
			// section and let other threads in
			Monitor.Exit( ThreadTool.ThreadLock );
		}

		/// <summary>
		/// This single instance is the Monitor lock object for StartLock and EndLock.
		/// </summary>
		public static ThreadTool ThreadLock;
		/// <summary>
		/// Each StartLock must be paired with EndLock on the same thread. Otherwise Monitor.Exit
		/// throws SynchronizationLockException.
		/// </summary>
		static ThreadTool()
		{
			// The static constructor runs before the first StartLock, so the lock object is never
			// null there.
			ThreadLock = new ThreadTool();
		}
	}
}
