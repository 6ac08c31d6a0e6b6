using System;
using System.Collections;
using System.Collections.Specialized;
using System.Drawing;
using System.IO;

using AudioPlayerLib;

namespace CommonUIManaged.Engine
{
	/// <summary>
	/// One track of the audio player's media library (or of an audio CD, or a file not in the library):
	/// the player's media item and the attributes the panes show.
	/// </summary>
	public class MediaTrack
	{
		public delegate void MediaTrackStatusChangeHandler(bool isAvailable);
		public event MediaTrackStatusChangeHandler OnMediaTrackStatusChanged;

		private IWMPMedia m_media;
		private bool m_available = true;
		private DirectUITexture m_cover;

		public MediaTrack(IWMPMedia media)
		{
			m_media = media;
		}

		public IWMPMedia Media { get { return m_media; } }

		public string Title { get { return m_media.name; } }
		public string Artist { get { return m_media.getItemInfo("Author"); } }
		public string Album { get { return m_media.getItemInfo("WM/AlbumTitle"); } }
		public string AlbumTitle { get { return Album; } }
		public string AlbumArtist { get { return m_media.getItemInfo("WM/AlbumArtist"); } }
		public string Composer { get { return m_media.getItemInfo("WM/Composer"); } }
		public string Genre { get { return m_media.getItemInfo("WM/Genre"); } }
		public string TrackNumber { get { return m_media.getItemInfo("WM/TrackNumber"); } }
		public string ReleaseDate { get { return m_media.getItemInfo("WM/Year"); } }
		public string Bitrate { get { return m_media.getItemInfo("Bitrate"); } }
		public string MediaType { get { return m_media.getItemInfo("MediaType"); } }
		public string FileType { get { return m_media.getItemInfo("FileType"); } }
		public string FileName { get { return m_media.sourceURL; } }
		/// <summary>Length as "mm:ss".</summary>
		public string Duration { get { return m_media.durationString; } }
		/// <summary>Length in seconds.</summary>
		public double DurationTime { get { return m_media.duration; } }
		/// <summary>Size of the track's file in bytes (0 when it is not there).</summary>
		public long MediaSize { get { return File.Exists(FileName) ? new FileInfo(FileName).Length : 0; } }

		public bool IsPlaylist()
		{
			return MediaType == "playlist";
		}

		/// <summary>Whether the track's file is there; tells the listeners when that changed since last asked.</summary>
		public bool IsAvailable
		{
			get
			{
				bool available = File.Exists(FileName);
				if (available != m_available)
				{
					m_available = available;
					if (OnMediaTrackStatusChanged != null)
						OnMediaTrackStatusChanged(available);
				}
				return available;
			}
		}

		/// <summary>The album art kept beside the track (Folder.jpg, AlbumArtSmall.jpg), or null.</summary>
		public DirectUITexture Cover
		{
			get
			{
				if (m_cover == null)
				{
					string folder = Path.GetDirectoryName(FileName);
					foreach (string name in new string[] { "Folder.jpg", "AlbumArtSmall.jpg" })
					{
						string file = folder == null ? null : Path.Combine(folder, name);
						if (file != null && File.Exists(file))
						{
							using (Bitmap bmp = new Bitmap(file))
								m_cover = new DirectUITexture(file, new Bitmap(bmp));
							break;
						}
					}
				}
				return m_cover;
			}
		}

		public override bool Equals(object obj)
		{
			MediaTrack track = obj as MediaTrack;
			return track != null && string.Equals(track.FileName, FileName, StringComparison.OrdinalIgnoreCase);
		}

		public override int GetHashCode()
		{
			return FileName == null ? 0 : FileName.ToLowerInvariant().GetHashCode();
		}
	}

	/// <summary>A list of tracks (an album, a play list, the tracks of a CD, a selection).</summary>
	public class CDCollection : IEnumerable
	{
		private ArrayList m_tracks;

		public CDCollection()
		{
			m_tracks = new ArrayList();
		}

		public CDCollection(int capacity)
		{
			m_tracks = new ArrayList(capacity);
		}

		public CDCollection(MediaList list) : this()
		{
			if (list != null)
				foreach (IWMPMedia media in list)
					AddTrack(new MediaTrack(media));
		}

		public int Count { get { return m_tracks.Count; } }

		public MediaTrack this[int index] { get { return (MediaTrack)m_tracks[index]; } set { m_tracks[index] = value; } }

		public void AddTrack(MediaTrack track)
		{
			m_tracks.Add(track);
		}

		public void AddRange(CDCollection tracks)
		{
			m_tracks.AddRange(tracks.m_tracks);
		}

		public void RemoveTrackAt(int index)
		{
			m_tracks.RemoveAt(index);
		}

		public bool Contains(MediaTrack track)
		{
			return m_tracks.Contains(track);
		}

		public MediaTrack[] ToArray()
		{
			return (MediaTrack[])m_tracks.ToArray(typeof(MediaTrack));
		}

		public IEnumerator GetEnumerator()
		{
			return m_tracks.GetEnumerator();
		}
	}

	/// <summary>
	/// The names of one kind the media library holds (its albums, artists, genres or play lists). Two collections
	/// of the same kind are equal.
	/// </summary>
	public class Collection : IEnumerable
	{
		private string m_name;
		private ArrayList m_items = new ArrayList();

		public Collection(string name, IEnumerable items)
		{
			m_name = name;
			if (items != null)
				foreach (string item in items)
					m_items.Add(item);
		}

		public string Name { get { return m_name; } }

		public int Count { get { return m_items.Count; } }

		public bool Contains(string item)
		{
			return m_items.Contains(item);
		}

		public IEnumerator GetEnumerator()
		{
			return m_items.GetEnumerator();
		}

		public override bool Equals(object obj)
		{
			Collection other = obj as Collection;
			return other != null && other.m_name == m_name;
		}

		public override int GetHashCode()
		{
			return m_name == null ? 0 : m_name.GetHashCode();
		}
	}

	/// <summary>What a list of albums, artists and genres asks of its source.</summary>
	public interface SimpleMediaHandler
	{
		StringCollection GetAllGenres();
		StringCollection GetAllArtists();
		StringCollection GetAllAlbums();
	}

	/// <summary>A source of tracks by genre, artist and album.</summary>
	public interface TrackMediaHandler : SimpleMediaHandler
	{
		CDCollection GetTracksForGenre(string genre);
		CDCollection GetTracksForArtist(string artist);
		CDCollection GetTracksForAlbum(string album);
		StringCollection GetArtistsForGenre(string genre);
		StringCollection GetAlbumsForArtist(string artist);
	}
}
