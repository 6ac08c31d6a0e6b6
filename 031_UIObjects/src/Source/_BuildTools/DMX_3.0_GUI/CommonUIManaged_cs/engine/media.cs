/*
 * Defines an abstract media library in which subclasses supply the primitive queries by genre,
 * artist, album, playlist and CD drive, plus track and playlist edits. The concrete helpers build
 * derived views from those primitives: distinct artists or albums, the first track's artist, album
 * or cover, and track lists concatenated across every genre, artist, album or playlist. CD covers
 * are cached as images in skin engine 0 under names prefixed with CDCover_.
 */
using System;
using System.Collections.Specialized;

using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace CommonUIManaged.Engine
{
	public abstract class MediaHandler : TrackMediaHandler, SimpleMediaHandler
	{
		//CDTitle Cover Cache
		private const string mCacheCoverTitle = "CDCover_";

		#region Abstract Methods

		public abstract StringCollection GetAllGenres();

		public abstract StringCollection GetAllArtists();

		public abstract StringCollection GetAllAlbums();

		public abstract StringCollection GetAllPlayLists();

		public abstract CDCollection GetAllTracks();

		public abstract CDCollection GetTracksForCD(string drive);

		public abstract CDCollection GetTracksForPlayList(string playlist);

		public abstract CDCollection GetTracksForGenre(string genre);

		public abstract CDCollection GetTracksForArtist(string artist);

		public abstract CDCollection GetTracksForAlbum(string album);

		public abstract StringCollection GetAllAudioCDDrives();

		public abstract MediaTrack AddFileToMediaLibrary(string file);

		public abstract void RemoveTrackFromMediaLibrary(MediaTrack track);

		public abstract void AppendTrackToCurrentPlayList(MediaTrack track);

		public abstract void RemoveTrackFromCurrentPlayList(MediaTrack track);
		
		public abstract MediaTrack NewMedia(string file);
		#endregion
		
		#region Public Helper Methods

		public StringCollection GetArtistsForGenre(string genre)
		{
			CDCollection tracksForGenre = GetTracksForGenre(genre);
			StringCollection artists = new StringCollection();

			// Duplicates are dropped while first-seen order is kept; artists A, B, A give A, B.
			// StringCollection.Contains is a case-sensitive linear scan, so the cost grows with
			// the square of the distinct count.
			foreach (MediaTrack track in tracksForGenre)
			{
				if (!(artists.Contains(track.Artist)))
				{
					artists.Add(track.Artist);
				}
			}

			return artists;
		}

		public StringCollection GetAlbumsForArtist(string artist)
		{
			CDCollection tracksForArtist = GetTracksForArtist(artist);
			StringCollection albums = new StringCollection();
			string albumTitle;

			foreach(MediaTrack track in tracksForArtist)
			{
				albumTitle = track.Album;
			
				if (!(albums.Contains(albumTitle)))
				{
					albums.Add(albumTitle);
				}
			}
			
			return albums;
		}

		public string GetArtistForAlbum(string album)
		{
			CDCollection tracksForAlbum = GetTracksForAlbum(album);

			// Only the first track is consulted, so an album whose tracks name several artists
			// reports whichever comes first. An album with no tracks gives an empty string.
			if (tracksForAlbum.Count > 0)
				return (tracksForAlbum[0].Artist);
	
			return "";
		}

		public DirectUITexture GetAlbumCover(string album)
		{
			// Both the literal Unknown and its localized string count as no album and return null
			// without querying tracks.
			if (album == "Unknown" || album == ResourceManager.theResourceManager.GetString(0, "string.Unknown"))
				return null;

			CDCollection tracksForAlbum = GetTracksForAlbum(album);

			if (tracksForAlbum.Count > 0)
				return (tracksForAlbum[0].Cover);
			else
				return null;
		}

		public string GetArtistForCD(string drive)
		{
			CDCollection tracksForArtist = GetTracksForCD(drive);

			if (tracksForArtist.Count > 0)
				return (tracksForArtist[0].Artist);
	
			return "";
		}

		public string GetAlbumForCD(string drive)
		{
			CDCollection tracksForAlbum = GetTracksForCD(drive);

			if (tracksForAlbum.Count > 0)
				return (tracksForAlbum[0].Album);
			return "";
		}

		public DirectUITexture GetAlbumCoverForCD(string drive)
		{
			CDCollection tracksForAlbum = GetTracksForCD(drive);


			if (tracksForAlbum.Count > 0)
			{
				DirectUITexture cover = tracksForAlbum[0].Cover;
				if (cover != null)
				{
					return cover;
				}
			}

			return null;
		}

		/// <summary>
		/// check if the texture is in the mediahandler's cache
		/// </summary>
		/// <param name="cdtitle"></param>
		/// <returns></returns>
		public DirectUITexture GetCDCoverFromCache(string cdtitle)
		{
			SkinEngine engine = ResourceManager.theResourceManager[0];
			string strName = mCacheCoverTitle + cdtitle;
			// On a hit the image indexer is read twice. On a miss, ReleaseImageRange is called
			// with the CDCover_ prefix for image set 0 before null is returned.
			if (engine.Image[strName] != null)
			{
				return engine.Image[strName];
			}
			else
			{
				ResourceManager.theResourceManager.ReleaseImageRange(0, mCacheCoverTitle);
				return null;
			}
		}

		/// <summary>
		/// cache the cd cover
		/// </summary>
		/// <param name="cdtitle"></param>
		/// <param name="texture"></param>
		public void CacheCDCover(string cdtitle, DirectUITexture texture)
		{
			SkinEngine engine = ResourceManager.theResourceManager[0];
			string strName = mCacheCoverTitle + cdtitle;
			// Storing goes through the image indexer's setter; the cache name is the prefix plus
			// the title, so title T1 is stored as CDCover_T1.
			engine.Image[strName] = texture;
		}


		public CDCollection GetTracksForAllPlayLists()
		{
			StringCollection playLists = GetAllPlayLists();
			CDCollection tracksForAllPlayLists = new CDCollection();

			// Tracks are appended playlist by playlist in GetAllPlayLists order with no
			// de-duplication, so a track in two playlists appears twice.
			foreach (String playList in playLists)
			{
				tracksForAllPlayLists.AddRange(GetTracksForPlayList(playList));
			}

			return tracksForAllPlayLists;
		}

		public CDCollection GetTracksForAllGenres()
		{
			StringCollection genres = GetAllGenres();
			CDCollection tracksForAllGenres = new CDCollection();

			// Same concatenation per genre; a track reported under two genres is listed twice.
			foreach (String genre in genres)
			{
				tracksForAllGenres.AddRange(GetTracksForGenre(genre));
			}

			return tracksForAllGenres;
		}

		public CDCollection GetTracksForAllArtists()
		{
			StringCollection artists = GetAllArtists();
			CDCollection tracksForAllArtists = new CDCollection();

			foreach (string artist in artists)
			{
				tracksForAllArtists.AddRange(GetTracksForArtist(artist));
			}

			return tracksForAllArtists;
		}

		public CDCollection GetTracksForAllAlbums()
		{
			StringCollection albums = GetAllAlbums();
			CDCollection tracksForAllAlbums = new CDCollection();

			foreach (string album in albums)
			{
				tracksForAllAlbums.AddRange(GetTracksForAlbum(album));
			}

			return tracksForAllAlbums;
		}
		#endregion

		/// <summary>
		/// Protected so that only subclasses, which implement the abstract queries, can be
		/// constructed.
		/// </summary>
		protected MediaHandler()
		{
		}

	}//public abstract class MediaHandler
}//namespace CommonUIManaged.Engine
