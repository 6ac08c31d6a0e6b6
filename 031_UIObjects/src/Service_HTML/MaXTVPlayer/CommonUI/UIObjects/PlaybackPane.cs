/*
 * A base playback pane turns off the screen saver and autorun while it exists and turns them back
 * on in Destroy. It also resets the display device when the video card check reports a problem.
 * Keyboard shortcuts become remote-control events or named control-pane button events, and a
 * double click toggles full screen. It builds a DVD popup menu and a video-stretch submenu; a
 * stretch choice is written to SettingArgu and applied to the current BasicPlayer. An audio
 * subclass sends the transport commands to an AudioPlayer. Small helper types cover an exception,
 * track event arguments and an audio ActiveX control that can create its handle early.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using AxAudioPlayerLib;
using MenuControls;
using CommonUIManaged.Engine;
using CommonUIManaged.Utility;

#region File: PlaybackPane.cs
namespace CommonUIManaged.UIObjects
{
	public class PlaybackPane : PaneWithTips
	{
		/// <summary>
		/// Holds SettingArgu.EnableAnimation as it was when the pane was constructed.
		/// </summary>
		private bool m_bOldEnabled;
		//---------------------------------------------	
		public bool TurnOffFillScreen
		{		
			set	
			{
			}		
		}
		/// <summary>
		/// The pane that was current when Loaded ran. It stays null until then, so DarkenPane does
		/// nothing before Loaded.
		/// </summary>
		private Pane m_pagePane = null;
		//---------------------------------------------
		public PlaybackPane(UIObject parent, XmlNode node, int iAssembly) : base(parent, node, iAssembly)
		{
			this.m_pagePane = null;
			this.m_bOldEnabled = SettingArgu.EnableAnimation;
			// Destroy sets these two flags back to true and false. It sets those fixed values
			// rather than the values read here.
			D3DApp.theApp.EnableScreenSaver = false;
			D3DApp.theApp.IgnoreAutorun = true;

			// In different OS/Graphic settings, 3D animation will cause display problem.
			if (DisplayProperty.CheckVideoCardIncompatible())
			{
				// The constructor asks CheckVideoCardIncompatible, while Destroy asks
				// CheckVideoCardAndOSIncompatible, so the two device resets can depend on
				// different conditions.
				DisplayProperty.DoDeviceReset();
			}

			RegisterForRemoteButtons();
		}
		//---------------------------------------------
		public override void Loaded()
		{
			// Read before base.Loaded runs.
			m_pagePane = D3DApp.theApp.View.CurrentPane;

			base.Loaded ();

			// The double-click handler is attached here rather than in the constructor, so
			// full-screen toggling works only after Loaded.
			this.DoubleClick += new System.EventHandler(PlaybackPane_DoubleClick);
		}
		//---------------------------------------------
		public virtual void DarkenBackground(bool darken)
		{
		}
		public void DarkenPane(bool bDarken)
		{
			// Shade 0 darkens the captured page pane and 255 restores it. Destroy calls this with
			// false so the page is never left dark.
			if (bDarken)
			{
				if (m_pagePane != null)
					m_pagePane.SetBackgroundShade(0);
			}
			else
			{
				if (m_pagePane != null)
					m_pagePane.SetBackgroundShade(255);
			}
		}
		//---------------------------------------------
		protected virtual void OnNewMediaArrived(object sender, string szDrive)
		{
			// Ignores the new media when another pane is current or when the AutoPlay option
			// equals 1.
			if (!D3DApp.theApp.CurrentPane.Equals(this) || SettingArgu.DVDSetting_Option_AutoPlay == 1)
			{
				return;
			}
			if (new DriverInfo().HasVideoDisc(szDrive))
			{
				try
				{
					// Any exception from stopping is swallowed so that the disc can still be
					// handed on.
					this.StopPlaying();
				}
				catch
				{
				}
				// The base GetAutoPlaybackPane returns null, so this path depends on a subclass
				// override that returns a pane.
				IAutoPlaybackDVD res = this.GetAutoPlaybackPane();
				res.AutoPlaybackDVD(szDrive);
			}
		}
		//---------------------------------------------
		protected override void Destroy()
		{
			DarkenPane(false);
			D3DApp.theApp.EnableScreenSaver = true;
			D3DApp.theApp.IgnoreAutorun = false;
			D3DApp.theApp.CanPlayAudio = true;
			D3DApp.theApp.NewMediaArrived -= new D3DApp.NewMeidaArrivedHandler(OnNewMediaArrived);

			// In different OS/Graphic settings, 3D animation will cause display problem.
			if (DisplayProperty.CheckVideoCardAndOSIncompatible())
			{
				DisplayProperty.DoDeviceReset();
			}
			// The app flags are restored and the device reset runs before the base class tears
			// down.
			base.Destroy();
		}
		//---------------------------------------------
		public virtual string Path { get {return "";} set {} }

		/// <summary>
		/// Previous returns true in the base class, and then the app is asked to show the previous
		/// pane. AudioPlaybackPane overrides this method without calling base, so stopping audio
		/// does not navigate back.
		/// </summary>
		public override void OnStop(object sender, System.EventArgs e)
		{
			this.Previous();
			D3DApp.theApp.ShowPreviousPane(this);
		}
		//---------------------------------------------
		public override bool Previous()
		{
			return true;
		}

		public virtual void Play()
		{
			// OnPlay calls this after base.OnPlay, so every play request resets the app's current
			// state first.
			D3DApp.theApp.CurrentState.ResetState();
		}
		//---------------------------------------------
		public virtual void Pause()
		{
		}
		//---------------------------------------------
		public override void OnPlay(object sender, System.EventArgs e)
		{
			base.OnPlay (sender, e);
			this.Play();
		}
		//---------------------------------------------
		public override void Enlarge(Rectangle rect)
		{
			// In follow-me mode the rect argument is ignored and OriginalRect comes from
			// GetFollowRectangle. That method returns OriginalRect in the base class, so it stays
			// unchanged unless a subclass overrides it.
			if (this is IDMXFollowMe && ((IDMXFollowMe)this).IsFollowMeEnabled() && ((IDMXFollowMe)this).IsFollowMeMode()) {
				OriginalRect = GetFollowRectangle();
				return;
			}
			OriginalRect = rect;
		}
		//---------------------------------------------
		public override void Shrink(Rectangle rect)
		{
			// Returns early when the rect is already the current one, before any follow-me check.
			if (rect == OriginalRect)
				return;
			if (this is IDMXFollowMe && ((IDMXFollowMe)this).IsFollowMeEnabled() && ((IDMXFollowMe)this).IsFollowMeMode()) {
				OriginalRect = GetFollowRectangle();
				return;
			}
			OriginalRect = rect;
		}
		
		//---------------------------------------------
		public override void OnKeyDown(object sender, KeyEventArgs e)
		{
			// S with no modifiers stops playback. Ctrl+C, Ctrl+M and Ctrl+L raise the subtitle,
			// DVD menu and audio remote events. Ctrl+N and Ctrl+P fire the custom-skip buttons by
			// name. O, Q and R are accepted but do nothing. After the switch, base.OnKeyDown still
			// runs for every key.
			switch(e.KeyCode)
			{
				case System.Windows.Forms.Keys.S:
					if (!e.Control && !e.Alt && !e.Shift)
						D3DApp.theApp.View.RaiseRemoteControlEvent(this, RemoteKeys.APPCOMMAND_MEDIA_STOP);
					break;
				case System.Windows.Forms.Keys.C:
					if (e.Control && !e.Alt && !e.Shift)
						D3DApp.theApp.View.RaiseRemoteControlEvent(this, RemoteKeys.DVD_SUBTITLE);
					break;
				case System.Windows.Forms.Keys.N:
					if (e.Control && !e.Alt && !e.Shift)
						D3DApp.theApp.View.FireControlPaneButtonEvents("transport.customskip.next");
					break;
				case System.Windows.Forms.Keys.P:
					if (e.Control && !e.Alt && !e.Shift)
						D3DApp.theApp.View.FireControlPaneButtonEvents("transport.customskip.prev");
					break;
				case System.Windows.Forms.Keys.M:
					if (e.Control && !e.Alt && !e.Shift)
						D3DApp.theApp.View.RaiseRemoteControlEvent(this, RemoteKeys.DVD_MENU);
					break;
				case System.Windows.Forms.Keys.L:
					if (e.Control && !e.Alt && !e.Shift)
						D3DApp.theApp.View.RaiseRemoteControlEvent(this, RemoteKeys.DVD_AUDIO);
					break;
				case System.Windows.Forms.Keys.Space:
					if (D3DApp.theApp.player != null)
					{
						// Fires transport.pause when the player State equals 2, and transport.play
						// for any other State.
						if (D3DApp.theApp.player.State == 2)
							D3DApp.theApp.View.FireControlPaneButtonEvents("transport.pause");
						else
							D3DApp.theApp.View.FireControlPaneButtonEvents("transport.play");
						// Only in a maximized window is mouse activity flagged after Space.
						if (D3DApp.theApp.WindowState == FormWindowState.Maximized)
							D3DApp.theApp.MouseActivity = true;
					}
					break;
				case System.Windows.Forms.Keys.O:
					break;
				case System.Windows.Forms.Keys.Q:
					break;
				case System.Windows.Forms.Keys.R:
					break;
				default:
					break;
			}
			base.OnKeyDown (sender, e);
		}

		//---------------------------------------------
		public virtual System.Drawing.Rectangle GetFollowRectangle()
		{
			return OriginalRect;
		}
		//---------------------------------------------
		public virtual IAutoPlaybackDVD GetAutoPlaybackPane()
		{
			return null;
		}
		//---------------------------------------------
		public void StopPlaying()
		{
			this.OnStop(this, new System.EventArgs());
			D3DApp.theApp.View.DMXFollowMePane = null;
		}
		//---------------------------------------------
		public virtual void ShowDVDMenu(object button)
		{
			// Replaces the shared static popup menu on every call. The items are added in order:
			// eject, subtitle, audio, angle.
			FlatPopupMenu.thePopMenu = new FlatPopupMenu();
			FlatMenuItem menu = new FlatMenuItem();
			
			FlatPopupMenu.thePopMenu.MenuItems.Add(EjectMenu());
			FlatPopupMenu.thePopMenu.MenuItems.Add(SubpictureMenu());
			FlatPopupMenu.thePopMenu.MenuItems.Add(AudioMenu());
			FlatPopupMenu.thePopMenu.MenuItems.Add(AngleMenu());
			// The button argument must be a UIObject. The menu opens at the top-left corner of the
			// button's ItemRect.
			Rectangle rc = (button as UIObject).ItemRect;
			FlatPopupMenu.thePopMenu.TrackPopupMenu(D3DApp.theApp, 
				FlatMenuAlignment.LeftAlign, FlatMenuAlignment.BottomAlign, rc.Left, rc.Top);
		}
		//---------------------------------------------
		protected virtual FlatMenuItem EjectMenu()
		{
			//Create menu and its items.
			FlatMenuItem ejectMenu = new FlatMenuItem();
			ejectMenu.Text = ResourceManager.theResourceManager.GetString(this.Assembly, "title.eject.button");
			// Eject is enabled only when a source is selected, its info is a CDRom_INFO, and that
			// info's Enable is true.
			bool bEnabled = false;
			PlaySourceControl psc = D3DApp.theApp.PlaySource;
			if(psc.SelectedKey != null)
			{
				PlaySourceControl.Source_INFO cmSourceInfo = psc.GetSourceInfo(psc.SelectedKey);
				PlaySourceControl.CDRom_INFO cmdInfo = cmSourceInfo as  PlaySourceControl.CDRom_INFO;
				if(cmdInfo != null)
					bEnabled = cmdInfo.Enable;
			}
			ejectMenu.Enabled = bEnabled;
			ejectMenu.Click +=new EventHandler(OnEject);
			return ejectMenu;
		}
		//---------------------------------------------
		protected virtual FlatMenuItem SubpictureMenu()
		{
			FlatMenuItem subpictureMenu = new FlatMenuItem();
			subpictureMenu.Text = ResourceManager.theResourceManager.GetString(this.Assembly, "Subtitle");
			// Disabled in the base pane. The same holds for the audio and angle items below, which
			// subclasses can override to enable.
			subpictureMenu.Enabled = false;

			return subpictureMenu;
		}
		//---------------------------------------------
		protected virtual FlatMenuItem AudioMenu()
		{
			FlatMenuItem audioMenu = new FlatMenuItem();
			audioMenu.Text = ResourceManager.theResourceManager.GetString(this.Assembly, "Audio");
			audioMenu.Enabled = false;

			return audioMenu;
		}
		//---------------------------------------------
		protected virtual FlatMenuItem AngleMenu()
		{
			FlatMenuItem angleMenu = new FlatMenuItem();
			angleMenu.Text = ResourceManager.theResourceManager.GetString(this.Assembly, "Angle");
			angleMenu.Enabled = false;

			return angleMenu;
		}

		//---------------------------------------------
		public virtual void OnLanguage(object sender, System.EventArgs e)
		{
		}
		//---------------------------------------------
		public virtual void OnSubtitle(object sender, System.EventArgs e)
		{
		}

		//---------------------------------------
		public virtual void CPRMEventsControl(int CPRM_ERROR)
		{
			return;
		}
		//---------------------------------------------
		private void PlaybackPane_DoubleClick(object sender, System.EventArgs e)
		{
			// Check if the double click is on the player pane.
			Point ptCursorPos = System.Windows.Forms.Cursor.Position;
			// The cursor position is converted from screen coordinates to the app window's client
			// coordinates before hit-testing.
			ptCursorPos = D3DApp.theApp.PointToClient(ptCursorPos);
			if (FindObjectHit(ptCursorPos) is Button)
			{
				Button button = FindObjectHit(ptCursorPos) as Button;
				System.Diagnostics.Debug.WriteLine(String.Format("button={0}, enabled={1}", button.Name, button.Enabled));
				// The object hitted is one of the control buttons on control pane. Discard double click.
				if (button.Enabled)
				{
					// A double click on an enabled button is ignored. A disabled button, or any
					// other hit object, toggles full screen.
					return;
				}
			}
			
			D3DApp.theApp.View.SwitchFullScreenMode();
		}
		//---------------------------------------------
		public void AddVideoStretchMenu(FlatMenuItemList menuList)
		{
			// Each item's Index is its stretch mode number: wide 0, cinema 1, zoom 2. The item
			// whose index equals the stored mode is checked; for example, a stored mode of 1
			// checks cinema. The items are appended to the menuList passed in.
			int iIndexCount = 0;
			FlatMenuItem menu = new FlatMenuItem();
			
			menu.Text = ResourceManager.theResourceManager.GetString(this.Assembly, "transpane.videostretch.wide");
			menu.Style = FlatMenuItemStyle.Check;
			menu.Checked = (iIndexCount == SettingArgu.DVDSetting_Video_Stretch_Mode);
			menu.Index = iIndexCount++;
			menu.Click += new System.EventHandler(this.OnMenuChecked);
			menuList.Add(menu);
			
			menu = new FlatMenuItem();
			menu.Text = ResourceManager.theResourceManager.GetString(this.Assembly, "transpane.videostretch.cinema");
			menu.Style = FlatMenuItemStyle.Check;
			menu.Checked = (iIndexCount == SettingArgu.DVDSetting_Video_Stretch_Mode);
			menu.Index = iIndexCount++;
			menu.Click += new System.EventHandler(this.OnMenuChecked);
			menuList.Add(menu);
			
			menu = new FlatMenuItem();
			menu.Text = ResourceManager.theResourceManager.GetString(this.Assembly, "transpane.videostretch.zoom");
			menu.Style = FlatMenuItemStyle.Check;
			menu.Checked = (iIndexCount == SettingArgu.DVDSetting_Video_Stretch_Mode);
			menu.Index = iIndexCount++;
			menu.Click += new System.EventHandler(this.OnMenuChecked);
			menuList.Add(menu);
		}

		private void OnMenuChecked(object sender, System.EventArgs e)
		{
			FlatMenuItem menu = sender as FlatMenuItem;
			if(menu != null)
			{
				// The clicked item's Index becomes the saved mode, so choosing zoom stores 2. A
				// BasicPlayer then reapplies the stretch mode and shows the item's text as an
				// overlay.
				SettingArgu.DVDSetting_Video_Stretch_Mode = menu.Index;
				if(D3DApp.theApp.player != null && D3DApp.theApp.player is BasicPlayer)
				{
					((BasicPlayer)D3DApp.theApp.player).InitializeStretchMode();
					((BasicPlayer) D3DApp.theApp.player).ShowOverlay(menu.Text);
				}
			}						
		}

		private void OnEject(object sender, System.EventArgs e)
		{
			if(D3DApp.theApp.player != null && D3DApp.theApp.player is BasicPlayer)
				(D3DApp.theApp.player as BasicPlayer).ShowOverlay(ResourceManager.theResourceManager.GetString(this.Assembly, "title.eject.button"));
			// The menu item that calls this is enabled only when SelectedKey is non-null. The key
			// is cut at its first backslash, so "E:\Video" becomes "E:".
			string drive = D3DApp.theApp.PlaySource.SelectedKey;
			int pos = drive.IndexOf("\\");
			if(pos != -1)
				drive = drive.Substring(0, pos);

			// Errors from the eject call are swallowed. The finally block releases the COM object
			// whether or not the eject succeeded.
			DVDDriveControlLib.DriveControlClass dc = null;
			try
			{
				dc = new DVDDriveControlLib.DriveControlClass();
				dc.Eject(drive);
			}
			catch
			{
			}
			finally
			{
				if (dc != null && System.Runtime.InteropServices.Marshal.IsComObject(dc)) System.Runtime.InteropServices.Marshal.ReleaseComObject(dc);
			}
		}

		//---------------------------------------------
		public override void ResizeSelf(ResizeEngine scaler)
		{
			// The scaler is not used; the rect is taken from the view's video playback area.
			m_itemRect = D3DApp.theApp.View.GetVideoPlaybackItemRect();
		}
	}
}
#endregion

#region File: AudioPlaybackPane.cs
namespace CommonUIManaged.UIObjects
{
	public class AudioPlaybackPane : PlaybackPane
	{
		/// <summary>
		/// Assigned through Player. Play calls Player.Play without a null check, so Player must be
		/// set before Play is called. The other handlers skip their call when it is null.
		/// </summary>
		private AudioPlayer m_player;
		//-------------------------------------
		public AudioPlaybackPane(UIObject parent, XmlNode node, int iAssembly) : base(parent, node, iAssembly)
		{
		}
		//-------------------------------------
		public AudioPlayer Player
		{
			get {return m_player;}
			set {m_player = value;}
		}
		//-------------------------------------
		public override void Play()
		{
			base.Play ();
			Player.Play();
		}
		//-------------------------------------
		public override void OnPlay(object sender, System.EventArgs e)
		{
			base.OnPlay (sender, e);
		}
		//---------------------------------------------
		public override void OnStop(object sender, System.EventArgs e)
		{
			if (m_player != null)
			{
				m_player.Stop();
			}
		}
		//---------------------------------------------
		public override void OnPause(object sender, System.EventArgs e)
		{
			if (this.m_player != null)
			{
				m_player.Pause();
			}
		}
		//-------------------------------------
		protected override void Destroy()
		{
			// The player is stopped and dropped before the base Destroy restores app state.
			if (m_player != null)
			{
				m_player.Stop();
				m_player = null;
			}
			
			base.Destroy();
		}
		//-------------------------------------
		public override void OnPrevTrack(object send, System.EventArgs e)
		{
			if (this.m_player != null)
				this.m_player.PrevTrack();
		}
		//-------------------------------------
		public override void OnNextTrack(object send, System.EventArgs e)
		{
			if (this.m_player != null)
				this.m_player.NextTrack();
		}
	}
}
#endregion

#region File: CDCollectionIsNullException.cs
namespace CommonUIManaged.UIObjects
{
	public class CDCollectionIsNullException : System.Exception
	{
		/// <summary>
		/// With no arguments the exception uses a fixed message.
		/// </summary>
		public CDCollectionIsNullException() : this("CDCollecion is empty")
		{
		}

		public CDCollectionIsNullException(string strMessage) : base(strMessage)
		{
		}

		public CDCollectionIsNullException(string strMessage, Exception exInner) : base(strMessage, exInner)
		{
		}
	}
}
#endregion

#region File: TrackArgs.cs
namespace CommonUIManaged.UIObjects
{
	public class TrackArgs : EventArgs
	{
		private MediaTrack m_track;
		public TrackArgs(AudioPlayerLib.IWMPMedia item)
		{
			// The media item is wrapped into a MediaTrack once, when the arguments are built.
			m_track = new MediaTrack(item);
		}
		public MediaTrack Track
		{
			get {return m_track;}
		}
	}
}
#endregion

#region File: WelranoAudioPlayer.cs
namespace CommonUIManaged.UIObjects
{
	public class WelranoAudioPlayer : AxSonicAudioPlayer
	{
		public void CreateImmediately()
		{
			// Exposes the protected CreateHandle so that the control's window handle can be
			// created on demand, without waiting for the control to be shown.
			base.CreateHandle();
		}
	}
}
#endregion
