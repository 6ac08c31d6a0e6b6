/*
 * Drives the texture player control on top of VideoDiscPlayer: it pushes user settings from
 * SettingArgu into axTexturePlayer and answers bookmark, region, Macrovision, DTS, decoder and
 * CPRM events with message boxes or posted window messages. It also replays a remembered title
 * when auto-repeat is on. PreInit creates audioSetting before InitializeAudioSetting uses it.
 * InitPlayer clears the stop and repeat flags, then reapplies captions, parental level and
 * languages. The bookmark answer, the domain handler and the title handler share bResume,
 * bTitleRepeatValid and m_nCurrentTitle. The mute subscription made in the constructor is removed
 * again in Destroy.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Xml;
using System.Windows.Forms;
using System.Threading;

using CommonUIManaged;
using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;
using CommonUIManaged.Utility;
using Microsoft.DirectX.Direct3D;
using BelleNex;
using MessageBox = CommonUIManaged.UIObjects.MessageBox;


namespace VelmeNix.Controls
{
	/// <summary>
	/// Most setting methods wrap their player calls in try/catch with empty handlers, so a failing
	/// setting does not reach the caller and the rest of initialisation continues.
	/// </summary>
	public class DiscPlayer : VideoDiscPlayer
	{
		#region members

        // The DTS ERROR code
        const int DTS_ERROR_CODE = unchecked ((int)0xE0000003); 

		/// <summary>
		/// title timer
		/// </summary>
		System.Threading.Timer titleMenuTimer;
		#endregion

		#region Pinvoke
        /// <summary>
        /// Win32 call that releases a GDI object handle; it returns false when the handle is not
        /// valid.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject(IntPtr hObject);
		#endregion

		#region properites


        /// <summary>
        /// Returns 0 both when there is no player and when reading PictureControl.Flags throws, so
        /// callers cannot tell those cases from a real zero.
        /// </summary>
        public int PictureControlFlag
        {
            get
            {
                int iPicureFlag = 0;
                try
                {
                    if (axTexturePlayer != null)
                        iPicureFlag = axTexturePlayer.PictureControl.Flags;
                }
                catch (Exception)
                {

                }

                return iPicureFlag;
            }
        }

        /// <summary>
        /// Write-only switch: when true, OnBookmark skips the resume setting entirely and keeps its
        /// default resume action.
        /// </summary>
        public bool ResumePlay
        {
            set
            {
                m_nResumePlay = value;

            }

        }
        #endregion

		#region fields
		/// <summary>
		/// Read only by OnBookmark; it stays set until ResumePlay is assigned again.
		/// </summary>
		bool m_nResumePlay = false;

        /// <summary>
        /// Set when the bookmark answer is resume. axTexturePlayer_event_title consumes it once,
        /// skipping a single auto-repeat replay so the resumed position is not replaced.
        /// </summary>
        bool bResume = false;
        /// <summary>
        /// False after a resume is chosen, which stops InitializeLanguage from overwriting the
        /// audio language of the resumed playback.
        /// </summary>
        bool m_bResetFeatures = true;
        bool m_bReplay = false;
        /// <summary>
        /// True between Stop and the next InitPlayer; DVDInformation does nothing while it is set.
        /// </summary>
        bool m_bStoped = false;

        /// <summary>
        /// Set back to true by every Stop.
        /// </summary>
        bool m_bBDAVFirstRun = true;
        /// <summary>
        /// Created in PreInit; until then InitializeSPDIFOutputSetting returns early, and
        /// InitializeAudioSetting throws into its own empty catch.
        /// </summary>
        AudioCommonSetting audioSetting = null;
        /// <summary>
        /// Turned on whenever a bookmark resume is chosen and cleared by InitAutoRepeat at the
        /// start of each InitPlayer.
        /// </summary>
        bool m_bRepeat = false;//enable auto repeat
        bool m_bMenuPass = false;
        /// <summary>
        /// Holds the last domain value reported to axTexturePlayer_domain.
        /// </summary>
        int m_nCurrentDomain = 0;
        #endregion

        #region constructor

        /// <summary>
        /// Subscribing here pairs with the unsubscribe in Destroy; removing one without the other
        /// leaves a handler on the shared volume control.
        /// </summary>
        public DiscPlayer(UIObject parent, XmlNode node, int iAssembly)
            : base(parent, node, iAssembly)
		{
            D3DApp.theApp.Volume.OnVolumeMute += new CommonUIManaged.Engine.VolumeControl.VolumeMuteHandler(OnVolumeMute);

            // Runs during construction, so if the base has not created axTexturePlayer yet, no
            // bookmark file is set.
            InitBookMark();
        }

        /// <summary>
        /// Called from InitPlayer so each new playback starts with both repeat flags off.
        /// </summary>
        void InitAutoRepeat()
        {
            m_bRepeat = false;
            m_bMenuPass = false;
        }
        #endregion

        #region event handler

        /// <summary>
        /// Acts only in caption mode 2, where captions follow the mute state: muting shows them and
        /// unmuting hides them.
        /// </summary>
        void OnVolumeMute(bool isMute)
        {
            if (SettingArgu.DVDSetting_Video_Closed_Caption != 2)
                return;

            SetClosedCaption(isMute);
        }

        /// <summary>
        /// For DVD and BDAV the caption state is also written straight to the control; every disc
        /// type then goes through the base implementation.
        /// </summary>
        public override void SetClosedCaption(bool bShow)
        {
            if (CurrentDiscType == DISC_TYPE.DISC_TYPE_DVD || CurrentDiscType == DISC_TYPE.DISC_TYPE_BDAV)
            {
                if (axTexturePlayer != null)
                    axTexturePlayer.ClosedCaption = bShow;
            }
            base.SetClosedCaption(bShow);
        }
        #endregion

        #region events override
        protected override void OnBookmark(out USER_ACTION pAction)
        {
            // default action
            pAction = USER_ACTION.USER_ACTION_RESUME;

            // if no resume override
            bResume = false;
            // With ResumePlay set, the switch is skipped. pAction stays resume and bResume stays
            // false, so the title handler will not skip a replay.
            if (m_nResumePlay == false)
            {
                switch (SettingArgu.DVDSetting_Option_Resume)
                {
                    //ask
                    case 0:
                        // Setting 0 means ask. If the general auto-resume option is off, no box is
                        // shown and nothing is resumed.
                        pAction = USER_ACTION.USER_ACTION_DEFAULT;

                        bool bshowBookmarkMessage = SettingArgu.GeneralSetting_DVDPlayer_IsAutoResume;
                        if (bshowBookmarkMessage == false)
                        {
                            pAction = USER_ACTION.USER_ACTION_NONE;
                            return;
                        }

                        string strBookmarkText;
                        string strBookmarkCaption;
                        string strBookmarkYes;
                        string strBookmarkNo;
                        string strBookmarkCheck;

                        strBookmarkText = ResourceManager.theResourceManager.GetString(0, "bookmark.message");
                        strBookmarkCaption = ResourceManager.theResourceManager.GetString(0, "bookmark.caption");
                        strBookmarkYes = ResourceManager.theResourceManager.GetString(0, "bookmark.yes");
                        strBookmarkNo = ResourceManager.theResourceManager.GetString(0, "bookmark.no");
                        // The check box text comes from this assembly's resources, while the other
                        // four strings come from resource set 0.
                        strBookmarkCheck = ResourceManager.theResourceManager.GetString(this.Assembly, "check.no.ask");
                        
                        // YN_WITH_CHECK adds a check box that lets the user store the answer as
                        // the new resume setting.
                        MessageBox mb = new MessageBox(strBookmarkText, strBookmarkCaption, MessageBox.DMXMessageBoxButtons.YN_WITH_CHECK, null, 0);
                        mb.SetButtonText(MessageBox.DMXMessageBoxButtons.YES, strBookmarkYes);
                        mb.SetButtonText(MessageBox.DMXMessageBoxButtons.NO, strBookmarkNo);
                        mb.SetButtonText(MessageBox.DMXMessageBoxButtons.CHECK, strBookmarkCheck);

                        // This value is always replaced below once the box returns.
                        pAction = USER_ACTION.USER_ACTION_RESUME;
                        DialogResult bkResult = mb.Show();

                        // Yes resumes and arms both the repeat flag and the one-shot bResume used
                        // by the title handler.
                        if (bkResult == DialogResult.Yes)
                        {
                            pAction = USER_ACTION.USER_ACTION_RESUME;
                            m_bRepeat = true;
                            bResume = true;
                            
                        }
                        else
                        {
                            // Any result other than Yes, including closing the box, means no
                            // resume.
                            pAction = USER_ACTION.USER_ACTION_NONE;
                        }

                        // The unbraced inner if/else-if is the whole body of this check. With the
                        // box ticked, Yes stores 1 (always) and No stores 2 (never); any other
                        // result leaves the setting at 0.
                        if (mb.CheckEnable() == true)
                        if (bkResult == DialogResult.Yes)
                        {
                            SettingArgu.DVDSetting_Option_Resume = 1; // resume
                        }
                        else if (bkResult == DialogResult.No)
                        {
                            SettingArgu.DVDSetting_Option_Resume = 2; // notresume
                        }
                        break;
                    //always
                    case 1:
                        //resume
                        pAction = USER_ACTION.USER_ACTION_RESUME;
                        // The always branch behaves exactly like a Yes answer, without showing a
                        // box.
                        m_bRepeat = true;
                        bResume = true;
                        break;
                    //never
                    case 2:
                        // Setting 2 never resumes. A value outside 0 to 2 matches no case and
                        // keeps the default resume action with bResume false.
                        pAction = USER_ACTION.USER_ACTION_NONE;
                        break;
                }
            }

            // reset features unless resuming
            m_bResetFeatures = (pAction == USER_ACTION.USER_ACTION_RESUME ? false : true);
        }

        protected override void OnUSER_ACTION(int error, ref USER_ACTION pAction)
        {
         
        }

        /// <summary>
        /// The player has a different interpretation of the priority of DTS receivers vs. stereo, 
        /// and will not always default to the same audio output you have chosen.
        /// To work around this problem, you may attach a ISonicTexturePlayerEvents2 event receiver 
        /// to the ISonicTexturePlayer object and receive notification if there is a problem trying 
        /// to output DTS file.
        /// </summary>
        private void axTexturePlayer_event_RavisentError(int error)
        {
            // Other error codes are ignored. For this code, the message depends on whether another
            // audio stream is available to switch to.
            if (error == DTS_ERROR_CODE)
            {
                // With more than one audio stream the user is offered the setup screen; with one,
                // only an OK box is shown.
                if (TotalNumAudio() > 1)
                {
                    string dtsError = ResourceManager.theResourceManager.GetString(this.Assembly, "DTS.error.option");
                    DialogResult result = MessageBox.Show(dtsError, null, MessageBox.DMXMessageBoxButtons.YN_WITHOUTCANCEL, 0);

                    if (result == DialogResult.Yes)
                    {
                        // Yes opens setup by raising the SETUP remote key on the parent UI object.
                        D3DApp.theApp.View.RaiseRemoteControlEvent(UIParent, CommonUIManaged.Engine.RemoteKeys.SETUP);
                    }

                }
                else
                {
                    string dtsError = ResourceManager.theResourceManager.GetString(this.Assembly, "DTS.error.only.one.audio");
                    MessageBox.Show(dtsError, null, MessageBox.DMXMessageBoxButtons.OK, 0);
                }

                // Reset the movie
                this.axTexturePlayer.MediaPosition = this.axTexturePlayer.MediaPosition;
            }
        }


        /// <summary>
        /// Invalid Disc Region
        /// </summary>
        protected override void InvalidDiscRegion()
        {
            // The base handling runs first. Path is read before Stop so the region dialog still
            // receives the disc path.
            base.InvalidDiscRegion();
            string caption = "";
            string content = "";
            string path = this.Path;

            content = ResourceManager.theResourceManager.GetString(this.Assembly, "region.error.text");
            caption = ResourceManager.theResourceManager.GetString(this.Assembly, "region.error.title");

            string yesText = ResourceManager.theResourceManager.GetString(this.Assembly, "region.change.text1");
            string cancelText = ResourceManager.theResourceManager.GetString(this.Assembly, "button.cancel");

            MessageBox mb = new MessageBox(content, caption, MessageBox.DMXMessageBoxButtons.YES | MessageBox.DMXMessageBoxButtons.CANCEL);
            mb.SetButtonText(MessageBox.DMXMessageBoxButtons.YES, yesText);
            mb.SetButtonText(MessageBox.DMXMessageBoxButtons.CANCEL, cancelText);
            
            // DialogActived brackets the modal box so the application knows a dialog is open while
            // ShowEx blocks.
            D3DApp.theApp.DialogActived = true;
            DialogResult result = mb.ShowEx();
            D3DApp.theApp.DialogActived = false;
            
            //stop playing disc
            this.Stop();

            if (result == DialogResult.Yes)
            {
                // ShowMessageBoxFrm is set only while the region change dialog is shown.
                D3DApp.theApp.View.ShowMessageBoxFrm = true;

                ChangeDVDRegionDialog changeDVDRegionDialog = new ChangeDVDRegionDialog();
                changeDVDRegionDialog.Init(path);

                CommonDialogEx dialog = new CommonDialogEx(changeDVDRegionDialog);
                DialogResult changeResult = dialog.ShowDialogEx();

                D3DApp.theApp.View.ShowMessageBoxFrm = false;

                switch (changeResult)
                {
                    case DialogResult.OK:
                        // After a successful region change, this posts the same window message
                        // PlayNextMovie posts, leaving the restart to the main window.
                        PostMessage(D3DApp.theApp.Handle, 1057u, 0, 0);
                        break;

                    case DialogResult.No:
                        {
                            // Notify runs for No and Cancel, and for a No on the first box, so the
                            // UI is restored after the Stop above; other results of the change
                            // dialog skip it.
                            this.Notify();

                            string err_ttl = ResourceManager.theResourceManager.GetString(this.Assembly, "region.change.failed.title");
                            string err_txt = ResourceManager.theResourceManager.GetString(this.Assembly, "region.change.failed.text");

                            MessageBox.Show(err_txt, err_ttl, MessageBox.DMXMessageBoxButtons.OK);
                        }
                        break;

                    case DialogResult.Cancel:
                        this.Notify();
                        break;
                }
            }
            else
            {
                // playback has stopped
                // restore UI behavior                
                this.Notify();
            }
        }

        /// <summary>
        ///  Popup a warning for playback restriction
        /// </summary>
        protected override void MacrovisionFail()
        {
            // Shows an OK box while the DMXApp dialog flag is set, then calls Notify once the box
            // closes.
            string content, caption;
            content = ResourceManager.theResourceManager.GetString(this.Assembly, "text.macrovision.failed.error");
            caption = ResourceManager.theResourceManager.GetString(this.Assembly, "title.macrovision.failed.error");

            MessageBox mb = new MessageBox(content, caption, MessageBox.DMXMessageBoxButtons.OK, null, 10);
            DMXApp.theDMXApp.DialogActived = true;
            mb.ShowEx();
            DMXApp.theDMXApp.DialogActived = false;
            this.Notify();
        }
        
		/// <summary>
		/// Both flags are set before the base stops playback: m_bStoped stops DVDInformation from
		/// updating buttons, and m_bBDAVFirstRun is armed again for the next run.
		/// </summary>
		public override void Stop()
		{
            m_bStoped = true;
            m_bBDAVFirstRun = true;
			base.Stop();
		}

        #endregion

		#region virtual functions override
		/// <summary>
		/// The base runs first. The control's window is then bound to the application handle using
		/// m_itemRect converted into a tagRECT.
		/// </summary>
		public override void PreInit()
		{
			base.PreInit();
			tagRECT rect;
			rect.left = m_itemRect.Left;
			rect.top = m_itemRect.Top;
			rect.right = m_itemRect.Right;
			rect.bottom = m_itemRect.Bottom;
            if (axTexturePlayer != null)
                axTexturePlayer.Window((uint)(int)D3DApp.theApp.Handle, rect);

            // The order matters: InitializeAudioSetting reads audioSetting, so it must exist
            // first.
            audioSetting = new AudioCommonSetting(axTexturePlayer);
            InitializeDVDDXVA();
            InitializeAudioSetting();
		}

        protected override void PostInitialize()
        {
            base.PostInitialize();
		}

      
		/// <summary>
		/// The stop and repeat flags are cleared before the base initialises the player. The
		/// settings below are applied only after base.InitPlayer returns.
		/// </summary>
		protected override void InitPlayer()
		{
            // Intialize.
            m_bStoped = false;
            InitAutoRepeat();

			base.InitPlayer();
            InitializeDVDButtonState();
            InitializeClosedCaption();
            InitializeParentalControls();
            InitializeLanguage();
            InitializePictureControls();
		}

        /// <summary>
        /// Puts the bookmark file in the user's application-data folder; any exception while
        /// setting it is swallowed.
        /// </summary>
        private void InitBookMark()
        {
            try
            {
                if (axTexturePlayer != null)
                    axTexturePlayer.BookmarkFile = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\SOLDANEX.bmk";
            }
            catch (Exception)
            { 
            }
        }

        /// <summary>
        /// DXVA is turned on only when not running on Vista and the hardware acceleration setting
        /// is 1; otherwise it is turned off.
        /// </summary>
        private void InitializeDVDDXVA()
        {
            if (this.axTexturePlayer == null)
            {
                return;
            }
			
            BelleNex.IPlayerBuilder pPlayerBuilder = (BelleNex.IPlayerBuilder)axTexturePlayer;
            if (pPlayerBuilder != null)
            {
                pPlayerBuilder.UseDXVA = (D3DApp.theApp.RunningInVISTA==false && SettingArgu.DVDSetting_Video_Hardware_Acceleration == 1);
            }
        }
        
		private void InitializeDVDButtonState()
		{
		}
        public override void Down()      
        {            
            base.Down();
        }

        public override void Up()        
        {
            base.Up();
        }
        public override void CustomSkipNext()
        {
        }

        public override void CustomSkipPrev()
        {
        }

       // for title repeat issue
       // when title is repeat there seems no event with leave title/menu
       // so I check event title, if there are 2 title events then we are playing next tile
       bool bTitleRepeatValid = false;
       /// <summary>
       /// -1 means no title is remembered. DOMAIN_MENU stores the playing title here, and the
       /// domain and title handlers clear it after replaying it.
       /// </summary>
       int m_nCurrentTitle = -1;

       // for title repeat
       private void axTexturePlayer_domain(int domain)
       {
           // Every domain change first clears bTitleRepeatValid; only DOMAIN_MENU sets it again,
           // so title events count as a repeat only while the menu domain is current.
           m_nCurrentDomain = domain;
           bTitleRepeatValid = false;
           //DOMAIN_STOP, DOMAIN_VIDEOMANAGER, DOMAIN_TITLE, DOMAIN_FIRSTPLAY, DOMAIN_MENU
           switch (domain)
           {
               // menu
               case (int)BelleNex.TEXTURE_DOMAIN_VALUE.DOMAIN_VIDEOMANAGER:
                   // Entering the video manager reapplies the caption mode and languages.
                   InitializeClosedCaption();
                   InitializeLanguage();
                   break;
               case (int)BelleNex.TEXTURE_DOMAIN_VALUE.DOMAIN_TITLE:
               case (int)BelleNex.TEXTURE_DOMAIN_VALUE.DOMAIN_FIRSTPLAY:
                   // Leaving the menu for a title or first play replays the remembered title when
                   // auto-repeat is on and m_Menu is false. The title is then forgotten so it
                   // plays only once.
                   if (m_nCurrentTitle != -1 && SettingArgu.bDVDAutoRepeatEnable && m_Menu == false)
                   {
                       axTexturePlayer.PlayMovie((ushort)m_nCurrentTitle, (ushort)1);
                       m_nCurrentTitle = -1;
                   }
                   break;
               case (int)BelleNex.TEXTURE_DOMAIN_VALUE.DOMAIN_MENU:
                   // Remembers the title that was playing when the menu domain was entered, e.g.
                   // title 2, for the title handler and the next title-domain entry.
                   m_Menu = false;
                   
                   bTitleRepeatValid = true;
                   m_nCurrentTitle = axTexturePlayer.Title;
                   break;
               default:
                  break;               
           }
       }

        /// <summary>
        /// Video Color Setup
        /// </summary>
        public void InitializePictureControls()
        {
        }

        public void InitializeSPDIFOutputSetting()
        {
            // Does nothing without audioSetting or when the player is not an IPlayerBuilder. The
            // render is set only when audioSetting confirms the configured name and device.
            if (this.audioSetting == null)
            {
                return;
            }

            try
            {
                BelleNex.IPlayerBuilder pPlayerBuilder = axTexturePlayer as BelleNex.IPlayerBuilder;
                if (pPlayerBuilder == null)
                {
                    return ;
                }

                if ( audioSetting.SupportAudioRender(SettingArgu.DVDSetting_Audio_SPDIF_Out_Name,SettingArgu.DVDSetting_Audio_SPDIF_Out) == true )
                    pPlayerBuilder.AudioRender = SettingArgu.DVDSetting_Audio_SPDIF_Out;
            }
            catch (Exception)
            { 
            }
        }


        /// <summary>
        /// Maps 0 to ON and 1 to ROOM_MODELING; any other index, e.g. 2, gives OFF.
        /// </summary>
        private SMP_HEADPHONE_TYPE Index2HeadPhoneType(int index)
        {
        
            SMP_HEADPHONE_TYPE nRet = SMP_HEADPHONE_TYPE.HEADPHONE_OFF;
            switch (index)
            {
                case 0:
                    nRet = SMP_HEADPHONE_TYPE.HEADPHONE_ON;
                    break;
                case 1:
                    nRet = SMP_HEADPHONE_TYPE.HEADPHONE_ROOM_MODELING;
                    break;
            }

            return nRet;
        }

        public void InitializeHeadPhoneSetting()
        {
            try
            {
                SMP_HEADPHONE_TYPE eMode = Index2HeadPhoneType(SettingArgu.DVDSetting_Audio_Headphone_Type);

                axTexturePlayer.SelectHeadphoneType(eMode);

                // The room model setting is cast straight to the enum, so stored values must match
                // its numbering.
                BelleNex.SMP_ROOM_MODELING eRoomModeling = (BelleNex.SMP_ROOM_MODELING) SettingArgu.DVDSetting_Audio_Room_Model;
                axTexturePlayer.SelectRoomModeling(eRoomModeling);
            }
            catch (Exception)
            {
            }
 
        }

        // Set audio dialog
        public void InitializeAudioSetting()
        {
            // Nothing is applied unless the player also implements IPlayerBuilder; any exception,
            // such as a null audioSetting, ends the method silently.
            try
            {
                int nOut = 0;
                BelleNex.IPlayerBuilder pPlayerBuilder = axTexturePlayer as BelleNex.IPlayerBuilder;
                if (pPlayerBuilder == null)
                {
                    return;
                }

                // The selected output index is cast straight to SMP_AUDIO_OUTPUT and also drives
                // the switch below.
                nOut = audioSetting.SelectedAudioOutput();
                axTexturePlayer.SelectAudioOutput((BelleNex.SMP_AUDIO_OUTPUT)nOut);

                // For any output other than value 2, the environment setting is mapped through
                // IndexToEnvEnum.
                if (nOut != 2)
                {
                    int nEnv = SettingArgu.DVDSetting_Audio_Environment;
                    axTexturePlayer.SelectEnvironment(this.audioSetting.IndexToEnvEnum(nEnv));
                }


                // These audio settings store 0 for enabled: LFE 0 selects LFE_ON.
                bool bSetLfeEnable = ( SettingArgu.DVDSetting_Audio_LFE == 0 );
                axTexturePlayer.SelectLFE (( bSetLfeEnable == true ) ? BelleNex.SMP_AUDIO_LFE.LFE_ON : BelleNex.SMP_AUDIO_LFE.LFE_OFF);


                if ( SettingArgu.SupportDTSFeature == true )
                {
                    // The DTS options are touched only when DTS support is configured; 0 again
                    // means active.
                    DTS9624DecodeActive = ( SettingArgu.DVDSetting_Audio_DTS9624 == 0 );
                    DTSEsActive = (SettingArgu.DVDSetting_Audio_DTSES == 0);
                }


                switch (nOut)
                {
                    case (int)BelleNex.SMP_AUDIO_OUTPUT.AUDIO_OUTPUT_DTS_DECODE:
                        // Pro Logic II is set only when the decoder attributes setting is 1.
                        if ( SettingArgu.AudioDecoderAtributes == 1 )
                            DolbyProLogic2Active = (SettingArgu.DVDSetting_Audio_Dolby_Pro_Logic_II==0) ;
                        break;

                    case (int)BelleNex.SMP_AUDIO_OUTPUT.AUDIO_OUTPUT_SPDIF:
                        // Device-specific follow-up: SPDIF chooses an audio render, and AUDIOTOOLS
                        // applies the headphone and room settings.
                        InitializeSPDIFOutputSetting();
                        break;

                    case (int)BelleNex.SMP_AUDIO_OUTPUT.AUDIO_OUTPUT_AUDIOTOOLS:
                        InitializeHeadPhoneSetting();

                        break;

                    case (int)BelleNex.SMP_AUDIO_OUTPUT.AUDIO_OUTPUT_2CH_PCM:
                        // The virtual speaker setting is cast directly to AUDIO_DECODER_DVS_MODE.
                        if (SettingArgu.AudioDecoderAtributes == 1)
                            DolbyVirtualSpeakerActive = (AUDIO_DECODER_DVS_MODE)SettingArgu.DVDSetting_Audio_Dolby_Virtual_Speaker;
                        break;
                    //multi
                    case (int)BelleNex.SMP_AUDIO_OUTPUT.AUDIO_OUTPUT_41CH_PCM:
                    case (int)BelleNex.SMP_AUDIO_OUTPUT.AUDIO_OUTPUT_6CH_PCM:
                        if (SettingArgu.AudioDecoderAtributes == 1)
                        {
                            // Both 4.1 and 6 channel PCM share the Dolby Digital EX flag, which is
                            // active when the setting is 0.
                            DolbyDigitalExActive = SettingArgu.DVDSetting_Audio_DolbyEx == 0;
                        }
                        break;

                    default:
                        break;
                }
            }
            catch (Exception)
            { 
            }
        }

        public void InitializeClosedCaption()
        {

            try
            {
                // Any value outside 0 to 2 leaves captions unchanged.
                switch (SettingArgu.DVDSetting_Video_Closed_Caption)    // 0: Always Off, 1: Always On, 2: When MUTE
                {
                    case 0: //off
                        SetClosedCaption(false);
                        break;
                    case 1: //on
                        SetClosedCaption(true);
                        break;
                    case 2: //by mute
                        {
                            // For mode 2, the current mute state decides, matching what
                            // OnVolumeMute does on later changes.
                            bool bIsMute = D3DApp.theApp.Volume.GetMute();
                            SetClosedCaption(bIsMute);
                        }
                        break;
                }
            }
            catch (Exception)
            {
            }
        }


        public void InitializeLanguage()
        {
            // Audio and subtitles are in separate try blocks, so a bad audio index does not
            // prevent the subtitle language from being set.
            try
            {
                int langcode = 0x0800; // English
                int langindex = SettingArgu.DVDSetting_Language_Audio;
                // The setting is an index into the language list; an out-of-range index or a
                // non-LanguageClass entry throws and is swallowed.
                LanguageClass item = SettingDialog.LangInfo.AudioLanguages[langindex] as LanguageClass;
                langcode = item.languageID;

                // Audio language is forced only when no bookmark resume was chosen.
                if (m_bResetFeatures == true)
                {
                    this.axTexturePlayer.AudioLanguage = langcode;
                }
            }
            catch (Exception)
            { 
            }

            try
            {
                int langcode = 0x0800; // English
                int langindex = SettingArgu.DVDSetting_Language_Subtitles;
                LanguageClass item = SettingDialog.LangInfo.SubtitleLanguages[langindex] as LanguageClass; 
                langcode = item.languageID;
                
                // A negative subtitle language ID turns subpictures off instead of selecting a
                // language.
                if (langcode >= 0)
                {
                    this.axTexturePlayer.SubpictureLanguage = langcode;
                }
                else
                {
                    this.axTexturePlayer.SubpictureState = false;
                }

            }
            catch (Exception)
            {
            }
        }

        private void InitializeParentalControls()
        {
            try
            {
                // Parental control is on when its setting is 0, following the same 0-means-on
                // rule.
                bool isParentalControllersEnabled = (SettingArgu.DVDSetting_ParentControls_Enable == 0);
                if (isParentalControllersEnabled)
                {
                    int parentlevel = SettingArgu.DVDSetting_ParentControls_Level;
                    int index = 7;
                    // Level maps to player levels 0→1, 1→3, 2→4, 3→6, 4→7; any other level falls
                    // back to 7.
                    switch (parentlevel)
                    {
                        case 0:
                            index = 1;
                            break;
                        case 1:
                            index = 3;
                            break;
                        case 2:
                            index = 4;
                            break;
                        case 3:
                            index = 6;
                            break;
                        case 4:
                            index = 7;
                            break;
                    }

                    axTexturePlayer.ParentalLevel = index;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// UOPS update
        /// </summary>
        /// <param name="parser"></param>
        protected override void UpdateUOPS(ref uops_parser parser)
        {
        }

        public override void Next()
        {
            // Next and Prev step by chapter.
            this.NextChapter();
        }

        public override void Prev()
        {
            this.PreviousChapter();
        }

        /// <summary>
        /// Update dvd parser information
        /// </summary>
        private void DisableDVDInfo()
        {
            // Switches off the subtitle, audio and camera transport buttons.
            SetDVDButtonStatus("transport.dvdsubtitle", false);
            SetDVDButtonStatus("transport.dvdaudio", false);
            SetDVDButtonStatus("transport.dvdcamera", false);
        }

        private void DVDInformation()
        {
            // Button state is left alone while stopped.
            if (m_bStoped)
                return;

            int nSubCnt = TotalNumSubpicture();
            // Subtitles need the parser to allow a change and at least one subpicture stream.
            bool bSub = m_parser.subpictureStreamChange() && nSubCnt > 0;
            SetDVDButtonStatus("transport.dvdsubtitle", bSub);

            bool bAudio = false;
            // for BDAV, we cannot change audio
            if (CurrentDiscType == BelleNex.DISC_TYPE.DISC_TYPE_DVD)
            {
                // Audio switching needs more than one stream, e.g. 2 streams enables the button
                // and 1 disables it; angles follow the same more-than-one rule.
                nSubCnt = TotalNumAudio();
                bAudio = m_parser.audioStreamChange() && nSubCnt > 1;
            }

            SetDVDButtonStatus("transport.dvdaudio", bAudio);
            nSubCnt = TotalNumAngle();
            bool bAngle = m_parser.angleStreamChange() && nSubCnt > 1;
            SetDVDButtonStatus("transport.dvdcamera", bAngle);
        }

        public void ShowDefaultPlayList()
        {
            AddDefaultPlayList();
        }

        // the disc's default play list: its first play list (numbered from 1, as the play list menus number them) played from the start
        private void AddDefaultPlayList()
        {
            // Does nothing when there is no player.
            if (axTexturePlayer != null)
                axTexturePlayer.PlayPlaylist(1);
        }

        protected override void ShowErrorDialog()
        {
            // All five strings come from this assembly; the website string is used only if it is
            // not null.
            string theErrorText = ResourceManager.theResourceManager.GetString(this.Assembly, "error.no.decoder.message");
            string theErrorTitle = ResourceManager.theResourceManager.GetString(this.Assembly, "error.no.decoder.caption");
            string messageBoxOK = ResourceManager.theResourceManager.GetString(this.Assembly, "error.no.decoder.ok");
            string messageBoxCancel = ResourceManager.theResourceManager.GetString(this.Assembly, "error.no.decoder.cancel");
            string gotoWebsite = ResourceManager.theResourceManager.GetString(this.Assembly, "error.no.decoder.ok.website");

            MessageBox mb = new MessageBox(theErrorText, theErrorTitle, MessageBox.DMXMessageBoxButtons.OK_CANCEL);
            mb.SetButtonText(MessageBox.DMXMessageBoxButtons.OK, messageBoxOK);
            mb.SetButtonText(MessageBox.DMXMessageBoxButtons.CANCEL, messageBoxCancel);
            DialogResult dlg = mb.Show();

            if (dlg == DialogResult.OK)
            {
                // OK switches to the browser pane and navigates only if that pane is a
                // BrowserPane; Cancel stops the current pane instead.
                UIObject uiBrowser = D3DApp.theApp.SetActivePane("Browser.xml");
                BrowserPane browserPane = uiBrowser as BrowserPane;
                if (gotoWebsite != null && browserPane != null)
                {
                    browserPane.BrowseTo(gotoWebsite);
                }
                browserPane = null;
            }
            else
            {
                D3DApp.theApp.View.CurrentPane.OnStop(null, null);
            }
        }

        /// <summary>
        /// Handle CPRM errors by posting them to the main window.
        /// </summary>
        private void axTexturePlayer_event_CPRMError(BelleNex.CPRM_ERROR error)
        {
            // Playback code does not handle CPRM errors itself; it posts window message 1030 to
            // the main window with the error value as the first parameter.
            PostMessage(D3DApp.theApp.Handle, 1030u, (uint)error, 0);
        }

        protected override void PlayNextMovie()
        {
            // Posts the same message as a successful region change; the main window's handling of
            // it starts the next movie.
            PostMessage(D3DApp.theApp.Handle, 1057u, 0, 0);
        }

        /// <summary>
        /// Destroy Controller.
        /// </summary>
        protected override void Destroy()
        {
            // A new delegate instance removes the earlier one because delegates compare equal by
            // target and method.
            D3DApp.theApp.Volume.OnVolumeMute -= new CommonUIManaged.Engine.VolumeControl.VolumeMuteHandler(OnVolumeMute);
            base.Destroy();
        }

        #endregion

        /// <summary>
        /// Acts only while the menu domain is current. Example: the menu domain stored title 2 and
        /// title 5 now starts; with auto-repeat on, title 2 is replayed and forgotten, unless a
        /// bookmark resume is pending, which consumes bResume instead. With auto-repeat off, 5 is
        /// remembered; outside the menu domain, the title is forgotten.
        /// </summary>
        private void axTexturePlayer_event_title(int nTitle)
        {
            if (bTitleRepeatValid)
            {
                if (SettingArgu.bDVDAutoRepeatEnable && m_nCurrentTitle != -1)
                {
                    if (bResume)
						{
						bResume = false;
						}
						else
						{
                    axTexturePlayer.PlayMovie((ushort)m_nCurrentTitle, (ushort)1);

                    m_nCurrentTitle = -1;
						}
                }
                else
                {
                    m_nCurrentTitle = nTitle;
                }
            }
            else
            {
                m_nCurrentTitle = -1;
            }
        }
    }
}
