using System;
using System.Collections.Specialized;
using System.Runtime.InteropServices;
using System.Xml;

using CommonUIManaged;
using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;
using CommonUIManaged.Utility;

using MyMusic.Engine;

namespace MyMusic.Controls
{
    /// <summary>
    /// Tips Generator for track list
    /// </summary>
    public class TrackListTips : BackAbleListToolTips
    {

        /// <summary>
        /// Retrieve the file type from extension
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private string  GetFileType(string path)
        {
            IntPtr      result  = IntPtr.Zero;
            SHFILEINFO  info;

            info = new SHFILEINFO();

            // With SHGFI_TYPENAME, the shell fills szTypeName with the type description for the
            // path's extension. A zero result means failure.
            result = Win32.SHGetFileInfo( path,
                                        0,
                                        ref info,
                                        (uint)Marshal.SizeOf( info ),
                                        Win32.SHGFI_TYPENAME);
     
            if( result != IntPtr.Zero )
            {
                return info.szTypeName;
            }

            // Falls back to the "Unknown" string from assembly 0.
            return ResourceManager.theResourceManager.GetString( 0, "string.Unknown");
        }

        /// <summary>
        /// constructor
        /// </summary>
        public TrackListTips()
        {

        }

        /// <summary>
        /// Generate tips for track referred by th eindex
        /// </summary>
        /// <param name="assembly"></param>
        /// <param name="button"></param>
        /// <param name="title"></param>
        /// <param name="contents"></param>
        public override void Generate(int assembly, Button button,
                                                    out string title, out string contents)
        {
            base.Generate(assembly, button, out title, out contents);

            if (this.m_nReturnButton)
            {
                return;
            }

            TrackButton b = button as TrackButton;

            if (b != null)
            {               
                title = b.Name;
                string byText = ResourceManager.theResourceManager.GetString(assembly, "tips.music.string.by");
                contents = b.Track.Artist;
                contents += "\n\r";
                contents += GetFileType(b.Track.FileName);

                string filetoLower = ResourceManager.theResourceManager.GetString(assembly, "tips.filebrowse.file");

                // Case-insensitive, so a type name that already ends with the "file" word does not
                // get it twice.
                if( !contents.ToLower().EndsWith(filetoLower.ToLower()) )
                    contents += ResourceManager.theResourceManager.GetString(assembly, "tips.filebrowse.file");

                contents += ", ";
                contents += b.Track.Bitrate; 
                contents += ResourceManager.theResourceManager.GetString(assembly, "tips.music.bitrate");
                contents += b.Track.Duration;

                // The whole assembled text becomes the argument of the "by" format string.
                contents = string.Format(byText, contents);
            }
        }
    }
   
    /// <summary>
    /// Track in the music playlist
    /// </summary>
    public class PlaylistButton : TrackButton
    {
        public PlaylistButton( UIObject parent, XmlNode node, int iAssembly ) : base( parent, node, iAssembly )
        {
        }

        /// <summary>
        /// override b_CanSelectchecking
        /// </summary>
        /// <returns></returns>
        public override bool b_CanSelected()
        {
            // Playlist entries can never be selected.
            return false;
        }
    }


	/// <summary>
	/// Button responsible for track list
	/// </summary>
	public class TrackList : BackAbleList
	{
        /// <summary>
        /// Delegate for playing track
        /// </summary>
        /// <param name="track"></param>
        public delegate void  PlayTrackHandler( MediaTrack track );
        /// <summary>
        /// Delegate for playing track
        /// </summary>
        public PlayTrackHandler             PlayTrack;

        /// <summary>
        /// Delegate for track select change
        /// </summary>
        /// <param name="track"></param>
        /// <param name="selected"></param>
        public delegate void                TrackButtonSelectChangeHandler( MediaTrack track, bool selected );
        /// <summary>
        /// Callback once the button has been select-changed
        /// </summary>
        public TrackButtonSelectChangeHandler  TrackButtonSelectChanged;

        /// <summary>
        /// Store track informations
        /// </summary>
        CDCollection                        mContent = new CDCollection();

        /// <summary>
        /// Music selection manager
        /// </summary>
        private TrackSelectionManager             mSelectionManager = new NullTrackSelectionManager();

		/// <summary>
		/// Styling
		/// </summary>
		/// <param name="parent"></param>
		/// <param name="node"></param>
		/// <param name="iAssembly"></param>
		public TrackList( UIObject parent, XmlNode node, int iAssembly ) : base( parent, node, iAssembly )
		{
            this.m_nTipsGenerator = new TrackListTips();

            this.ItemSelectChanged += new EventHandler( this.OnSelectChanged);
		}     

        /// <summary>
        /// Are 2 collections different in track
        /// </summary>
        /// <param name="lhs"></param>
        /// <param name="rhs"></param>
        /// <returns></returns>
        private bool IsDifferent(CDCollection lhs, CDCollection rhs)
        {
            if (lhs.Count != rhs.Count)
            {
                return true;
            }

            for (int i = 0; i < lhs.Count; i++)
            {
                MediaTrack leftTrack = lhs[i];
                MediaTrack rightTrack = rhs[i];

                // Tracks are matched by file name only, and positions must line up.
                if (leftTrack.FileName != rightTrack.FileName)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Receive a CDCollection containing track informations
        /// </summary>
        /// <param name="collection"></param>
        public void Receive(CDCollection collection, TrackSelectionManager manager)
        {
            this.mSelectionManager = manager;

            // The manager is always replaced; the content only when the file list differs.
            mContentIsChanged = IsDifferent(collection, mContent);

            if (mContentIsChanged)
            {
                mContent = collection;
            }

            
        }

		/// <summary>
		/// Create content
		/// </summary>
		protected override void CreateContent()
		{      
            // One button per track, in mContent order; DefaultSort reorders them afterwards.
            foreach( MediaTrack mt in mContent )
            {                
                TrackButton     tb = this.CreateChild("track.button") as TrackButton;

                tb.Track = mt;
                tb.DoubleClick += new EventHandler(OnPlayTrack);
                tb.OnSelectStateChanged += new UIObject.SelectStateChangeHandler(this.OnTrackButtonSelectChanged);
            }
		}

        /// <summary>
        /// Refresh
        /// </summary>
        protected override void Refresh()
        {
            // selectstring is refilled with the file names the manager holds, and only then is
            // each button cleared and passed to SetItemSelectState.
            selectstring.Clear();

            CDCollection selectedTracks = mSelectionManager.GetTracks();

            foreach( MediaTrack track in selectedTracks )
            {
                selectstring.Add(track.FileName);
            }

            SelectItemlist.Clear();

            for( int i= 0; i < this.ChildrenCount; i++ )
            {
                TrackButton     tb = this[i] as TrackButton;

                if( tb != null )
                {
                    tb.Selected = false;
                    this.SetItemSelectState(tb);
                }
            }
        }

        /// <summary>
        /// default sort
        /// </summary>
        protected override void DefaultSort()
        {
            this.Sort( new MediaTrackNumberComparer(), true );
        }
  
		/// <summary>
		/// Sort by track
		/// </summary>
		/// <param name="isAscending"></param>
		public void SortTrack(bool isAscending)
		{		            
            this.Sort( new MediaTrackNumberComparer(), isAscending );
            // After a sort, the selection is pushed to the manager again. AddTracks moves re-added
            // tracks to the end, so the manager follows the new list order.
            UpdateTracks();
		}
		/// <summary>
		/// Sort by name
		/// </summary>
		/// <param name="isAscending"></param>
		public void SortName(bool isAscending)
		{
            this.Sort( new NameComparer(), isAscending );
            UpdateTracks();
		}

		/// <summary>
		/// Selection of Play button
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnPlayTrack(object sender, EventArgs e)
		{
			if (PlayTrack != null)
			{
                TrackButton     tb = sender as TrackButton;

				MediaTrack track = tb.Track;
                // A double-click on an unavailable track is ignored.
                if (track.IsAvailable)
                {
                    PlayTrack(track);
                }
			}
		}

        /// <summary>
        /// Get track titles from selected buttons
        /// </summary>
        /// <returns></returns>
        public CDCollection GetSelectedTracks(MediaTrack plusTrack)
        {
            CDCollection tracks = new CDCollection();

            for (int i = 0; i < this.Count; i++)
            {
                TrackButton curButton = this[i] as TrackButton;

                if (curButton != null)
                {
                    // plusTrack is included even when its button is not selected.
                    if (curButton.Selected || curButton.Track == plusTrack )
                    {
                        MediaTrack track = curButton.Track;

                        // Unavailable tracks are deselected and left out of the result.
                        if (!track.IsAvailable)
                        {
                            curButton.Selected = false;
                        }
                        else
                        {
                            tracks.AddTrack( track );
                        }
                    }
                }
            }

            return tracks;
        }

        /// <summary>
        /// Get all track titles in the list
        /// </summary>
        /// <returns></returns>
        public CDCollection GetAllTracks()
        {
            CDCollection tracks = new CDCollection();

            for (int i = 0; i < this.Count; i++)
            {
                TrackButton curButton = this[i] as TrackButton;

                if (curButton != null)
                {
                    tracks.AddTrack(curButton.Track);
                }
            }

            return tracks;
        }

        /// <summary>
        /// Update selected tracks
        /// </summary>
        private void UpdateTracks()
        {
            // GetSelectedTracks deselects unavailable tracks, so the loop below finds them
            // unselected and they are removed from the manager.
            CDCollection selectedTracks = GetSelectedTracks(null);
            CDCollection unselectedTracks = new CDCollection();

            for (int i = 0; i < this.Count; i++)
            {
                TrackButton curButton = this[i] as TrackButton;

                if (curButton != null)
                {
                    if( !curButton.Selected )
                    {
                        unselectedTracks.AddTrack(curButton.Track);
                    }
                }
            }

            // Adds come before removes; the two sets never share a track, because both are taken
            // from the buttons' Selected state.
            mSelectionManager.AddTracks( selectedTracks );
            mSelectionManager.RemoveTracks( unselectedTracks );
        }

        /// <summary>
        /// Selection of a track has changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnSelectChanged( object sender, EventArgs e )
        {
            UpdateTracks();
        }

        /// <summary>
        /// If the button select state has been changed
        /// </summary>
        /// <param name="o"></param>
        /// <param name="e"></param>
        private void OnTrackButtonSelectChanged( UIObject o, bool selected )
        {
            TrackButton     button = o as TrackButton;

            if( button != null && TrackButtonSelectChanged != null )
            {
                MediaTrack     track = button.Track;

                TrackButtonSelectChanged( track, selected );
            }
        }
	}   
}

namespace MyMusic.Engine
{
    /// <summary>
    /// Entity to store CD Album informationsnfor image cache
    /// </summary>
    public class ImageCache
    {
        /// <summary>
        /// Description of cache entities
        /// </summary>
        public class ImageInfo
        {
            /// <summary>
            /// Album Image
            /// </summary>
            public CommonUIManaged.Engine.DirectUITexture Image;
            public ImageInfo(CommonUIManaged.Engine.DirectUITexture _image)
            {
                Image = _image;
            }
        }
        /// <summary>
        /// Retrieve the image info
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public ImageInfo GetImage(string id)
        {
            // ListDictionary returns null for an unknown key, so null means not cached. A found
            // entry can still hold a null image.
            return mCache[id] as ImageInfo;
        }
        /// <summary>
        /// Add image to cache
        /// </summary>
        /// <param name="id"></param>
        /// <param name="image"></param>
        public void AddImage(string id, DirectUITexture image)
        {
            // Overwrites any existing entry for the same id.
            mCache[id] = new ImageInfo(image);
        }
        /// <summary>
        /// Clear images from cache
        /// </summary>
        public void Clear()
        {
            mCache.Clear();
        }

        /// <summary>
        /// Stores CD Albums and images
        /// </summary>
        private ListDictionary mCache = new ListDictionary();
    }
    
}
