using System;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Xml;
using System.Drawing;
using System.Diagnostics;
using Microsoft.DirectX;
using CommonUIManaged;
using CommonUIManaged.Engine;

#region IA targeted pane

namespace VelmeNix
{
	public class IAPlaybackPane :CommonUIManaged.UIObjects.PlaybackPane
	{   
        #region Member Variables
        private IAPlayer mIAPlayer = null;
        private string mPath = null;
        private string mDrive = null;
        private CommonUIManaged.UIObjects.ImageList mBmpList = null;
        private CommonUIManaged.UIObjects.UIObject mFocusItem = null;
        private bool mbIAUpgraded = false;
        #endregion

        [DllImport("User32",EntryPoint="PostMessage")]  
        protected static extern bool PostMessage(IntPtr hWnd,uint msg,uint wParam,uint lParam);
       
        ///<summary>
        /// Constructor.
        ///</summary> 
        ///<param name="parent">Parent object( the container for the IAPlaybackPane.)</param>
        ///<param name="node">XML node from the layout file that represents the IAPlaybackPane</param>
        ///<param name="iAssembly">The index for the reference assembly</param>
        public IAPlaybackPane(CommonUIManaged.UIObjects.UIObject parent,XmlNode node, int iAssembly)
            :base(parent, node, iAssembly)
        {
            D3DApp.theApp.IsIAPlaying = true;
            D3DApp.theApp.IAUpgraded += new CommonUIManaged.D3DApp.IAEventHandlerAfterUpgrade(OnIAUpgraded);
        }
        private bool m_bBusy = false;
        public override bool bBusy
        {
            get { return m_bBusy;  }
        }
		///<summary>
		/// Called when the pane is loaded into the tree.
		///</summary> 
		public override void Loaded()
		{
            base.Loaded();
            m_bBusy = true;
            // toolbar is visible through all transition panes
            D3DApp.theApp.View.ShowToolbars();
            mIAPlayer = this["IAPlayer"] as IAPlayer;
            // error handling
            if (mIAPlayer == null)
            {
                // error - can't launch ia
                string strTitle = CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(Assembly, "ia.error.messagebox.caption");
                string strText = CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(Assembly, "ia.error.messagebox.text");
                CommonUIManaged.UIObjects.MessageBox.Show(strText, strTitle, CommonUIManaged.UIObjects.MessageBox.DMXMessageBoxButtons.OK,0);
                return;
            }
            else 
            {
                mIAPlayer.UpdateImageList    += new CommonUIManaged.UIObjects.BrowserPane.UpdateImageListEvent(OnUpdateImageList);
                mIAPlayer.PositionImageList  += new CommonUIManaged.UIObjects.BrowserPane.PositionImageListEvent(OnPositionImageList);
                mIAPlayer.ClearImageList     += new CommonUIManaged.UIObjects.BrowserPane.ClearImageListEvent(OnClearImageList);
                mIAPlayer.RemoveImageFromList+= new IAPlayer.RemoveImageFromListEvent(OnRemoveImageFromList);
            }
		   // look up the thumb nail image list in the layout file
           mBmpList = this["thumbnail.list"] as CommonUIManaged.UIObjects.ImageList;
           if (mBmpList != null)
           {
               mBmpList.ItemClicked += new EventHandler(OnItemClicked);
           }
		}

        /// <summary>
        /// The focus item is updated before the base handler sees the move.
        /// </summary>
        protected override void OnMouseMove(object sender, MouseEventArgs e)
        {
            FocusItem = FindObjectHit(new Point(e.X, e.Y));
            base.OnMouseMove(sender, e);
        }

        /// <summary>
        /// Returns the index from AddImage, or -1 when the layout has no thumbnail list.
        /// </summary>
        private int OnUpdateImageList(IntPtr hBmp, string  strUrl)
        {
			if (mBmpList != null)
			{
				return mBmpList.AddImage(hBmp, strUrl);
			}
			return -1;
        }
        
        /// <summary>
        /// Returns the size the list needs, or Size.Empty without a list. The list keeps its width,
        /// takes its Y from the reverse-scaled request and is right-aligned to this pane. For
        /// example, pane right edge 800 and list width 120 give X = 680.
        /// </summary>
        private Size OnPositionImageList(Rectangle r)
        {
			if (mBmpList != null)
			{
				// position the scroll bar
				Rectangle rect = mBmpList.OriginalRect;
				rect.Y = CommonUIManaged.Engine.ResourceManager.theResourceManager.ResizeEngine.WindowReverseScaleRect(r).Y;
				rect.X = this.OriginalRect.Right - rect.Width;
				mBmpList.OriginalRect = rect;
				// scale the image list to fit the scroll area
				Rectangle newListRect = mBmpList.CurrentRequiredRect;
				return newListRect.Size;
			}
			return Size.Empty;
		}

        private void OnClearImageList()
        {
			if (mBmpList != null)
			{
				mBmpList.Clear();
			}
        }

        /// <summary>
        /// Returns the number of images left, or 0 when there is no thumbnail list. The last image
        /// is never removed, so the count never drops below 1 here. Once fewer than two remain, the
        /// thumbnail pages are closed.
        /// </summary>
        private int OnRemoveImageFromList(string strUrl)
        {
			if (mBmpList != null)
			{
                // always leave one image in the list.
                if (mBmpList.Count > 1)
                {
    				mBmpList.RemoveImage(strUrl);
                }
                if (mBmpList.Count < 2)
                {
                    mIAPlayer.CloseThumbnailPages();
                }
				return mBmpList.Count;
			}
			return 0;
        }

        /// <summary>
        /// From null or the main page, focus moves to the list and SetFocus is called. From the
        /// list, only the tracked item changes and SetFocus is not called.
        /// </summary>
        public override void OnRightArrow(object sender, KeyEventArgs e)
        {
            // 1) if focus item is null or MainPage
            //    focus is set to the thumb nail list.
            if (mFocusItem == null || mFocusItem.Equals(mIAPlayer))
            {
                mFocusItem = mBmpList;
                mBmpList.SetFocus();
            }
            // 2) if focus item is the thumb nail list, focus to main page
            else if (mFocusItem.Equals(mBmpList))
            {
                mFocusItem = mIAPlayer;
            }
        }

        /// <summary>
        /// This mirrors OnRightArrow. SetFocus is called only when moving to the main page from
        /// null or the list.
        /// </summary>
        public override void OnLeftArrow(object sender, KeyEventArgs e)
        {
            // 1) if focus item is null or thumb nail list
            //    focus is set to the main page.
            if (mFocusItem == null || mFocusItem.Equals(mBmpList))
            {
                mFocusItem = mIAPlayer;
                mIAPlayer.SetFocus();
            }
            // 2) if focus item is the main page, focus to thumb nail list
            else if (mFocusItem.Equals(mIAPlayer))
            {
                mFocusItem = mBmpList;
            }
        }


        /// <summary>
        /// Only ImageButton senders are handled, and their URL selects the page to show.
        /// </summary>
        private void OnItemClicked(object sender, EventArgs e)
        {
            CommonUIManaged.UIObjects.ImageButton imBtn = sender as CommonUIManaged.UIObjects.ImageButton;
            if (imBtn != null)
            {
                mIAPlayer.SwapPageView(imBtn.URL);            
            }
        }

		///<summary>
		/// Called when the pane is destroyed. Clean up the handlers and 
        /// put the pane out of the tree.
		///</summary> 
		protected override void Destroy()
		{
            m_bBusy = false;
            base.Destroy();
			
			// we can play mini media back audio (that's the background audio)
			D3DApp.theApp.CanPlayAudio = true;
			
            // we clean up the thumb nail list control
            if (mBmpList != null)
            {
                mBmpList.ItemClicked -= new EventHandler(OnItemClicked);
            }
			// we clean up the event handlers
            mIAPlayer.ClearImageList   -= new CommonUIManaged.UIObjects.BrowserPane.ClearImageListEvent(OnClearImageList);
            mIAPlayer.PositionImageList-= new CommonUIManaged.UIObjects.BrowserPane.PositionImageListEvent(OnPositionImageList);
			mIAPlayer.UpdateImageList  -= new CommonUIManaged.UIObjects.BrowserPane.UpdateImageListEvent(OnUpdateImageList);
            mIAPlayer.RemoveImageFromList   -= new IAPlayer.RemoveImageFromListEvent(OnRemoveImageFromList);
			D3DApp.theApp.MediaRemoved -= new D3DApp.MediaRemovedHandler(OnMediaRemoved);
			D3DApp.theApp.IAUpgraded -= new CommonUIManaged.D3DApp.IAEventHandlerAfterUpgrade(OnIAUpgraded);
			D3DApp.theApp.IsIAPlaying = false;

            (D3DApp.theApp.View as VelmeNix.App.DMXView).DefaultPlaybackPane.OnStop(null, null);
            // Fire the event of changing tree position - parent will do the transition(the pane that holds this one)
            if (UIParent != null)
			    UIParent.OnNotify(this, CommonUIManaged.UIObjects.NotifyEvent.CHILD_POPPED);
		}

        
        /// <summary>
        /// Background audio is muted before the parent is told. If that notification throws,
        /// playback is stopped first and the exception is passed on, so the pane is not darkened or
        /// shown.
        /// </summary>
        public override void  ShowPane() 
        {
			if (mIAPlayer == null)
				return;
			// stop play the back ground
			D3DApp.theApp.CanPlayAudio = false;
            // call the parent's Notify method with a CHILD_PUSHED event. 
            try
            {
                if (UIParent != null)
                    UIParent.OnNotify(this, CommonUIManaged.UIObjects.NotifyEvent.CHILD_PUSHED);
            }
            catch (Exception e)
            {
                OnStop(this, (EventArgs)null);
                throw e; ;
            }
            DarkenPane(true);
			base.ShowPane();
        }

        /// <summary>
        /// The version and redistribution URL are filled in by IsComponentInstallRequired. Any
        /// failure is traced and the previous pane is shown instead of passing the exception on.
        /// Browsing happens only with a non-empty path.
        /// </summary>
        public override void Play()
        {
            try
            {
                String version = null;
                String redistURL = null;

                if (D3DApp.theApp.View.IAManagerHandler.IsComponentInstallRequired(ref version, ref redistURL))
                {
                    if (mbIAUpgraded)
                    {
                        // IA has been upgraded. It's time to clean up
                        // telling IA to close, reset the resource
                        mIAPlayer.CleanUp();
                    }
                    else 
                    {
                        // IA component required. turn down the video content and
                        // spawn the IA update process. 
                        mIAPlayer.LaunchUpgradeApp(version, redistURL);
                    }
                }
                else if (mPath != null && mPath.Length > 0)
                {
                    mIAPlayer.BrowseTo(mPath);
                }
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine(e.Message);
                D3DApp.theApp.ShowPreviousPane();
            }
        }
		
		/// <summary>
		/// A failure while stopping the audio player is swallowed so the IA player still starts on
		/// the same drive.
		/// </summary>
		public override void OnPlay( object sender, EventArgs e)
		{
            try
            {
                // For some reason, the same sonic medial player died. causing
                // the playback engine can't start with a MessageBox.
                if (D3DApp.AudioPlayer != null)
                {
                    D3DApp.AudioPlayer.Stop();
                }
            }
            catch 
            { 
            }
            mIAPlayer.Play(mDrive);
		}

		/// <summary>
		/// Each call adds a StateChanged handler, and OnStateChanged removes it after the first
		/// event. A state at or below READY_TO_PLAY is set to READY_TO_PLAY, which raises that
		/// event. Any later state stops the player directly.
		/// </summary>
		public override void OnStop( object sender, EventArgs e)
		{
            // Begin playback. When an HSM starts playback, the CurrentState will start firing 
            // StateChanged events. We need to listen for these events.
            D3DApp.theApp.CurrentState.DMXExperience.StateChanged += new CommonUIManaged.HTML_SDK.Experience.StateChangedHandler(OnStateChanged);
            if (D3DApp.theApp.CurrentState.DMXExperience.PlayState <= (int)CommonUIManaged.HTML_SDK.Experience.State.READY_TO_PLAY)
            {
                D3DApp.theApp.CurrentState.DMXExperience.PlayState = (int)CommonUIManaged.HTML_SDK.Experience.State.READY_TO_PLAY;
            }
            else
            { 
                mIAPlayer.Stop(); 
            }
            //Post a message to the parent window to give focus
            PostMessage(((Control)D3DApp.theApp).Handle, 1049, 0, 0);
		}

		/// <summary>
		/// Go to the previous chapter
		/// </summary>
		/// <param name="send">Sender</param>
		/// <param name="e">Arguments</param>
		public override void OnPrevTrack( object send, EventArgs e)
		{
			mIAPlayer.PreviousChapter();
		}

        /// <summary>
		/// Fast forward
		/// </summary>
        public override void OnFF( object sender, EventArgs e)
		{
			mIAPlayer.FF();
		}

        /// <summary>
		/// Rewind
		/// </summary>
		public override void OnRew( object sender, EventArgs e)
		{
			mIAPlayer.Rewind();
		}

        /// <summary>
		/// Go to the next chapter
		/// </summary>
		public override void OnNextTrack( object send, EventArgs e)
		{
			mIAPlayer.NextChapter();
		}

		/// <summary>
		/// Pause
		/// </summary>
        public override void OnPause(object sender, EventArgs e)
		{
			mIAPlayer.Pause();
		}

		/// <summary>
		/// Show DVD menu
		/// </summary>
		public override void OnDVDMenu(object sender, EventArgs e)
		{
			mIAPlayer.Menu();
		}

		/// <summary>
		/// Move to next angle
		/// </summary>
		public override void OnDVDAngle(object sender, EventArgs e)
		{
			mIAPlayer.NextAngel();
		}
		
		/// <summary>
		/// Move to next audio stream
		/// </summary>
		public override void OnDVDAudio(object sender, EventArgs e)
		{
			mIAPlayer.NextAudio();
		}
		
		/// <summary>
		/// Move to next sub picture
		/// </summary>
		public override void OnDVDSubtitle(object sender, EventArgs e)
		{
			mIAPlayer.NextSubpicture();
		}
		
        /// <summary>
        /// Used by PaneAnimator when playAnimationIn = false and animateThroughPane=true
        /// - shrinks the control from the mainpane to the given rectangle 
        /// </summary>
        public override void Shrink(Rectangle rect)
        {
			if (mIAPlayer != null)
            mIAPlayer.Shrink(rect);
        }

        /// <summary>
        /// Used by PaneAnimator when playAnimationIn = true and animateThroughPane=true
        /// - enlarges the control from the given rectangle to the mainpane
        /// </summary>
        public override void Enlarge(Rectangle rect)
        {
			if (mIAPlayer != null)
            mIAPlayer.Enlarge(rect);
        }

        public override string Path
        { 
            get {return mPath; }
            // Only one trailing backslash is trimmed, e.g. "D:\\VIDEO\\" becomes "D:\\VIDEO".
            set { 
                mPath = value;
                if (mPath.EndsWith("\\"))
                    mPath = mPath.Substring(0, mPath.Length - 1);
            }
        }
		
		public string Drive { set { mDrive = value; } }
		
		private void OnMediaRemoved(object sender, String driveLetter)
		{
			if (mDrive == null || mDrive.Length == 0)
				return;
			
			// if the removed media is the same as the media 
			// in this pane
			if (mDrive.IndexOf(driveLetter) >= 0)
			{
				// exit this pane
				OnStop(this, (EventArgs)null);
			}
		}

        /// <summary>
        /// If playback experience hasn't started playing yet, close IA Pane
        /// </summary>
        private void OnStateChanged(object sender, CommonUIManaged.HTML_SDK.StateChangedEventArgs e) 
        {
            if (e.State == CommonUIManaged.HTML_SDK.Experience.State.READY_TO_PLAY)
            {
                BackManager.theBackManager.CloseIAApplication();
            }
            
            // Unsubscribing to the event. We only needed the first event raised.
            D3DApp.theApp.CurrentState.DMXExperience.StateChanged -= new CommonUIManaged.HTML_SDK.Experience.StateChangedHandler(OnStateChanged); 
        }
		/// <summary>
		/// Play takes the CleanUp branch only while this flag is set, so it is raised just around
		/// this one call and lowered again at once. Any other Play call still launches the upgrade
		/// if a component install is required.
		/// </summary>
		private void OnIAUpgraded()
		{
			mbIAUpgraded = true;
			Play();
			mbIAUpgraded = false;
		}

        /// <summary>
        /// Left empty so that new media arriving causes no action in this pane.
        /// </summary>
        protected override void OnNewMediaArrived(object sender, string szDrive)
        {
        }

        #region Dolby Settings Overrides

        /// <summary>
        /// Item indices 0..n-1 select subpicture streams, and the "none" item takes index n. For
        /// example, 3 streams give items 0, 1, 2 and "none" at 3. Stream items are added only when
        /// subtitle streams are enabled, but "none" is always added when n &gt; 0. "None" is
        /// checked when subpictures are inactive.
        /// </summary>
        protected override MenuControls.FlatMenuItem SubpictureMenu()
        {
            MenuControls.FlatMenuItem item = new MenuControls.FlatMenuItem();
            item.Text = CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(Assembly, "Subtitle");
            // populate the drop down menu with language menus.
            int subpictures = mIAPlayer.TotalNumSubpicture();
            bool active = mIAPlayer.SubpictureState;
            if (subpictures > 0)
            {
                int currentSubpicture = mIAPlayer.CurrentSubpictureIndex;
                if (CommonUIManaged.UIObjects.ToolbarButtonState.theToolbarButtonState.SubtitleStreamEnable)
                {
                    for (int i = 0; i < subpictures; i++)
                    {
                        MenuControls.FlatMenuItem subItem = new MenuControls.FlatMenuItem();
                        subItem.Style = MenuControls.FlatMenuItemStyle.RadioButton;
                        subItem.Text = mIAPlayer.SubpictureLanguageByIndex(i);
                        subItem.Index = i;
                        subItem.Click += new EventHandler(OnSubtitleChanged);
                        if (active && currentSubpicture == i)
                        {
                            subItem.Checked = true;
                        }
                        item.MenuItems.Add(subItem);
                    }
                }

                MenuControls.FlatMenuItem nItem = new MenuControls.FlatMenuItem();
                nItem.Style = MenuControls.FlatMenuItemStyle.RadioButton;
                nItem.Text = CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(Assembly, "dvdauidosetting.output.none");
                nItem.Index = subpictures;
                nItem.Click += new EventHandler(OnSubtitleChanged);
                nItem.Checked = !active;
                item.MenuItems.Add(nItem);
            }
            else
            {
                item.Enabled = false;
            }
            return item;
        }

        private void OnSubtitleChanged(object sender, System.EventArgs e)
        {
            MenuControls.FlatMenuItem flatItem = (sender as MenuControls.FlatMenuItem);
            if (flatItem != null)
            {
                int index = flatItem.Index;
                mIAPlayer.CurrentSubpictureIndex = index;
            }
        }

        /// <summary>
        /// The menu is enabled only with more than one audio stream. Items are numbered from 0, the
        /// same as CurrenAudioLanguageIndex.
        /// </summary>
        protected override MenuControls.FlatMenuItem AudioMenu()
        {
            MenuControls.FlatMenuItem audioItem = new MenuControls.FlatMenuItem();
            audioItem.Text = CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(Assembly, "Audio");
            // populate the drop down menu with language menus.
            int audios = mIAPlayer.TotalNumAudio();
            if (audios > 1)
            {
                int currentAudio = mIAPlayer.CurrenAudioLanguageIndex;
                for (int i = 0; i < audios; i++)
                {
                    MenuControls.FlatMenuItem item = new MenuControls.FlatMenuItem();
                    item.Style = MenuControls.FlatMenuItemStyle.RadioButton;
                    item.Text = mIAPlayer.AudioLanguageByIndex(i);
                    item.Index = i;
                    item.Click += new EventHandler(OnAudioChanged);
                    if (i == currentAudio)
                    {
                        item.Checked = true;
                    }
                    audioItem.MenuItems.Add(item);
                }
            }
            else
            {
                audioItem.Enabled = false;
            }
            return audioItem;
        }

        private void OnAudioChanged(object sender, System.EventArgs e)
        {
            MenuControls.FlatMenuItem flatItem = (sender as MenuControls.FlatMenuItem);
            if (flatItem != null)
            {
                int index = flatItem.Index;
                mIAPlayer.CurrenAudioLanguageIndex = index;
            }
        }

        /// <summary>
        /// Angles are numbered from 1, not 0. For example, 3 angles give items 1, 2, 3, and that
        /// number is passed straight to CurrentAngleIndex.
        /// </summary>
        protected override MenuControls.FlatMenuItem AngleMenu()
        {
            MenuControls.FlatMenuItem angleItem = new MenuControls.FlatMenuItem();
            angleItem.Text = CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(Assembly, "Angle");
            // populate the drop down menu with language menus.
            int angles = mIAPlayer.TotalNumAngle();
            if (angles > 1)
            {
                int currentAngle = mIAPlayer.CurrentAngleIndex;
                for (int i = 1; i <= angles; i++)
                {
                    MenuControls.FlatMenuItem item = new MenuControls.FlatMenuItem();
                    item.Style = MenuControls.FlatMenuItemStyle.RadioButton;
                    item.Text = string.Format(CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(Assembly, "angle.text"), i);
                    item.Index = i;
                    item.Click += new EventHandler(OnAngleChanged);
                    if (i == currentAngle)
                    {
                        item.Checked = true;
                    }
                    angleItem.MenuItems.Add(item);
                }
            }
            else
            {
                angleItem.Enabled = false;
            }
            return angleItem;
        }

        private void OnAngleChanged(object sender, System.EventArgs e)
        {
            MenuControls.FlatMenuItem flatItem = (sender as MenuControls.FlatMenuItem);
            if (flatItem != null)
            {
                int index = flatItem.Index;
                mIAPlayer.CurrentAngleIndex = index;
            }
        }
        public override void OnLanguage(object sender, EventArgs e)
        {
            base.OnLanguage(sender, e);
            mIAPlayer.LanguageMenu();
        }

        public override void OnSubtitle(object sender, EventArgs e)
        {
            base.OnSubtitle(sender, e);
            mIAPlayer.SubtitleMenu();
        }

        public void InitializeClosedCaption()
        {
            mIAPlayer.InitializeClosedCaption();
        }

        public void InitializeLanguage()
        {
            mIAPlayer.InitializeLanguage();
        }

        /// <summary>
        /// The control pane play button is always disabled while this pane is active.
        /// </summary>
        public override CommonUIManaged.UIObjects.ButtonState GetControlPanePlayButtonState()
        {
            return CommonUIManaged.UIObjects.ButtonState.Disabled;
        }

        #endregion

    }
}

#endregion
