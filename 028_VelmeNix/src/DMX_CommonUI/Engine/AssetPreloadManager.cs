/*
 * Wraps each registered preloader in its own worker and passes Run, WaitToFinish and Cancel on to
 * every worker, in the order the preloaders were added.
 */
using System.Collections;

namespace VelmeNix.Engine
{
	public class AssetPreloadManager
	{
		ArrayList mWorkerList = new ArrayList();

		public void AddPreloader ( AssetPreloader loader )
		{
			mWorkerList.Add ( new AssetPreloadWorker ( loader ) );
		}

		public int GetPreloaderCount () 
		{
			return mWorkerList.Count;
		}

		public void Run () 
		{
			foreach ( object obj in mWorkerList )
			{
				(obj as AssetPreloadWorker).Start ();
			}
		}

		public void WaitToFinish ()
		{
			foreach ( object obj in mWorkerList )
			{
				(obj as AssetPreloadWorker).WaitFinish ();
			}		
		}

		/// <summary>
		/// Each worker's Cancel joins its thread before rolling back, so workers stop and undo one
		/// after another.
		/// </summary>
		public void Cancel ()
		{
			foreach ( object obj in mWorkerList )
			{
				(obj as AssetPreloadWorker).Cancel ();
			}		
		}
	}
}
