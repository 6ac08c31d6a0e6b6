/*
 * Serves the tracks chosen in the music pane to the upload list, grouped by genre, artist or
 * album. Validate must run first, because it fills the three distinct-name collections that the
 * GetAll methods return. The GetTracksFor methods scan the whole track collection on every call
 * and keep the tracks whose field equals the given name.
 */
using System;
using System.Collections.Specialized;
using CommonUIManaged.Engine;

namespace UploadMp3Device
{
	/// <summary>
	/// Summary description for SelectedTracksMediaHandlerImpl.
	/// </summary>
	public class SelectedTracksMediaHandlerImpl : TrackMediaHandler
	{
		private StringCollection mAllGenres = new StringCollection();
		private StringCollection mAllArtists = new StringCollection();
		private StringCollection mAllAlbums = new StringCollection();
		private CDCollection mAllTracks;

		public SelectedTracksMediaHandlerImpl(CDCollection allTracks)
		{
			mAllTracks = allTracks;
		}

		public bool Validate()
		{
			// Each name is kept once, in first-seen order; tracks with genres Rock, Jazz, Rock
			// give Rock, Jazz. Contains is a linear search, so the cost grows with the number of
			// tracks times the number of distinct names.
			foreach (MediaTrack track in mAllTracks)
			{
				string genre = track.Genre;
				if (!mAllGenres.Contains(genre))
				{
					mAllGenres.Add(genre);
				}

				string artist = track.Artist;
				if (!mAllArtists.Contains(artist))
				{
					mAllArtists.Add(artist);
				}

				string album = track.Album;
				if (!mAllAlbums.Contains(album))
				{
					mAllAlbums.Add(album);
				}
			}

			return true;
		}
		#region SimpleMediaHandler Members

		public StringCollection GetAllGenres()
		{
			// Returns the internal collection itself, so changes a caller makes show up in later
			// calls.
			return mAllGenres;
		}

		public StringCollection GetAllArtists()
		{
			return mAllArtists;
		}

		public StringCollection GetAllAlbums()
		{
			return mAllAlbums;
		}

		public CDCollection GetTracksForGenre(string genre)
		{
			CDCollection outputTracks = new CDCollection();

			foreach (MediaTrack track in mAllTracks)
			{
				// String == compares ordinally, so names that differ only in case fall into
				// separate groups.
				if (track.Genre == genre)
					outputTracks.AddTrack(track);
			}

			return outputTracks;
		}

		public CDCollection GetTracksForAlbum(string album)
		{
			CDCollection outputTracks = new CDCollection();

			foreach (MediaTrack track in mAllTracks)
			{
				if (track.Album == album)
					outputTracks.AddTrack(track);
			}

			return outputTracks;
		}

		public CDCollection GetTracksForArtist(string artist)
		{
			CDCollection outputTracks = new CDCollection();

			foreach (MediaTrack track in mAllTracks)
			{
				if (track.Artist == artist)
					outputTracks.AddTrack(track);
			}

			return outputTracks;
		}
		#endregion

		#region TrackMediaHandler Members

		public StringCollection GetArtistsForGenre(string genre)
		{
			return null;
		}

		public StringCollection GetAlbumsForArtist(string artist)
		{
			return null;
		}

		#endregion
	}
}
