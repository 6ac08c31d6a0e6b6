using System;
using System.Collections;
using System.Collections.Specialized;
using System.Xml;
using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;

namespace BurnWizard.Controls
{
	#region Track List and Operation

	/// <summary>
	/// BurnTrackList is a list that store all information about tracks in the burn stage.
	/// BurnTrackList also stores a Selected-File-Name String.
	/// </summary>
	public class BurnTrackList : SimpleTrackList
	{

		/// <summary>
		/// Store the selected file name strings
		/// </summary>
		private StringCollection m_selectedList;

		/// <summary>
		/// Store the track information strings in title order
		/// </summary>
		private StringCollection m_titleList = new StringCollection();
		
		/// <summary>
		/// Store the track information strings in artist order
		/// </summary>
		private StringCollection m_artistList = new StringCollection();
		

		/// <summary>
		/// Store the information strings of the selected tracks in their displayed order.
		/// </summary>
		private StringCollection m_sortedMusicList = new StringCollection();

		/// <summary>
		/// Contain the number of artist title items in the list.
		/// </summary>
		private int m_nSpecialCount=0;

		/// <summary>
		/// Constructor. Create the List by UIObject Node in the XMLNode.
		/// </summary>
		public BurnTrackList(UIObject parent, XmlNode node,int iAssembly)
            : base(parent, node, iAssembly)
		{}

		/// <summary>
		/// Sets/Resets the File List.
		/// </summary>
		/// <param name="strList">The name list to be set into the file list.</param>
		public void CreateList(System.Collections.Specialized.StringCollection strList)
		{
			// m_titleList is rebuilt from an array copy, so sorting it in place leaves strList
			// untouched.
			String[] strArray=new String[strList.Count];
			strList.CopyTo(strArray,0);
			m_titleList = new StringCollection();
			m_titleList.AddRange(strArray);
			m_artistList.Clear();
			foreach (string s in strArray)
			{
				// Each title-first entry is reparsed and stored artist-first. For example,
				// "Song||Band||Album||song.wma" becomes "Band||Song||Album||song.wma", so sorting
				// the whole string orders by artist.
				Burner.TrackString trackstring = new Burner.TrackString(s, Burner.TrackString.StringType.TITLE);
				m_artistList.Add(trackstring.Artist+"||"+trackstring.Title+"||"+trackstring.Album+"||"+trackstring.FileInfo);
			}

			// Until the next sort, every entry counts as listed, in input order.
			m_sortedMusicList.Clear();
			m_sortedMusicList.AddRange(strArray);

		}

		/// <summary>
		/// Gets a list of selected audio files in their sorted order.
		/// This list contains the track strings of the selected files.
		/// </summary>
		/// <returns>returns the selected audio files.</returns>
		public System.Collections.ArrayList GetSelectedMusicList()
		{
			ArrayList mlist = new ArrayList(this.selectstring.Count);
			foreach (string list in m_sortedMusicList)
			{
				Burner.TrackString tstring =  new Burner.TrackString(list ,Burner.TrackString.StringType.TITLE);
				
				// Entries are matched by file name, so tracks deselected since the last sort are
				// dropped here.
				if (this.selectstring.Contains(tstring.FileInfo))
					mlist.Add(tstring);
			}
			return mlist;
		}		
		

		/// <summary>
		/// Generate the Information String in Title Order List Format.
		/// </summary>
		/// <returns>Returns the Information String in format:title||artist||album||file</returns>
		private string GenerateInfoString(string title, string artist, string album, string file)
		{
			// Produces the title-first format that GetSelectedMusicList parses with
			// StringType.TITLE.
			string istring=new String("".ToCharArray());
			istring = title+ "||"+ artist + "||" + album + "||" + file;
			return istring;
		}		

		/// <summary>
		/// Sort the track list by artist
		/// </summary>
		public void SortByArtist()
		{
			if (m_artistList.Count == 0)
				return;

			//-----------------------  Backup selected strings -----------------
			if(this.selectstring != null && this.m_selectedList != null)
			{
				m_selectedList.Clear();
				for (int i=0; i<this.selectstring.Count; i++)
					m_selectedList.Add(this.selectstring[i]);
			}
			Clear();
			m_nSpecialCount = 0;
			// The list is sorted in place and stays sorted. Ties on artist fall back to title,
			// then album, then file, because the whole string is compared.
			SortStringList(m_artistList);
	
			this.selectstring.Clear();
 
			// A heading child is created each time the artist changes from the previous row. An
			// empty artist on the first row gets no heading, because the tracker starts as an
			// empty string.
			string AlphabetTitle ="";
			m_sortedMusicList.Clear();			
			for (int i=0; i< m_artistList.Count; i++)
			{
				string tempstring = m_artistList[i];
				Burner.TrackString trackstring = new Burner.TrackString (tempstring ,Burner.TrackString.StringType.ARTIST);

				string artist = trackstring.Artist;
				string title = trackstring.Title;
				string filename = trackstring.FileInfo;
				string album = trackstring.Album;

				if (!artist.Equals(AlphabetTitle))
				{
					AlphabetTitle = artist;
					Text text = CreateChild("artist.title") as Text;
					text.Name = artist;
					m_nSpecialCount++;
				}
				
				ThumbButton b = CreateChild("track.button") as ThumbButton;
				b.FileInfo = new System.IO.FileInfo(filename);
				b.Name = title;
				// Only previously selected files are reselected and added to m_sortedMusicList.
				// The other tracks are still shown, but unselected.
				if ((m_selectedList==null)||(m_selectedList.Contains(filename)))
				{
					selectstring.Add(filename);
					SetItemSelectState(b);
					m_sortedMusicList.Add(GenerateInfoString(title,artist,album, filename));
				}
			}
			if (m_selectedList==null)
				m_selectedList=new StringCollection();
			CreateScrbar("List.scrollbar");
		}		
		
		
		/// <summary>
		/// Sort the track list by title
		/// </summary>
		public void SortByTitle()
		{
			if (m_titleList.Count == 0)
				return;
			
			//-----------------------  Backup selected strings -----------------
			if(this.selectstring != null && this.m_selectedList != null)
			{
				m_selectedList.Clear();
				for (int i=0; i<this.selectstring.Count; i++)
					m_selectedList.Add(this.selectstring[i]);
			}
			Clear();
			m_nSpecialCount = 0;
			// Because rows are in title order, one artist can get several headings when its tracks
			// are not adjacent.
			SortStringList(m_titleList);
	
			this.selectstring.Clear();
 
			string AlphabetTitle ="";
			m_sortedMusicList.Clear();			
			for (int i=0; i< m_titleList.Count; i++)
			{
				string tempstring = m_titleList[i];
				Burner.TrackString trackstring = new Burner.TrackString (tempstring ,Burner.TrackString.StringType.TITLE);

				string artist = trackstring.Artist;
				string title = trackstring.Title;
				string filename = trackstring.FileInfo;
				string album = trackstring.Album;

				if (!artist.Equals(AlphabetTitle))
				{
					AlphabetTitle = artist;
					Text text = CreateChild("artist.title") as Text;
					text.Name = artist;
					m_nSpecialCount++;
				}
				
				ThumbButton b = CreateChild("track.button") as ThumbButton;
				b.FileInfo = new System.IO.FileInfo(filename);
				b.Name = title;
				if ((m_selectedList==null)||(m_selectedList.Contains(filename)))
				{
					selectstring.Add(filename);
					SetItemSelectState(b);
					m_sortedMusicList.Add(GenerateInfoString(title,artist,album, filename));
				}
			}
			CreateScrbar("List.scrollbar");
			if (m_selectedList==null)
				m_selectedList=new StringCollection();
		}

		/// <summary>
		/// Sort the track list by track number
		/// </summary>
		public void SortByNumber(CDCollection oriTracklist)
		{
			if (oriTracklist == null || oriTracklist.Count <= 0)
				return;

			// Sorting a copy leaves the caller's collection in its original order.
			CDCollection tracklist = new CDCollection();
			foreach(MediaTrack track in oriTracklist)
				tracklist.AddTrack(track);

			// Returns before building anything if CreateList has not filled the artist list.
			if (m_artistList.Count == 0)
				return;
			
			//-----------------------  Backup selected strings -----------------
			if(this.selectstring != null && this.m_selectedList != null)
			{
				m_selectedList.Clear();
				for (int i=0; i<this.selectstring.Count; i++)
					m_selectedList.Add(this.selectstring[i]);
			}
			Clear();
			m_nSpecialCount = 0;
			SortTrackList(tracklist);
	
			this.selectstring.Clear();
 
			string AlphabetTitle ="";
			m_sortedMusicList.Clear();	
			foreach(MediaTrack track in tracklist)
			{
				string artist = track.Artist;
				string title = track.Title;
				string filename = track.FileName;
				string album = track.Album;
				if (!artist.Equals(AlphabetTitle))
				{
					AlphabetTitle = artist;
					Text text = CreateChild("artist.title") as Text;
					text.Name = artist;
					m_nSpecialCount++;
				}
				
				ThumbButton b = CreateChild("track.button") as ThumbButton;
				b.FileInfo = new System.IO.FileInfo(filename);
				b.Name = title;
				if ((m_selectedList==null)||(m_selectedList.Contains(filename)))
				{
					selectstring.Add(filename);
					SetItemSelectState(b);
					m_sortedMusicList.Add(GenerateInfoString(title,artist,album, filename));
				}
			}
			if (m_selectedList==null)
				m_selectedList=new StringCollection();
			CreateScrbar("List.scrollbar");
		}


		/// <summary>
		/// Sort the track list by selected status.
		/// </summary>
		/// <param name="oriTracklist">original track list</param>
		public void SortBySelected(CDCollection oriTracklist)
		{
			if (oriTracklist == null || oriTracklist.Count <= 0)
				return;

			// No sorting happens here: rows follow the order of oriTracklist.
			CDCollection tracklist = new CDCollection();
			foreach(MediaTrack track in oriTracklist)
				tracklist.AddTrack(track);
						
			//-----------------------  Backup selected strings -----------------
			if(this.selectstring != null && this.m_selectedList != null)
			{
				m_selectedList.Clear();
				for (int i=0; i<this.selectstring.Count; i++)
					m_selectedList.Add(this.selectstring[i]);
			}
			Clear();
			m_nSpecialCount = 0;
 
			this.selectstring.Clear();
 
			string AlphabetTitle ="";
			m_sortedMusicList.Clear();	
			foreach(MediaTrack track in tracklist)
			{
				string artist = track.Artist;
				string title = track.Title;
				string filename = track.FileName;
				string album = track.Album;
				if (!artist.Equals(AlphabetTitle))
				{
					AlphabetTitle = artist;
					Text text = CreateChild("artist.title") as Text;
					text.Name = artist;
					m_nSpecialCount++;
				}
				
				ThumbButton b = CreateChild("track.button") as ThumbButton;
				b.FileInfo = new System.IO.FileInfo(filename);
				b.Name = title;
				if ((m_selectedList==null)||(m_selectedList.Contains(filename)))
				{
					selectstring.Add(filename);
					SetItemSelectState(b);
					m_sortedMusicList.Add(GenerateInfoString(title,artist,album, filename));
				}
			}
			if (m_selectedList==null)
				m_selectedList=new StringCollection();
			CreateScrbar("List.scrollbar");
		}



		/// <summary>
		/// Provide a 'Name' Comparer for string
		/// </summary>
		private class NameComparerClass : System.Collections.IComparer
		{
			int IComparer.Compare(Object x,Object y)
			{
				int result;
				string xString = x as string;
				string yString = y as string;
				result = xString.CompareTo(yString);
				return result;
			}
		}

		/// <summary>
		/// Provide a 'Track Number' Comparer for media tracks.
		/// </summary>
		public class TrackNumberComparer : System.Collections.IComparer
		{
			/// <summary>
			/// Provides a 'Track Number' compare interface.
			/// </summary>
			/// <param name="x">track to be compared</param>
			/// <param name="y">other track</param>
			public int Compare(Object x, Object y)
			{
                MediaTrack trackx = x as MediaTrack;
                MediaTrack tracky = y as MediaTrack;

                // An empty track number sorts last, as short.MaxValue. Numeric comparison puts "3"
                // before "12". short.Parse throws on non-numeric text or values above 32767.
                short x_tracknum = trackx.TrackNumber == "" ? short.MaxValue : short.Parse(trackx.TrackNumber);
                short y_tracknum = tracky.TrackNumber == "" ? short.MaxValue : short.Parse(tracky.TrackNumber);

				return x_tracknum.CompareTo(y_tracknum);
			}
		}

		protected void Sort(IComparer  comparer, bool isAscending)
		{
		}
		
		/// <summary>
		/// Gets the count of the artist title items in the list.
		/// </summary>
		public int SpecialChildrenCount
		{
			// Number of artist heading children; subtract it from the child count to get the
			// number of tracks.
			get{return m_nSpecialCount;}
		}

		/// <summary>
		/// Sort the string list by comparing the strings.
		/// This function implements 'Insert Sort'.
		/// </summary>
		/// <param name="strList">The string list to be sorted</param>
		private void SortStringList(StringCollection strList)
		{

			// Binary insertion sort. Moving left past equal items keeps equal strings in their
			// original order. Each insert shifts by adjacent swaps, so the worst case is
			// quadratic.
			IComparer comparer = new NameComparerClass();
			for (int search=1; search<strList.Count; search++)
			{
				string tempItem=strList[search];
				int left=0;
				int right=search;
				while(left<right)
				{
					
					int middle=(left+right)/2;
					string leftString=tempItem;
					string rightString=strList[middle];
					if(comparer.Compare(leftString, rightString) >= 0)
						left=middle+1;
					else
						right=middle;
				}
				for (int sort=search; sort>left; sort--)
				{
					string temp=strList[sort-1];
					strList[sort-1]=strList[sort];
					strList[sort]=temp;
				}
			}
		}

		
		
		/// <summary>
		/// Sort the track list according to track number.
		/// </summary>
		/// <param name="tracklist">The track list to be sorted.</param>
		private void SortTrackList(CDCollection tracklist)
		{
			// Same stable binary insertion sort as SortStringList, ordered by TrackNumberComparer.
			IComparer comparer = new BurnTrackList.TrackNumberComparer();
			for (int search=1; search<tracklist.Count; search++)
			{
				MediaTrack tempItem=tracklist[search];
				int left=0;
				int right=search;
				while(left<right)
				{
					
					int middle=(left+right)/2;
					MediaTrack leftString=tempItem;
					MediaTrack rightString=tracklist[middle];
					
					if(comparer.Compare(leftString, rightString) >= 0)
						left=middle+1;
					else
						right=middle;
				}
				for (int sort=search; sort>left; sort--)
				{
					MediaTrack temp=tracklist[sort-1];
					tracklist[sort-1]=tracklist[sort];
					tracklist[sort]=temp;
				}
			}	
		}			


	}
	#endregion
}
