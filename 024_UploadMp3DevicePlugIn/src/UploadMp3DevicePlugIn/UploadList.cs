/*
 * A selectable list of track buttons under heading rows, regrouped on demand. Receive stores the
 * track source, which must be set before any View method is called. Each View method clears the
 * list and sorts the group names. For each name it adds a text heading followed by that group's
 * tracks in MediaTrackComparer order, and it adds the scrollbar last.
 */
using System;
using System.Xml;
using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;
using CommonUIManaged.PlugIn;

namespace UploadMp3Device
{
	/// <summary>
	/// Summary description for UploadList.
	/// </summary>
	public class UploadList: BackAbleList
	{
		private TrackMediaHandler mHandler;

		public UploadList(UIObject parent, XmlNode node, int iAssembly): base(parent, node, iAssembly)
		{
		}

		public void Receive(TrackMediaHandler handler)
		{
			mHandler = handler;
		}

		private System.Collections.Specialized.StringCollection SortName(System.Collections.Specialized.StringCollection input)
		{
			// Sorts a copy into a new collection and leaves the handler's collection untouched;
			// with Array.Sort's default string comparison, Pop, Jazz becomes Jazz, Pop.
			string[] names = new string[input.Count];
			input.CopyTo(names, 0);
			Array.Sort(names);

			System.Collections.Specialized.StringCollection rValue = new System.Collections.Specialized.StringCollection();
			rValue.AddRange(names);

			return rValue;
		}

		private CDCollection SortTrack(CDCollection input)
		{
			MediaTrack[] tracks = new MediaTrack[input.Count];
			for (int i = 0; i < input.Count; i++)
				tracks[i] = input[i];

			// MediaTrackComparer sets the order of tracks within a group.
			Array.Sort(tracks, new MediaTrackComparer());

			CDCollection rValue = new CDCollection(input.Count);
			foreach (MediaTrack track in tracks)
				rValue.AddTrack(track);

			return rValue;
		}

		private void CreateButtons(CDCollection unSortedTracks)
		{
			CDCollection tracks = SortTrack(unSortedTracks);
			foreach (MediaTrack t in tracks)
			{
				TrackButton b = CreateChild("track") as TrackButton;
				b.Track = t;
				SetItemSelectState(b);
			}
		}

		public void ViewArtist()
		{
			Clear();
			// For example, artists B and A give heading A with A's tracks, then heading B with B's
			// tracks; a track appears under each group it matches.
			System.Collections.Specialized.StringCollection artists = SortName(mHandler.GetAllArtists());
			foreach (string artist in artists)
			{
				Text text = CreateChild("text") as Text;
				text.Name = artist;
				CreateButtons(mHandler.GetTracksForArtist(artist));				
			}

			// Added once, after all headings and buttons exist.
			CreateScrbar("List.scrollbar");
		}

		public void ViewAlbum()
		{
			Clear();
			System.Collections.Specialized.StringCollection albums = SortName(mHandler.GetAllAlbums());
			foreach (string album in albums)
			{
				Text text = CreateChild("text") as Text;
				text.Name = album;
				CreateButtons(mHandler.GetTracksForAlbum(album));
			}

			CreateScrbar("List.scrollbar");
		}

		public void ViewGenre()
		{
			Clear();
			System.Collections.Specialized.StringCollection genres = SortName(mHandler.GetAllGenres());
			foreach (string genre in genres)
			{
				Text text = CreateChild("text") as Text;
				text.Name = genre;
				CreateButtons(mHandler.GetTracksForGenre(genre));
			}

			CreateScrbar("List.scrollbar");
		}
	}
}
