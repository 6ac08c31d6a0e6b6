/*
 * Holds the settings every preloader shares: directories to search, files to load first, extension
 * filters and a minimum file size. Subclasses supply the actual loading and undoing through
 * Preload and Rollback.
 */
using System;
using System.Collections.Specialized;
using CommonUIManaged.Engine; 

namespace VelmeNix.Engine
{
	public abstract class AssetPreloader
	{
		StringCollection mSearchDirs;
		StringCollection mPreloadFiles;
		StringCollection mLowercaseFilters = new StringCollection();
		long             mMinimalSize;

		public AssetPreloader(StringCollection searchDirs, StringCollection preloadFiles, StringCollection searchFilters, long minimalSize )
		{
			mSearchDirs = searchDirs;
			mPreloadFiles = preloadFiles;
			// Filters are lowercased once here so the worker's match against a lowercased
			// extension ignores case, e.g. .MP3 is stored as .mp3.
			foreach ( string f in searchFilters )
			{
				mLowercaseFilters.Add ( f.ToLower () ); 
			}
			mMinimalSize = minimalSize;
		}

		public StringCollection GetSearchDirectories ()
		{
			return mSearchDirs;
		}

		public StringCollection GetPreloadFiles ()
		{
			return mPreloadFiles;		
		}

		public StringCollection GetSearchFilters () 
		{
			return mLowercaseFilters;
		}

		public long GetMinimalSize () 
		{
			return mMinimalSize;
		}

		/// <summary>
		/// Called from the worker thread, one file at a time.
		/// </summary>
		public abstract void Preload( string file ); 
		public abstract void Rollback ();
	}	
}
