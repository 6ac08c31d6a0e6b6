/*
 * Hosts an IAPlayer control and a thumbnail image list inside a playback pane, forwarding
 * transport and DVD commands to the player and letting the player fill, place, clear and prune the
 * thumbnails through four events hooked in Loaded. The constructor subscribes to application-wide
 * media-removed and upgrade events and sets IsIAPlaying; Destroy removes those subscriptions and
 * clears the flag, so the two must pair. ShowPane blocks app audio and tells the parent a playback
 * pane was added; Destroy allows audio again and reports removal. Play browses to the stored Path,
 * or starts a component upgrade, or cleans up after one.
 */
using System;
using System.Xml;
using CommonUIManaged.UIObjects;
using System.Drawing;
using CommonUIManaged.Engine;

namespace DVDPlayback
{
    public class IAPlaybackPane : CommonUIManaged.UIObjects.PlaybackPane
    {
        /// <summary>
        /// Resolved from the child named "IAPlayer" in Loaded; ShowPane, Shrink and Enlarge check
        /// it for null and do nothing without it.
        /// </summary>
        private DVDPlayback.Controls.IAPlayer mIAPlayer;
        /// <summary>
        /// Location handed to the player's BrowseTo in Play; the setter strips one trailing
        /// backslash.
        /// </summary>
        private string mPath;
        /// <summary>
        /// Passed to the player's Play and searched for removed drive letters in OnMediaRemoved.
        /// </summary>
        private string mDrive;
        /// <summary>
        /// Taken from the child "thumbnail.list" and may stay null, so every image-list handler
        /// checks it.
        /// </summary>
        private CommonUIManaged.UIObjects.ImageList mBmpList = null;
        /// <summary>
        /// Which of the player and the thumbnail list the arrow keys treat as focused; null acts as
        /// the player for right arrow and as the list for left arrow.
        /// </summary>
        private CommonUIManaged.UIObjects.UIObject mFocusItem = null;
        /// <summary>
        /// True only during the Play call made from OnIAUpgraded, which makes Play clean up instead
        /// of launching the upgrade again.
        /// </summary>
        private bool mbIAUpgraded = false;
        public IAPlaybackPane(UIObject parent, XmlNode node, int iAssembly) 
            : base(parent, node, iAssembly)
        {
            CommonUIManaged.D3DApp.theApp.IsIAPlaying = true;
            // These app-level subscriptions are removed in Destroy; until then the app's events
            // keep a reference to this pane and keep calling it.
            CommonUIManaged.D3DApp.theApp.MediaRemoved += new CommonUIManaged.D3DApp.MediaRemovedHandler(OnMediaRemoved);
            CommonUIManaged.D3DApp.theApp.IAUpgraded += new CommonUIManaged.D3DApp.IAEventHandlerAfterUpgrade(OnIAUpgraded);
        }

        public override void Loaded()
        {
            base.Loaded();
            // If the player is missing, an error box is shown and neither the image-list events
            // nor the thumbnail click handler are hooked up.
            mIAPlayer = this["IAPlayer"] as DVDPlayback.Controls.IAPlayer;
            if (null == mIAPlayer)
            {
                CommonUIManaged.UIObjects.MessageBox.Show("Error in constructing!", "Error", CommonUIManaged.UIObjects.MessageBox.DMXMessageBoxButtons.OK, 0);
                return;            
            }
            mIAPlayer.UpdateImageList += new BrowserPane.UpdateImageListEvent(OnUpdateImageList);
            mIAPlayer.PositionImageList += new BrowserPane.PositionImageListEvent(OnPositionImageList);
            mIAPlayer.ClearImageList += new BrowserPane.ClearImageListEvent(OnClearImageList);
            mIAPlayer.RemoveImageFromList += new DVDPlayback.Controls.IAPlayer.RemoveImageFromListEvent(OnRemoveImageFromList);

            mBmpList = this["thumbnail.list"] as ImageList;
            if (mBmpList != null)
            {
                mBmpList.ItemClicked += new EventHandler(OnItemClicked);
            }
        }

        protected override void OnMouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Focus goes to whatever object lies under the pointer before the base class handles
            // the move.
            FocusItem = FindObjectHit(new Point(e.X, e.Y));
            base.OnMouseMove(sender, e);
        }

        /// <summary>
        /// Returns the ImageList's result for the added bitmap, or -1 when there is no thumbnail
        /// list.
        /// </summary>
        private int OnUpdateImageList(IntPtr hBmp, string strUrl)
        {
            if (mBmpList != null)
            {
                return mBmpList.AddImage(hBmp, strUrl);
            }
            return -1;
        }

        /// <summary>
        /// Puts the list flush with the pane's right edge at the top of r scaled back from window
        /// coordinates, then returns the size the list now needs, or Size.Empty without a list;
        /// e.g. pane right 800 and list width 120 give X = 680.
        /// </summary>
        private Size OnPositionImageList(Rectangle r)
        {
            if (mBmpList != null)
            {
                Rectangle thumbnailRect = mBmpList.OriginalRect;
                thumbnailRect.Y = ResourceManager.theResourceManager.ResizeEngine.WindowReverseScaleRect(r).Top;
                thumbnailRect.X = this.OriginalRect.Right - thumbnailRect.Width;

                mBmpList.OriginalRect = thumbnailRect;

                Rectangle rectNow = mBmpList.CurrentRequiredRect;

                return rectNow.Size;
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
        /// Never removes the last thumbnail: with Count 3 one is removed leaving 2, with Count 1
        /// nothing is removed; once one or none is left the player closes its thumbnail pages.
        /// Returns the remaining count, or 0 without a list.
        /// </summary>
        private int OnRemoveImageFromList(string strUrl)
        {
            if (mBmpList != null)
            {
                if (mBmpList.Count > 1)
                {
                    mBmpList.RemoveImage(strUrl);
                }
                if (mBmpList.Count <= 1)
                {
                    mIAPlayer.CloseThumbnailPages();
                }
                return mBmpList.Count;
            }
            return 0;
        }

        /// <summary>
        /// From the player or no focus, focus moves to the list and it gets SetFocus; from the list
        /// only the field switches to the player, without SetFocus.
        /// </summary>
        public override void OnRightArrow(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (null == mFocusItem || mFocusItem.Equals(mIAPlayer))
            {
                if (null != mBmpList)
                {
                    mFocusItem = mBmpList;
                    mBmpList.SetFocus();
                }
            }
            else if (mFocusItem.Equals(mBmpList))
            {
                mFocusItem = mIAPlayer;
            }
        }

        /// <summary>
        /// Mirror of OnRightArrow: from the list or no focus the player gets focus; from the player
        /// only the field switches to the list.
        /// </summary>
        public override void OnLeftArrow(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (null == mFocusItem || mFocusItem.Equals(mBmpList))
            {
                mFocusItem = mIAPlayer;
                mIAPlayer.SetFocus();
            }
            else if (mFocusItem.Equals(mIAPlayer))
            {
                mFocusItem = mBmpList;
            }
        }

        /// <summary>
        /// Clicking a thumbnail makes the player swap its page view to that button's URL; senders
        /// that are not ImageButtons are ignored.
        /// </summary>
        private void OnItemClicked(object sender, EventArgs e)
        {
            CommonUIManaged.UIObjects.ImageButton btn = sender as CommonUIManaged.UIObjects.ImageButton;
            if (null != btn)
            {
                mIAPlayer.SwapPageView(btn.URL);
            }
        }

        /// <summary>
        /// Removing with new delegate instances works because delegates compare equal by target and
        /// method; the parent is told last, after IsIAPlaying is cleared.
        /// </summary>
        protected override void Destroy()
        {
            base.Destroy();
            CommonUIManaged.D3DApp.theApp.CanPlayAudio = true;

            if (mBmpList != null)
            {
                mBmpList.ItemClicked -= new EventHandler(OnItemClicked);
            }
 
            mIAPlayer.ClearImageList -= new BrowserPane.ClearImageListEvent(OnClearImageList);
            mIAPlayer.PositionImageList -= new BrowserPane.PositionImageListEvent(OnPositionImageList);
            mIAPlayer.UpdateImageList -= new BrowserPane.UpdateImageListEvent(OnUpdateImageList);
            mIAPlayer.RemoveImageFromList -= new DVDPlayback.Controls.IAPlayer.RemoveImageFromListEvent(OnRemoveImageFromList);
            CommonUIManaged.D3DApp.theApp.MediaRemoved -= new CommonUIManaged.D3DApp.MediaRemovedHandler(OnMediaRemoved);
            CommonUIManaged.D3DApp.theApp.IAUpgraded -= new CommonUIManaged.D3DApp.IAEventHandlerAfterUpgrade(OnIAUpgraded);
            CommonUIManaged.D3DApp.theApp.IsIAPlaying = false;
            if (null != UIParent)
            {
                UIParent.OnNotify(this, CommonUIManaged.UIObjects.NotifyEvent.NE_PLAYBACKREMOVED);
            }
        }

        /// <summary>
        /// Audio is blocked before the parent is notified; if notification throws, playback is
        /// stopped and the exception rethrown, so the pane is neither darkened nor shown.
        /// </summary>
        public override void ShowPane()
        {
            if (null == mIAPlayer)
            {
                return;
            }
            CommonUIManaged.D3DApp.theApp.CanPlayAudio = false;
            try
            {
                if (null != UIParent)
                {
                    UIParent.OnNotify(this, CommonUIManaged.UIObjects.NotifyEvent.NE_PLAYBACKADDED);
                }
            }
            catch (Exception e)
            {
                OnStop(this, null);
                throw e;
            }
            
            DarkenPane(true);
            base.ShowPane();
        }

        /// <summary>
        /// When the IA manager reports a needed install, the player cleans up if this call follows
        /// an upgrade, otherwise launches the upgrade with the returned error text and MSI name;
        /// with no install needed it browses to Path if one is set. Any exception is traced and the
        /// app returns to the previous pane.
        /// </summary>
        public override void Play()
        {
            try
            {
                string szError = "";
                string szMSIName = "";
                if (CommonUIManaged.D3DApp.theApp.View.IAManagerHandler.IsComponentInstallRequired(ref szError, ref szMSIName))
                {
                    if (mbIAUpgraded)
                    {
                        mIAPlayer.CleanUp();
                    }
                    else
                    {
                        mIAPlayer.LaunchUpgradeApp(szError, szMSIName);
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
                CommonUIManaged.D3DApp.theApp.ShowPreviousPane();
            }
        }

        /// <summary>
        /// The app's audio player is stopped first, any failure there is ignored, then the player
        /// starts on the stored drive.
        /// </summary>
        public override void OnPlay(object sender, EventArgs e)
        {
            try
            {
                if (null != CommonUIManaged.D3DApp.AudioPlayer)
                {
                    CommonUIManaged.D3DApp.AudioPlayer.Stop();
                }
            }
            catch
            {
             
            }
            mIAPlayer.Play(mDrive);

        }

        /// <summary>
        /// The state handler is subscribed before the early return, so the next state change is
        /// seen either way; each call adds one subscription and OnStateChanged removes one per run.
        /// A PlayState of zero or below is clamped to 0 and the player is not stopped.
        /// </summary>
        public override void OnStop(object sender, EventArgs e)
        {
            CommonUIManaged.D3DApp.theApp.CurrentState.DMXExperience.StateChanged += new CommonUIManaged.HTML_SDK.Experience.StateChangedHandler(OnStateChanged);
            if (CommonUIManaged.D3DApp.theApp.CurrentState.DMXExperience.PlayState <= 0)
            {
                CommonUIManaged.D3DApp.theApp.CurrentState.DMXExperience.PlayState = 0;
                return;
            }
            mIAPlayer.Stop();
        }

        public override void OnPrevTrack(object send, EventArgs e)
        {
            mIAPlayer.PreviousChapter();
        }

        public override void OnFF(object sender, EventArgs e)
        {
            mIAPlayer.FF();
        }

        public override void OnRew(object sender, EventArgs e)
        {
            mIAPlayer.Rewind();
        }

        public override void OnNextTrack(object send, EventArgs e)
        {
            mIAPlayer.NextChapter();
        }

        public override void OnPause(object sender, EventArgs e)
        {
            mIAPlayer.Pause();
        }

        public override void OnDVDMenu(object sender, EventArgs e)
        {
            mIAPlayer.Menu();
        }

        public override void OnDVDAngle(object sender, EventArgs e)
        {
            mIAPlayer.NextAngel();
        }

        public override void OnDVDAudio(object sender, EventArgs e)
        {
            mIAPlayer.NextAudio();
        }

        public override void OnDVDSubtitle(object sender, EventArgs e)
        {
            mIAPlayer.NextSubpicture();
        }

        /// <summary>
        /// Resizing is delegated to the player and skipped when it is missing; Enlarge does the
        /// same.
        /// </summary>
        public override void Shrink(Rectangle rect)
        {
            if (null != mIAPlayer)
            {
                mIAPlayer.Shrink(rect);
            }
        }

        public override void Enlarge(Rectangle rect)
        {
            if (null != mIAPlayer)
            {
                mIAPlayer.Enlarge(rect);
            }
        }

        /// <summary>
        /// The setter drops one trailing backslash, so "D:\" becomes "D:"; a null value throws at
        /// EndsWith.
        /// </summary>
        public override string Path
        {
            get
            {
                return mPath;
            }
            set
            {
                mPath = value;
                if (mPath.EndsWith("\\"))
                {
                    mPath = mPath.Substring(0, mPath.Length - 1);
                }
            }
        }

        /// <summary>
        /// Write-only and stored as given, unlike Path, with no trimming.
        /// </summary>
        public string Drive
        {
            set
            {
                mDrive = value;
            }
        }

        /// <summary>
        /// Stops playback when the removed letter occurs anywhere in mDrive, e.g. "E" inside "E:\";
        /// with no drive set, removals are ignored.
        /// </summary>
        private void OnMediaRemoved(object sender, string driveLetter)
        {
            if (mDrive == null || mDrive.Length == 0)
            {
                return;
            }
            if (mDrive.IndexOf(driveLetter) >= 0)
            {
                OnStop(this, null);
            }
        }

        /// <summary>
        /// Closes the IA application only for the ProcessingMedia state, but unsubscribes after any
        /// single change, so each OnStop subscription handles one change.
        /// </summary>
        private void OnStateChanged(object sender, CommonUIManaged.HTML_SDK.StateChangedEventArgs e)
        {
            if (e.State == CommonUIManaged.HTML_SDK.Experience.State.ProcessingMedia)
            {
                CommonUIManaged.Engine.BackManager.theBackManager.CloseIAApplication();
            }
            CommonUIManaged.D3DApp.theApp.CurrentState.DMXExperience.StateChanged -= new CommonUIManaged.HTML_SDK.Experience.StateChangedHandler(OnStateChanged);
        }

        /// <summary>
        /// The flag is set only around this Play call, so Play cleans up instead of relaunching the
        /// upgrade.
        /// </summary>
        private void OnIAUpgraded()
        {
            mbIAUpgraded = true;
            Play();
            mbIAUpgraded = false;
        }

        protected override void OnNewMediaArrived(object sender, string szDrive)
        {
            // Do nothing on playback screen
        }

        /// <summary>
        /// Reports Hide for the control pane's play button in every case.
        /// </summary>
        public override ButtonState GetControlPanePlayButtonState()
        {
            return ButtonState.Hide;
        }
    }
}
