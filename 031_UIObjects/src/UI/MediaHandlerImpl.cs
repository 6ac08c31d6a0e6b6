/*
 * Answers the media UI's library queries by delegating to the shared D3DApp.AudioPlayer and
 * filtering what it returns. Genre, artist, album and playlist name lists come from Translate,
 * which keeps a name only if looking it up through the matching GetTracksFor method finds at least
 * one track. Playlists then pass a second check for audio tracks. Track lookups pass a field name
 * and value to MediaList, and library edits are forwarded to the player unchanged.
 */
using System;
using System.Collections.Specialized;

using CommonUIManaged.Engine;

namespace CommonUIManaged.Engine
{
	public class MediaHandlerImpl: MediaHandler
	{

		/// <summary>
		/// Works out which lookup to use by comparing the passed collection with each of the
		/// player's four collections. If none matches, tracks stays the fresh empty collection, so
		/// every name is dropped. For example, a genre name whose GetTracksForGenre lookup returns
		/// zero tracks is left out of the result.
		/// </summary>
		private StringCollection Translate(Collection collection)
		{
			StringCollection translatedString = new StringCollection();
			CDCollection tracks;

			foreach(string item in collection)
			{
				tracks = new CDCollection();
				if (collection.Equals(D3DApp.AudioPlayer.Album))
				{
					tracks = GetTracksForAlbum(item);
				}
				else if (collection.Equals(D3DApp.AudioPlayer.Artist)) 
				{
					tracks = GetTracksForArtist(item);
				} 
				else if (collection.Equals(D3DApp.AudioPlayer.Genre)) 
				{
					tracks = GetTracksForGenre(item);
				}
				else if (collection.Equals(D3DApp.AudioPlayer.PlayList)) 
				{
					tracks = GetTracksForPlayList(item);
				}
				if (tracks.Count > 0)
				{
					translatedString.Add(item);
				}
			}

			return translatedString;
		}

		public override StringCollection GetAllGenres()
		{
			return Translate(D3DApp.AudioPlayer.Genre);
		}

		public override StringCollection GetAllArtists()
		{
			return Translate(D3DApp.AudioPlayer.Artist);
		}

		public override StringCollection GetAllAlbums()
		{
			return Translate(D3DApp.AudioPlayer.Album);
		}

		/// <summary>
		/// Stops at the first track whose MediaType is "audio". A playlist with no tracks, or with
		/// only other media types, gives false.
		/// </summary>
		private bool HasAudioItem(string playlist)
		{
			CDCollection tracks = D3DApp.AudioPlayer.MediaList(playlist, "");

			foreach(MediaTrack track in tracks)
			{
				if (track.MediaType == "audio") 
				{
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Filters twice: Translate drops empty playlists, then HasAudioItem keeps only those that
		/// hold an audio track.
		/// </summary>
		public override StringCollection GetAllPlayLists()
		{
			StringCollection rawPlayLists = Translate(D3DApp.AudioPlayer.PlayList);
			StringCollection playLists = new StringCollection();

			foreach(string item in rawPlayLists)
			{
				if (HasAudioItem(item))
				{
					playLists.Add(item);
				}
			}

			return playLists;
		}

		public override CDCollection GetAllTracks()
		{
			return D3DApp.AudioPlayer.MediaList("MediaType","audio");
		}

		public override CDCollection GetTracksForCD(string drive)
		{	
			// Drive is assigned before CD is read, and the two lines stay in that order.
			D3DApp.AudioPlayer.Drive = drive;
			CDCollection collection = D3DApp.AudioPlayer.CD;
			// The result is sized to the drive's full listing, and entries reported as playlists
			// are skipped.
			CDCollection tracks = new CDCollection(collection.Count);
			foreach(MediaTrack track in collection)
			{
				if (track.IsPlaylist() == false) 
				{
					tracks.AddTrack(track);
				}
			
			}
			return tracks;
		}

		public override CDCollection GetTracksForPlayList(string playlist)
		{
			// Same MediaList(name, "") call as HasAudioItem, but this keeps every audio track
			// instead of stopping at the first.
			CDCollection rawCollection = D3DApp.AudioPlayer.MediaList(playlist,"");
			CDCollection collection = new CDCollection();
			foreach(MediaTrack track in rawCollection)
			{
				if (track.MediaType == "audio")
				{
					collection.AddTrack(track);
				}
			}

			return collection;
		}

		public override CDCollection GetTracksForGenre(string genre)
		{
			return D3DApp.AudioPlayer.MediaList("Genre",genre);
		}

		public override CDCollection GetTracksForArtist(string artist)
		{
			return D3DApp.AudioPlayer.MediaList("Artist",artist);
		}

		public override CDCollection GetTracksForAlbum(string album)
		{
			return D3DApp.AudioPlayer.MediaList("Album",album);
		}
		public override StringCollection GetAllAudioCDDrives()
		{
			DriverInfo info = new DriverInfo();
			return info.GetAllAudioCDDrivers();
		}

		public override MediaTrack AddFileToMediaLibrary(string file)
		{
			return D3DApp.AudioPlayer.AddFileToMediaLibrary(file);
		}

		public override void RemoveTrackFromMediaLibrary(MediaTrack track)
		{
			D3DApp.AudioPlayer.RemoveTrackFromMediaLibrary(track);
		}

		/// <summary>
		/// Both current-playlist edits pass an empty name where the named lookups pass a playlist
		/// name.
		/// </summary>
		public override void AppendTrackToCurrentPlayList(MediaTrack track)
		{
			D3DApp.AudioPlayer.AppendTrackToPlayList("",track);
		}

		public override void RemoveTrackFromCurrentPlayList(MediaTrack track)
		{
			D3DApp.AudioPlayer.RemoveTrackFromPlayList("",track);
		}

		public override MediaTrack NewMedia(string file)
		{
			return D3DApp.AudioPlayer.NewMedia(file);
		}
	}
}
