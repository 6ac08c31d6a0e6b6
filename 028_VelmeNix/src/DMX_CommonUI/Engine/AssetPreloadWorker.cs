/*
 * Runs one preloader on a background, below-normal-priority thread. It first preloads every listed
 * file, then walks each search directory recursively and preloads files whose lowercased extension
 * is in the filters and whose size reaches the minimum. A shared flag is checked before each item
 * and stops the work. Cancel sets that flag, joins the thread, then has the preloader undo what it
 * loaded.
 */
using System;
using System.Threading;
using System.Collections.Specialized;
using System.IO;

namespace VelmeNix.Engine
{
	class AssetPreloadWorker
	{
		private AssetPreloader mLoader;
		private Thread   mThread;
		/// <summary>
		/// Set by the caller's thread in Cancel and read by the worker thread between items, so a
		/// Preload already running finishes before the flag is seen.
		/// </summary>
		private bool     mCancel = false;

		public AssetPreloadWorker(AssetPreloader loader)
		{
			mLoader = loader;
		}

		public void Start ()
		{
			mThread = new Thread(new ThreadStart(Work));
			mThread.IsBackground = true;
			mThread.SetApartmentState(ApartmentState.MTA);
			mThread.Priority = ThreadPriority.BelowNormal;
			mThread.Start ();
		}

		private void Work ()
		{
			StringCollection files = mLoader.GetPreloadFiles ();
			foreach ( string file in files )
			{
				if ( mCancel )
					break;
				mLoader.Preload ( file );
			}

			StringCollection dirs  = mLoader.GetSearchDirectories ();
			foreach ( string dir in dirs )
			{
				if ( mCancel )
					break;
				Search ( dir );
			}
		}

		private void Search ( string dir )
		{
			try
			{
				if ( !dir.EndsWith (Path.DirectorySeparatorChar.ToString()) ) 
				{
					dir += Path.DirectorySeparatorChar;
				}

				StringCollection filters = mLoader.GetSearchFilters ();
				DirectoryInfo dirInfo = new DirectoryInfo ( dir );
				
				FileInfo[] files =  dirInfo.GetFiles();
				foreach ( FileInfo f in files )
				{
					if ( mCancel )
						return;
					// The extension includes the dot and is lowercased, e.g. Song.MP3 gives .mp3,
					// so filters must be stored in dotted form to match.
					string ext = Path.GetExtension (f.FullName).ToLower ();
					if ( filters.Contains (ext) && f.Length >= mLoader.GetMinimalSize () )
					{
						mLoader.Preload ( f.FullName );
					}
				}

				DirectoryInfo[] subDirs = dirInfo.GetDirectories ();
				foreach ( DirectoryInfo d in subDirs )
				{
					if ( mCancel )
						return;
					Search ( d.FullName );
				}
			}
			catch ( Exception e )
			{
				// The exception is caught by the call for this directory only, so a parent call
				// goes on with its next subdirectory.
				Console.WriteLine ( "search dir exception " + e.Message );
			}
		}

		public void WaitFinish ()
		{
			mThread.Join ();
		}

		public void Cancel ()
		{
			mCancel = true;
			// Joining first means no Preload call can run at the same time as the undo.
			mThread.Join ();
			mLoader.Rollback ();			
		}
	}
}
