/*
 * Shows the music files chosen earlier in the wizard as a checkable track list and keeps the
 * burner's assets in step with the user's checks. Update builds the list from
 * MusicDiscFormatPage.theFirstPage.theMusicList after dropping files the burner excluded and
 * entries whose file names repeat, then restores any selection saved by PreviousPane and pushes it
 * through AddAssets. Select-all, deselect-all and the AddAssets/RemoveAssets overrides change only
 * what differs from the previous selection, held in theSelectedList for audio CDs and in the
 * shared theSelectedMusicList for MP3/WMA discs. Changing the sort sets a flag that makes Next
 * rebuild the burner's assets from the final selection.
 */
using System;
using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;
using BurnWizard.Controls;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using CommonUIManaged;
using System.Xml;

namespace BurnWizard.Music
{
	public class ReviewSelectionPage : BurnReviewPage
	{
		#region declaration
		private BurnTrackList m_trackList;
		protected ComboBox m_cbSort;
		private Button m_btnSelectAll;
		private Button m_btnDeselectAll;
		/// <summary>
		/// Set by OnSortChanged and read by Next, which then clears and re-adds every selected
		/// asset.
		/// </summary>
		private bool			m_bSortChanged = false;
		
		/// <summary>
		/// Tracks paired index by index with the list's strings; Update trims it together with the
		/// string list, and the number and selected sorts read it.
		/// </summary>
		private CDCollection		m_trackCollection	  = new CDCollection();
		#endregion declaration
		
		public ReviewSelectionPage( UIObject parent, XmlNode node, int iAssembly)
            : base(parent, node, iAssembly)
        {
        }
		
		public override void Loaded()
        {
			// reset another list when restart the burnning
			if (MusicDiscFormatPage.theFirstPage.theSelectedMusicList == null)
			{
				// AddAssets reads Count on this list for MP3/WMA discs, so it must be non-null
				// before base.Loaded and Update run.
				MusicDiscFormatPage.theFirstPage.theSelectedMusicList = new ArrayList();
			}

			// Always Call base
            base.Loaded();
			
			// Controls are looked up by their names in the page XML; the two buttons are optional
			// and get handlers only when present.
			m_trackList = (this["review.list"] as BurnTrackList);
			m_cbSort    = (this["sort.combobox"]  as ComboBox);
			SetInstruction("music.review.instruction");
			SetSubTitle("music.review.subtitle");
			m_btnSelectAll = (this["selectall.button"] as Button);
			if (m_btnSelectAll!=null)
				m_btnSelectAll.Click += new EventHandler(OnSelectAll);
			m_btnDeselectAll = (this["deselectall.button"] as Button);
			if (m_btnDeselectAll!=null)
				m_btnDeselectAll.Click += new EventHandler(OnDeselectAll);
        }
		
		/// <summary>
		/// With an empty previous list, the next visit's first AddAssets call treats the whole
		/// selection as new.
		/// </summary>
		protected override void Destroy()
		{
			//clear old music list when leave this page, so that when another burning, can reget it
			MusicDiscFormatPage.theFirstPage.theSelectedMusicList = new ArrayList();
		}
		
		public override void Update()
		{
			if (m_trackList!=null)
			{
				// The list is rebuilt only when earlier pages produced a non-empty music list;
				// otherwise only the sort box, saved selection and bit budget are refreshed.
				if (MusicDiscFormatPage.theFirstPage.theMusicList != null && MusicDiscFormatPage.theFirstPage.theMusicList.Count > 0)
				{
					////////////////////////////////////////////////////////////////////////
					//if some file discarded (by exceeds some length, some duration limiation, delete all items with same name)
					///////////////////////////////////////////////////////////////////////
					
                    StringCollection tmpList = MusicDiscFormatPage.theFirstPage.theMusicList;
                    BurnMusicOptions theMusicOptions = Options as BurnMusicOptions;
                    m_trackCollection = theMusicOptions.TrackList;
					// When the burner reports excluded files, both the string list and the track
					// collection are rebuilt without them; otherwise tmpList is theMusicList
					// itself, so the duplicate removal below edits that shared collection.
					if (theBurner.FilesExcluded!=null && theBurner.FilesExcluded.Count>0)
					{
						tmpList = new StringCollection();
                        foreach (string mname in MusicDiscFormatPage.theFirstPage.theMusicList)
                        {
                            // Each entry is parsed as a project string, and its FileInfo is what
                            // gets compared against FilesExcluded.
                            Burner.TrackString m = new Burner.TrackString(mname, Burner.TrackString.StringType.Project);
							if (m!=null)
							{
								if (!theBurner.FilesExcluded.Contains(m.FileInfo))
								{
									tmpList.Add(mname);
								}
							}
                        }
						//update the trackCollection
						m_trackCollection = new CDCollection();
						// Tracks are filtered by FileName against the same exclusion list, so both
						// lists drop the same files.
						foreach(MediaTrack track in theMusicOptions.TrackList)
						{
							if (!theBurner.FilesExcluded.Contains(track.FileName))
							{
								m_trackCollection.AddTrack(track);
							}
						}
           			}
					
					/////////////////////////////////////////////////////////
					//delete the same file name (ignore the path difference)
					////////////////////////////////////////////////////////
					for (int i=0; i<tmpList.Count-1; i++)
					{
						// Each name is compared with every later one by the text after its last
						// backslash, ignoring case; e.g. C:\a\Song.mp3 and D:\b\song.MP3 match and
						// the later entry is dropped. A path with no backslash, or with its only
						// one at index 0, is never compared.
						string mname = tmpList[i];
                        Burner.TrackString m = new Burner.TrackString(mname, Burner.TrackString.StringType.Project);
						string tmpname = m.FileInfo;
						int iCompareIndex = tmpname.LastIndexOf("\\");
						if (iCompareIndex>0 && iCompareIndex<tmpname.Length)
						{
							string compareName = tmpname.Substring(iCompareIndex+1);
							
							for (int j=i+1; j<tmpList.Count; j++)
							{
								string mname1 = tmpList[j];
                                Burner.TrackString m1 = new Burner.TrackString(mname1, Burner.TrackString.StringType.Project);
								string tmpname1 = m1.FileInfo;
								int iSrcIndex = tmpname1.LastIndexOf("\\");
								if (iSrcIndex>0 && iSrcIndex<tmpname1.Length)
								{
									string srcName = tmpname1.Substring(iSrcIndex+1);
									if (String.Compare(compareName, srcName, true)==0)
									{
										// Removing index j from both lists keeps string i paired
										// with track i; j-- re-examines the element that shifted
										// into slot j.
										tmpList.RemoveAt(j);
										m_trackCollection.RemoveTrackAt(j);
										j--;
									}
								}
								
							}
						}
					}

					m_trackList.CreateList(tmpList);
					// Removing the handler before adding it keeps repeated Update calls from
					// stacking a second subscription.
					m_trackList.ItemSelectChanged -= new System.EventHandler(OnSelectionChanged);
					m_trackList.ItemSelectChanged += new System.EventHandler(OnSelectionChanged);				
				}
				
				if (m_cbSort!=null)
				{
					// The five entries' order must match the cases in OnSortChanged: 0 artist, 1
					// title, 2 number, 3 random, 4 selected.
					AddSortOptions();
					m_cbSort.SelectionChanged += new System.EventHandler(OnSortChanged);
					//by default, set sort by selected
					m_cbSort.SelectedIndex = 4;
				}
				
				// preserve the selection
				if (MusicDiscFormatPage.theFirstPage.thePreviousList != null)
				{
					// thePreviousList is written by PreviousPane when the user steps back, so
					// returning here restores the same checks.
					theSelectedList = MusicDiscFormatPage.theFirstPage.thePreviousList;
					m_trackList.SetSelectItems(theSelectedList);
				}

				// Update assets in the burner.
				AddAssets(theSelectedList);
			}
			
			// Next stays disabled unless the bit budget check passes.
			NextEnabled = UpdateBitBudget();
			
			base.Update();
		}

		public override bool PreviousPane()
        {
			// Saved here and read back by Update when the page is shown again.
			MusicDiscFormatPage.theFirstPage.thePreviousList                = m_trackList.GetSelectedStrings();
			
            return true;
        }

		public override bool Next()
        {
			// Disc name and next page are set only after the base validation passes; only audio CD
			// changes NextPage here.
			bool res = base.Next();
			if (res)
			{                  
				theSelectedList  = m_trackList.GetSelectedStrings();
				
                switch (Options.DiscType)
				{
                    case (BurnOptions.DISC_TYPE.AUDIOCD):
						NextPage         = "Music/BurnMusicFinalPage.xml";
                        theBurner.DiscName = "Audio CD";
						break;
                    case (BurnOptions.DISC_TYPE.MP3CD):
                        theBurner.DiscName = "MP3 CD";
						break;
                    case (BurnOptions.DISC_TYPE.WMACD):
                        theBurner.DiscName = "WMA CD";
						break;
                    case (BurnOptions.DISC_TYPE.MP3AndWMACD):
                        theBurner.DiscName = "MP3 & WMA CD";
						break;
				}
				
				// After a sort, the incrementally added assets are dropped and the burner is
				// refilled from the whole current selection: audio CD by path strings, other types
				// by the selected music list.
				if(res && m_bSortChanged)
				{
					theBurner.RemoveAllAssets();
					if(Options.DiscType == BurnOptions.DISC_TYPE.AUDIOCD)
					{
						string[] tempFiles = new string[theSelectedList.Count];
						theSelectedList.CopyTo(tempFiles,0);
						theBurner.AddTracks(tempFiles);
					}
					else
					{
						theBurner.AddMP3s(m_trackList.GetSelectedMusicList());
					}
				}
			}

			return res;
        }

		protected void AddSortOptions()
		{
			m_cbSort.AddElement(ResourceManager.theResourceManager.GetString(base.Assembly, "sort.by.artist.text"));
			m_cbSort.AddElement(ResourceManager.theResourceManager.GetString(base.Assembly, "sort.by.title.text"));
			m_cbSort.AddElement(ResourceManager.theResourceManager.GetString(base.Assembly, "sort.by.number.text"));
			m_cbSort.AddElement(ResourceManager.theResourceManager.GetString(base.Assembly, "music.sort.in.random.order.text"));
			m_cbSort.AddElement(ResourceManager.theResourceManager.GetString(base.Assembly, "sort.by.selected"));
		}
		
		protected void OnSelectAll(object sender, EventArgs e)
		{
			// Returns once the selection covers the list minus its special children and one more;
			// e.g. with 12 children and 1 special child it returns when 10 or more are selected.
			if (m_trackList.selectstring.Count>= m_trackList.Count -m_trackList.SpecialChildrenCount-1)
			{
				return;
			}
			
			m_trackList.SelectAll();
			
			// Update assets in the burner.
			AddAssets(m_trackList.GetSelectedStrings());
			
			// Next needs at least one selected item and a passing budget; UpdateBitBudget runs
			// whether or not anything is selected.
			if (m_trackList.GetSelectedCount()<=0)
			{
				NextEnabled = false;
			}
			else
			{
				NextEnabled = true;
			}
			NextEnabled = UpdateBitBudget() && NextEnabled;
		}

		protected void OnDeselectAll(object sender, EventArgs e)
		{
			if (m_trackList.selectstring.Count==0)
			{
				return;
			}
			
			// The burner is cleared in one step rather than item by item, and both shared lists
			// are refreshed so the next AddAssets diff starts from the new selection.
			m_trackList.DeselectAll();
			//since deselect All, so remove all the tracks. At this time is project burning, remove all MP3s instaed.
			theBurner.RemoveAllAssets();
			MusicDiscFormatPage.theFirstPage.theSelectedMusicList = m_trackList.GetSelectedMusicList();
			theSelectedList  = m_trackList.GetSelectedStrings();
			
			if (m_trackList.GetSelectedCount()<=0)
			{
				NextEnabled = false;
			}
			else
			{
				NextEnabled = true;
			}
			NextEnabled = UpdateBitBudget() && NextEnabled;
		}
		
		protected void OnSortChanged(object sender, EventArgs e)
		{
			if (m_trackList==null)
				return;

			m_bSortChanged = true;
			switch (m_cbSort.SelectedIndex)
			{
				case 0: //artist
					m_trackList.SortByArtist();
					break;
				case 1: //title
					m_trackList.SortByTitle();
					break;
				case 2: //order number
					m_trackList.SortByNumber(m_trackCollection);
					break;
				case 3: //randomized
					System.Random random = new System.Random();
					// Next(0, 199) yields 0 to 198; values 0 to 99 (100 of them) give i/100 == 0
					// and an artist sort, 100 to 198 (99 of them) give a title sort.
					int i = random.Next(0, 199);
					if ((i / 100) == 0)
					{
						m_trackList.SortByArtist();
					}
					else
					{
						m_trackList.SortByTitle();
					}
					break;
				default:
					m_trackList.SortBySelected(m_trackCollection);
					break;
			}
			// The bit budget control, when present, gets Release after every re-sort.
			BitBudget spaceInfo = this["bit.budget"] as BitBudget;
			if (spaceInfo!=null)
			{
				spaceInfo.Release();
			}
		}
		
		protected override void AddAssets(StringCollection pathlist)
		{
			if (pathlist==null || pathlist.Count == 0)
				return;

			if (Options.DiscType == BurnOptions.DISC_TYPE.AUDIOCD)
			{
				StringCollection tmpList;
				// StringCollection.Equals is reference equality, so passing theSelectedList
				// itself, as Update does, adds all of it.
				if (pathlist.Equals(theSelectedList))
				{
					tmpList = theSelectedList;
				}
				else
				{
					//find changed item. Could be add or remove
					tmpList		 = new StringCollection();
					// Otherwise the fresh selection is read from the list and only strings missing
					// from the old theSelectedList are added; removals are left to RemoveAssets.
					// With no previous selection, everything selected is added.
					StringCollection  currentList = theSelectedList;
					theSelectedList = m_trackList.GetSelectedStrings();
					if (currentList!=null && currentList.Count>0)
					{
						foreach(string cdName in theSelectedList)
						{
							if (!currentList.Contains(cdName))
							{
								tmpList.Add(cdName);
							}
						}
					}
					else
					{
						tmpList = theSelectedList;
					}
				}
				if (tmpList!=null && tmpList.Count>0)
				{
					string[] tempFiles = new string[tmpList.Count];
					tmpList.CopyTo(tempFiles,0);
					theBurner.AddTracks(tempFiles);
				}
			}
            else
            {
				// MP3/WMA discs use the same diff against the previous shared list, which Loaded
				// and Destroy keep non-null; Contains decides by TrackString equality. If either
				// list is empty, the whole new selection is added.
				ArrayList preList = MusicDiscFormatPage.theFirstPage.theSelectedMusicList;
                MusicDiscFormatPage.theFirstPage.theSelectedMusicList = m_trackList.GetSelectedMusicList();
				
				ArrayList tmpList = new ArrayList();
				if (preList.Count>0 && MusicDiscFormatPage.theFirstPage.theSelectedMusicList.Count>0)
				{
					for (int i=0; i<MusicDiscFormatPage.theFirstPage.theSelectedMusicList.Count; i++)
					{
                        Burner.TrackString tr = MusicDiscFormatPage.theFirstPage.theSelectedMusicList[i] as Burner.TrackString;
						if (tr!= null && !preList.Contains(tr))
						{
							tmpList.Add(tr);
						}
					}
				}
				else
				{
					tmpList = MusicDiscFormatPage.theFirstPage.theSelectedMusicList;
				}

				theBurner.AddMP3s(tmpList);
			}
		}

		protected override void RemoveAssets(StringCollection pathlist)
		{
            if (pathlist == null || pathlist.Count == 0)
                return;

			// Exactly the given paths are removed, and the stored selection is refreshed so later
			// AddAssets diffs see the removal.
			string[] tempFiles = new string[pathlist.Count];
			pathlist.CopyTo(tempFiles, 0);
		
			theSelectedList = m_trackList.GetSelectedStrings();
			if (Options.DiscType == BurnOptions.DISC_TYPE.AUDIOCD)
			{
				theBurner.RemoveTracks(tempFiles);
			}
			else
			{
				MusicDiscFormatPage.theFirstPage.theSelectedMusicList = m_trackList.GetSelectedMusicList();
				theBurner.RemoveMP3s(tempFiles);
			}
		}

		protected override bool UpdateBitBudget()
        {
			// Audio CDs are limited by playing time; other disc types use the base class's check.
			if(Options.DiscType == BurnOptions.DISC_TYPE.AUDIOCD)
			{
				return UpdateTimeBitBudget();
			}
			else
			{
				return base.UpdateBitBudget();
			}
		}
	}
}
