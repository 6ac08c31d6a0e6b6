/*
 * Shows the current audio track (cover, title, artist, album, elapsed/total time) in a pane that
 * is visible only while audio is playing or paused and no other player object is active.
 * RegisterAudioPlayer subscribes to audio state changes and media removal, and each state change
 * runs Update, which decides visibility and fills the fields. A one-second timer refreshes the
 * time text while the pane is visible. The IDMXFollowMe members switch the pane between a
 * placement at the bottom of the video playback rectangle and normal fill layout, and pause or
 * resume playback around that.
 */
using System;
using System.Drawing;
using System.Timers;
using System.Windows.Forms;

using CommonUIManaged;
using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;
using VelmeNix.App;

namespace VelmeNix.Panes
{
    public class MusicFollowMePane : CommonUIManaged.UIObjects.Pane, CommonUIManaged.UIObjects.IDMXFollowMe
    {

        // Variables
        CommonUIManaged.UIObjects.Bitmap mCover;
        Text mTrackTitle;
        Text mArtist;
        Text mAlbum;
        /// <summary>
        /// Duration string of the current track, cached by Update so UpdateTime can append it on
        /// each tick without going back to the track.
        /// </summary>
        String mTotalTime;
        Text mTime;
        System.Windows.Forms.Timer clocktimer = null;

#pragma warning disable 0169
		/// <summary>
		/// Keeps the handlers from being subscribed twice; RegisterAudioPlayer and
		/// UnRegisterAudioPlayer both check and update it.
		/// </summary>
		private bool bRegister = false;

        // From the interface
        private bool m_bFollowMeEnabled = false;
        private bool m_bFollowMeMode = false;
        private System.Drawing.Rectangle m_rectFollowMe = new Rectangle();
		private CommonUIManaged.UIObjects.Pane _caller = null;
		/// <summary>
		/// Set by MakePause to whether audio was playing at that moment, so MakePlay resumes only
		/// playback that MakePause interrupted.
		/// </summary>
		private bool m_pre_playing_pause = false;


		public event System.EventHandler FollowMeMode;
		public event System.EventHandler NormalMode;

		public MusicFollowMePane(UIObject parent, System.Xml.XmlNode node, int iAssembly) : base(parent, node, iAssembly)
		{
		}

		public override void Loaded()
        {
            base.Loaded();

            mCover = this["album.art"] as CommonUIManaged.UIObjects.Bitmap;
            mCover.MouseDown += new MouseEventHandler(OnClickAlbum);

            mTrackTitle = this["track.title"] as Text;
            mArtist = this["artist"] as Text;
            mAlbum = this["album"] as Text;
            mTime = this["time"] as Text;
            // Visible is set before the timer exists, so the setter's timer branch is skipped
            // here. The timer started below then ticks, but UpdateTime returns at once while the
            // pane stays hidden.
            Visible = false;
            Enabled = true;
            clocktimer = new System.Windows.Forms.Timer();
            clocktimer.Interval = 1000;
			clocktimer.Tick += new EventHandler(this.UpdateProc);
            clocktimer.Start();

            
        }

        public void RegisterAudioPlayer()
        {
            if (bRegister)
            {
                return;
            }
			D3DApp.AudioPlayer.OnAudioPlayerStateChanged+= new AudioPlayer.AudioPlayerStateChanged(OnStateChanged);
			D3DApp.theApp.MediaRemoved += new D3DApp.MediaRemovedHandler(OnMediaRemoved);
			bRegister = true;
        }

        public void UnRegisterAudioPlayer()
        {
            if (bRegister)
            {
				// Removing a newly created delegate works because delegates for the same method
				// and target compare equal.
				D3DApp.AudioPlayer.OnAudioPlayerStateChanged-= new AudioPlayer.AudioPlayerStateChanged(OnStateChanged);
				D3DApp.theApp.MediaRemoved -= new D3DApp.MediaRemovedHandler(OnMediaRemoved);
				bRegister = false;
            }
        }

        // Functions
        void Update(AudioPlayer.AudioPlayerState state)
        {
            
            // The pane is hidden unless there is an audio player in the Playing or Paused state,
            // no other player object on the app, and a current track. If any of these fails, the
            // method returns before any field is touched.
            if (null == D3DApp.AudioPlayer ||
				(state != AudioPlayer.AudioPlayerState.Playing && state != AudioPlayer.AudioPlayerState.Paused))
            {
                Visible = false;
                return;
            }

            if (null != D3DApp.theApp.player)
            {
                Visible = false;
                return;
            }

			MediaTrack trk = D3DApp.AudioPlayer.CurrentTrack;
			if (null == trk)
            {
                Visible = false;
                return;
            }

            IView iview = DMXApp.theDMXApp.View;
            Visible = true;

            DirectUITexture cover = trk.Cover;
			if (null == cover)
			{
                // Tracks without cover art get the shared default texture.
                cover = ResourceManager.theResourceManager.GetTexture(Assembly, "default.album.cover");
            }
            mCover.Texture = cover;
			mTrackTitle.Name = trk.Title;
            mArtist.Name = trk.Artist;
            mAlbum.Name = trk.Album;
            mTotalTime = trk.Duration;

			// Claims the view's follow-me slot only when it is empty; StopPlaying clears it again.
			if (null == D3DApp.theApp.View.DMXFollowMePane) 
			{
				D3DApp.theApp.View.DMXFollowMePane = this;
			}
        }

        /// <summary>
        /// Every point is reported as a hit on the cover, so the whole pane acts as the album-art
        /// button.
        /// </summary>
        public override UIObject FindObjectHit(Point p)
        {
            return mCover;
        }

        public override void UpdateTime()
        {
            if (false == Visible)
            {
                return;
            }

            if (null == D3DApp.AudioPlayer)
            {
                return;
            }

			mTime.Name = D3DApp.AudioPlayer.CurrentPositionString + "/" + mTotalTime;
            // When the position string and the cached duration are both empty, the result is just
            // "/", which is blanked. Otherwise, for example, "1:05" and "3:40" give "1:05/3:40".
            if (mTime.Name == "/")
             {
                 mTime.Name = "";
             }
        }

        protected void UpdateProc(object sender, EventArgs arg)
        {
            UpdateTime();
        }

        void OnStateChanged(AudioPlayer.AudioPlayerState state)
        {
            // Update runs first so visibility is settled before the browser pane recomputes its
            // window region.
            Update(state);
            //if ui object had been destroyed, do not need to update any more
            if (null != D3DApp.theApp.CurrentState.CurrentBrowserPane)
            {
                D3DApp.theApp.CurrentState.CurrentBrowserPane.SetWindowRegion();
            }
        }

        protected override void Destroy()
        {
			if (null != D3DApp.AudioPlayer)
            {
				D3DApp.AudioPlayer.OnAudioPlayerStateChanged-= new AudioPlayer.AudioPlayerStateChanged(OnStateChanged);
            }
			D3DApp.theApp.View.RefreshControlPaneState();
        }

		void OnClickAlbum(Object sender, System.Windows.Forms.MouseEventArgs e)
		{
            DMXView view = D3DApp.theApp.View as DMXView;
            if (null != view)
            {
                // Clicks are ignored while a modal dialog is up. Music is launched only when no
                // other player is active and the pane is enabled.
                if (view.IsShowModelDialog)
                {
                    return;
                }
				if (null == D3DApp.theApp.player && this.Enabled)
                {                            
                    view.LaunchMusic("View");
                }
            }
		}

		public override bool Visible
		{
			get
			{
				return base.Visible;
			}
			set
			{
                if (value)
                {
                    // Showing the pane hides any tooltip first.
                    D3DApp.theApp.HideTooltip();
                }
				base.Visible = value;
			    // The one-second clock runs only while the pane is visible, so a hidden pane does
			    // no work on each tick.
			    if (null != clocktimer)
			    {
					if (value == true)
					{
						//start clock timer
						clocktimer.Start();
					}
					else
					{
						clocktimer.Stop();
					}
			    }
			}
		}

		string ConvertWMPCDtoDriver(string wmpcd)
		{
			string retval = wmpcd;

			string cdPrefix="wmpcd://";
			if (wmpcd.StartsWith(cdPrefix))
			{
				int wmpcdIdx = Convert.ToInt32(wmpcd[cdPrefix.Length].ToString());
				retval = D3DApp.theApp.DriverControl.DriverList.GetKey(wmpcdIdx).ToString();
			}
			return retval;
		}

		void OnMediaRemoved(object sender, string driveLetter)
        {
			string uri = null;
			if (null != D3DApp.AudioPlayer.CurrentTrack)
			{
				uri = D3DApp.AudioPlayer.CurrentTrack.FileName;
			}
			try
			{
				// Playback stops only when the removed drive matches the current track's drive.
				// Plain file paths come back unchanged from ConvertWMPCDtoDriver and are compared
				// as they are, and any exception from the conversion is swallowed.
				if (null != uri && driveLetter.Equals(ConvertWMPCDtoDriver(uri)))
				{
					D3DApp.AudioPlayer.Stop();
				}
			}
			catch (Exception)
			{
			}
        }

		#region Implements CommonUIManaged.UIObjects.IDMXFollowMe
		public void DisableFollow()
		{
			m_bFollowMeEnabled	 = false;
		}
		public CommonUIManaged.UIObjects.Pane GetAttachedPane()
		{
			return this;
		}
		public void SetToFollowMe()
		{
			// Does nothing while follow-me is disabled; DisableFollow is the only member here that
			// writes the flag.
			if (m_bFollowMeEnabled == false)
			{
				return;
			}

			Visible = true;
			m_bFollowMeMode = true;	

			// Turning fill off lets the rectangle from AdjustPosition decide size and position
			// instead of the parent's area.
			m_bFillHeight = m_bFillWidth = false;
			AdjustPosition(D3DApp.theApp.View.GetVideoPlaybackRect());

			if (this.FollowMeMode != null)
			{
				FollowMeMode(this, new EventArgs());
			}
		}
		public void SetToNormal()
		{
			if (m_bFollowMeEnabled == false)
			{
				return;
			}

			Visible = false;
			m_bFollowMeMode = false;

			m_bFillHeight = m_bFillWidth = true;
			// Passes the current value back through the OriginalRect setter so it runs again now
			// that the fill flags are restored.
			OriginalRect = OriginalRect;
			D3DApp.theApp.View.CurrentPane = this;

			if (this.NormalMode != null)
			{
				NormalMode(this, new EventArgs());
			}
		}
		/// <summary>
		/// Both queries return false regardless of the stored flags.
		/// </summary>
		public bool IsFollowMeMode()
		{
			return false;
		}
		public bool IsFollowMeEnabled()
		{
			return false;
		}
		public void SetCallerPane(CommonUIManaged.UIObjects.Pane pane)
		{
			_caller = pane;
		}
		public CommonUIManaged.UIObjects.Pane GetCallerPane()
		{
			return _caller;
		}

		public string GetID()
		{
			return  DMXFollowMeManager.theManager.GetPaneIDFromType(DMXFollowMeManager.FollowMeType.MUSIC);
		}
		public void StopPlaying()
		{
			if (null != D3DApp.AudioPlayer)
			{
				D3DApp.AudioPlayer.Stop();
				// Clearing the view's follow-me slot lets the next Update claim it again.
				D3DApp.theApp.View.DMXFollowMePane = null;
                if (null != D3DApp.theApp.CurrentState.CurrentBrowserPane)
                {
                    D3DApp.theApp.CurrentState.CurrentBrowserPane.SetWindowRegion();
                }
            }	
		}
		public void AdjustPosition(Rectangle rect)
		{
			// Only a non-empty rectangle that differs from the stored one moves it, pinning the
			// stored rectangle to that rectangle's bottom edge. For example, a playback rect with
			// Bottom 400 and a stored height of 0 puts Y at 400. The stored rectangle is applied
			// in either case.
			if (false == rect.IsEmpty &&
				rect.Equals(m_rectFollowMe) == false)
			{
				m_rectFollowMe.Y = rect.Bottom - m_rectFollowMe.Height;
			}
			OriginalRect= m_rectFollowMe;
		}
		public void MakePause()
		{
			if (null != D3DApp.AudioPlayer)
			{
				m_pre_playing_pause = D3DApp.AudioPlayer.IsPlaying();
				D3DApp.AudioPlayer.Pause();		
			}
		}

		public void MakePlay()
		{
			if (null != D3DApp.AudioPlayer && m_pre_playing_pause )
			{
				string uri = null;
				if (null != D3DApp.AudioPlayer.CurrentTrack)
				{
					uri = D3DApp.AudioPlayer.CurrentTrack.FileName;
				}
				// Resumes only if a track is loaded and bIgnoreDeivced does not report its drive,
				// so playback does not restart from an ignored device.
				if (null != uri && !D3DApp.theApp.bIgnoreDeivced(ConvertWMPCDtoDriver(uri)))
				{
					D3DApp.AudioPlayer.Play();		
				}
			}
		}

		#endregion
    }
}
