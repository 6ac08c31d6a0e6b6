/*
 * Plays discs, video files and interactive disc content by driving one lazily created BasicPlayer
 * or, for interactive content, the active IAPlaybackPane. PlayDisc asks
 * PlaySourceControl.GetDriveInfo for the disc type and proceeds only for DVD_VIDEO, VCD_VIDEO_CD
 * or _MEDIA_NG_; it then either hands the drive to the IA pane or creates or reuses the player.
 * The fields m_player, m_nCurrentPlaybackType, m_nCurrentDiscType and m_bReady are shared by all
 * members. Stop disposes the player and resets both type fields, so the next play call builds a
 * fresh player. Most transport and query members forward to m_player and return 0 or false when
 * none exists.
 */
using System;
using System.IO;
using System.Windows.Forms;

using CommonUIManaged;
using CommonUIManaged.Utility;
using CommonUIManaged.Engine;
using CommonUIManaged.PlugIn;
using CommonUIManaged.UIObjects;

using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

using AxSHDocVw;
using SHDocVw;


using MessageBox = CommonUIManaged.UIObjects.MessageBox;


namespace VelmeNix
{
	/// <summary>
	/// Controls playback of discs, video files and interactive disc content.
	/// </summary>
	public class VideoPlaybackControl
	{
		/// <summary>
		/// Decides where transport commands go: IAContent sends Play, Pause and Stop to the current
		/// pane, while the other values use m_player.
		/// </summary>
		public enum PlaybackType
		{
			UnDefine	= 0,
			VideoFile	= 1,
			Disc		= 2,
			IAContent	= 3
		}

		/// <summary>
		/// Null until CreatePlayer runs, and set back to null by Stop after disposal, so nearly
		/// every member checks it first.
		/// </summary>
		BasicPlayer					m_player;	//multi format player
		Pane						m_nParentPane = null;
		/// <summary>
		/// Set true when a player is created or IA playback starts, and cleared first thing in
		/// Stop.
		/// </summary>
		bool						m_bReady = false; //for create player indicator
		/// <summary>
		/// Cached path; the Path getter overwrites it with the player's path whenever a player
		/// exists.
		/// </summary>
		string						m_nPath = null;
		/// <summary>
		/// Written by IsIADVD only when detection returns a non-null URL, and read by PlayDisc when
		/// it starts the IA pane.
		/// </summary>
		string						m_szIAParsedUrl;
		/// <summary>
		/// Reset to _UN_DETERMINED_ at the start of each PlayDisc call and again in Stop.
		/// </summary>
		BelleNex.DISC_TYPE	m_nCurrentDiscType	= BelleNex.DISC_TYPE._UN_DETERMINED_;
		PlaybackType				m_nCurrentPlaybackType	= PlaybackType.UnDefine;

		public VideoPlaybackControl(Pane parentPane)
		{
			m_nParentPane = parentPane;
			// Lets theApp_MediaRemoved stop playback when the drive matching Path is removed.
			D3DApp.theApp.MediaRemoved += new D3DApp.MediaRemovedHandler(theApp_MediaRemoved);
		}

		protected void OnNewMediaArrived(object sender, string szDrive)
		{
			// Auto-play runs only when the setting equals 1.
			if(SettingArgu.DVDSetting_Option_AutoPlay == 1)
			{
				Stop(); // Stop before choose a new drive
				PlayDisc(szDrive);
			}
		}

		public bool bReady	{get {return m_bReady;}}
		public	bool Busy {
			get {
				bool nBusy = false;
				if(m_player!=null)
				{
					nBusy = m_player.Busy;
				}
				return nBusy;
			}
		}
		public	string 	Path{
			get{
				// Reading Path has a side effect: it refreshes m_nPath from the player. After Stop
				// both are null, so Path returns null.
				if(m_player != null)
					m_nPath = m_player.Path;

				return m_nPath;
			}
		}
		public BelleNex.DISC_TYPE CurrentDiscType
		{
			get{return m_nCurrentDiscType;}
		}

		/// <summary>
		/// Create dvd/avc player
		/// </summary>
		private void CreatePlayer(PlaybackType type)
		{
			// Loads the player definition from XML through ResourceManager and sizes its output to
			// the view's original rect. For UnDefine or IAContent the switch leaves m_player
			// unchanged. Any exception is swallowed and resets both type fields, and m_bReady
			// stays unset because its assignment comes after the switch.
			try
			{
				switch(type)
				{
					case PlaybackType.VideoFile:
						m_player = ResourceManager.theResourceManager[0].CreateObjectFromFile(m_nParentPane, "VideoFilePlayer.xml") as BasicPlayer;
						m_player.VideoPlaybackOutputRect = D3DApp.theApp.View.OriginalRect;
						break;
					
					case PlaybackType.Disc:
						m_player = ResourceManager.theResourceManager[0].CreateObjectFromFile(m_nParentPane, "DiscPlayer.xml") as BasicPlayer;
						m_player.VideoPlaybackOutputRect = D3DApp.theApp.View.OriginalRect;
						break;
				} // switch

				m_nCurrentPlaybackType = type;
				m_bReady = true;

				// Show the media Toolbar 
				D3DApp.theApp.View.ShowToolbars();
				// Called after the type is recorded, so the video-stretch button sees Disc or
				// VideoFile.
				UpdateButtonState(true);
			}
			catch
			{
				m_nCurrentPlaybackType	= PlaybackType.UnDefine;
				m_nCurrentDiscType		= BelleNex.DISC_TYPE._UN_DETERMINED_;
			}
		}

		/// <summary>
		/// Enables video stretch only when bEnable is true and the type is Disc or VideoFile. For
		/// example, IAContent with bEnable true gives a disabled stretch button. It then shows or
		/// hides the control pane lines to match bEnable.
		/// </summary>
		private void UpdateButtonState(bool bEnable)
		{
			App.DMXView view = DMXApp.theDMXApp.View as App.DMXView;

			if(view != null)
			{
				// Video stretch
				bool bEnableMode = ((m_nCurrentPlaybackType == PlaybackType.Disc) || (m_nCurrentPlaybackType == PlaybackType.VideoFile));
				view.ControlPane.SetPlayerButtonStatus("transport.videostretch", !bEnable ?	false: bEnableMode, true);			}

			(D3DApp.theApp.View as App.DMXView).ControlPane.ShowLines(bEnable);
		}

		/// <summary>
		/// Returns true only when Content_Detect yields a non-null, non-empty enhanced URL for the
		/// drive. Any exception yields false.
		/// </summary>
		private bool IsIADVD(string path)
		{
			bool retVal = false;

			try
			{
				Content_Detect cd = new Content_Detect();
				cd.SetEnchancedDrive(path);

				int aspect = 0; //enhanced contents aspect ratio 0:unknown, 1:320x240, 2:640x480

				string parsedUrl = cd.EnhancedURL(ref aspect, ref aspect);

				// An empty URL is still stored here even though the method returns false.
				if(parsedUrl != null)
				{
					m_szIAParsedUrl = parsedUrl; // let's use the member veriable for convenience at the rest of function
				}

				retVal = ((parsedUrl != null) && (parsedUrl.Length > 0));

			}
			catch
			{
			}

			return retVal;
		}

		// return true: play IA content
		private bool bPlayIA(string path)
		{
			bool playIA = false; 

			// Without IA support the setting is never consulted and the disc plays as ordinary
			// video.
			if(D3DApp.theApp.IsIASupporting == false)
				return false;

			// Deactivated never plays IA, Activated relies on detection, and UserSelect runs
			// detection and then asks the user. Any other setting value matches no case and
			// returns false.
			switch(SettingArgu.GeneralSetting_DVDPlayer_InteractualContents)
			{
				case (int)SettingArgu.InterActiveContents.Deactivated: // setting option is set to 'Deactivated'
					playIA = false;
					break;

				case (int)SettingArgu.InterActiveContents.Activated: // setting option is set to 'Activated'
					playIA = IsIADVD(path);
					break;
					 
				case (int)SettingArgu.InterActiveContents.UserSelect : // setting option is set to 'Prompt'
					if(IsIADVD(path))
					{
						// pop up window to confirm
						string caption	 = ResourceManager.theResourceManager.GetString(0, @"interactual.prompt.caption");
						string message	 = ResourceManager.theResourceManager.GetString(0, @"text.interactual.prompt.message");
						// A Yes/No box with a checkbox, whose button texts are replaced from
						// resources below.
						MessageBox mbox	 = new MessageBox(message, caption, MessageBox.DMXMessageBoxButtons.Yes | MessageBox.DMXMessageBoxButtons.No | MessageBox.DMXMessageBoxButtons.CheckBox, null, 0);

						// Customize the Yes/No button text
						string strYes	 = ResourceManager.theResourceManager.GetString(0, "title.play.pc.button");
						string strNo	 = ResourceManager.theResourceManager.GetString(0, "title.play.dvd.movie");
						string strCheck  = ResourceManager.theResourceManager.GetString(0, "check.no.ask");
						mbox.SetButtonText(MessageBox.DMXMessageBoxButtons.Yes, strYes);
						mbox.SetButtonText(MessageBox.DMXMessageBoxButtons.No, strNo);
						mbox.SetButtonText(MessageBox.DMXMessageBoxButtons.CheckBox, strCheck);

						DialogResult ret = mbox.Show();

						if(ret == DialogResult.Yes)
						{
							playIA = true;
						}
						else if(ret== DialogResult.No)
						{
							playIA = false;
						}
						else
						{
							// Any result other than Yes or No returns false at once and leaves the
							// setting unchanged, even if the checkbox was ticked.
							return playIA;
						}

						// A ticked checkbox stores the choice as Activated or Deactivated, so
						// later discs skip the prompt.
						if (mbox.CheckEnable() == true)
						{
							if (playIA == true)
							{
								SettingArgu.GeneralSetting_DVDPlayer_InteractualContents = (int)SettingArgu.InterActiveContents.Activated; //activate him
							}
							else
							{
								SettingArgu.GeneralSetting_DVDPlayer_InteractualContents = (int)SettingArgu.InterActiveContents.Deactivated; //deactivate him
							}
						}
					}
					else
					{
						playIA = false;
					}
					break;
			}
		return playIA;		
		}

		/// <summary>
		/// Play dvd/video 
		/// </summary>
		public void PlayDisc(string path, PlayType playtype)
		{
			// TitleRequested goes through the single-argument overload, which includes the IA
			// check and the invalid-disc message. Other play types skip both, and an unsupported
			// disc is silently ignored.
			if(playtype == PlayType.TitleRequested)
			{
				PlayDisc(path);
				return;
			}

			// Reset before the probe so a type left over from an earlier disc cannot pass the
			// check below.
			m_nCurrentDiscType		= BelleNex.DISC_TYPE._UN_DETERMINED_;
			string mediaInfo		= null;
			
			PlaySourceControl.GetDriveInfo(path, ref m_nCurrentDiscType, ref mediaInfo);

			if(m_nCurrentDiscType == BelleNex.DISC_TYPE.DVD_VIDEO || 
				m_nCurrentDiscType == BelleNex.DISC_TYPE.VCD_VIDEO_CD || 
				m_nCurrentDiscType == BelleNex.DISC_TYPE._MEDIA_NG_)
			{
				m_nPath = path;

				if(m_nCurrentDiscType == BelleNex.DISC_TYPE.DVD_VIDEO)
				{
					// Update the display for the title pane
					string driveName = DriverInfo.GetDriveName(path); 
					if (driveName != null)
						VelmeNix.Panes.TransPane.label.Name = driveName;
				}
			
				// An existing player is reused, and one is created only when none exists, for
				// example after Stop.
				if(m_player == null)
				{
					CreatePlayer(PlaybackType.Disc);
				}
				
				m_player.Path = path;
				m_player.Play();
			}
		}

		/// <summary>
		/// Play dvd/video 
		/// </summary>
		public void PlayDisc(string path)
		{
			// Same probe as the overload above. Here, though, an unsupported disc leads to a
			// message and Stop.
			m_nCurrentDiscType		= BelleNex.DISC_TYPE._UN_DETERMINED_;
			string mediaInfo		= null;
			
			PlaySourceControl.GetDriveInfo(path, ref m_nCurrentDiscType, ref mediaInfo);

			if(m_nCurrentDiscType == BelleNex.DISC_TYPE.DVD_VIDEO || 
			   m_nCurrentDiscType == BelleNex.DISC_TYPE.VCD_VIDEO_CD || 
			   m_nCurrentDiscType == BelleNex.DISC_TYPE._MEDIA_NG_)
			{
				m_nPath = path;

				// The IA decision comes before any player work. bPlayIA may show a prompt, and
				// through IsIADVD it sets the m_szIAParsedUrl read below.
				if(bPlayIA(path) == true) // Play IA content
				{
					// Activates the pane defined in IAPlayer.xml and passes it the drive and the
					// detected URL.
					IAPlaybackPane iaContentsPane = D3DApp.theApp.SetActivePanePlugin("IAPlayer.xml", 0) as IAPlaybackPane;
				
					iaContentsPane.Drive = path;
					iaContentsPane.Path	= m_szIAParsedUrl;
					iaContentsPane.Play();
				
					// m_player is left untouched; this type makes Play, Pause and Stop route to
					// the current pane.
					m_nCurrentPlaybackType = PlaybackType.IAContent;
					m_bReady = true;
					UpdateButtonState(true);
					return;
				}

				// NOT IA CONTENT
				if(m_nCurrentDiscType == BelleNex.DISC_TYPE.DVD_VIDEO)
				{
					// Update the display for the title pane
					string driveName = DriverInfo.GetDriveName(path); 
					if (driveName != null)
						VelmeNix.Panes.TransPane.label.Name = driveName;
				}

				if(m_player == null)
				{
					CreatePlayer(PlaybackType.Disc);
				}
				
				m_player.Path = path;
				m_player.Play();

			}
			else
			{
				// Not a valid DVD
				string message = ResourceManager.theResourceManager.GetString(0, @"folder.invalid.dvdcontent");
				// Reports an unsupported disc and then calls Stop, which disposes any player and
				// disables the buttons.
				MessageBox mbox  = new MessageBox(message, null, MessageBox.DMXMessageBoxButtons.Okay, null, 0);
				mbox.Show();
				Stop();
			}

		}

		/// <summary>
		/// Play Files 
		/// </summary>
		public void PlayList(string[] playlist)
		{
			// Creates a VideoFile player only when none exists; otherwise the list goes to
			// whatever player is present.
			if(m_player == null)
			{
				CreatePlayer(PlaybackType.VideoFile);
			}
			m_player.PlayList(playlist);
		}

		/// <summary>
		/// Play 
		/// </summary>
		public void Play()
		{
			// IA playback resumes only while an IAPlaybackPane is current. Otherwise the state
			// resets to UnDefine, so later commands take the m_player path.
			if(m_nCurrentPlaybackType == PlaybackType.IAContent)
			{
				if(D3DApp.theApp.View.CurrentPane is IAPlaybackPane)
				{
					D3DApp.theApp.View.CurrentPane.OnPlay(null, null);	
				}
				else
				{
					m_nCurrentPlaybackType	= PlaybackType.UnDefine;
					m_nCurrentDiscType		= BelleNex.DISC_TYPE._UN_DETERMINED_;
				}
			}
			else
			{
				if(m_player != null)
					 m_player.Play();		
			}

		}

		/// <summary>
		/// Stop
		/// </summary>
		public void Stop()
		{
			// Marks the control not ready before tearing anything down.
			m_bReady = false;

			if(m_nCurrentPlaybackType == PlaybackType.IAContent)
			{
				m_nPath = null;

				// The IA pane is stopped only while it is current and busy.
				if(D3DApp.theApp.View.CurrentPane is IAPlaybackPane && D3DApp.theApp.View.CurrentPane.bBusy)
				{
					D3DApp.theApp.View.CurrentPane.OnStop(null, null);	
				}
			}
			else if(m_player != null)
			{
				m_nPath = null;
				// Stop, RemoveChild and Dispose each sit in their own try, so a failure in one
				// does not skip the rest, and m_player is always nulled.
				try
				{
					m_player.Stop();				
				}
				catch
				{ }
				
				try
				{
					if( m_nParentPane != null )
					{
						m_nParentPane.RemoveChild(m_player); //leave the parent before disposing it
					}
				}
				catch
				{ }

				try
				{
					m_player.Dispose();
				}
				catch
				{ }

				m_player = null;			 
			}

			// Reset in both branches, so the buttons are disabled against an UnDefine type.
			m_nCurrentPlaybackType	= PlaybackType.UnDefine;
			m_nCurrentDiscType		= BelleNex.DISC_TYPE._UN_DETERMINED_;
			UpdateButtonState(false);
		}

		/// <summary>
		/// Pause
		/// </summary>
		public void Pause()
		{
			// A pause request while the app already reports the paused state is not forwarded.
			if(D3DApp.theApp.CurrentState.DMXExperience.PlayState == (int)PlayStates.dpsPaused)
			{
				return;
			}

			if(m_nCurrentPlaybackType == PlaybackType.IAContent)
			{
				D3DApp.theApp.View.CurrentPane.OnPause(null, null);	
			}
			else
			{
				if(m_player != null)
					m_player.Pause();						
			}
		}

		/// <summary>
		/// Next
		/// </summary>
		public void Next()
		{
			if(m_player != null)
				m_player.Next();					
		}

		/// <summary>
		/// Prev
		/// </summary>
		public void Prev()
		{
			if(m_player != null)
				m_player.Prev();				
		}

		/// <summary>
		/// Fast Forward
		/// </summary>
		public void FF()
		{
			if(m_player != null)
			{
				// Takes the forward rate from the player's rate table and applies it through
				// PlaybackRate.
				PlaybackRate(m_player.RateInfo.GetForwardRate());
			}
		}

		/// <summary>
		/// Rewind 
		/// </summary>
		public void Rew()
		{
			if(m_player != null)
			{
				PlaybackRate(m_player.RateInfo.GetBackRate());
			}
		}

		/// <summary>
		/// ChangeSpeedRate
		/// </summary>
		/// <param name="delta"></param>
		/// <param name="fullSpeed"></param>
		public void ChangeSpeedRate(int delta, bool fullSpeed)
		{
			if(m_player == null)
				return;

			RateInfoClass.RateInfo nPlayFormat;

			// Only the sign of delta matters: positive steps to the next rate, and zero or
			// negative steps to the previous one.
			if(delta > 0)
			{
				nPlayFormat = m_player.RateInfo.GetNextRate(fullSpeed);
			}
			else
			{
				nPlayFormat = m_player.RateInfo.GetPrevRate(fullSpeed);
			}

			PlaybackRate(nPlayFormat);
		}

		/// <summary>
		/// Change volume
		/// </summary>
		/// <param name="delta"></param>
		public void ChangeVolume(int delta)
		{
			// Each call raises one remote-control volume event whatever the size of delta; zero
			// counts as up.
			if(delta<0)
			{
				D3DApp.theApp.View.RaiseRemoteControlEvent(D3DApp.theApp.View, RemoteKeys.VolumeDown);
			}
			else
			{
				D3DApp.theApp.View.RaiseRemoteControlEvent(D3DApp.theApp.View, RemoteKeys.VolumeUp);
			}
			
		}

		/// <summary>
		/// Expects a non-null m_player, which every caller checks. A positive rateValue
		/// fast-forwards; zero or negative plays backwards at the absolute value, so -4 calls
		/// PlayBackwards(4). On failure the rate table is rolled back, and the overlay then shows
		/// whatever rate is current.
		/// </summary>
		private void PlaybackRate(RateInfoClass.RateInfo item)
		{
			try
			{
				if(item.rateValue > 0)
				{
					m_player.FastForward(item.rateValue);
				}
				else
				{
					m_player.PlayBackwards(Math.Abs(item.rateValue));
				}
			}
			catch
			{
				//restore previous playrate
				m_player.RateInfo.RollbackRateInfo();
			}

			m_player.ShowOverlay(m_player.RateInfo.GetCurrentRate().rateName);

		}

		/// <summary>
		/// Menu
		/// </summary>
		public void Menu()
		{
			if(m_player!=null)
				m_player.Menu();
		}

		/// <summary>
		/// Language Menu
		/// </summary>
		public void LanguageMenu()
		{
			if(m_player!=null)
				m_player.LanguageMenu();
		}

		/// <summary>
		/// Subtitle Menu
		/// </summary>
		public void SubtitleMenu()
		{
			if(m_player!=null)
				m_player.SubtitleMenu();
		}

		/// <summary>
		/// Resize
		/// </summary>
		/// <param name="scaler"></param>
		public void ResizeVideoControl(ResizeEngine scaler)
		{
			if(m_player != null)
				m_player.UpdateVideoOutputRect(scaler);
		}

		/// <summary>
		/// Reset SMP
		/// </summary>
		public void ResetSMP()
		{
			if(m_player != null)
				m_player.ResetSMP();
		}

		/// <summary>
		/// stop play
		/// </summary>
		public void Destroy()
		{
			// Only stops the player. Unlike Stop, it leaves the player attached, undisposed and in
			// place, and the state fields unchanged.
			if(m_player!=null)
				m_player.Stop();
		}

		private void theApp_MediaRemoved(object sender, string driveLetter)
		{
			// Exact string comparison against the Path getter, which refreshes from the player
			// first.
			if(driveLetter == Path)
			{
				Stop();
			}
		}

		public void SelectButtonAndActivate(int inputNum)
		{
			if(m_player != null)
				m_player.SelectButtonAndActivate(inputNum);		
		}

		/// <summary>
		/// Get the total number of subpictures
		/// </summary>
		/// <returns></returns>
		public int TotalNumSubpicture()
		{
			if(m_player != null)
				return m_player.TotalNumSubpicture();
			// With no player, counts and IDs read as 0 and states as false, here and in the
			// queries below.
			return 0;
		}

		/// <summary>
		/// get subpicture stream id by indext
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public int GetSubpictureIDByIndex(int index)
		{
			if(m_player != null)
				return m_player.GetSubpictureIDByIndex(index);
			return 0;
		}
		/// <summary>
		/// get subpicture state
		/// </summary>
		public bool SubpictureState
		{
			set 
			{
				if(m_player != null)
					m_player.SubpictureState = value;			
			}
			get
			{
				if(m_player != null)
					return m_player.SubpictureState;	
				return false;
			}
		}

		public bool GetSubpictureState(int index)
		{
			if(m_player != null)
				return m_player.GetSubpictureState(index);
			return false;
		}

		/// <summary>
		/// get/set current subpicture language index
		/// </summary>
		public int CurrentSubpictureIndex
		{
			set 
			{
				if(m_player != null)
					m_player.CurrentSubpictureIndex = value;			
			}
			get
			{
				if(m_player != null)
					return m_player.CurrentSubpictureIndex;		
				return 0;	 
			}
		}

		/// <summary>
		/// Get / set current audio channel for vcd2.0
		/// </summary>
		public int CurrentVCDAudioChannel
		{
			set 
			{
				if(m_player != null)
					m_player.CurrentVCDAudioChannel = value;			
			}
			get
			{
				if(m_player != null)
					return m_player.CurrentVCDAudioChannel;		
				return 0;	 
			}
		}

		/// <summary>
		/// get total number of audio streams
		/// </summary>
		/// <returns></returns>
		public int TotalNumAudio()
		{
			if(m_player != null)
				return m_player.TotalNumAudio();
			return 0;				
		}

		/// <summary>
		/// Get audio state
		/// </summary>
		/// <returns></returns>
		public bool GetAudioState(int index)
		{
			if(m_player != null)
				return m_player.GetAudioState(index);
			return false;				
		}

		/// <summary>
		/// get audio stream id by index
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public int GetAudioIDByIndex(int index)
		{
			if(m_player != null)
				return m_player.GetAudioIDByIndex(index);
			return 0;				
		}
		
		/// <summary>
		/// get / set current audio language index
		/// </summary>
		public int CurrenAudioLanguageIndex 
		{
			set 
			{
				if(m_player != null)
					m_player.CurrenAudioLanguageIndex = value;					
			}
			get
			{
				if(m_player != null)
					return m_player.CurrenAudioLanguageIndex;					
				return 0;
			}
		}

		/// <summary>
		/// set / get audio language option
		/// </summary>
		public int AudioLanguage 
		{
			set 
			{
				if(m_player != null)
					m_player.AudioLanguage = value;					
			}
			get
			{
				if(m_player != null)
					return m_player.AudioLanguage;					
				return 0;
			}
		}

		/// <summary>
		/// get total number of dvd angle streams
		/// </summary>
		/// <returns></returns>
		public int TotalNumAngle()
		{
			if(m_player != null)
				return m_player.TotalNumAngle();
			return 0;				
		}

		/// <summary>
		/// get/set current dvd angle 
		/// </summary>
		public int CurrentAngleIndex 
		{
			set 
			{
				if(m_player != null)
					m_player.CurrentAngleIndex = value;					
			}
			get
			{
				int retVal = 0;
				if(m_player != null)
					retVal = m_player.CurrentAngleIndex;					
				return retVal;
			}
		}

		public bool GetForwardRateByIndex(int index, ref RateInfoClass.RateInfo info)
		{
			// Passes false as the second argument, where ChangeForwardRate passes true for the
			// same lookup.
			if(m_player!=null)
				return m_player.RateInfo.GetForwardRateByIndex(index, false, ref info);
			else
				return false;
		}

		public bool GetBackRateByIndex(int index, ref RateInfoClass.RateInfo info)
		{
			if(m_player!=null)
				return m_player.RateInfo.GetBackRateByIndex(index, false, ref info);
			else
				return false;
		}

		public bool GetCurrentRate(ref RateInfoClass.RateInfo info)
		{
			if(m_player!=null)
			{
				// info is overwritten only when a player exists; otherwise it stays as the caller
				// passed it.
				info = m_player.RateInfo.GetCurrentRate();
				return true;
			}
			else
				return false;
		}

		public void ChangeForwardRate(int index)
		{
			if(m_player == null)
				return;

			RateInfoClass.RateInfo nFormat = new RateInfoClass.RateInfo();

			// The rate is applied only when the index lookup succeeds; otherwise nothing changes.
			if(m_player.RateInfo.GetForwardRateByIndex(index, true, ref nFormat))
			{
				PlaybackRate(nFormat);
			}
		}

		public void ChangeBackRate(int index)
		{
			if(m_player == null)
				return;

			RateInfoClass.RateInfo nFormat = new RateInfoClass.RateInfo();

			if(m_player.RateInfo.GetBackRateByIndex(index, true, ref nFormat))
			{
				PlaybackRate(nFormat);
			}
		}
	}
}
