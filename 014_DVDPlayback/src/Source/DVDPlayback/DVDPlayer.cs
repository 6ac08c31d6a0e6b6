/*
 * Runs disc playback for DVD, HD DVD and BDAV discs on top of VideoDiscPlayer by setting up the
 * texture player control from saved settings and reacting to its events. Setup runs once per
 * start: PreInit attaches the window and audio output, InitPlayer applies buttons, captions,
 * parental level, languages and picture values, and both are gated by m_bFirstRun, which Stop sets
 * back. Domain events drive an auto-repeat scheme that saves a bookmark when a title starts and
 * jumps back to it if playback sits in the title menu. BDAV calls read the directory chosen by
 * SelectDirectory. Several modal dialogs raise the application's DialogActived flag while open.
 */
using System.Runtime.InteropServices;
using System;
using System.Text;
using CommonUIManaged;
using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;
using CommonUIManaged.Utility;
using VelmeNix.Controls;
using System.Xml;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Threading;
using System.Collections.Specialized;
using BelleNex;
using System.Drawing;
using MessageBox = CommonUIManaged.UIObjects.MessageBox;

namespace DVDPlayback.Controls
{
using Utility = CommonUIManaged.Utility;
	public class DVDPlayer : VideoDiscPlayer
	{
		/// <summary>
		/// Compared with the error value passed to the player's error event to pick out the audio
		/// decoding failure handled in axTexturePlayer_event_RavisentError.
		/// </summary>
		const int DTS_ERROR_CODE = (unchecked((int)0xE0000003));

		/// <summary>
		/// Set from outside through ResumePlay; when true, OnBookmark skips the resume setting and
		/// resumes without asking.
		/// </summary>
		private bool m_nResumePlay = false;
		/// <summary>
		/// True when the start did not resume from a bookmark; InitializeLanguage only forces the
		/// preferred audio language in that case, so a resumed session keeps its stream.
		/// </summary>
		private bool m_bResetFeatures = true;
		/// <summary>
		/// Gates PreInit and InitPlayer so their setup runs once per start; InitPlayer clears it
		/// and Stop sets it again.
		/// </summary>
		private bool m_bFirstRun = true;
		/// <summary>
		/// Raised when the user accepts changing the disc region, so whoever handles the pane
		/// change can tell a replay was asked for.
		/// </summary>
		private bool m_bReplay = false;
		private bool m_bStoped = false;
		/// <summary>
		/// Lets DoPlay offer a BDAV resume only on the first play after construction or Stop.
		/// </summary>
		private bool m_bBDAVFirstRun = true;

		AudioCommonSetting audioSetting = null;

		/// <summary>
		/// One-shot timer started on a repeat visit to the title menu; its callback and Destroy
		/// both dispose it.
		/// </summary>
		private System.Threading.Timer titleMenuTimer = null;
        /// <summary>
        /// m_bRepeat is set once an auto-repeat bookmark has been saved; m_bMenuPass marks that the
        /// title menu was seen since the last save.
        /// </summary>
        private bool m_bRepeat = false;
        private bool m_bMenuPass = false;
		/// <summary>
		/// Last domain reported by the player; TimerProc reads it on a thread-pool thread to see if
		/// the title menu is still showing.
		/// </summary>
		private int m_nCurrentDomain = 0;

		/// <summary>
		/// Directory picked by SelectDirectory; null until then, and every BDAV playlist and audio
		/// call checks or depends on it.
		/// </summary>
		private BDAVDirectory m_nCurrentDir = null;
		/// <summary>
		/// Playlist count of the current directory, used as the upper bound for the 1-based
		/// playlist numbers.
		/// </summary>
		private uint m_BDAVPlayListCount = 0;
		/// <summary>
		/// Zero-based index of the chosen audio stream in the current BDAV playlist; reset to 0
		/// when a playlist starts.
		/// </summary>
		private uint m_nBDAV_AudioIndex = 0;

        /// <summary>
        /// GDI call used by SaveBDAVThumb to release the bitmap handle after its pixels have been
        /// copied.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject(IntPtr hObject); 
		
		public BDAVDirectory CurrentBDAVDirectory
		{
			get
			{
				return m_nCurrentDir;
			}
		}

		public uint CurrentBDAVAudio
		{
			get
			{
				return m_nBDAV_AudioIndex;
			}
		}

        /// <summary>
        /// Cycles to the next audio stream of the current BDAV playlist and makes it current,
        /// wrapping past the last one. With AudioNumber 3 the index goes 0, 1, 2, 0. Returns null
        /// when no directory is selected, the playlist has one stream or fewer, or GetAudio yields
        /// nothing; in the last case the index has already moved.
        /// </summary>
        public BDAVAudio NextBDAVAudio()
        {
			if (m_nCurrentDir == null) return null;
			BDAVPlayList playlist = m_nCurrentDir.CurrentPlayList;
			if (playlist != null && playlist.AudioNumber > 1)
			{	
				m_nBDAV_AudioIndex++;
				if (m_nBDAV_AudioIndex >= playlist.AudioNumber)
				{
					m_nBDAV_AudioIndex = 0;
				}
				
				BDAVAudio audio = playlist.GetAudio(m_nBDAV_AudioIndex);
				if (audio != null)
				{
					playlist.CurrentAudio = audio;

					return audio;
				}
			}

			return null;
        }
		
		public bool bFirstRun
		{
			get
			{
				return m_bFirstRun;
			}
		}

		public bool bReplay
		{
			get
			{
				return m_bReplay;
			}
		}

		/// <summary>
		/// Reads the player's picture control flags, giving 0 when there is no player or the read
		/// throws.
		/// </summary>
		public int PictureControlFlag
		{
			get
			{
				int flags = 0;
				try
				{
					if (axTexturePlayer != null)
					{
						flags = axTexturePlayer.PictureControl.Flags;
					}
				}
				catch (Exception ex)
				{
				}

				return flags;
			}
		}

		public bool ResumePlay
		{
			set
			{
				m_nResumePlay = value;
			}
		}

		/// <summary>
		/// The bookmark file is set before the event handlers are wired, so it is in place before
		/// the player can raise any event.
		/// </summary>
		public DVDPlayer(UIObject parent, XmlNode node, int iAssembly)
			: base(parent, node, iAssembly)
		{
			
			InitBookMark();
			axTexturePlayer.event_domain += new ISonicTexturePlayerEvents_event_domainEventHandler(axTexturePlayer_domain);
			axTexturePlayer.event_BDAV_PlayListStart += new ISonicTexturePlayerEvents_event_BDAV_PlayListStartEventHandler(axTexturePlayer_event_BDAV_PlayListStart);
			axTexturePlayer.event_CPRMError += new ISonicTexturePlayerEvents_event_CPRMErrorEventHandler(axTexturePlayer_event_CPRMError);
			axTexturePlayer.event_SellarelError += new ISonicTexturePlayerEvents_event_SellarelErrorEventHandler(axTexturePlayer_event_RavisentError);
		}

		public override void SetClosedCaption(bool bShow)
		{
			// Only DVD-Video and HD DVD discs pass the caption state to the player; the base class
			// is told in every case.
			if ((CurrentDiscType == DISC_TYPE.DISC_TYPE_VIDEODVD) ||
				(CurrentDiscType == DISC_TYPE.DISC_TYPE_HDDVD))
			{
				axTexturePlayer.ClosedCaption = bShow;
			}

			base.SetClosedCaption(bShow);
		}

		/// <summary>
		/// Decides how a disc with a saved bookmark starts. Resume option 0 defers to the base
		/// class, 1 resumes, 2 starts at the top program, and any other value keeps the resume
		/// default. If m_nResumePlay is set the option is ignored and playback resumes.
		/// </summary>
		protected override void OnBookmark(out USER_ACTION pAction)
		{
			pAction = USER_ACTION.USER_ACTION_SELECT_RESUME;

			if (!m_nResumePlay)
			{
				switch (Utility.SettingArgu.DVDSetting_Option_Resume)
				{
					case 0:
						base.OnBookmark(out pAction);
						break;
					case 1:
						pAction = USER_ACTION.USER_ACTION_SELECT_RESUME;
						break;
					case 2:
						pAction = USER_ACTION.USER_ACTION_SELECT_TOP_PROGRAM;
						break;
				}
			}
			
			// Any choice other than resume counts as a fresh start, which lets InitializeLanguage
			// reset the audio language.
			m_bResetFeatures = (pAction != USER_ACTION.USER_ACTION_SELECT_RESUME);
		}

		/// <summary>
		/// Only error 273 is handled: the action stays NONE unless the typed password equals the
		/// saved parental-control password, in which case it becomes YES. Other errors leave
		/// pAction as the caller passed it.
		/// </summary>
		protected override void OnUSER_ACTION(int error, ref USER_ACTION pAction)
		{
			if (error == 273)
			{
				pAction = USER_ACTION.USER_ACTION_SELECT_NONE;
				PasswordDialog dlg = new PasswordDialog();
				// DialogActived stays raised for the whole modal password prompt and is lowered
				// whether or not the password matched.
				DMXApp.theDMXApp.DialogActived = true;

				if (dlg.ShowDialog() == DialogResult.OK)
				{
					if (dlg.Password == Utility.SettingArgu.DVDSetting_ParentControls_Password)
					{
						pAction = USER_ACTION.USER_ACTION_SELECT_YES;
					}
					else
					{
						string strPassWordErrorText  = ResourceManager.theResourceManager.GetString(Assembly, "password.error");
						System.Windows.Forms.MessageBox.Show(strPassWordErrorText);
					}
				}

				DMXApp.theDMXApp.DialogActived = false;
			}
		}

		/// <summary>
		/// When the error matches DTS_ERROR_CODE and the disc has more than one audio stream, the
		/// user may switch streams; answering Yes sends the audio remote key as if pressed. With
		/// one stream only a notice is shown.
		/// </summary>
		private void axTexturePlayer_event_RavisentError(int error)
		{
			if (error == DTS_ERROR_CODE)
			{
				if (TotalNumAudio() > 1)
				{
					string dialogText = ResourceManager.theResourceManager.GetString(Assembly, "DTS.error.option");
					DialogResult result = CommonUIManaged.UIObjects.MessageBox.Show(dialogText, null, MessageBox.DMXMessageBoxButtons.PrevNext, 0);
					if (result == DialogResult.Yes)
					{
						D3DApp.theApp.View.RaiseRemoteControlEvent(UIParent, RemoteKeys.SGKEY_AUDIO);
					}
				}
				else
				{
					string dialogText = ResourceManager.theResourceManager.GetString(Assembly, "DTS.error.only.one.audio");
					CommonUIManaged.UIObjects.MessageBox.Show(dialogText, null, MessageBox.DMXMessageBoxButtons.OK, 0);
				}
		
				// Writes the current position back to the player, so it seeks to the point it
				// already had after the dialog closes.
				axTexturePlayer.MediaPosition = axTexturePlayer.MediaPosition;
			}
		}

		/// <summary>
		/// Pauses first so nothing plays under the region dialog. Yes sets m_bReplay and leaves the
		/// pane; any other answer calls Notify and stays.
		/// </summary>
		protected override void InvalidDiscRegion()
		{
			Pause();
			base.InvalidDiscRegion();
			string strInvalidText = ResourceManager.theResourceManager.GetString(Assembly, "region.error.text");
			string strInvalidTitle = ResourceManager.theResourceManager.GetString(Assembly, "region.error.title");
			string strChangeButton = ResourceManager.theResourceManager.GetString(Assembly, "region.change.text");
			string strCancelButton = ResourceManager.theResourceManager.GetString(Assembly, "button.cancel");
			MessageBox messageBox = new MessageBox(strInvalidText, strInvalidTitle, MessageBox.DMXMessageBoxButtons.YesNo);
			// The box is built with Yes/No buttons but relabelled through the Next and Cancel
			// slots with the change and cancel texts.
			messageBox.SetButtonText(MessageBox.DMXMessageBoxButtons.Next, strChangeButton);
			messageBox.SetButtonText(MessageBox.DMXMessageBoxButtons.Cancel, strCancelButton);
			D3DApp.theApp.DialogActived = true;
			DialogResult dlgRet = messageBox.ShowEx();
			D3DApp.theApp.DialogActived = false;
			if (dlgRet == DialogResult.Yes)
			{
				m_bReplay = true;
				D3DApp.theApp.ShowPreviousPane(UIParent);	// the playback pane goes; its Destroy opens the region change
			}
			else
			{
				Notify();
			}
		}
		/// <summary>
		/// Pauses and shows a one-button notice; the extra arguments pass no owner and the value 10
		/// to the MessageBox constructor.
		/// </summary>
		protected override void MacrovisionFail()
		{
			Pause();
			string strMacrovisionFailed = ResourceManager.theResourceManager.GetString(Assembly, "text.macrovision.failed.error");
			string strMacrovisionTitle = ResourceManager.theResourceManager.GetString(Assembly, "title.macrovision.failed.error");
			MessageBox messageBox = new MessageBox(strMacrovisionFailed, strMacrovisionTitle,
				MessageBox.DMXMessageBoxButtons.OK, null, 10);
			DMXApp.theDMXApp.DialogActived = true;
			messageBox.ShowEx();
			DMXApp.theDMXApp.DialogActived = false;
		}

		/// <summary>
		/// Resetting these flags makes the next PreInit and InitPlayer run full setup and lets
		/// DoPlay offer the BDAV resume again.
		/// </summary>
		public override void Stop()
		{
			m_bStoped = true;
			m_bFirstRun = true;
			m_bBDAVFirstRun = true;
			base.Stop();
		}

		/// <summary>
		/// PreInit leaves m_bFirstRun set, so InitPlayer, which clears it, still sees the first
		/// run. An unknown disc type is refused with BDAVNavDisableException when BDAV support is
		/// off in the settings.
		/// </summary>
		public override void PreInit()
		{
			if (m_bFirstRun)
			{
				base.PreInit();
				
                if ((CurrentDiscType == DISC_TYPE.DISC_TYPE_UNKNOWN) && (!Utility.SettingArgu.bBDAVEnable))
                {
                    throw new BDAVNavDisableException();
                }
                
                // Copies the item rectangle into the player's rect type so video is drawn into
                // this control's area of the application window.
                tagRECT viewRect;
				viewRect.left = m_itemRect.Left;
				viewRect.top = m_itemRect.Top;
				viewRect.right = m_itemRect.Right;
				viewRect.bottom = m_itemRect.Bottom;
				if (axTexturePlayer != null)
				{
					uint hWnd = (uint)(int)D3DApp.theApp.Handle;
					axTexturePlayer.Window(hWnd, viewRect);
				}
				// audioSetting must exist before InitializeAudioSetting and
				// InitializeSPDIFOutputSetting, which read it.
				audioSetting = new AudioCommonSetting(axTexturePlayer);
				InitializeDVDDXVA();
				InitializeAudioSetting();
			}
		}

		protected override void PostInitialize()
		{
			base.PostInitialize();
		}

		private void InitAutoRepeat()
		{
			m_bRepeat = false;
            m_bMenuPass = false;
		}

		/// <summary>
		/// Clears m_bStoped on every call but runs the setup only once per start. Later calls
		/// return early, so settings changed mid-play are not reapplied here.
		/// </summary>
		protected override void InitPlayer()
		{
			m_bStoped = false;
			if (m_bFirstRun)
			{
				m_bFirstRun = false;
			}
			else
			{
				return;
			}

            InitAutoRepeat();
			base.InitPlayer();
			InitializeDVDButtonState();
			InitializeClosedCaption();
			InitializeParentalControls();
			InitializeLanguage();
			InitializePictureControls();
		}

		/// <summary>
		/// Points the player at DMX.bmk in the user's application data folder; any failure is
		/// ignored and bookmarks are simply not stored there.
		/// </summary>
		private void InitBookMark()
		{
			try
			{
				if (axTexturePlayer != null)
				{
					axTexturePlayer.BookmarkFile = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\DMX.bmk";
				}				
			}
			catch (Exception ex)
			{
			}
		}

		private void InitializeDVDDXVA()
		{
			if (axTexturePlayer == null)
				return;

			IPlayerBuilder playerBuilder = (IPlayerBuilder)axTexturePlayer;
			if (playerBuilder != null)
			{
				// Hardware acceleration is used only when the setting equals 1 and the application
				// is not running on Vista.
				bool useDXVA = (!D3DApp.theApp.RunningInVISTA && (Utility.SettingArgu.DVDSetting_Video_Hardware_Acceleration == 1));
				playerBuilder.UseDXVA = useDXVA;
			}
		}

		/// <summary>
		/// The DVD menu button starts enabled and the subtitle and angle buttons disabled. The
		/// audio button is disabled except on audio DVDs, where its state is left as it was.
		/// </summary>
		private void InitializeDVDButtonState()
		{
			bool bShowDVDMenu = true;
			SetDVDButtonStatus("transport.dvdmenu", bShowDVDMenu);
			SetDVDButtonStatus("transport.dvdsubtitle", false);
			if (CurrentDiscType != DISC_TYPE.DISC_TYPE_AUDIODVD)
			{
			    SetDVDButtonStatus("transport.dvdaudio", false);
			}
			SetDVDButtonStatus("transport.dvdcamera", false);
		}

		public override void Down()
		{
			base.Down();
		}
		public override void Up()
		{
			base.Up();
		}
		/// <summary>
		/// The custom forward rate is scaled by 1000 before adding to MediaPosition. For a rate
		/// value of 10 at position 50000 the target is 60000, applied only if it does not pass
		/// m_nVideoDuration; otherwise nothing moves.
		/// </summary>
		public override void CustomSkipNext()
		{
			try
			{
				int skipSecond = CustomSkipRate.Value(Utility.SettingArgu.DVDSetting_Option_Custom_Forward_Skip) * 1000;
				int time = axTexturePlayer.MediaPosition + skipSecond;

				if (time <= m_nVideoDuration)
				{
					axTexturePlayer.MediaPosition = time;
				}
			}
			catch (Exception ex)
			{
			}
		}

		public override void CustomSkipPrev()
		{
			try
			{
				// Same scaling for the reverse rate. The jump happens only if the result stays
				// above zero, so a skip that would reach the start does nothing.
				int skipSecond = CustomSkipRate.Value(Utility.SettingArgu.DVDSetting_Option_Custom_Reverse_Skip) * 1000;

				if (axTexturePlayer.MediaPosition - skipSecond > 0)
				{
					axTexturePlayer.MediaPosition = axTexturePlayer.MediaPosition - skipSecond;
				}
			}
			catch (Exception ex)
			{

			}
		}
		/// <summary>
		/// Called on entering the title menu. The first visit only marks that the menu was passed;
		/// once a bookmark was saved, a visit starts a timer that fires after 60000 ms to return to
		/// that bookmark.
		/// </summary>
		private void AutoRepeatBmk()
		{
			try
			{
                if (!SettingArgu.bDVDAutoRepeatEnable) return;
                
                m_bMenuPass = true;
				if (m_bRepeat)
				{
					AutoResetEvent autoEvent = new AutoResetEvent(false);
					TimerCallback callback = new TimerCallback(TimerProc);
					titleMenuTimer = new System.Threading.Timer(callback, autoEvent, 60000, 100000);
				}
			}
			catch (Exception ex)
			{
			}
		}

		/// <summary>
		/// Runs on a thread-pool thread. It disposes the timer at once, so the 100000 ms period
		/// never repeats. If the player is still in the title menu, it jumps to the first bookmark
		/// named AutoRepeatBookmark.
		/// </summary>
		private void TimerProc(object o)
		{ 
			if (titleMenuTimer != null)
			{
				titleMenuTimer.Dispose();
				titleMenuTimer = null;
			}

            if (m_nCurrentDomain == (int)SMP_DVD_DOMAIN.DvdDomain_TitleMenu)
			{
				Bookmarks bookmarks = axTexturePlayer.GetBookmarks();
				for (int i = 0; i < (int)bookmarks.Count; ++i)
				{
					Bookmark bookmark = (Bookmark)bookmarks.Item(i);
					if (bookmark.DisplayName == "AutoRepeatBookmark")
					{
						bookmark.JumpTo();
						return;
					}
				}
			}
		}
		
        /// <summary>
        /// Called when a title starts. A bookmark is added only if the title menu was passed since
        /// the last save, so it marks the title start picked from the menu. It then arms m_bRepeat
        /// for the next menu visit.
        /// </summary>
        private void SaveAutoRepeatBmk()
		{
			try
			{
                if (SettingArgu.bDVDAutoRepeatEnable && m_bMenuPass)
                {
                    Bookmarks bookmarks = axTexturePlayer.GetBookmarks();
                    bookmarks.AddNew("AutoRepeatBookmark");
                    m_bMenuPass = false;
                    m_bRepeat = true;
                }
			}
			catch (Exception ex)
			{
			}
		}

		/// <summary>
		/// Stores the domain first, since TimerProc reads it later. Title menu and title entries
		/// drive auto-repeat, and entering the video menu reapplies caption and language
		/// preferences.
		/// </summary>
		private void axTexturePlayer_domain(int domain)
		{
			m_nCurrentDomain = domain;
            switch (domain)
			{
                case (int)SMP_DVD_DOMAIN.DvdDomain_TitleMenu:
					AutoRepeatBmk();
					break;
                case (int)SMP_DVD_DOMAIN.DvdDomain_VideoTitle:
					SaveAutoRepeatBmk();
					break;
                case (int)SMP_DVD_DOMAIN.DvdDomain_VideoMenu:
					InitializeClosedCaption();
					InitializeLanguage();
					break;
                case (int)SMP_DVD_DOMAIN.DvdDomain_Stop:             
				default:
					break;
			}
        }

        /// <summary>
        /// On each BDAV playlist start, the audio button is enabled only for playlists with more
        /// than one stream, and the first stream is made current so NextBDAVAudio cycles from index
        /// 0.
        /// </summary>
        private void axTexturePlayer_event_BDAV_PlayListStart(uint playlist)
        {
            if (m_nCurrentDir != null)
            {
                BDAVPlayList current = m_nCurrentDir.CurrentPlayList;
                if (current != null)
                {
                    if (current.AudioNumber > 1)
                    {
                        SetDVDButtonStatus("transport.dvdaudio", true);
                        m_nBDAV_AudioIndex = 0;
                        BDAVAudio audio = current.GetAudio(m_nBDAV_AudioIndex);
                        if(audio != null)
                        {
                            current.CurrentAudio = audio;
                        }
                    }
                    else
                    {
                        SetDVDButtonStatus("transport.dvdaudio", false);
                    }
                }
            }
        }

		public void InitializePictureControls()
		{
			// the picture setting values (DVDPictureSettingPane sliders) go to the player's picture control
			if (axTexturePlayer == null)
			{
				return;
			}

			try
			{
				// The structure is read, changed and assigned back as a whole; failures while
				// applying are swallowed.
				PICTURE_CONTROL picture = axTexturePlayer.PictureControl;
				picture.Gamma = Utility.SettingArgu.DVDSetting_PictureControls_Gamma;
				picture.Brightness = Utility.SettingArgu.DVDSetting_PictureControls_Brightness;
				picture.Contrast = Utility.SettingArgu.DVDSetting_PictureControls_Contrast;
				picture.Hue = Utility.SettingArgu.DVDSetting_PictureControls_Hue;
				picture.Saturation = Utility.SettingArgu.DVDSetting_PictureControls_Saturation;
				axTexturePlayer.PictureControl = picture;
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Routes output to the S/PDIF renderer named in settings, but only when audioSetting
		/// reports that renderer as supported; otherwise the current renderer stays.
		/// </summary>
		public void InitializeSPDIFOutputSetting()
		{
			if (audioSetting == null)
			{
				return;
			}

			try
			{
				IPlayerBuilder playerBuilder = axTexturePlayer as IPlayerBuilder;
				if (playerBuilder == null)
				{
					return;
				}

				if (audioSetting.SupportAudioRender(Utility.SettingArgu.DVDSetting_Audio_SPDIF_Out_Name, Utility.SettingArgu.DVDSetting_Audio_SPDIF_Out))
				{
                    playerBuilder.AudioRender = Utility.SettingArgu.DVDSetting_Audio_SPDIF_Out;
				}
			}
			catch (Exception ex)
			{
			}
		}

		/// <summary>
		/// Setting index 0 maps to earbuds, 1 to over-the-ear, and any other value to speakers.
		/// </summary>
		private SMP_HEADPHONE_TYPE Index2HeadPhoneType(int index)
		{
			SMP_HEADPHONE_TYPE ret = SMP_HEADPHONE_TYPE.HPT_SPEAKERS;
			switch (index)
			{
				case 0:
					ret = SMP_HEADPHONE_TYPE.HPT_EARBUD;
					break;
				case 1:
					ret = SMP_HEADPHONE_TYPE.HPT_OVERTHEEAR;
					break;
			}

			return ret;
		}

		public void InitializeHeadPhoneSetting()
		{
			try
			{
				//Headphone
				SMP_HEADPHONE_TYPE headphoneType = Index2HeadPhoneType(Utility.SettingArgu.DVDSetting_Audio_Headphone_Type);
				axTexturePlayer.SelectHeadphoneType(headphoneType);

				// The room model setting is cast straight to the enum, so its numbering must match
				// SMP_ROOM_MODELING.
				SMP_ROOM_MODELING roomModel = (SMP_ROOM_MODELING)Utility.SettingArgu.DVDSetting_Audio_Room_Model;
				axTexturePlayer.SelectRoomModeling(roomModel);
			}
			catch (Exception ex)
			{
			}
		}

		/// <summary>
		/// Chooses the output mode from audioSetting, then applies the details that fit it. Output
		/// 2 skips the environment setting and goes on to S/PDIF routing, and output 8 goes on to
		/// the headphone settings.
		/// </summary>
		public void InitializeAudioSetting()
		{
			try
			{
				int selectOutput = 0;
				IPlayerBuilder PlayerBuilder = axTexturePlayer as IPlayerBuilder;
				if (PlayerBuilder == null)
				{
					return;
				}

				selectOutput = audioSetting.SelectedAudioOutput();
				axTexturePlayer.SelectAudioOutput((SMP_AUDIO_OUTPUT)selectOutput);

				if (selectOutput != 2)
				{
					int index = Utility.SettingArgu.DVDSetting_Audio_Environment;
					axTexturePlayer.SelectEnvironment(audioSetting.IndexToEnvEnum(index));
				}
				// LFE is on when the setting stores 0 and off for any other value.
				bool lfePLay = (Utility.SettingArgu.DVDSetting_Audio_LFE == 0);
				axTexturePlayer.SelectLFE(lfePLay ? SMP_AUDIO_LFE.SMP_AUDIO_LFE_ON : SMP_AUDIO_LFE.SMP_AUDIO_LFE_OFF);

				if (selectOutput == 2)
				{
					InitializeSPDIFOutputSetting();
				}

				if (selectOutput == 8)
				{
					InitializeHeadPhoneSetting();
				}
			}
			catch (Exception ex)
			{
			}
		}

		/// <summary>
		/// Caption option 0 turns captions off, 1 on, and 2 shows them only while the system volume
		/// is muted; other values change nothing.
		/// </summary>
		public void InitializeClosedCaption()
		{
			try
			{
				switch (Utility.SettingArgu.DVDSetting_Video_Closed_Caption)
				{
					case 0:
						SetClosedCaption(false);
						break;
					case 1:
						SetClosedCaption(true);
						break;
					case 2:
						bool mute = D3DApp.theApp.Volume.GetMute();
						SetClosedCaption(mute);
						break;
				}
			}
			catch (Exception ex)
			{
			
			}
		}

		/// <summary>
		/// The saved preferences are indexes into the plugin's language tables. The audio language
		/// is applied only when nonzero and when this start did not resume, and the subtitle
		/// language only when positive. A missing table entry throws and is swallowed, leaving that
		/// language unchanged.
		/// </summary>
		public void InitializeLanguage()
		{
			try
			{
				int lid = 2048;
				int PreferAudioLanguage = Utility.SettingArgu.DVDSetting_Language_Audio;
				LanguageClass audio = DVDPlaybackPlugin.theClass.LangInfo.AudioLanguages[PreferAudioLanguage] as LanguageClass;
				lid = audio.languageID;
				if (lid != 0 && m_bResetFeatures)
				{
					axTexturePlayer.AudioLanguage = lid;
				}

				int PreferSubpictureLanguage = Utility.SettingArgu.DVDSetting_Language_Subtitles;
				LanguageClass subpiture = DVDPlaybackPlugin.theClass.LangInfo.SubtitleLanguages[PreferSubpictureLanguage] as LanguageClass;
				lid = subpiture.languageID;
				if (lid > 0)
				{
					axTexturePlayer.SubpictureLanguage = lid;
				}

			}
			catch (Exception ex)
			{
			}
		}

		private void InitializeParentalControls()
		{
			try
			{
                // The parental level is applied only when the enable setting stores 0. Preference
                // 0..4 maps to player level 1, 3, 4, 6, 7; other values fall back to 7.
                bool enable = (Utility.SettingArgu.DVDSetting_ParentControls_Enable == 0);
                if(enable)
                {
                    int preferlevel = Utility.SettingArgu.DVDSetting_ParentControls_Level;
				    int ParentLevel = 7;
				    switch (preferlevel)
				    {
					    case 0:
						    ParentLevel = 1;
						    break;
					    case 1:
						    ParentLevel = 3;
						    break;
					    case 2:
						    ParentLevel = 4;
						    break;
					    case 3:
						    ParentLevel = 6;
						    break;
					    case 4:
						    ParentLevel = 7;
						    break;
				    }

				    axTexturePlayer.ParentalLevel = ParentLevel;
                }	
			}
			catch (Exception ex)
			{
			}
        }

		private void DisableDVDInfo()
		{
			SetDVDButtonStatus("transport.dvdsubtitle", false);
			SetDVDButtonStatus("transport.dvdaudio", false);
			SetDVDButtonStatus("transport.dvdcamera", false);		
		}

		private void DVDInformation()
		{
			if (m_bStoped)
				return;
			bool bValue = true;
			int num_subpicture = TotalNumSubpicture();
			bValue = ((m_parser.subpictureStreamChange()) && (num_subpicture > 0));
			SetDVDButtonStatus("transport.dvdsubtitle", bValue);
			bValue = false;

			if (CurrentDiscType == DISC_TYPE.DISC_TYPE_BDAV)
			{
                if (m_nCurrentDir != null)
                {
                    BDAVPlayList playlist = m_nCurrentDir.CurrentPlayList;
                    if (playlist != null)
                    {
                        bValue = (playlist.AudioNumber > 1);
                    }
                    SetDVDButtonStatus("transport.dvdmenu", true);
                }
                else
                {
                    SetDVDButtonStatus("transport.dvdmenu", false);
                }
			}
			else
			{
				int num_audio = TotalNumAudio();
				bValue = ((m_parser.audioStreamChange()) && (num_audio > 1));
			}
			
			SetDVDButtonStatus("transport.dvdaudio", bValue);

			int num_angle = TotalNumAngle();
			bValue = ((m_parser.angleStreamChange()) && (num_angle > 1));
			SetDVDButtonStatus("transport.dvdcamera", bValue);
		}

		/// <summary>
		/// OK opens Browser.xml and browses to the site text from resources if both exist; Cancel
		/// leaves the playback pane.
		/// </summary>
		protected override void ShowErrorDialog()
		{
			string strVideoErrorText = ResourceManager.theResourceManager.GetString(Assembly, "error.no.decoder.message");
			string strVideoErrorCaption = ResourceManager.theResourceManager.GetString(Assembly, "error.no.decoder.caption");
			string strVideoErrorOK = ResourceManager.theResourceManager.GetString(Assembly, "error.no.decoder.ok");
			string strVideoErrorCancel = ResourceManager.theResourceManager.GetString(Assembly, "error.no.decoder.cancel");
			string strVideoErrorWebSite = ResourceManager.theResourceManager.GetString(Assembly, "error.no.decoder.ok.website");
			MessageBox messageBox = new MessageBox(strVideoErrorText, strVideoErrorCaption, MessageBox.DMXMessageBoxButtons.OKCancel);
			messageBox.SetButtonText(MessageBox.DMXMessageBoxButtons.OK, strVideoErrorOK);
			messageBox.SetButtonText(MessageBox.DMXMessageBoxButtons.Cancel, strVideoErrorCancel);
			DialogResult dlgRet = messageBox.Show();
            if (dlgRet == DialogResult.OK)
			{
				UIObject uiObject = D3DApp.theApp.SetActivePane("Browser.xml");
				BrowserPane pane = uiObject as BrowserPane;
				string strUrl = strVideoErrorWebSite;
				if (strUrl != null && pane != null)
				{
					pane.BrowseTo(strUrl);
				}
				pane = null;
			}
			else
			{
				D3DApp.theApp.ShowPreviousPane(UIParent);
			}
			
		}

		/// <summary>
		/// Disposing the timer here stops a pending TimerProc from jumping to a bookmark after the
		/// pane is gone.
		/// </summary>
		protected override void Destroy()
		{
			if (titleMenuTimer != null)
			{
				titleMenuTimer.Dispose();
				titleMenuTimer = null;
            }
            base.Destroy();
		}

		/// <summary>
		/// Posts the error code to the application window instead of handling it here, so the
		/// reaction runs later on the UI message loop.
		/// </summary>
		private void axTexturePlayer_event_CPRMError(CPRM_ERROR error)
		{
			PlayerBase.PostMessage(D3DApp.theApp.Handle, 1030u, (uint)error, 0u);
		}

		/// <summary>
		/// Holds the programs label only if there are programs and the playlists label only if
		/// there are playlists, in that order; empty when the player is not an IDashVRPlayer.
		/// </summary>
		public StringCollection GetTopList()
		{

			StringCollection items = new StringCollection();
			if (GetPrograms().Count > 0)
			{
				items.Add(ResourceManager.theResourceManager.GetString(Assembly, "programs.text"));
			}

			if (GetPlaylist().Count > 0)
			{
				items.Add(ResourceManager.theResourceManager.GetString(Assembly, "playlists.text"));
			}

			return items;
		}

		/// <summary>
		/// Builds labels numbered from 1 to the playlist count by formatting the resource text with
		/// each number; a player without IDashVRPlayer gives an empty list.
		/// </summary>
		public StringCollection GetPlaylist()
		{
			StringCollection items = new StringCollection();
			int nPlaylist = 0;
			IDashVRPlayer dashVRPlayer = axTexturePlayer as IDashVRPlayer;
			if (dashVRPlayer != null)
			{
				nPlaylist = dashVRPlayer.TotalPlaylist;
			}

			string playlistcount = ResourceManager.theResourceManager.GetString(Assembly, "playlist.number");
			for (int i = 1; i <= nPlaylist; i++)
			{
				items.Add(String.Format(playlistcount, i));
			}

			return items;
		}

		public StringCollection GetPrograms()
		{
			StringCollection items = new StringCollection();

			int nPrograms = 0;
			IDashVRPlayer dashVRPlayer = axTexturePlayer as IDashVRPlayer;
			if (dashVRPlayer != null)
			{
				nPrograms = dashVRPlayer.TotalProgram;				
			}

			string programcount = ResourceManager.theResourceManager.GetString(Assembly, "program.number");
			for (int i = 1; i <= nPrograms; i++)
			{
				items.Add(String.Format(programcount, i));
			}

			return items;
		}

		public void PlayPlaylist(int playlist)
		{
			IDashVRPlayer dashVRPlayer = axTexturePlayer as IDashVRPlayer;
			if (dashVRPlayer != null)
			{
				dashVRPlayer.PlayPlaylist(playlist);
			}			
		}

		public void PlayEntryPointInPlaylist(int playlist, int chapter)
		{
			IDashVRPlayer dashVRPlayer = axTexturePlayer as IDashVRPlayer;
			if (dashVRPlayer != null)
			{
				dashVRPlayer.PlayEntryPointInPlaylist(playlist, chapter); 
			}			
		}

		public void PlayEntryPointInProgram(int program, int title)
		{
			IDashVRPlayer dashVRPlayer = axTexturePlayer as IDashVRPlayer;
			if (dashVRPlayer != null)
			{
				dashVRPlayer.PlayEntryPointInProgram(program, title);
			}
		}

		/// <summary>
		/// Chapter labels for the playlist at index, numbered from 1; the index is passed to the
		/// player unchanged.
		/// </summary>
		public StringCollection GetChapterCount(int index)
		{
			int nChapter = 0;
			StringCollection items = new StringCollection();
			IDashVRPlayer dashVRPlayer = axTexturePlayer as IDashVRPlayer;
			if (dashVRPlayer != null)
			{
				nChapter = dashVRPlayer.TotalEntryPointsInPlaylist(index);
			}

			string chaptercount = ResourceManager.theResourceManager.GetString(Assembly, "chapter.number");
			for (int i = 1; i <= nChapter; i++)
			{
				items.Add(String.Format(chaptercount, i));
			}

			return items;
		}

		/// <summary>
		/// Same as GetChapterCount but counts entry points in a program and uses the title label
		/// text.
		/// </summary>
		public StringCollection GetTitleCount(int index)
		{
			int nChapter = 0;
			StringCollection items = new StringCollection();
			IDashVRPlayer dashVRPlayer = axTexturePlayer as IDashVRPlayer;
			if (dashVRPlayer != null)
			{
				nChapter = dashVRPlayer.TotalEntryPointsInProgram(index);
			}

			string chaptercount = ResourceManager.theResourceManager.GetString(Assembly, "title.number");
			for (int i = 1; i <= nChapter; i++)
			{
				items.Add(String.Format(chaptercount, i));
			}

			return items;
		}

		public void PlayBDAVPlayList(int playlist)
		{
			BDAVPlayList list = GetBDAVPlayList(playlist);
			if (list != null)
			{
				list.Play();
			}
        }
		
		/// <summary>
		/// playitem is 1-based on input and converted to the player's zero-based item index.
		/// </summary>
		public void PlayBDAVItemInPlayList(int playlist, int playitem)
		{
			BDAVPlayList list = GetBDAVPlayList(playlist);
			if (list != null)
			{
				list.StartPlayItem((uint)(playitem - 1));
			}
		}

		// playlist: 1-based, as the overlap list numbers them
		private BDAVPlayList GetBDAVPlayList(int playlist)
		{
			if (m_nCurrentDir == null || playlist < 1 || playlist > m_BDAVPlayListCount)
			{
				return null;
			}
			return m_nCurrentDir.AllPlayLists.Item(playlist - 1) as BDAVPlayList;
		}

		public StringCollection GetBDAVPlayItems(int index)
		{
			StringCollection items = new StringCollection();
			
			return items;
		}

		/// <summary>
		/// Labels run from 1 to m_BDAVPlayListCount, matching the 1-based numbers GetBDAVPlayList
		/// accepts; empty before a directory is selected.
		/// </summary>
		public StringCollection GetBDAVPlaylist()
		{
			StringCollection items = new StringCollection();

			string nPlayListcount = ResourceManager.theResourceManager.GetString(Assembly, "playlist.number");
		
			for (int i = 1; i <= m_BDAVPlayListCount; i++)
			{
				items.Add(String.Format(nPlayListcount, i));
			}

			return items;
		}

		/// <summary>
		/// Init is called first so the player has read the disc before the BDAV directory count is
		/// taken.
		/// </summary>
		public uint GetBDAVDirectoryNum()
		{
			axTexturePlayer.Init();
			
			IBDAVPlayer bdavplayer = axTexturePlayer as IBDAVPlayer;

			return bdavplayer.DirectoryNumber;
		}

		/// <summary>
		/// thumb is a GDI bitmap handle, with 0 meaning none. The image is copied into a managed
		/// bitmap, saved under the install directory, then the handle is released and the copy
		/// disposed.
		/// </summary>
		public void SaveBDAVThumb(int thumb, String fileName)
		{
			if (thumb != 0)
			{
				System.Drawing.Image bmpImage = System.Drawing.Bitmap.FromHbitmap((IntPtr)thumb);
                bmpImage.Save(Utility.SettingArgu.BuildSetting_InstallDir + fileName);
                DeleteObject((IntPtr)thumb);
				bmpImage.Dispose();
			}
		}
		
		/// <summary>
		/// Makes the chosen directory current and caches its playlist count before any protection
		/// check, so later BDAV calls use it. Protected directories ask for a PIN; thumbnail saving
		/// and the locked-directory notice happen only in that branch.
		/// </summary>
		public void SelectDirectory(uint index)
		{			
			IBDAVPlayer bdavplayer = axTexturePlayer as IBDAVPlayer;
			m_nCurrentDir = bdavplayer.SelectDirectory(index);
			m_BDAVPlayListCount = m_nCurrentDir.GetPlayListNumber(SMP_BDAV_PlayList_Type.SMP_BDAV_PlayListType_Any);

			if (m_nCurrentDir.IsProtected)
			{
				PasswordDialog dlg = new PasswordDialog();
				DMXApp.theDMXApp.DialogActived = true;
				if (dlg.ShowDialog() == DialogResult.OK)
				{
					try
					{
                        if (dlg.Password.Length <= 4)
                        {
                            char[] chars = dlg.Password.ToCharArray();
                            // Packs the first four characters into one integer, first character in
                            // the high byte: "1234" gives (0x31<<24)+(0x32<<16)+(0x33<<8)+0x34.
                            Int32 nPin = (chars[0] << 24) + (chars[1] << 16) + (chars[2] << 8) + chars[3];
                            m_nCurrentDir.PIN = nPin;
                        }
					}
					catch
					{

					}
				}
                

                if (Utility.SettingArgu.bBDAVThumbSupport && m_nCurrentDir.HasThumbnail)
                {
                    SaveBDAVThumb(m_nCurrentDir.Thumbnail, "BDAV_Current_Directory_Thumbnail.bmp");
                }
                
				DMXApp.theDMXApp.DialogActived = false;

				if (!m_nCurrentDir.IsUnlocked)
				{
					string strCopyRighDialogMsg = ResourceManager.theResourceManager.GetString(Assembly, "bdav.copyright.dialog.message.text");
					string strCopyRighDialogTitle = ResourceManager.theResourceManager.GetString(Assembly, "bdav.copyright.dialog.message.title");
					MessageBox.Show(strCopyRighDialogMsg, strCopyRighDialogTitle, MessageBox.DMXMessageBoxButtons.OK);
					D3DApp.theApp.ShowPreviousPane(UIParent);
				}
			}
			
		}

		/// <summary>
		/// For BDAV, the first play after a start offers resume when the directory has a valid
		/// resume point, using the same rules as OnBookmark. Later plays, and all other disc types,
		/// go straight to the base class.
		/// </summary>
		public override void DoPlay()
		{
			if (CurrentDiscType == DISC_TYPE.DISC_TYPE_BDAV && m_nCurrentDir.IsResumeValid && m_bBDAVFirstRun)
			{
				USER_ACTION pAction = USER_ACTION.USER_ACTION_SELECT_RESUME;
				OnBookmark(out pAction);
				if (USER_ACTION.USER_ACTION_SELECT_RESUME == pAction)
				{
					m_nCurrentDir.Resume();
				}
				else
				{
					base.DoPlay();
				}
				m_bBDAVFirstRun = false;
			}
			else
			{
				base.DoPlay();
			}
		}
	}
}
