/*
 * Preloads by adding files to a media library through a replaceable MediaHandler. It skips files
 * whose path matches a track already in the library and remembers the tracks it added so Rollback
 * can remove them.
 */
using CommonUIManaged.Engine;
using System.Collections.Specialized;

namespace VelmeNix.Engine
{
	public class MusicPreloader : AssetPreloader
	{
		// Allow the unit test to replace the mHandler.
		public void Replace ( MediaHandler handler)
		{
			mHandler = handler;
		}

		private MediaHandler mHandler = new MediaHandlerImpl ();
		CDCollection   mAddedTracks = new CDCollection ();
		private CDCollection mAllTracks = null;

		public MusicPreloader ( StringCollection searchDirs, StringCollection preloadFiles, StringCollection searchFilters, long minimalSize )
			:base ( searchDirs, preloadFiles, searchFilters, minimalSize)
		{
		}

		private bool IsExisted ( string file )
		{
			// The library's track list is fetched on the first check only and reused for every
			// later check.
			if ( mAllTracks == null )
			{
				mAllTracks = mHandler.GetAllTracks ();
			}

			foreach ( MediaTrack track in mAllTracks )
			{
				if ( track.FileName == file )
					return true;
			}
			return false;
		}

		public override void Preload ( string file )
		{			
			if ( IsExisted ( file ) )
				return;

			MediaTrack track = mHandler.AddFileToMediaLibrary ( file );

			// A null result means nothing was added, so nothing is recorded for rollback.
			if ( track != null )
			{
				mAddedTracks.AddTrack ( track );
			}
		}

		public override void Rollback () 
		{
			foreach ( MediaTrack track in mAddedTracks )
			{
				mHandler.RemoveTrackFromMediaLibrary ( track );
			}
		}
	}
}
