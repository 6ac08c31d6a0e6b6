/*
 * Builds the playlist overlay menu for recorded discs and plays the chosen entry. For BDAV grids,
 * the current directory's playlists are copied into SortedTitleList, sorted by name, and turned
 * into one BDAVMenuButton each; for DashVR grids, one button is made per title string the player
 * returns. Button position matches the index the click handler uses, so a click maps straight back
 * to a sorted playlist or to a one-based DashVR playlist number. After a click the list is cleared
 * and the parent DMXDataGrid is asked to update, which hides the overlay.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using CommonUIManaged.UIObjects;
using System.Xml;
using CommonUIManaged.Engine;
using CommonUIManaged.Utility;
using static CommonUIManaged.Engine.Category;

namespace DVDPlayback.Controls {
    /// <summary>
    /// Holds a directory's playlists in a sortable ArrayList, filled by InitTitleList and then
    /// ordered by SortTitleList; the indexer returns null for any entry that is not a BDAVPlayList.
    /// </summary>
    public class SortedTitleList
    {
        public enum SortType
        {
            Name            = 0,
            RecordDate      = 1,
        }

        public BelleNex.BDAVPlayList this[int nIndex]
        {
            get
            {
                return m_nSortedList[nIndex] as BelleNex.BDAVPlayList; 
            }
        }
        public int Count 
        { 
            get { return m_nSortedList.Count; } 
        }

        private ArrayList m_nSortedList	= null;

        public SortedTitleList()
        {
            m_nSortedList = new ArrayList();
        }

        public void InitTitleList( BelleNex.BDAVPlayLists playlists )
        {
            // Clearing first makes each call replace the previous directory's playlists instead of
            // appending to them.
            m_nSortedList.Clear();
            foreach( BelleNex.BDAVPlayList playList in playlists )
            {
                m_nSortedList.Add( playList );
            }
        }

        public void SortTitleList( SortType type, bool bAscending )
        {
            // Orders the list in place by playlist name through the engine's string comparer.
            m_nSortedList.Sort(new NameComparerClass());
        }

        private class NameComparerClass : System.Collections.IComparer
        {
            #region IComparer Members

            int System.Collections.IComparer.Compare(object x, object y)
            {
                int returnValue = 0;
                BelleNex.BDAVPlayList compareX = x as BelleNex.BDAVPlayList;
                BelleNex.BDAVPlayList compareY = y as BelleNex.BDAVPlayList;

                // Entries that are null or not playlists compare as equal to anything.
                if( compareX != null && compareY != null )
                {
                    CommonUIManaged.Engine.StringComparer comparer = new CommonUIManaged.Engine.StringComparer();
                    returnValue = comparer.Compare(compareX.Name, compareY.Name);
                }
 
                return returnValue;
            }

            #endregion
        }
    }

    /// <summary>
    /// Switches between a playlist menu and a mark menu through m_nMenuType, while m_nListGridType,
    /// set by CreatePlayList, decides which source fills the list and how a click plays it.
    /// </summary>
    public class BDAVOverlayList : ListBoxWS{

        private enum MenuListType
        {
            PlayListMenu	= 0,
            MarkListMenu	= 1,
        }

        private DMXDataGrid.GridType    m_nListGridType = DMXDataGrid.GridType.BDAVGrid;

        private MenuListType		m_nMenuType;
        private SortedTitleList     m_nCurrentSortedPlayLists   = null;
        private BelleNex.BDAVMarks		m_nCurrentMarks = null;

        public BDAVOverlayList( UIObject parent, XmlNode node, int iAssembly ) : base(parent, node, iAssembly)
        {
            m_nCurrentSortedPlayLists = new SortedTitleList();
        }

        public override void Loaded()
        {			
            base.Loaded ();

            base.ItemClicked += new EventHandler(BDAVOverlayList_ItemClicked);
        }
                		
        /// <summary>
        /// Switches to mark mode and loads the entry marks of the given playlist, selecting the
        /// first mark when there is at least one; no buttons are created for the marks here.
        /// </summary>
        private void CreateMarkList( BelleNex.BDAVPlayList playlist )
        {
            base.Clear();
            m_nMenuType			= MenuListType.MarkListMenu;
            m_nCurrentMarks		= (BelleNex.BDAVMarks)playlist.GetMarks( BelleNex.SMP_BDAV_MarkType.SMP_BDAV_MARK_TYPE_ENTRY ); 

            if( m_nCurrentMarks.Count > 0 )
                base.SelectedIndex = 0;

            base.CreateScrbar( "List.scrollbar" );
        }
                
        /// <summary>
        /// Uses the playlist name when it has text; otherwise it formats the localized
        /// "playlist.number" string with the zero-based index, so an unnamed first playlist gets 0.
        /// </summary>
        private string GetTitleName( string name, int index )
        {
            string title = name;
            if( name == null || name.Length == 0 )
                title = string.Format(CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(base.Assembly, "playlist.number"), index);
            return title;
        }

        private string GetChannelNumber( uint num )
        {
            string title = null;
            // A channel value of 65535 returns null, which the ChannelNumber setter skips, leaving
            // the template's text; 12 becomes "12".
            if( num != 65535 )            
                title = num.ToString();
            return title;
        }

        private string GetRecordDate( uint recMonth, uint recDay, uint recYear )
        {
            string title = null;
            // If any part is zero the result is null and the button keeps its template text, so
            // (5, 0, 9) gives null; otherwise the parts are joined month first.
            if( recMonth != 0 && recDay != 0 && recYear != 0 )
                title = string.Format("{0}/{1}/{2}", recMonth, recDay, recYear);
            return title;
        }

        public void CreateBDAVPlaylist()
        {
            // Reads the current BDAV directory from the application's global player; with no
            // directory nothing is built, not even the scrollbar.
            DVDPlayer player = CommonUIManaged.D3DApp.theApp.player as DVDPlayer;
            BelleNex.BDAVDirectory directory = player.CurrentBDAVDirectory;
            if( directory != null )
            {
                m_nCurrentSortedPlayLists.InitTitleList(directory.AllPlayLists);
                m_nCurrentSortedPlayLists.SortTitleList(SortedTitleList.SortType.Name, true);
                // Buttons are created in sorted order, so button i stands for
                // m_nCurrentSortedPlayLists[i], which the click handler relies on.
                for( int i = 0; i < m_nCurrentSortedPlayLists.Count; ++i)
                {
                    BelleNex.BDAVPlayList playlist = m_nCurrentSortedPlayLists[i];
                    BDAVMenuButton button  = this.CreateChild( "overlay.button") as BDAVMenuButton;
                    button.Title = GetTitleName(playlist.Name, i );
                    button.ChannelName = playlist.ChannelName;
                    button.ChannelNumber = GetChannelNumber(playlist.Channel);
                    button.RecordTime = GetRecordDate( playlist.RecMonth, playlist.RecDay, playlist.RecYear);
                }
                base.CreateScrbar( "List.scrollbar" ); 
            }
        }

        public void CreateDashVRPlaylist()
        {
            DVDPlayer player = CommonUIManaged.D3DApp.theApp.player as DVDPlayer;
            // Each title string becomes one button, and its list position plus one is the playlist
            // number later passed to PlayPlaylist.
            StringCollection titleList = player.GetPlaylist();
            foreach( string title in titleList )
            {
                BDAVMenuButton button  = this.CreateChild( "overlay.button") as BDAVMenuButton;
                button.Title = title;
                // A single space passes the setters' null and empty checks, so it blanks the
                // template text in the columns DashVR has no data for.
                button.ChannelName = " ";
                button.ChannelNumber = " ";
                button.RecordTime = " ";
            }
            base.CreateScrbar( "List.scrollbar" );
        }

        public void CreatePlayList(DMXDataGrid.GridType type)
        {
            // The grid type is stored before building because the click handler reads it later to
            // choose how to play the selection.
            m_nListGridType = type;
            base.Clear();
            m_nMenuType		= MenuListType.PlayListMenu;

            if (m_nListGridType == DMXDataGrid.GridType.BDAVGrid)
            {
                CreateBDAVPlaylist();
            }
            else if( m_nListGridType == DMXDataGrid.GridType.DashVRGrid )
            {
                CreateDashVRPlaylist();
            }
        }

        private void BDAVOverlayList_ItemClicked(object sender, EventArgs e)
        {
            try
            {
                // Only the playlist menu reacts to clicks; in mark mode nothing plays, but the
                // parent is still refreshed.
                switch (m_nMenuType)
                {
                    case MenuListType.PlayListMenu:
                        {
                            if (m_nListGridType == DMXDataGrid.GridType.BDAVGrid)
                            {
                                // SelectedIndex indexes the sorted list directly because
                                // CreateBDAVPlaylist made one button per sorted entry in the same
                                // order.
                                BelleNex.BDAVPlayList playlist = m_nCurrentSortedPlayLists[base.SelectedIndex];
                                playlist.Play();
                                // Saving the thumbnail is best effort: any failure is swallowed so
                                // it cannot interrupt playback that has already started.
                                try
                                {
                                    if( CommonUIManaged.Utility.SettingArgu.bBDAVThumbSupport && playlist.HasThumbnail )
                                        (CommonUIManaged.D3DApp.theApp.player as DVDPlayer).SaveBDAVThumb(playlist.Thumbnail, "BDAV_Current_Playlist_Thumbnail.bmp");
                                }
                                catch{}
                            }
                            else if (m_nListGridType == DMXDataGrid.GridType.DashVRGrid)
                            {
                                DVDPlayer player = CommonUIManaged.D3DApp.theApp.player as DVDPlayer;
                                // DashVR playlists are numbered from one, so the first button
                                // (index 0) plays playlist 1.
                                player.PlayPlaylist(base.SelectedIndex + 1);
                            }
                            // Clearing removes every BDAVMenuButton, so the UpdateContent call
                            // below sees an empty list and hides the grid.
                            base.Clear();
                        }
                        break;
                }
                DMXDataGrid parent = base.UIParent as DMXDataGrid;
                if (parent != null)
                {
                    parent.UpdateContent();
                }
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                // Only this one COM error code brings up the unsupported dialog; other COM errors
                // end the handler silently, and non-COM exceptions propagate.
                if (ex.ErrorCode == unchecked((int)0x8004FFE0))
                {
                    DVDPlayer player = CommonUIManaged.D3DApp.theApp.player as DVDPlayer;
                    if (player != null)
                    {
                        player.ShowUnSupportedDialog();
                    }
                }
            }            
        }
    }

    /// <summary>
    /// A list row with four text columns, found in Loaded as item1 to item4 and filled through
    /// write-only setters that skip null so the template text stays.
    /// </summary>
    public class BDAVMenuButton : Button
    {
        private Text title       = null;
        private Text channelName = null;
        private Text channelNumber = null;
        private Text recTime = null;

        public BDAVMenuButton(UIObject parent, XmlNode node, int iAssembly)
            : base(parent, node, iAssembly)
        {
        }

        public string Title
        {
            set 
            { 
                if(value != null)
                    title.Name = value;
            }
        }

        public string ChannelName
        {
            set
            {
                // Empty strings are skipped here too, unlike in the other setters.
                if (value != null && value != "")
                    channelName.Name = value;
            }
        }

        public string ChannelNumber
        {
            set
            {
                if (value != null)
                    channelNumber.Name = value;
            }
        }

        public string RecordTime
        {
            set
            {
                if (value != null)
                    recTime.Name = value;
            }
        }


        public override void Loaded()
        {
            base.Loaded();
            // The setters dereference these fields, so they have to be called after Loaded has
            // run.
            title = this["item1"] as Text;
            channelName = this["item2"] as Text;
            channelNumber = this["item3"] as Text;
            recTime = this["item4"] as Text;
        }
    }
}
