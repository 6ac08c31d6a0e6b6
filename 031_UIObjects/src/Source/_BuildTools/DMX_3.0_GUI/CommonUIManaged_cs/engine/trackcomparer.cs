using System;
using System.Collections;

using CommonUIManaged.UIObjects;

namespace CommonUIManaged.Engine
{
	/// <summary>Orders tracks (or the track buttons of a list) by title.</summary>
	public class MediaTrackComparer : IComparer
	{
		protected static MediaTrack TrackOf(object o)
		{
			TrackButton button = o as TrackButton;
			return button != null ? button.Track : o as MediaTrack;
		}

		protected static int CompareText(string x, string y)
		{
			return new StringComparer().Compare(x, y);
		}

		public int Compare(object x, object y)
		{
			MediaTrack trackx = TrackOf(x);
			MediaTrack tracky = TrackOf(y);
			int result = CompareKey(trackx, tracky);
			return result != 0 ? result : CompareText(trackx.Title, tracky.Title);
		}

		protected virtual int CompareKey(MediaTrack x, MediaTrack y)
		{
			return 0;
		}
	}

	/// <summary>Orders tracks by album, then title.</summary>
	public class MediaTrackComparerByAlbum : MediaTrackComparer
	{
		protected override int CompareKey(MediaTrack x, MediaTrack y) { return CompareText(x.Album, y.Album); }
	}

	/// <summary>Orders tracks by artist, then title.</summary>
	public class MediaTrackComparerByArtist : MediaTrackComparer
	{
		protected override int CompareKey(MediaTrack x, MediaTrack y) { return CompareText(x.Artist, y.Artist); }
	}

	/// <summary>Orders tracks by genre, then title.</summary>
	public class MediaTrackComparerByGenre : MediaTrackComparer
	{
		protected override int CompareKey(MediaTrack x, MediaTrack y) { return CompareText(x.Genre, y.Genre); }
	}

	/// <summary>Orders tracks by their number on the album; tracks without a number go last, then by title.</summary>
	public class MediaTrackNumberComparer : MediaTrackComparer
	{
		static int Number(MediaTrack track)
		{
			string text = track.TrackNumber;
			int slash = text.IndexOf('/');		// "3/12"
			int n;
			return int.TryParse(slash < 0 ? text : text.Substring(0, slash), out n) ? n : int.MaxValue;
		}

		protected override int CompareKey(MediaTrack x, MediaTrack y) { return Number(x).CompareTo(Number(y)); }
	}
}
