/*
 * Runs the media transport toolbar: play, pause, stop, loop, track and seek buttons, mute buttons,
 * a volume bar, a time readout and a progress bar. Loaded calls RegisterButtons, which finds child
 * controls by string key, wires their Click handlers and caches the volume bar and time text, then
 * sets the buttons' starting visibility and enabled state. Most click handlers first offer the key
 * to the current application state. If it is not consumed, they route it to the video player's
 * parent, the audio player, or the current pane. The constructor subscribes to the experience's
 * state and progress events, which drive ControlState, the time text and the progress bar.
 * DispatchRemoteControlOrKeyMessage turns remote keys into simulated button clicks, so remote
 * input takes the same path as mouse clicks.
 */
using System;
using System.Xml;

using Microsoft.DirectX.Direct3D;

using CommonUIManaged;
using CommonUIManaged.UIObjects;
using CommonUIManaged.Engine;
using VelmeNix.Controls;
using CommonUIManaged.Utility;
using CommonUIManaged.HTML_SDK;

using State = CommonUIManaged.HTML_SDK.Experience.State;
using StateChangedHandler = CommonUIManaged.HTML_SDK.Experience.StateChangedHandler;
using ProgressChangedHandler = CommonUIManaged.HTML_SDK.Experience.ProgressChangedHandler;

namespace VelmeNix.Panes
{
	using View = CommonUIManaged.UIObjects.View;
	public class ControlPane : ToolBarPane, IFireButtonClickEvent
	{
		/// <summary>
		/// Written only by OnStateChange. OnMediaPlay reads it to resume a paused video, and the
		/// VK_PAUSE_PLAY toggle reads it to pick pause or play.
		/// </summary>
		private State m_controlState = State.Ready;
		/// <summary>
		/// Static, so these are shared by every ControlPane; each call to Loaded overwrites them
		/// with that pane's fullscreen and restore buttons.
		/// </summary>
		public static Button maximizebtn = null;
		public static Button restorebtn = null;
		/// <summary>
		/// Assigned in RegisterButtons; AudioDeviceEnable and UpdateButtonState dereference it, so
		/// they must not run before Loaded.
		/// </summary>
		private VolumeBar volumebar = null;
        /// <summary>
        /// Assigned and hidden in Loaded; ShowLines toggles it together with TransPane's top line.
        /// </summary>
        private Bitmap bottomLine = null;
		private Text mTime = null;
		private bool m_bAudioDeviceEnable = true;
        private bool m_bShowhide = false;
		private bool m_bUpdateDVDRelatedControl = false;
		/// <summary>
		/// Mute state last reported by the overlay. Loaded seeds it so UpdateMuteState only shows
		/// an overlay when the mixer's mute flag differs from it. It is updated only while the
		/// player is a BasicPlayer, so a change seen without one stays pending until a BasicPlayer
		/// exists.
		/// </summary>
		private bool bOldMuteState = false;
		/// <summary>
		/// Last progress value pushed through the Progress setter; it is kept even when no progress
		/// bar exists.
		/// </summary>
		private double mProgress = 0.0;
		public VolumeBar VolumeBar
		{
			get
			{
				return volumebar;
			}
			set
			{
				volumebar = value;
			}
		}

		public Text Time
		{
			get
			{
				return mTime;
			}
			set
			{
				mTime = value;
			}
		}
		/// <summary>
		/// The Text control displays its Name, so setting it updates the readout; for example 65000
		/// and 3600000 give "00:01:05 / 01:00:00".
		/// </summary>
		public void OnTime(long time, long totalTime)
		{
			mTime.Name = Translate(time) + " / " + Translate(totalTime);
		}

        /// <summary>
        /// Converts milliseconds to hh:mm:ss, dropping the sub-second remainder. Hours are not
        /// capped, so 100 hours gives "100:00:00". For example, 3725000 gives second 3725 and hour
        /// 1 ("01:"), leaves 125 seconds, giving minute 2 ("02:") and sec 5 ("05"), so the result
        /// is "01:02:05".
        /// </summary>
        public string Translate(long time)
        {
            string outc = null;

            long second = time / 1000;

            long hour = second / 3600;
            if (hour < 10)
                outc = "0" + hour.ToString() + ":";
            else
                outc = hour.ToString() + ":";

            // With hour 0 the subtraction would change nothing, so it only matters once a full
            // hour has elapsed.
            if (hour > 0)
                second = second - hour * 3600;

            long minute = second / 60;
            if (minute < 10)
                outc = outc + "0" + minute.ToString() + ":";
            else
                outc = outc + minute.ToString() + ":";

            // second no longer holds whole hours, so minute counts the remaining minutes and sec
            // the leftover seconds.
            long sec = second % 60;
            if (sec < 10)
                outc = outc + "0" + sec.ToString();
            else
               outc = outc + sec.ToString();

            return outc;
        }



		// music (no video player) is playing or paused: the transport buttons are the audio player's
		private bool MusicPlays
		{
			// A non-null video player takes precedence, so this is false whenever one exists, even
			// if the audio player is active.
			get { return D3DApp.theApp.player == null && D3DApp.AudioPlayer != null && (D3DApp.AudioPlayer.IsPlaying() || D3DApp.AudioPlayer.IsPaused()); }
		}

		/// <summary>
		/// Write-only; sets both Enabled and SeekEnable. The layout must contain
		/// transport.progressbar as a CtrlPaneProgressBar.
		/// </summary>
		public bool SeekEnable
		{
			set
			{
				CtrlPaneProgressBar progressbar = this["transport.progressbar"] as CtrlPaneProgressBar;
				progressbar.Enabled = value;
				progressbar.SeekEnable = value;
			}
		}

		/// <summary>
		/// Enables or disables both mute buttons together; UpdateMuteState decides which one of
		/// them is visible.
		/// </summary>
		private void SetAudioButtonState(bool state)
		{
			Button btn = this["transport.muteon"] as Button ;
			btn.Enabled = state;
			btn = this["transport.muteoff"] as Button;
			btn.Enabled = state;
		}

		public bool AudioDeviceEnable
		{
			get
			{
				return m_bAudioDeviceEnable;
			}
			// The mute buttons are touched only when the value changes between true and false. The
			// volume bar's SeekEnable is written on every set, even a repeated one.
			set
			{
				if (m_bAudioDeviceEnable == true)
				{
					if (value == false)
					{
						SetAudioButtonState(false);
					}
				}
				if (m_bAudioDeviceEnable == false)
				{
					if (value == true)
					{
						SetAudioButtonState(true);
					}
				}
				m_bAudioDeviceEnable = value;
				volumebar.SeekEnable = value;
			}
		}

		public State ControlState
		{
			get
			{
				return m_controlState;
			}
			set
			{
				m_controlState = value;
			}
		}

		/// <summary>
		/// Applies the shared ToolbarButtonState flags to each transport button through the
		/// three-argument overload.
		/// </summary>
		public void SetPlayerButtonStatus()
		{
			// True when play, pause or both are enabled. When both are enabled, play gets false as
			// its second argument. When only play is enabled, it gets its own flag. When neither
			// is, play gets (false, true).
			bool bBlankToolbar = ToolbarButtonState.theToolbarButtonState.PlayButtonEnable || ToolbarButtonState.theToolbarButtonState.PauseButtonEnable;
			SetPlayerButtonStatus("transport.pause", true, ToolbarButtonState.theToolbarButtonState.PauseButtonEnable);
			if (bBlankToolbar)	
			{
				if (ToolbarButtonState.theToolbarButtonState.PlayButtonEnable && ToolbarButtonState.theToolbarButtonState.PauseButtonEnable)
				{
					SetPlayerButtonStatus("transport.play", true, false);
				}
				else
				{
					SetPlayerButtonStatus("transport.play", true, ToolbarButtonState.theToolbarButtonState.PlayButtonEnable);
				}
			}
			else
			{
				SetPlayerButtonStatus("transport.play", false, true);
			}

			// loop and loopon share the loop flag but receive opposite repeat values, matching the
			// pairing OnMediaLoop keeps.
			SetPlayerButtonStatus("transport.loop",	ToolbarButtonState.theToolbarButtonState.LoopButtonEnable, !SettingArgu.bDVDAutoRepeatEnable);
			SetPlayerButtonStatus("transport.loopon", ToolbarButtonState.theToolbarButtonState.LoopButtonEnable, SettingArgu.bDVDAutoRepeatEnable);
			SetPlayerButtonStatus("transport.menu",	ToolbarButtonState.theToolbarButtonState.MenuButtonEnable, true);
			SetPlayerButtonStatus("transport.dvdmenu", ToolbarButtonState.theToolbarButtonState.DVDMenuButtonEnable, true);
			SetPlayerButtonStatus("transport.stop",	ToolbarButtonState.theToolbarButtonState.StopButtonEnable, true);
			SetPlayerButtonStatus("transport.trackback", ToolbarButtonState.theToolbarButtonState.PrevButtonEnable, true);
			SetPlayerButtonStatus("transport.trackfwd", ToolbarButtonState.theToolbarButtonState.NextButtonEnable, true);
			SetPlayerButtonStatus("transport.trackff", ToolbarButtonState.theToolbarButtonState.FFButtonEnable, true);
			SetPlayerButtonStatus("transport.trackrew",	ToolbarButtonState.theToolbarButtonState.RRButtonEnable, true);

			// Unlike the SeekEnable property, this tolerates a layout without a
			// CtrlPaneProgressBar.
			CtrlPaneProgressBar progressbar = this["transport.progressbar"] as CtrlPaneProgressBar;
			if (progressbar != null)
			{
				progressbar.SeekEnable = ToolbarButtonState.theToolbarButtonState.SeekButtonEnable;
			}
		}

		/// <summary>
		/// Subscribes once, to the experience of whichever state is current at construction; later
		/// state objects are not subscribed here.
		/// </summary>
		public ControlPane(UIObject parent, System.Xml.XmlNode node, int iAssembly) : base(parent, node, iAssembly)
		{
			D3DApp.theApp.CurrentState.DMXExperience.StateChanged += new StateChangedHandler(OnStateChange);
			D3DApp.theApp.CurrentState.DMXExperience.ProgressChanged += new ProgressChangedHandler(OnProgressChanged);
		}
		/// <summary>
		/// Only consumes the flag that ProcessInitData sets; no drawing is done here.
		/// </summary>
		public override void RenderClient(Device device)
		{
			if (m_bUpdateDVDRelatedControl == true)
			{
				m_bUpdateDVDRelatedControl = false;
			}
		}
		/// <summary>
		/// Each lookup is null-checked, so a layout may omit any of these buttons. Stop, loop,
		/// loopon and menu start disabled and the DVD menu starts enabled. Both mute buttons share
		/// OnVolumnMute, and fullscreen and restore share OnMaximize.
		/// </summary>
		protected void RegisterButtons()
		{
			Button wb = this["transport.muteon"] as Button;
			if (wb != null)
				wb.Click += new EventHandler(OnVolumnMute);

			wb = this["transport.muteoff"] as Button;
			if (wb != null)
				wb.Click += new EventHandler(OnVolumnMute);

            wb = this["transport.play"] as Button;
            if (wb != null)
                wb.Click += new EventHandler(OnMediaPlay);

            wb = this["transport.pause"] as Button;
            if (wb != null)
                wb.Click += new EventHandler(OnMediaPause);

			wb = this["transport.stop"] as Button;
			if (wb != null)
			{
				wb.Enabled = false;
				wb.Click += new EventHandler(OnMediaStop);
			}
	
			wb = this["transport.loop"] as Button;
			if (wb != null)
			{
				wb.Enabled = false;
				wb.Click += new EventHandler(OnMediaLoop);
			}
	
			wb = this["transport.loopon"] as Button;
			if (wb != null)
			{
				wb.Enabled = false;
				wb.Click += new EventHandler(OnMediaLoop);
			}
	
			wb = this["transport.trackback"] as Button;
			if (wb != null)
				wb.Click += new EventHandler(OnTrackback);

			wb = this["transport.trackrew"] as Button;
			if (wb != null)
				wb.Click += new EventHandler(OnTrackrew);

			wb = this["transport.trackff"] as Button;
			if (wb != null)
				wb.Click += new EventHandler(OnTrackff);

			wb = this["transport.trackfwd"] as Button;
			if (wb != null)
				wb.Click += new EventHandler(OnTrackfwd);

			wb = this["transport.menu"] as Button;
			if (wb != null)
			{
				wb.Enabled = false;
				wb.Click += new EventHandler(OnClickMenu);
			}

			wb = this["transport.dvdmenu"] as Button;
			if (wb != null)
			{
				wb.Enabled = true;
				wb.Click +=	new EventHandler(OnClickDVDMenu);
			}

			wb = this["transport.fullscreen"] as Button;
			if (wb != null)
				wb.Click += new EventHandler(OnMaximize);

			wb = this["transport.restore"] as Button;
			if (wb != null)
				wb.Click += new EventHandler(OnMaximize);

			wb = this["transport.customskip.prev"] as Button;
			if (wb != null)
				wb.Click += new EventHandler(OnClickCustomSkipPrev);

			wb = this["transport.customskip.next"] as Button;
			if (wb != null)
				wb.Click += new EventHandler(OnClickCustomSkipNext);

			wb = this["transport.videostretch"] as Button;
			if (wb != null)
				wb.Click += new EventHandler(OnClickVideoStretch);

			ProgressBar progressbar = this["transport.progressbar"] as ProgressBar;

			// Cached here because later members dereference these fields directly instead of
			// looking them up again.
			volumebar = this["transport.volumebar"] as VolumeBar;
			
			mTime = this["transport.time"] as Text;
			// Needs volumebar, assigned just above, because UpdateButtonState calls
			// UpdateVolumeLevel on it.
			UpdateButtonState();
		}

		/// <summary>
		/// RegisterButtons must run first because it wires the handlers and caches the fields.
		/// Unlike RegisterButtons, the lookups below are not null-checked, so the layout must
		/// contain each of these controls.
		/// </summary>
		public override void Loaded()
		{
			base.Loaded ();
			RegisterButtons();
			// Seeds the mute baseline so showing the pane does not report an unchanged mute state
			// as a change.
			bOldMuteState =	((AudioMixer)D3DApp.theApp.Volume).GetMute();
			maximizebtn = this["transport.fullscreen"] as Button;
			restorebtn = this["transport.restore"] as Button;
			// Fullscreen and restore both call OnMaximize; only their visibility tells the two
			// apart.
			maximizebtn.Visible = true;
			restorebtn.Visible = false;

			// Track and seek buttons start disabled; SetPlayerButtonStatus enables them from
			// ToolbarButtonState.
			Button wb = this["transport.trackrew"] as Button;
			wb.Enabled = false;
			wb = this["transport.trackff"] as Button;
			wb.Enabled = false;
			wb = this["transport.trackback"] as Button;
			wb.Enabled = false;
			wb = this["transport.trackfwd"] as Button;
			wb.Enabled = false;
			wb = this["transport.fullscreen"] as Button;
			wb.Enabled = true;
			wb = this["transport.restore"] as Button;
			wb.Enabled = true;
			wb = this["transport.videostretch"] as Button;
			wb.Enabled = false;

            bottomLine = this["transport.bottomline"] as Bitmap;
            bottomLine.Visible = false;

		}

		/// <summary>
		/// Does not change the mixer itself. It raises VK_MUTE at the video player's parent when a
		/// player exists, otherwise at the view's current pane. It then shows the numeric volume
		/// and focuses the mute button that matches the mixer's state.
		/// </summary>
		protected void OnVolumnMute(object o, EventArgs e)
		{
			View v = this.UIParent as View;
			if (v != null)
			{
				if (D3DApp.theApp.player != null)
					D3DApp.theApp.View.RaiseRemoteControlEvent(D3DApp.theApp.player.UIParent, RemoteKeys.VK_MUTE);
				else
					D3DApp.theApp.View.RaiseRemoteControlEvent(v.CurrentPane, RemoteKeys.VK_MUTE);
                
                volumebar.ShowVolumeNumeric = true;

				UpdateMuteTips();
			}
				
		}

		/// <summary>
		/// CurrentState gets first refusal with Keys.Play. If unhandled, a video player receives
		/// the key when a follow-me pane exists or the pane last reported Paused. Otherwise a
		/// paused music track is resumed directly, or the current pane receives the key.
		/// </summary>
		public void OnMediaPlay(object o, EventArgs e)
		{
            bool handled = D3DApp.theApp.CurrentState.OnRemoteEvent((int)System.Windows.Forms.Keys.Play);
            if (!handled)
            {
                View v = this.UIParent as View;
                if (v != null)
                {
                    // a paused video resumes whichever pane is current (the home screen shows the default playback pane's video)
                    if (D3DApp.theApp.player != null && (D3DApp.theApp.View.DMXFollowMePane != null || m_controlState == State.Paused))
                        D3DApp.theApp.View.RaiseRemoteControlEvent(D3DApp.theApp.player.UIParent, RemoteKeys.VK_MEDIA_PLAY);
                    else if (MusicPlays && D3DApp.AudioPlayer.IsPaused())
                        D3DApp.AudioPlayer.Play();
                    else
                        D3DApp.theApp.View.RaiseRemoteControlEvent(v.CurrentPane, RemoteKeys.VK_MEDIA_PLAY);
                }
			}
		}

		/// <summary>
		/// Same order as the other transport handlers: CurrentState first, then the video player,
		/// then a playing or paused music track, then the current pane.
		/// </summary>
		public void OnMediaPause(object o, EventArgs e)
		{
			bool handled = D3DApp.theApp.CurrentState.OnRemoteEvent((int)System.Windows.Forms.Keys.Pause);
			if (!handled)
			{
				View v = this.UIParent as View;
				if (v != null)
				{
                    if (D3DApp.theApp.player != null)
                        D3DApp.theApp.View.RaiseRemoteControlEvent(D3DApp.theApp.player.UIParent, RemoteKeys.VK_MEDIA_PAUSE);
                    else if (MusicPlays)
                        D3DApp.AudioPlayer.Pause();
                    else
                        D3DApp.theApp.View.RaiseRemoteControlEvent(v.CurrentPane, RemoteKeys.VK_MEDIA_PAUSE);
                }
			}			
		}

		/// <summary>
		/// Stop follows the same routing; the music branch calls AudioPlayer.Stop directly instead
		/// of raising a key.
		/// </summary>
		public void OnMediaStop(object o, EventArgs e)
		{
			bool handled = D3DApp.theApp.CurrentState.OnRemoteEvent((int)System.Windows.Forms.Keys.MediaStop);
			if (!handled)
			{
				View v = this.UIParent as View;
				if (v != null)
				{
                    if (D3DApp.theApp.player != null)
                        D3DApp.theApp.View.RaiseRemoteControlEvent(D3DApp.theApp.player.UIParent, RemoteKeys.VK_MEDIA_STOP);
                    else if (MusicPlays)
                        D3DApp.AudioPlayer.Stop();
                    else
                        D3DApp.theApp.View.RaiseRemoteControlEvent(v.CurrentPane, RemoteKeys.VK_MEDIA_STOP);

				}
			}
		}

		/// <summary>
		/// Flips the global repeat setting, shows loop when repeat is off and loopon when it is on,
		/// and moves focus to whichever of the two is now active.
		/// </summary>
		protected void OnMediaLoop(object o, EventArgs e)
		{
			SettingArgu.bDVDAutoRepeatEnable = !SettingArgu.bDVDAutoRepeatEnable;

			SetPlayerButtonStatus("transport.loop", true, !SettingArgu.bDVDAutoRepeatEnable);
			SetPlayerButtonStatus("transport.loopon", true, SettingArgu.bDVDAutoRepeatEnable);
			if (SettingArgu.bDVDAutoRepeatEnable)
			{
				Button wb = this["transport.loopon"] as Button; 
                wb.SetFocus();
			}
			else
			{
				Button wb = this["transport.loop"] as Button;
                wb.SetFocus();
			}

			if (D3DApp.theApp.player is BasicPlayer)	// the overlay is a video player's (the slides' player has none)
			{
				// The overlay text reflects the new setting, since the toggle has already happened
				// above.
				string str = (SettingArgu.bDVDAutoRepeatEnable)? ResourceManager.theResourceManager.GetString(Assembly, "title.repeat.on"): ResourceManager.theResourceManager.GetString(Assembly, "title.repeat.off");
				(D3DApp.theApp.player as BasicPlayer).ShowOverlay( str);
			}
		}

		/// <summary>
		/// Previous track goes through CurrentState first; with only music playing it calls the
		/// audio player's PrevTrack directly.
		/// </summary>
		public void OnTrackback(object o, EventArgs e)
		{
			bool handled = D3DApp.theApp.CurrentState.OnRemoteEvent((int)System.Windows.Forms.Keys.MediaPreviousTrack);
			if (!handled)
			{
				View v = this.UIParent as View;
				if (v != null)
				{
                    if (D3DApp.theApp.player != null)
                        D3DApp.theApp.View.RaiseRemoteControlEvent(D3DApp.theApp.player.UIParent, RemoteKeys.VK_MEDIA_PREV_TRACK);
                    else if (MusicPlays)
                        D3DApp.AudioPlayer.PrevTrack();
                    else
                        D3DApp.theApp.View.RaiseRemoteControlEvent(v.CurrentPane, RemoteKeys.VK_MEDIA_PREV_TRACK);

				}
			}
		}

		/// <summary>
		/// Rewind and fast forward skip CurrentState and have no music branch, so with only music
		/// playing the key goes to the current pane.
		/// </summary>
		protected void OnTrackrew(object o, EventArgs e)
		{
			View v = this.UIParent as View;
			if (v != null)
            {
                if (D3DApp.theApp.player != null)
                    D3DApp.theApp.View.RaiseRemoteControlEvent(D3DApp.theApp.player.UIParent, RemoteKeys.SSR_KEY_REW);
                else
                    D3DApp.theApp.View.RaiseRemoteControlEvent(v.CurrentPane, RemoteKeys.SSR_KEY_REW);
            }
		}

		protected void OnTrackff(object o, EventArgs e)
		{
			View v = this.UIParent as View;
			if (v != null)
            {
                if (D3DApp.theApp.player != null)
                    D3DApp.theApp.View.RaiseRemoteControlEvent(D3DApp.theApp.player.UIParent, RemoteKeys.SSR_KEY_FF);
                else
                    D3DApp.theApp.View.RaiseRemoteControlEvent(v.CurrentPane, RemoteKeys.SSR_KEY_FF);
            }
		}

		/// <summary>
		/// Mirror of OnTrackback for the next track.
		/// </summary>
		public void OnTrackfwd(object o, EventArgs e)
		{
			bool handled = D3DApp.theApp.CurrentState.OnRemoteEvent((int)System.Windows.Forms.Keys.MediaNextTrack);
			if (!handled)
			{
				View v = this.UIParent as View;
				if (v != null)
				{
                    if (D3DApp.theApp.player != null)
                        D3DApp.theApp.View.RaiseRemoteControlEvent(D3DApp.theApp.player.UIParent, RemoteKeys.VK_MEDIA_NEXT_TRACK);
                    else if (MusicPlays)
                        D3DApp.AudioPlayer.NextTrack();
                    else
                        D3DApp.theApp.View.RaiseRemoteControlEvent(v.CurrentPane, RemoteKeys.VK_MEDIA_NEXT_TRACK);
				}
			}
		}

		/// <summary>
		/// Menu skips CurrentState and goes to the video player's parent when one exists, otherwise
		/// to the current pane.
		/// </summary>
		public void OnClickMenu(object o, EventArgs e)
		{
			View v = this.UIParent as View;
			if (v != null)
            {
                if (D3DApp.theApp.player != null)
                    D3DApp.theApp.View.RaiseRemoteControlEvent(D3DApp.theApp.player.UIParent, RemoteKeys.VK_MENU);
                else
                    D3DApp.theApp.View.RaiseRemoteControlEvent(v.CurrentPane, RemoteKeys.VK_MENU);
            }
		}

		/// <summary>
		/// Acts only when the current pane is a PlaybackPane and passes the clicked button on as
		/// the sender.
		/// </summary>
		protected void OnClickDVDMenu(object o, EventArgs e)
		{
            if (D3DApp.theApp.View.CurrentPane is PlaybackPane)
            {
                (D3DApp.theApp.View.CurrentPane as PlaybackPane).ShowDVDMenu(o);
            }
		}

        /// <summary>
        /// Both fullscreen and restore land here, so every click toggles the mode regardless of
        /// which button was pressed.
        /// </summary>
        protected void OnMaximize(object o, EventArgs e)
        {
            
            D3DApp.theApp.View.SwitchFullScreenMode();
        }

		/// <summary>
		/// Skips only when a player exists and the button is present and enabled.
		/// </summary>
		protected void OnClickCustomSkipPrev(object o, EventArgs e)
		{
			if (D3DApp.theApp.player != null)
			{
				Button btn = this["transport.customskip.prev"] as Button;
				if ((btn != null) && (btn.Enabled == true))
					D3DApp.theApp.player.CustomSkipPrev();
			}
		}

		protected void OnClickCustomSkipNext(object o, EventArgs e)
		{
			if (D3DApp.theApp.player != null)
			{
				Button btn = this["transport.customskip.next"] as Button;
				if ((btn != null) && (btn.Enabled == true))
					D3DApp.theApp.player.CustomSkipNext();
			}
		}

		/// <summary>
		/// Builds a fresh popup in the static thePopMenu and lets the PlaybackPane fill it. The
		/// popup is anchored at the clicked control's top-left corner, so the sender must be a
		/// UIObject.
		/// </summary>
		protected void OnClickVideoStretch(object o, EventArgs e)
		{
            if (D3DApp.theApp.View.CurrentPane is PlaybackPane)
            {
                MenuControls.FlatPopupMenu.thePopMenu = new MenuControls.FlatPopupMenu();
                (D3DApp.theApp.View.CurrentPane as PlaybackPane).AddVideoStretchMenu(MenuControls.FlatPopupMenu.thePopMenu.MenuItems);
                System.Drawing.Rectangle r = (o as UIObject).ItemRect;
                MenuControls.FlatPopupMenu.thePopMenu.TrackPopupMenu(D3DApp.theApp,
                    MenuControls.FlatMenuAlignment.Left | MenuControls.FlatMenuAlignment.Bottom,
                    MenuControls.FlatMenuAlignment.Right | MenuControls.FlatMenuAlignment.Bottom,
                    r.Left,
                    r.Top);

            }
		}

        /// <summary>
        /// Records every state for the play/pause logic. Stopped and Ended also reset the time
        /// readout and TransPane's title label to their resource strings.
        /// </summary>
        protected void OnStateChange(object sender, StateChangedEventArgs e)
        {
            this.ControlState = e.State;

            if ((e.State == State.Stopped) || (e.State == State.Ended))
            {
                mTime.Name = ResourceManager.theResourceManager.GetString(Assembly, "transpane.time");
				TransPane.label.Name = ResourceManager.theResourceManager.GetString(Assembly, "video.title");
            }
        }

        /// <summary>
        /// Toggles this pane's bottom line and TransPane's top line together.
        /// </summary>
        public void ShowLines(bool flag)
        {
			bottomLine.Visible = flag;
			TransPane.topLine.Visible = flag;
        }

        /// <summary>
        /// Forwarded through the Progress setter so the progress bar follows the experience.
        /// </summary>
        protected void OnProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            this.Progress = e.Progress;
        }

        /// <summary>
        /// Adds nothing to the base behaviour.
        /// </summary>
        protected override void OnMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseUp(sender, e);
        }

        /// <summary>
        /// Refreshes the mute buttons and volume level every time the pane is shown.
        /// </summary>
        public override void ShowPane()
        {
            base.ShowPane();
			this.UpdateButtonState();
        }

		/// <summary>
		/// Exactly one mute button is visible: muteon while muted, muteoff otherwise. The overlay
		/// appears only when the state differs from bOldMuteState and a BasicPlayer is active.
		/// </summary>
		public void UpdateMuteState()
		{
				Button b;

				bool isMute = ((AudioMixer)D3DApp.theApp.Volume).GetMute();
				if (isMute == true)
				{
					b = this["transport.muteon"] as Button;
					b.Visible = true;
					b = this["transport.muteoff"] as Button;
					b.Visible = false;
				}
				else
				{
					b = this["transport.muteon"] as Button;
					b.Visible = false;
					b = this["transport.muteoff"] as Button;
					b.Visible = true;
				}
		
				if (bOldMuteState != isMute)
				{
                    if (D3DApp.theApp.player is BasicPlayer)	// the overlay is a video player's (the slides' player has none)
                    {
                        bOldMuteState = isMute;
                        string str = (isMute == true) ? ResourceManager.theResourceManager.GetString(Assembly, "tips.controlpane.muteoff.title") : ResourceManager.theResourceManager.GetString(Assembly, "tips.controlpane.muteon.title");
                        (D3DApp.theApp.player as BasicPlayer).ShowOverlay(str);
                    }
				}
		}
		/// <summary>
		/// Called from RegisterButtons and ShowPane.
		/// </summary>
		public void UpdateButtonState()
		{
			UpdateMuteState();
			volumebar.UpdateVolumeLevel();
		}
		public override void RenderBackground(Device device)
		{
			base.RenderBackground (device);
		}
        public override void OnChildBroadcaseRegainFocus(UIObject child, UIObject initiator)
        {

        }



		/// <summary>
		/// Picks muteon while muted and muteoff otherwise, so focus and tips land on the visible
		/// button.
		/// </summary>
		private void UpdateMuteTips()
		{
			bool isMute = ((AudioMixer)D3DApp.theApp.Volume).GetMute();
			ButtonWithTip btn = this["transport.muteoff"] as ButtonWithTip ;
			if (isMute == true)
				btn = this["transport.muteon"] as ButtonWithTip;
			btn.SetFocus();
            if (btn != null)
            {
                btn.ShowTips();
            }
		}

		/// <summary>
		/// Only NOTIFY_EVT_PLAY is handled: it disables the rewind, fast forward and previous/next
		/// track buttons. All other events are ignored.
		/// </summary>
		public override void OnNotify(UIObject sender, NotifyEvent notify_event)
		{
			switch(notify_event)		
                {
					case NotifyEvent.NOTIFY_EVT_PLAY:
					{
						Button wb = this["transport.trackrew"] as Button;
						if (wb != null)
						{
							wb.Enabled = false;
						}

						wb = this["transport.trackff"] as Button;
						if (wb != null)
						{
							wb.Enabled = false;
						}

						wb = this["transport.trackback"] as Button;
						if (wb != null)
						{
							wb.Enabled = false;
						}
		
						wb = this["transport.trackfwd"] as Button;
						if (wb != null)
						{						
							wb.Enabled = false;
						}
						break;
					}
				}
			}
		
		/// <summary>
		/// Sets the flag that the next RenderClient clears.
		/// </summary>
		public override void ProcessInitData()
		{
			base.ProcessInitData();
			m_bUpdateDVDRelatedControl = true;
		}

        public double Progress
        {
            get
            {
                return mProgress;
            }

            // Stores the value even without a progress bar, then positions the bar when the layout
            // has one.
            set
            {
                mProgress = value;
                ProgressBar progressbar = this["transport.progressbar"] as ProgressBar;
                if (progressbar != null)
                {
                    progressbar.SetPos(mProgress);
                }
            }
        }

		/// <summary>
		/// Converts the message to a RemoteKeys value with GetAppCommandLParam and simulates a
		/// click on the matching button, so remote input uses the click handlers' routing. Returns
		/// false for unmapped keys. A mapped key still returns true even if its button is absent
		/// from the layout.
		/// </summary>
		public bool DispatchRemoteControlOrKeyMessage(int nKey)
		{
			bool handle = true;
			RemoteKeys nEvent =	(RemoteKeys)D3DApp.GetAppCommandLParam(nKey);
			switch(nEvent)
				{
				    case RemoteKeys.VK_MEDIA_PLAY:			
					    FireButtonClick("transport.play");
						break;
				    case RemoteKeys.VK_MEDIA_PAUSE:   			
					    FireButtonClick("transport.pause");
						break;
				    case RemoteKeys.VK_MEDIA_STOP:
					    FireButtonClick("transport.stop");
						break;
				    case RemoteKeys.VK_MEDIA_NEXT_TRACK:
					    FireButtonClick("transport.trackfwd");
						break;
				    case RemoteKeys.VK_MEDIA_PREV_TRACK:
					    FireButtonClick("transport.trackback"); 
						break;		
				    case RemoteKeys.SSR_KEY_FF:
					    FireButtonClick("transport.trackff");
						break;
				    case RemoteKeys.SSR_KEY_REW:
					    FireButtonClick("transport.trackrew");
						break;				
					// Toggles by the last reported state: Playing pauses and Paused plays. Any
					// other state, such as Ready or Stopped, leaves the key unhandled.
					case RemoteKeys.VK_PAUSE_PLAY:
                        if (m_controlState == State.Playing)
                            FireButtonClick("transport.pause");
                        else if (m_controlState == State.Paused)
                            FireButtonClick("transport.play");
						else
							handle = false;
						break;

				    default:
						handle = false;
						break;
				}
			return handle;
			}

		/// <summary>
		/// Raises Click with the button itself as sender and returns true only when a Button with
		/// that key exists.
		/// </summary>
		public  bool FireButtonClick(string btID)
		{
			Button b = this[btID] as Button;
			if (b != null)
			{
				b.RaiseClickEvent (b, new EventArgs());
				return true;
			}
			return false;
		}
	}
}
