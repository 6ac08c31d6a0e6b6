/*
 * Declares the device-side operations the wizard pages use and implements them over a
 * PortableAudioPlayerManager. The pages call IsReady before anything else; it makes the first
 * attached device the manager's current one, while the space queries fetch device 0 afresh on each
 * call. Track and name queries turn the manager's arrays into new StringCollections, and the
 * per-genre and per-artist lookups reduce track info to distinct names. UploadingPage sets a
 * progress handler before starting BeginWrite, CancelWrite stops a write, and Dispose releases the
 * manager when the session is destroyed.
 */
using System;
using System.Collections.Specialized;
using SimpleBurnEngineManaged;
using CommonUIManaged.Engine;

namespace UploadMp3Device
{
	/// <summary>
	/// Device contract returned by UploadSession.GetTaltaRoMediaHandler; it declares readiness,
	/// capacity, device track lists and write control.
	/// </summary>
	public interface TaltaRoMediaHandler : SimpleMediaHandler
	{
		#region SimpleMediaHandler Members

		bool IsReady();

		void Connect();

		ulong GetTotalSpace();

		ulong GetFreeSpace();

		StringCollection GetAllTracks();

		StringCollection GetTracksForArtist(string artist);

		StringCollection GetTracksForAlbum(string album);

		StringCollection GetTracksForGenre(string genre);

		void BeginWrite(StringCollection files);

		void CancelWrite();

		void SetProgressHandler(PortableAudioPlayerManager.ProgressHandler handler);

		#endregion
	}

	/// <summary>
	/// Summary description for TaltaRoMediaHandlerImpl.
	/// </summary>
	public class TaltaRoMediaHandlerImpl : TaltaRoMediaHandler
	{
		/// <summary>
		/// Each handler instance has one manager, created with the object and released only by
		/// Dispose.
		/// </summary>
		private PortableAudioPlayerManager mManager = new PortableAudioPlayerManager();
		#region SimpleMediaHandler Members

		public bool IsReady()
		{
			// When several devices are attached, only index 0 is used.
			if (mManager.DeviceCount > 0)
			{
				mManager.Device = mManager.GetDevice(0);
				return true;
			}

			return false;
		}

		public void Connect()
		{
		}

		public ulong GetTotalSpace()
		{
			// Reads device 0 directly rather than the current Device, so callers check IsReady
			// first to know that a device exists.
			return mManager.GetDevice(0).TotalSpace;
		}

		public ulong GetFreeSpace()
		{
			return mManager.GetDevice(0).FreeSpace;
		}

		public void Dispose()
		{
			mManager.Dispose();
			// The field is nulled here, so no other member may be called after Dispose.
			mManager = null;
		}

		public StringCollection GetAllTracks()
		{
			// Each track query builds a fresh collection from the manager's array, so callers own
			// what they get back.
			string[] tracks = mManager.GetTrackList("", PortableAudioPlayerManager.TrackType.All);
			StringCollection rValue = new StringCollection();
			rValue.AddRange(tracks);

			return rValue;
		}

		public StringCollection GetTracksForArtist(string artist)
		{
			string[] tracks = mManager.GetTrackList(artist, PortableAudioPlayerManager.TrackType.Artist);
			StringCollection rValue = new StringCollection();
			rValue.AddRange(tracks);

			return rValue;
		}

		public StringCollection GetTracksForAlbum(string album)
		{
			string[] tracks = mManager.GetTrackList(album, PortableAudioPlayerManager.TrackType.Album);
			StringCollection rValue = new StringCollection();
			rValue.AddRange(tracks);

			return rValue;
		}

		public StringCollection GetTracksForGenre(string genre)
		{
			string[] tracks = mManager.GetTrackList(genre, PortableAudioPlayerManager.TrackType.Genre);
			StringCollection rValue = new StringCollection();
			rValue.AddRange(tracks);

			return rValue;
		}

		public StringCollection GetAllGenres()
		{
			StringCollection rValue = new StringCollection();

			rValue.AddRange(mManager.GenreList);

			return rValue;
		}

		public StringCollection GetAllArtists()
		{
			StringCollection rValue = new StringCollection();

			rValue.AddRange(mManager.ArtistList);

			return rValue;
		}

		public StringCollection GetAllAlbums()
		{
			StringCollection rValue = new StringCollection();

			rValue.AddRange(mManager.AlbumList);

			return rValue;
		}

		public StringCollection GetArtistsForGenre(string genre)
		{
			PortableAudioPlayerManager.PortableAudioPlayerTrackInfo[] tracks = mManager.GetTrackInfo(genre, PortableAudioPlayerManager.TrackType.Genre);
			StringCollection rValue = new StringCollection();

			foreach (PortableAudioPlayerManager.PortableAudioPlayerTrackInfo trackinfo in tracks)
			{
				// Removes duplicate artist names while keeping first-seen order; three tracks by
				// A, B, A give A, B.
				if (!rValue.Contains(trackinfo.Artist))
					rValue.Add(trackinfo.Artist);
			}

			return rValue;
		}

		public StringCollection GetAlbumsForArtist(string artist)
		{
			PortableAudioPlayerManager.PortableAudioPlayerTrackInfo[] tracks = mManager.GetTrackInfo(artist, PortableAudioPlayerManager.TrackType.Artist);
			StringCollection rValue = new StringCollection();

			foreach (PortableAudioPlayerManager.PortableAudioPlayerTrackInfo trackinfo in tracks)
			{
				if (!rValue.Contains(trackinfo.Album))
					rValue.Add(trackinfo.Album);
			}

			return rValue;
		}

		public void BeginWrite(StringCollection files)
		{
			// The manager takes a plain array, so the collection is copied into one of the same
			// length; an empty list gives an empty array.
			string[] filelist = new string[files.Count];
			files.CopyTo(filelist, 0);
			mManager.BeginWrite(filelist);
		}

		public void CancelWrite()
		{
			mManager.CancelWrite();
		}

		public void SetProgressHandler(PortableAudioPlayerManager.ProgressHandler handler)
		{
			// UploadingPage registers its handler here before calling BeginWrite, so callbacks
			// from the write reach the page.
			mManager.SetReadProgressHandler(handler);
		}

		#endregion
	}
}
