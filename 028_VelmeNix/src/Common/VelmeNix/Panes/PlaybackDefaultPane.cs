/*
 * Drives the default playback screen: it hands play, pause, stop, seek, track and menu commands to
 * a VideoPlaybackControl, and builds the right-click, subtitle, audio, angle, closed-caption and
 * speed menus from that control's current state. Control usually starts in Loaded, which
 * subscribes to the application's PlaySourceControl so that choosing a source runs through
 * OnPlaySourceChanged into PlayByInfo. Most transport handlers check the control's bReady flag
 * before forwarding. The pane also owns the home buttons (register, online, technical, check
 * updates), enabling them from registration and web-link flags. It reacts to CPRM status codes by
 * showing prompts and, when asked, stopping playback, ejecting the disc and opening a decoder
 * download page.
 */
using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using CommonUIManaged;
using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;
using CommonUIManaged.Utility;
using MenuControls;
using Bitmap = CommonUIManaged.UIObjects.Bitmap;
using ButtonState = CommonUIManaged.UIObjects.ButtonState;
using MessageBox = CommonUIManaged.UIObjects.MessageBox;

namespace VelmeNix
{
    /// <summary>
    /// Registers itself as the view's DefaultPlaybackPane on construction and keeps the playlist
    /// and typed-digit buffer that the playback and key handlers share.
    /// </summary>
    public class PlaybackDefaultPane : PlaybackPane
    {
        /// <summary>
        /// Created in the constructor and never replaced, so every handler below can dereference it
        /// without a null check.
        /// </summary>
        private VideoPlaybackControl m_nVideoPlaybackControl;
        /// <summary>
        /// The file list of the last Files_INFO source; PlayByInfo clears it before each new
        /// source, so it is null for disc and folder playback.
        /// </summary>
        private string[] playlist;
        /// <summary>
        /// Digits typed so far for selecting a numbered menu button; null means nothing is
        /// buffered, and OnKeyDown resets it to null on any non-digit key.
        /// </summary>
        private String m_nInputNumber = null;
        /// <summary>
        /// Read once in the constructor; when false the online, technical and check-update buttons
        /// stay disabled whatever EnabelHomeButtons is asked.
        /// </summary>
        private bool m_bWeblinkEnable = false;
        /// <summary>
        /// True until the registration check reports the product as registered; it gates the
        /// register button and the register item of the context menu.
        /// </summary>
        private bool bRegisterEnable = true;

        /// <summary>
        /// The base constructor runs first, so the pane's UI objects from the XML node exist before
        /// the playback control is attached to it.
        /// </summary>
        public PlaybackDefaultPane(UIObject parent, XmlNode node, int iAssembly)
            : base(parent, node, iAssembly)
        {
            m_nVideoPlaybackControl = new VideoPlaybackControl(this);
            (D3DApp.theApp.View as VelmeNix.App.DMXView).DefaultPlaybackPane = this;

            // Web links are on unless the feature named DisableWebLinks is enabled.
            m_bWeblinkEnable = !SARWrapper.IsFeatureEnable("DisableWebLinks");
            
        }

        /// <summary>
        /// Re-reads the registration state and then re-applies the home-button enable rules with
        /// playback treated as not blocking.
        /// </summary>
        public void UpdateRegisterButtonState()
        {
             bRegisterEnable = !SARWrapper.IsRegister(D3DApp.theApp.Handle);
             
             // Passing true still leaves the register button disabled when bRegisterEnable is
             // false, because EnabelHomeButtons ANDs the two.
             EnabelHomeButtons(true);           
        }

        public override void Loaded()
        {
            // Base loading runs first so that the named child objects looked up below have been
            // created.
            base.Loaded();
            PlaySourceControl nPlaySourceControl = D3DApp.theApp.PlaySource;
            // Every later change of play source now reaches OnPlaySourceChanged; Destroy removes
            // this same handler.
            nPlaySourceControl.OnPlaySourceChanged += new PlaySourceControl.PlayChangeHandler(OnPlaySourceChanged);

            // add events onto buttons
            ButtonWithTip bigButton = this["regist.button"] as ButtonWithTip;
            // A layout without this button is allowed; the handler is simply not attached.
            if (bigButton != null)
            {
                bigButton.Click += new EventHandler(OnRegister);
            }

            // The same variable is reused for each named button, and each lookup is checked on its
            // own, so any subset of the four buttons may be present.
            bigButton = this["online.button"] as ButtonWithTip;
            if (bigButton != null)
            {
                bigButton.Click += new EventHandler(OnOnline);
            }

            bigButton = this["technical.button"] as ButtonWithTip;
            if (bigButton != null)
            {
                bigButton.Click += new EventHandler(OnTechnical);
            }

            bigButton = this["checkupdate.button"] as ButtonWithTip;
            if (bigButton != null)
            {
                bigButton.Click += new EventHandler(OnCheckUpdates);
            }
        }

        /// <summary>
        /// Busy is defined entirely by the playback control, not by the base pane.
        /// </summary>
        public override bool bBusy
        {
            get { return m_nVideoPlaybackControl.Busy; }
        }

        public override void Play()
        {
            // Base Play runs before the control starts, so any pane-level state the base sets is
            // in place first.
            base.Play();
            m_nVideoPlaybackControl.Play();
        }

        /// <summary>
        /// Pauses the control directly, without a readiness check or a call to the base.
        /// </summary>
        public override void Pause()
        {
            m_nVideoPlaybackControl.Pause();
        }

        /// <summary>
        /// Gets a display title by taking the text after the last backslash and cutting it at the
        /// last dot; for example "C:\Videos\clip.final.mpg" gives "clip.final".
        /// </summary>
        public string GetVideoName(string path)
        {
            Regex r;
            r = new Regex(@"\\");
            String[] split = r.Split(path);
            // LastIndexOf keeps inner dots in the name, so only the final extension is removed.
            int len = split[split.Length - 1].LastIndexOf(".");
            // With no dot, such as "C:\Videos\README", the whole last segment is returned; an
            // empty path splits to one empty string and returns "".
            if (len < 0)
            {
                len = split[split.Length - 1].Length;
            }
            String videoname = split[split.Length - 1].Substring(0, len);
            return videoname;
        }
        /// <summary>
        /// Shows the title of the playlist entry at the given index on the shared TransPane label;
        /// out-of-range indexes or a missing playlist leave the label unchanged.
        /// </summary>
        public void ShowPlaylist(int index)
        {
            if (playlist != null && index >= 0 && index < playlist.Length)	// 1056 comes from every BasicPlayer; a list another pane plays (My Videos' Player.xml) is not this pane's
                VelmeNix.Panes.TransPane.label.Name = GetVideoName(playlist[index]);
        }
        /// <summary>
        /// Starts playback for a source description, choosing the playback call by the concrete
        /// type of the info object.
        /// </summary>
        public void PlayByInfo(PlaySourceControl.Source_INFO info)
        {
            // A null source does nothing at all, so the current playback is not stopped.
            if (info == null)
            {
                return;
            }

            // The old media is stopped and the old playlist dropped before anything else, so an
            // info of a type not matched below ends with nothing playing.
            m_nVideoPlaybackControl.Stop();
            playlist = null;

            // The default play-button tip is set and then cleared straight away.
            ToolTipControl.theTipControl.SetToolTip(
                ResourceManager.theResourceManager.GetString(Assembly,
                                                             "tips.special.string.play.button.default.content"));
            ToolTipControl.theTipControl.SetToolTip(null);

            if (info is PlaySourceControl.Files_INFO)
            {
                // The file array is kept so that ShowPlaylist can map a track index back to a file
                // name.
                playlist = (info as PlaySourceControl.Files_INFO).files;
                m_nVideoPlaybackControl.PlayList(playlist);
            }
            else if (info is PlaySourceControl.CDRom_INFO)
            {
                PlaySourceControl.CDRom_INFO nCDInfo = info as PlaySourceControl.CDRom_INFO;
                // If the control is already loaded with the same disc path it just resumes, which
                // avoids reopening the disc.
                if (m_nVideoPlaybackControl.bReady && nCDInfo.path == m_nVideoPlaybackControl.Path)
                {
                    m_nVideoPlaybackControl.Play();
                }
                else
                {
                    m_nVideoPlaybackControl.PlayDisc(nCDInfo.path);
                }
            }
            else if (info is PlaySourceControl.Folder_INFO)
            {
                PlaySourceControl.Folder_INFO nFolderInfo = info as PlaySourceControl.Folder_INFO;
                // Folders follow the same rule as discs: resume on the same path, otherwise open
                // the folder with PlayDisc.
                if (m_nVideoPlaybackControl.bReady && nFolderInfo.path == m_nVideoPlaybackControl.Path)
                {
                    m_nVideoPlaybackControl.Play();
                }
                else
                {
                    m_nVideoPlaybackControl.PlayDisc(nFolderInfo.path);
                }

            }
 
            // Home buttons are disabled only if the application state already reports playing once
            // the play call returns.
            if ((int)PLAY_STATE_ENUM.PLAY_STATE_PLAY == D3DApp.theApp.CurrentState.DMXExperience.PlayState)
            {
                EnabelHomeButtons(false);
            }

        }

        public void InitPlayer()
        {
        }

        /// <summary>
        /// Enter submits the buffered digits as a button number to the playback control, then
        /// clears the buffer.
        /// </summary>
        public override void OnKeyPress(object sender, KeyPressEventArgs e)
        {
            int nKeyValue = e.KeyChar;

            if (nKeyValue == ((int)Keys.Enter))
            {
                if (m_nVideoPlaybackControl != null &&
                    null != m_nInputNumber)
                {
                    // A buffer that Convert.ToInt32 cannot parse, for example one too long for an
                    // int, is dropped silently here.
                    try
                    {
                        m_nVideoPlaybackControl.SelectButtonAndActivate(Convert.ToInt32(m_nInputNumber));
                    }
                    catch
                    {
                    }
                    m_nInputNumber = null;
                }
            }

            // The base handler runs for every key press, including Enter.
            base.OnKeyPress(sender, e);
        }

        /// <summary>
        /// Builds the digit buffer from number-row and keypad keys; any other key empties it.
        /// </summary>
        public override void OnKeyDown(object sender, KeyEventArgs e)
        {
            // Filter "0" - "9" keypress for VCD/SVCD/DVD 
            bool bFilter = false;
            char ch = (char)e.KeyValue;
            switch (e.KeyCode)
            {
                #region numeric keys
                case Keys.D0:
                case Keys.D1:
                case Keys.D2:
                case Keys.D3:
                case Keys.D4:
                case Keys.D5:
                case Keys.D6:
                case Keys.D7:
                case Keys.D8:
                case Keys.D9:
                    // The number-row key codes D0 to D9 equal the character codes of "0" to "9",
                    // so the cast gives the digit directly.
                    ch = (char)(int)e.KeyCode;
                    bFilter = true;
                    break;
                case Keys.NumPad0:
                case Keys.NumPad1:
                case Keys.NumPad2:
                case Keys.NumPad3:
                case Keys.NumPad4:
                case Keys.NumPad5:
                case Keys.NumPad6:
                case Keys.NumPad7:
                case Keys.NumPad8:
                case Keys.NumPad9:
                    // Keypad codes are not digit characters, so the offset from NumPad0 is added
                    // to 48, the code of "0"; NumPad7 gives 48 + 7 = 55, which is "7".
                    ch = (char)(48 + (int)e.KeyCode - (int)Keys.NumPad0);
                    bFilter = true;
                    break;
                #endregion
                default:
                    break;
            }
            if (bFilter)
            {
                // Appending to a null string yields just the character, so pressing 1 then 2
                // builds "1" and then "12".
                m_nInputNumber = m_nInputNumber + ch;
            }
            else
            {
                m_nInputNumber = null;
            }
 
             // Runs after the buffer update, for digit and non-digit keys alike.
             base.OnKeyDown(sender, e);
        }

        /// <summary>
        /// Resumes the loaded media if the control is ready, otherwise starts the source currently
        /// selected in PlaySourceControl.
        /// </summary>
        public override void OnPlay(object sender, EventArgs e)
        {
            if (m_nVideoPlaybackControl.bReady)
            {
                m_nVideoPlaybackControl.Play();
            }
            else
            {
                PlaySourceControl nPlaySourceControl = D3DApp.theApp.PlaySource;
                PlaySourceControl.Source_INFO info = nPlaySourceControl.GetSourceInfo(nPlaySourceControl.SelectedKey);

                // PlayByInfo returns at once if no info exists for the selected key.
                PlayByInfo(info);
            }
        }

        public override void OnPause(object sender, EventArgs e)
        {
            // Base pause handling runs first, then the control is paused only if it has media
            // loaded.
            base.OnPause(sender, e);
            if (m_nVideoPlaybackControl.bReady)
            {
                m_nVideoPlaybackControl.Pause();
            }
        }
        

        /// <summary>
        /// Stops loaded media, refreshes the control pane's buttons, and re-enables the home
        /// buttons subject to their own flags.
        /// </summary>
        public override void OnStop(object sender, EventArgs e)
        {
            if (m_nVideoPlaybackControl.bReady)
            {
                m_nVideoPlaybackControl.Stop();
            }
            // The refresh happens even when nothing was loaded, so the control pane always
            // reflects the stopped state.
            D3DApp.theApp.View.RefreshControlPaneState();

           EnabelHomeButtons(true);
        }

        /// <summary>
        /// Track skipping is forwarded only when media is loaded; otherwise the click is ignored.
        /// </summary>
        public override void OnNextTrack(object send, EventArgs e)
        {
            if (m_nVideoPlaybackControl.bReady)
            {
                m_nVideoPlaybackControl.Next();
            }
        }

        public override void OnPrevTrack(object send, EventArgs e)
        {
            if (m_nVideoPlaybackControl.bReady)
            {
                m_nVideoPlaybackControl.Prev();
            }
        }

        public override void OnFF(object sender, EventArgs e)
        {
            if (m_nVideoPlaybackControl.bReady)
            {
                m_nVideoPlaybackControl.FF();
            }
        }

        public override void OnRew(object sender, EventArgs e)
        {
            if (m_nVideoPlaybackControl.bReady)
            {
                m_nVideoPlaybackControl.Rew();
            }
        }

        /// <summary>
        /// Opens the disc menu only when media is loaded.
        /// </summary>
        public override void OnDVDMenu(object sender, EventArgs e)
        {
            if (m_nVideoPlaybackControl.bReady)
            {
                m_nVideoPlaybackControl.Menu();
            }
        }
        
        /// <summary>
        /// The user's mouse-wheel setting picks the action: 0 does nothing, 1 and 2 change speed
        /// with the wheel delta and a flag of false or true, 3 changes volume, 4 skips track.
        /// </summary>
        protected override void OnMouseWheel(object sender, MouseEventArgs e)
        {
            switch (SettingArgu.DVDSetting_General_Mouse_Wheel)
            {
                case 0:        // Disable
                    break;
                case 1:
                    m_nVideoPlaybackControl.ChangeSpeedRate(e.Delta, false);
                    break;
                case 2:
                    m_nVideoPlaybackControl.ChangeSpeedRate(e.Delta, true);
                    break;
                case 3:        // Volume Up/Volume Down
                    m_nVideoPlaybackControl.ChangeVolume(e.Delta);
                    break;
                case 4:            // Chapter Jump Next/Prev
                    {
                        // A zero delta skips neither way; positive goes to the next track and
                        // negative to the previous one.
                        if (e.Delta > 0)
                        {
                            m_nVideoPlaybackControl.Next();
                        }
                        else if (e.Delta < 0)
                        {
                            m_nVideoPlaybackControl.Prev();
                        }
                    }
                    break;
                // Setting values other than 0 to 4 leave the wheel doing nothing.
                default:
                    break;
            }
        }
        
        /// <summary>
        /// Base handling goes first; if it marks the key handled, the player is not touched.
        /// </summary>
        public override void OnUpArrow(object sender, KeyEventArgs e)
        {
            base.OnUpArrow(sender, e);
            if (e.Handled)
            {
                return;
            }

            BasicPlayer player = D3DApp.theApp.player as BasicPlayer;
            // Up moves the selection only while the player is in a menu domain; during normal
            // playback it does nothing here.
            if (player != null && player.Domain == VIDEO_DOMAIN.VIDEO_DOMAIN_MENU)
            {
                player.Up();
            }
        }

        public override void OnDownArrow(object sender, KeyEventArgs e)
        {
            base.OnDownArrow(sender, e);
            if (e.Handled)
            {
                return;
            }

            BasicPlayer player = D3DApp.theApp.player as BasicPlayer;
            if (player != null && player.Domain == VIDEO_DOMAIN.VIDEO_DOMAIN_MENU)
            {
                player.Down();
            }
        }

        /// <summary>
        /// Left without modifiers moves left in a disc menu or otherwise acts as a previous-track
        /// remote key; Ctrl+Left acts as browser back.
        /// </summary>
        public override void OnLeftArrow(object sender, KeyEventArgs e)
        {
            base.OnLeftArrow(sender, e);
            if (e.Handled)
            {
                return;
            }

             // make sure that control key isn`t down
            if (!e.Control && !e.Alt && !e.Shift)
            {
                BasicPlayer player = D3DApp.theApp.player as BasicPlayer;
                // When the current player is not a BasicPlayer, plain Left does nothing at all,
                // not even previous-track.
                if (player != null)
                {
                    if (player.Domain == VIDEO_DOMAIN.VIDEO_DOMAIN_MENU)
                    {
                        player.Left();
                    }
                    else
                    {
                        // Going through the view's remote-control event lets plain Left share the
                        // previous-track path with a remote control.
                        D3DApp.theApp.View.RaiseRemoteControlEvent(this, RemoteKeys.VK_MEDIA_PREV_TRACK);
                    }
                }
            }
            // ctrl + Left Arrow Key
            else if (e.Control && !e.Alt && !e.Shift)
            {
                D3DApp.theApp.View.RaiseRemoteControlEvent(this, RemoteKeys.VK_BROWSER_BACK);
            }
        }

        /// <summary>
        /// Mirrors OnLeftArrow: plain Right moves right in a menu or sends next-track, and
        /// Ctrl+Right sends browser forward.
        /// </summary>
        public override void OnRightArrow(object sender, KeyEventArgs e)
        {
            base.OnRightArrow(sender, e);
            if (e.Handled)
            {
                return;
            }

            // make sure that control key isn`t down
            if (!e.Control && !e.Alt && !e.Shift)
            {
                BasicPlayer player = D3DApp.theApp.player as BasicPlayer;
                if (player != null)
                {
                    if (player.Domain == VIDEO_DOMAIN.VIDEO_DOMAIN_MENU)
                    {
                        player.Right();
                    }
                    else
                    {
                        D3DApp.theApp.View.RaiseRemoteControlEvent(this, RemoteKeys.VK_MEDIA_NEXT_TRACK);
                    }
                }
            }
            // ctrl + Right Arrow Key
            else if (e.Control && !e.Alt && !e.Shift)
            {
                D3DApp.theApp.View.RaiseRemoteControlEvent(this, RemoteKeys.VK_BROWSER_FORWARD);
            }
        }

        /// <summary>
        /// The play button is enabled only when the selected source exists and reports itself
        /// enabled.
        /// </summary>
        public override ButtonState GetControlPanePlayButtonState()
        {
            PlaySourceControl.Source_INFO info = D3DApp.theApp.PlaySource.GetSourceInfo(D3DApp.theApp.PlaySource.SelectedKey);
            if (info == null)
            {
                return ButtonState.DISABLE;
            }
            return info.Enable ? ButtonState.NORMAL : ButtonState.DISABLE;
        }

        /// <summary>
        /// Handles a source change; the return value is false only when the user declines to
        /// replace the media already loaded.
        /// </summary>
        private bool OnPlaySourceChanged(PlaySourceControl.Source_INFO info, PlaySourceControl.PLAY_OPTION option)
        {
            bool bOperationContinue = true;

            //  Set ControlPane Buttons State
            D3DApp.theApp.View.RefreshControlPaneState();

            // INSTANT plays at once, ACQUIRE asks first if media is loaded, and SILENCE and any
            // other option only refresh the buttons.
            switch (option)
            {
                case PlaySourceControl.PLAY_OPTION.PLAY_OPTION_INSTANT:
                    // A disabled source in INSTANT mode stops what is loaded rather than leaving
                    // stale media playing.
                    if (m_nVideoPlaybackControl.bReady &&
                        !info.Enable)
                    {
                        m_nVideoPlaybackControl.Stop();
                    }
                    if (info.Enable)
                    {
                        PlayByInfo(info);
                    }
                    break;
                case PlaySourceControl.PLAY_OPTION.PLAY_OPTION_ACQUIRE:
                    if (info.Enable)
                    {
                        // The confirmation is shown only when something is loaded; with nothing
                        // loaded an enabled source plays without asking.
                        if (m_nVideoPlaybackControl.bReady)
                        {
                            string str = ResourceManager.theResourceManager.GetString(Assembly, "new.meida.title");
                            // Any answer other than Yes, including closing the box, cancels the
                            // switch and leaves the current media running.
                            if (MessageBox.Show(str, null,
                                                    MessageBox.DMXMessageBoxButtons.YesNo)
                                != DialogResult.Yes)
                            {
                                bOperationContinue = false;
                            }
                        }
                        if (bOperationContinue)
                        {
                            PlayByInfo(info);
                        }
                    }
                    break;
                case PlaySourceControl.PLAY_OPTION.PLAY_OPTION_SILENCE:
                    // SILENCE changes nothing here apart from the button refresh above.
                    break;
                default:
                    break;
            }
            return bOperationContinue;
        }
   
        /// <summary>
        /// After the base recovery, the control's SMP state is reset, but only when media is
        /// loaded.
        /// </summary>
        public override void AttemptRecovery()
        {
            base.AttemptRecovery();

            if (m_nVideoPlaybackControl.bReady)
            {
                m_nVideoPlaybackControl.ResetSMP();
            }
        }
        
        /// <summary>
        /// The language menu is opened on the control only when media is loaded; base handling runs
        /// either way.
        /// </summary>
        public override void OnLanguage(object sender, EventArgs e)
        {
            base.OnLanguage(sender, e);

            if (m_nVideoPlaybackControl.bReady)
            {
                m_nVideoPlaybackControl.LanguageMenu();
            }
        }
        
        public override void OnSubtitle(object sender, EventArgs e)
        {
            base.OnSubtitle(sender, e);

            if (m_nVideoPlaybackControl.bReady)
            {
                m_nVideoPlaybackControl.SubtitleMenu();
            }
        }

        /// <summary>
        /// The handler is removed before teardown; a new delegate for the same method and target
        /// compares equal, so removal matches the one added in Loaded.
        /// </summary>
        protected override void Destroy()
        {
            D3DApp.theApp.PlaySource.OnPlaySourceChanged -= new PlaySourceControl.PlayChangeHandler(OnPlaySourceChanged);
            // The playback control is destroyed only when ready, then base teardown follows.
            if (m_nVideoPlaybackControl.bReady)
            {
                m_nVideoPlaybackControl.Destroy();
            }
            base.Destroy();
        }

        /// <summary>
        /// Maps a CPRM status code to a prompt: three error codes and the value 0 show an error box
        /// and stop, the download-ready code offers a decoder download, and other values are
        /// ignored.
        /// </summary>
        public override void CPRMEventsControl(int error)
        {
            switch (error)
            {
                case (int)BelleNex.SONIC_CPRM_ERROR.SONIC_CPRM_ERROR_CERTIFICATION:
                    CPRMERROR("CPRM.prompt.CERTIFICATION");
                    break;
                case (int)BelleNex.SONIC_CPRM_ERROR.SONIC_CPRM_ERROR_COPYPROTECTION:
                    CPRMERROR("CPRM.prompt.COPYPROTECTION");
                    break;
                case (int)BelleNex.SONIC_CPRM_ERROR.SONIC_CPRM_ERROR_NOT_AVAILABLE:
                    CPRMERROR("CPRM.prompt.NOT_AVAILABLE");
                    break;
                // A plain 0 is treated as the not-supported case and uses its own prompt key.
                case 0:
                    CPRMERROR("CPRM.prompt.NOTSUPPORTED");
                    break;
                case (int)BelleNex.SONIC_CPRM_ERROR.SONIC_CPRM_ERROR_DOWNLOADREADY:
                    CPRMReady();
                    break;
                default: 
                    break;
            }
        }

        /// <summary>
        /// Shows a localized error message with an OK button and then stops playback.
        /// </summary>
        private void CPRMERROR(string errorInfo)
        {
            string str = ResourceManager.theResourceManager.GetString(Assembly, errorInfo);
            // DialogActived is set only for the life of the modal box, so the rest of the
            // application can see a dialog is open.
            D3DApp.theApp.DialogActived = true;
            MessageBox.Show(str, null, MessageBox.DMXMessageBoxButtons.OK);
            D3DApp.theApp.DialogActived = false;
            // Passing null sender and args is accepted because OnStop does not read them.
            OnStop(null, null);

        }

        /// <summary>
        /// Asks whether to download a decoder and starts the download when the answer is Yes or
        /// Abort.
        /// </summary>
        private void CPRMReady()
        {
            string str = ResourceManager.theResourceManager.GetString(Assembly, "CPRM.prompt.download.decoder");
            D3DApp.theApp.DialogActived = true;
            DialogResult result =
                MessageBox.Show(str, null, MessageBox.DMXMessageBoxButtons.YesNo);
            D3DApp.theApp.DialogActived = false;
            // Abort is accepted along with Yes, so any result that maps to Abort also starts the
            // download.
            if (result == DialogResult.Yes || result == DialogResult.Abort)
            {
                CPRMDownloadDecoder();
            }
        }

        /// <summary>
        /// Builds the decoder link by appending install path plus DLL name, the registry key plus a
        /// Preference subkey, the build language and the product ID as query values.
        /// </summary>
        private string CPRMDownloadURL()
        {
            string URL = "http://decoder.example/redirect/redirect.aspx?linkid=0067";
            URL += "&in=";
            // The settings values are appended as they are, with no URL escaping, so a path
            // containing spaces goes into the query unchanged.
            URL += SettingArgu.BuildSetting_InstallDir;
            URL += "SonicMPEGVideo.dll";
            URL += "&reg=";
            URL += SettingArgu.RegistryLocalMachinePath;
            URL += "\\Preference";
            URL += "&lang=";
            URL += SettingArgu.BuildSetting_BuildLang;
            URL += "&id=";
            URL += SettingArgu.BuildSetting_BuildProductID;
 
            return URL;
        }

        /// <summary>
        /// Stops playback, ejects the disc and opens the download page in the default handler, in
        /// that order.
        /// </summary>
        private void CPRMDownloadDecoder()
        {
            // The path must be read before OnStop, which may reset the control's state.
            String path = m_nVideoPlaybackControl.Path;
            OnStop(null, null);

            String url = CPRMDownloadURL();

            // The disc is ejected before the browser opens, so the drive is free when the download
            // page appears.
            EjectDisc(path);
   
            try
            {
                // Process.Start with a URL hands it to the system's default handler; any failure
                // to launch is ignored.
                Process.Start(url);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Ejects the drive holding the given path; null paths and any exception from the player
        /// leave the method without effect.
        /// </summary>
        private void EjectDisc(string path)
        {
            BelleNex.SonicTexturePlayer nTexturePlayer = null;
            try
            {
                if (path == null)
                {
                    return;
                }
                // Everything from the first backslash on is cut off, so "D:\VIDEO_TS" becomes the
                // drive "D:"; a path with no backslash is passed whole.
                int index = path.IndexOf("\\");
                if (index != -1)
                {
                    path = path.Substring(0, index);
                }
                nTexturePlayer = new BelleNex.SonicTexturePlayerClass();
                nTexturePlayer.Eject(path);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Builds the subtitle submenu: one radio item per available subpicture stream, then a
        /// final item that turns subtitles off.
        /// </summary>
        protected override FlatMenuItem SubpictureMenu()
        {
            FlatMenuItem submenu = new FlatMenuItem();

            submenu.Text = ResourceManager.theResourceManager.GetString(Assembly, "Subtitle");

            int nNumSubpicture = m_nVideoPlaybackControl.TotalNumSubpicture();
            bool nSubpictureState = m_nVideoPlaybackControl.SubpictureState;
            int nCurrentSubpicture = m_nVideoPlaybackControl.CurrentSubpictureIndex;
            // When the toolbar reports subtitle streams disabled, no stream items are added and
            // only the off item remains.
            if (ToolbarButtonState.theToolbarButtonState.SubtitleStreamEnable)
            {
                for (int i = 0; i < nNumSubpicture; i++)
                {
                    FlatMenuItem item = new FlatMenuItem();
                    item.Style = FlatMenuItemStyle.Radio;
                    int langid = m_nVideoPlaybackControl.GetSubpictureIDByIndex(i);
                    item.Text = BasicPlayer.GetLanguageName(langid);

                    // The stream index is stored on the item so OnSubtitleChanged can set
                    // CurrentSubpictureIndex from the clicked item.
                    item.Index = i;
                    item.Click += new EventHandler(OnSubtitleChanged);
                    // Streams the control reports as unavailable are skipped, so menu positions
                    // and stored indexes can differ.
                    if (m_nVideoPlaybackControl.GetSubpictureState(i))
                    {
                        submenu.MenuItems.Add(item);

                        // A stream is checked only when subtitles are on and it is the current
                        // one; otherwise the off item is the checked one.
                        if (nSubpictureState &&
                            nCurrentSubpicture == i)
                        {
                            item.Checked = true;
                        }
                    }

                }
            }
            FlatMenuItem none = new FlatMenuItem();

            none.Style = FlatMenuItemStyle.Radio;
            none.Text = ResourceManager.theResourceManager.GetString(Assembly, "dvdauidosetting.output.none");

            // The off item gets an index one past the last stream, though its click handler does
            // not read it.
            none.Index = nNumSubpicture;
            none.Click += new EventHandler(OnSubtitleDisable);
            none.Checked = !nSubpictureState;

            submenu.MenuItems.Add(none);

            // The off item alone gives a count of 1, so the menu is enabled only when at least one
            // stream item was added; with 3 streams and stream 1 unavailable, items 0, 2 and off
            // give 3 and enable it.
            submenu.Enabled = submenu.MenuItems.Count > 1;

            return submenu;
        }

        /// <summary>
        /// Fills the given menu with one radio item per available DVD audio stream, storing the
        /// stream index on each item.
        /// </summary>
        private void DVDAudioSubMenu(FlatMenuItem item)
        {
            int nNumAudios = m_nVideoPlaybackControl.TotalNumAudio();
            int nCurrentAudio = m_nVideoPlaybackControl.CurrenAudioLanguageIndex;
            for (int i = 0; i < nNumAudios; i++)
            {
                FlatMenuItem menuitem = new FlatMenuItem();

                menuitem.Style = FlatMenuItemStyle.Radio;
                int langid = m_nVideoPlaybackControl.GetAudioIDByIndex(i);
                menuitem.Text = BasicPlayer.GetLanguageName(langid);

                menuitem.Index = i;
                menuitem.Click += new EventHandler(OnDVDAudioChanged);
                // The checked mark is set before the availability test, so an unavailable current
                // stream is checked but never shown.
                if (i == nCurrentAudio)
                {
                    menuitem.Checked = true;
                }
                if (m_nVideoPlaybackControl.GetAudioState(i))
                {
                    item.MenuItems.Add(menuitem);
                }
            }
            // The audio menu is disabled when no stream was available.
            item.Enabled = item.MenuItems.Count > 0;
        }

        /// <summary>
        /// Returns the three VCD channel labels in the fixed order left, right, both; that order is
        /// the channel number used by CurrentVCDAudioChannel.
        /// </summary>
        private StringCollection GetVCDChannelInfo()
        {
            StringCollection channelnames = new StringCollection();
            channelnames.Add(ResourceManager.theResourceManager.GetString(Assembly, "vcd.left.channel.text"));
            channelnames.Add(ResourceManager.theResourceManager.GetString(Assembly, "vcd.right.channel.text"));
            channelnames.Add(ResourceManager.theResourceManager.GetString(Assembly, "vcd.left.right.channel.text"));
            return channelnames;
        }

        /// <summary>
        /// Adds one radio item per channel label, with the item index equal to the channel number
        /// and the current channel checked.
        /// </summary>
        private void VCDAudioSubMenu(FlatMenuItem item)
        {
            int nCurrent = m_nVideoPlaybackControl.CurrentVCDAudioChannel;
            StringCollection channelnames = GetVCDChannelInfo();
            for (int i = 0; i < channelnames.Count; i++)
            {
                FlatMenuItem menuitem = new FlatMenuItem();

                menuitem.Style = FlatMenuItemStyle.Radio;
                menuitem.Text = channelnames[i];

                menuitem.Index = i;
                menuitem.Click += new EventHandler(OnVCDAudioChanged);
                if (nCurrent == i)
                {
                    menuitem.Checked = true;
                }
                item.MenuItems.Add(menuitem);
            }
       }

        /// <summary>
        /// Picks the audio submenu by disc type: ALDENEX discs list audio streams, SONIC_VCD discs
        /// list channels, and any other type gets an empty disabled menu.
        /// </summary>
        protected override FlatMenuItem AudioMenu()
        {
            FlatMenuItem submenu = new FlatMenuItem();

            submenu.Text = ResourceManager.theResourceManager.GetString(Assembly, "Audio");

            if (m_nVideoPlaybackControl.CurrentDiscType == BelleNex.DISC_TYPE.ALDENEX)
            {
                DVDAudioSubMenu(submenu);
            }
            else if (m_nVideoPlaybackControl.CurrentDiscType == BelleNex.DISC_TYPE.SONIC_VCD)
            {
                VCDAudioSubMenu(submenu);
            }
            else
            {
                submenu.Enabled = false;
            }
            return submenu;
           
        }
        
        /// <summary>
        /// Lists camera angles only when the title has more than one; with one or none the menu is
        /// empty and disabled.
        /// </summary>
        protected override FlatMenuItem AngleMenu()
        {
            FlatMenuItem submenu = new FlatMenuItem();

            submenu.Text = ResourceManager.theResourceManager.GetString(Assembly, "Angle");

            int nNumAngles = m_nVideoPlaybackControl.TotalNumAngle();
            if (nNumAngles > 1)
            {
                int nCurrent = m_nVideoPlaybackControl.CurrentAngleIndex;
                // Angles are numbered from 1, so with 3 angles the items carry indexes 1, 2 and 3,
                // and the same number is written back to CurrentAngleIndex.
                for (int i = 1; i <= nNumAngles; i++)
                {
                    FlatMenuItem item = new FlatMenuItem();

                    item.Style = FlatMenuItemStyle.Radio;
                    // The localized format string receives the angle number as its only argument.
                    item.Text = string.Format(ResourceManager.theResourceManager.GetString(Assembly, "angle.text"), i);
                    item.Index = i;
                    item.Click += new EventHandler(OnAngleChanged);
                    if (i == nCurrent)
                    {
                        item.Checked = true;
                    }
                    submenu.MenuItems.Add(item);
                }
            }
            else
            {
                submenu.Enabled = false;
            }
            return submenu;
        }

        /// <summary>
        /// Turning subtitles off changes only the on/off state; the chosen stream index is left as
        /// it was.
        /// </summary>
        private void OnSubtitleDisable(System.Object sender, EventArgs e)
        {
            m_nVideoPlaybackControl.SubpictureState = false;
        }

        /// <summary>
        /// Selects the subtitle stream whose index was stored on the clicked item; that setter is
        /// expected to switch subtitles on.
        /// </summary>
        private void OnSubtitleChanged(System.Object sender, EventArgs e)
        {
            FlatMenuItem item = sender as FlatMenuItem;
            if (item != null)
            {
                m_nVideoPlaybackControl.CurrentSubpictureIndex = item.Index;
            }

        }
        
        private void OnDVDAudioChanged(System.Object sender, EventArgs e)
        {
            FlatMenuItem item = sender as FlatMenuItem;
            if (item != null)
            {
                m_nVideoPlaybackControl.CurrenAudioLanguageIndex = item.Index;
            }

        }

        /// <summary>
        /// Sets the VCD channel to the clicked item's index, 0 left, 1 right or 2 both.
        /// </summary>
        private void OnVCDAudioChanged(System.Object sender, EventArgs e)
        {
            FlatMenuItem item = sender as FlatMenuItem;
            if (item != null)
            {
                m_nVideoPlaybackControl.CurrentVCDAudioChannel = item.Index;
            }
        }

        private void OnAngleChanged(System.Object sender, EventArgs e)
        {
            FlatMenuItem item = sender as FlatMenuItem;
            if (item != null)
            {
                m_nVideoPlaybackControl.CurrentAngleIndex = item.Index;
            }
        }

        /// <summary>
        /// Shows the darkening overlay and hides the four home buttons and the two decorative
        /// images when darken is true, and reverses this when false.
        /// </summary>
        public override void DarkenBackground(bool darken)
        {
            Bitmap darkenbackground = this["darkenbackground"] as Bitmap;
            if (darkenbackground != null)
            {
                darkenbackground.Visible = darken;
            }

            // Any of these named objects may be absent from the layout, and each lookup is skipped
            // on its own when it is.
            CommonUIManaged.UIObjects.Button bigButton = this["regist.button"] as CommonUIManaged.UIObjects.Button;
            if (bigButton != null)
            {
                bigButton.Visible = !darken;
            }
            bigButton = this["online.button"] as CommonUIManaged.UIObjects.Button;
            if (bigButton != null)
            {
                bigButton.Visible = !darken;
            }

            bigButton = this["technical.button"] as CommonUIManaged.UIObjects.Button;
            if (bigButton != null)
            {
                bigButton.Visible = !darken;
            }

            bigButton = this["checkupdate.button"] as CommonUIManaged.UIObjects.Button;
            if (bigButton != null)
            {
                bigButton.Visible = !darken;
            }

            Bitmap bmp = this["graghic.image"] as Bitmap;
            if (bmp != null)
            {
                bmp.Visible = !darken;
            }

            bmp = this["cpicon.image"] as Bitmap;
            if (bmp != null)
            {
                bmp.Visible = !darken;
            }
        }

        /// <summary>
        /// Enables home buttons only when both the caller allows it and each button's own flag
        /// does: register needs bRegisterEnable, the three link buttons need m_bWeblinkEnable.
        /// </summary>
        public void EnabelHomeButtons(bool bEnable)
        {
            CommonUIManaged.UIObjects.Button bigButton;
            bigButton = this["regist.button"] as CommonUIManaged.UIObjects.Button;
            if (bigButton != null)
            {
                bigButton.Enabled = bEnable && bRegisterEnable;
            }
            
            bigButton = this["online.button"] as CommonUIManaged.UIObjects.Button;
            if (bigButton != null)
            {
                bigButton.Enabled = bEnable && m_bWeblinkEnable;
            }

            bigButton = this["technical.button"] as CommonUIManaged.UIObjects.Button;
            if (bigButton != null)
            {
                bigButton.Enabled = bEnable && m_bWeblinkEnable;
            }
            
            bigButton = this["checkupdate.button"] as CommonUIManaged.UIObjects.Button;
            if (bigButton != null)
            {
                bigButton.Enabled = bEnable && m_bWeblinkEnable;
            }
        }

        /// <summary>
        /// Builds the store link from product ID, a fixed type value, build language, CD key and
        /// OEM setting; it matches TechnicalURL apart from the type value.
        /// </summary>
        private string OnlineURL()
        {
            string URL = "http://redirect.example/links.aspx?";
            URL += "PROD=";
            URL += SettingArgu.BuildSetting_BuildProductID;

            URL += "&type=";
            URL += "upgrade";

            URL += "&LANG=";
            URL += SettingArgu.BuildSetting_BuildLang;

            URL += "&SRNM=";
            // With no CD key configured a fixed placeholder text is sent in its place, so the
            // parameter is never missing.
            if (SettingArgu.CPBuildSetting_CDKey != null)
            {
                URL += SettingArgu.CPBuildSetting_CDKey;
            }
            else
            {
                URL += "YOUR-CD-KEY";
            }

            URL += "&TLA=";
            URL += SettingArgu.BuildSetting_BuildOEM;

            return URL;
        }

        /// <summary>
        /// Same query layout as OnlineURL, with the type value set to support instead of upgrade.
        /// </summary>
        private string TechnicalURL()
        {
            string URL = "http://redirect.example/links.aspx?";
            URL += "PROD=";
            URL += SettingArgu.BuildSetting_BuildProductID;

            URL += "&type=";
            URL += "support";

            URL += "&LANG=";
            URL += SettingArgu.BuildSetting_BuildLang;

            URL += "&SRNM=";
            if (SettingArgu.CPBuildSetting_CDKey != null)
            {
                URL += SettingArgu.CPBuildSetting_CDKey;
            }
            else
            {
                URL += "YOUR-CD-KEY";
            }

            URL += "&TLA=";
            URL += SettingArgu.BuildSetting_BuildOEM;

            return URL;
        }

        /// <summary>
        /// Runs the registration check, then re-reads the state so the register button is disabled
        /// once registration has succeeded.
        /// </summary>
        private void OnRegister(Object sender, EventArgs e)
        {
            SARWrapper.Check_DMX_Registered(D3DApp.theApp.Handle);
            bRegisterEnable = !SARWrapper.IsRegister(D3DApp.theApp.Handle);
            CommonUIManaged.UIObjects.Button bigButton = this["regist.button"] as CommonUIManaged.UIObjects.Button;
            if (bigButton != null)
            {
                // This sets the button from the registration flag alone, without the playback
                // condition that EnabelHomeButtons also applies.
                bigButton.Enabled = bRegisterEnable;
            }

        }

        /// <summary>
        /// Opens the store link in the default handler; launch failures are ignored.
        /// </summary>
        private void OnOnline(Object sender, EventArgs e)
        { 
            string URL = OnlineURL();
            try
            {
                Process.Start(URL);
            }
            catch
            {
            }
        }

        private void OnTechnical(Object sender, EventArgs e)
        { 
            string URL = TechnicalURL();
            try
            {
                Process.Start(URL);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Check for updates is handed to the application's remote connection; this pane keeps no
        /// result.
        /// </summary>
        private void OnCheckUpdates(Object sender, EventArgs e)
        {
            DMXApp.theDMXApp.RemoteConnection.InvokeUpdate();
        }


        /// <summary>
        /// Shrinking to the pane's original rectangle is a no-op, so the base is called only for a
        /// real size change.
        /// </summary>
        public override void Shrink(Rectangle rect)
        {
            if (rect == OriginalRect)
            {
                return;
            }
            base.Shrink(rect);
        }

        /// <summary>
        /// A right click on the pane itself, not on a child object, builds and shows the full
        /// context menu; any other click goes to the base handler.
        /// </summary>
        protected override void OnMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                UIObject nHitUIObject = FindObjectHit(new Point(e.X, e.Y));
                if (nHitUIObject == this)
                {
                    // An open menu is hidden before the shared static menu is replaced, so only
                    // one popup is visible at a time.
                    if (FlatPopupMenu.thePopMenu != null &&
                        FlatPopupMenu.thePopMenu.Visible)
                    {
                        FlatPopupMenu.thePopMenu.HideTheMenu();
                    }
                    VelmeNix.App.DMXView theDMXView = D3DApp.theApp.View as VelmeNix.App.DMXView;
                    FlatPopupMenu.thePopMenu = new FlatPopupMenu();

                    FlatPopupMenu thePopMenu = FlatPopupMenu.thePopMenu;
                    string str;

                    str = ResourceManager.theResourceManager.GetString(Assembly, "Play");
                    // Transport items call the control pane's own handlers, and their enabled
                    // state is copied from the shared toolbar button state.
                    thePopMenu.MenuItems.Add(str, new EventHandler(theDMXView.ControlPane.OnMediaPlay),
                                        ToolbarButtonState.theToolbarButtonState.PlayButtonEnable);
                    str = ResourceManager.theResourceManager.GetString(Assembly, "tips.controlpane.pause.title");
                    thePopMenu.MenuItems.Add(str, new EventHandler(theDMXView.ControlPane.OnMediaPause),
                                        ToolbarButtonState.theToolbarButtonState.PauseButtonEnable);
                    str = ResourceManager.theResourceManager.GetString(Assembly, "tips.controlpane.stop.title");
                    thePopMenu.MenuItems.Add(str, new EventHandler(theDMXView.ControlPane.OnMediaStop),
                                        ToolbarButtonState.theToolbarButtonState.StopButtonEnable);
                    str = ResourceManager.theResourceManager.GetString(Assembly, "tips.controlpane.next.dvd.title");
                    thePopMenu.MenuItems.Add(str, new EventHandler(theDMXView.ControlPane.OnTrackfwd),
                                        ToolbarButtonState.theToolbarButtonState.NextButtonEnable);
                    str = ResourceManager.theResourceManager.GetString(Assembly, "tips.controlpane.previous.dvd.title");
                    thePopMenu.MenuItems.Add(str, new EventHandler(theDMXView.ControlPane.OnTrackback),
                                        ToolbarButtonState.theToolbarButtonState.PrevButtonEnable);
                    str = ResourceManager.theResourceManager.GetString(Assembly, "tips.controlpane.forward.title");
                    // The forward item has no click handler; its submenu of speed items carries
                    // the actions.
                    FlatMenuItem ff = thePopMenu.MenuItems.Add(str, null,
                                        ToolbarButtonState.theToolbarButtonState.FFButtonEnable);
                    
                    RateInfoClass.RateInfo rateInfo = new RateInfoClass.RateInfo();
                    int index = 0;
                    RateInfoClass.RateInfo curRateInfo = new RateInfoClass.RateInfo();
                    // bEnable is false when the current rate cannot be read, and then none of the
                    // speed items is checked.
                    bool bEnable = m_nVideoPlaybackControl.GetCurrentRate(ref curRateInfo);

                    // Rates are enumerated from index 0 until the control reports none left; each
                    // item's index is the same number passed back to ChangeForwardRate.
                    while (m_nVideoPlaybackControl.GetForwardRateByIndex(index, ref rateInfo))
                    {
                        FlatMenuItem item = new FlatMenuItem();
                        if (item != null)
                        {
                            item.Text = rateInfo.rateName;
                            item.Style = FlatMenuItemStyle.Radio;
                            item.Enabled = true;
                            item.Index = index;
                            // An item is checked when its rate value equals the current rate, so a
                            // rate shared by the forward and reverse lists is checked in both.
                            item.Checked = bEnable && (curRateInfo.rateValue == rateInfo.rateValue);
                            item.Click += new EventHandler(OnForwardChecked);
                        }
                        ff.MenuItems.Add(item);
                        ++index;
                    }

                    str = ResourceManager.theResourceManager.GetString(Assembly, "tips.controlpane.reverse.title");
                    FlatMenuItem rr = thePopMenu.MenuItems.Add(str, null,
                                        ToolbarButtonState.theToolbarButtonState.RRButtonEnable);

                    index = 0;
                    // Reverse rates use the same rateInfo and index variables, with the index
                    // reset to 0 so it again matches ChangeBackRate.
                    while (m_nVideoPlaybackControl.GetBackRateByIndex(index, ref rateInfo))
                    {
                        FlatMenuItem item = new FlatMenuItem();
                        if (item != null)
                        {
                            item.Text = rateInfo.rateName;
                            item.Style = FlatMenuItemStyle.Radio;
                            item.Enabled = true;
                            item.Index = index;
                            item.Checked = bEnable && (curRateInfo.rateValue == rateInfo.rateValue);
                            item.Click += new EventHandler(OnBackChecked);
                        }
                        rr.MenuItems.Add(item);
                        ++index;
                    }

                    thePopMenu.MenuItems.AddSeparator();
                    str = ResourceManager.theResourceManager.GetString(Assembly, "tips.controlpane.menu.title");
                    thePopMenu.MenuItems.Add(str, new EventHandler(theDMXView.ControlPane.OnClickMenu),
                                        ToolbarButtonState.theToolbarButtonState.MenuButtonEnable);
                    thePopMenu.MenuItems.Add(SubpictureMenu());
                    thePopMenu.MenuItems.Add(AudioMenu());

                    FlatMenuItem closedCaption = CloseCaptionMenu();
                    thePopMenu.MenuItems.Add(closedCaption);
                    // Closed captions are disabled when there is no media or playback is stopped,
                    // and enabled in every other play state.
                    if((int)PLAY_STATE_ENUM.PLAY_STATE_NOMEDIA == D3DApp.theApp.CurrentState.DMXExperience.PlayState ||
                    (int)PLAY_STATE_ENUM.PLAY_STATE_STOP == D3DApp.theApp.CurrentState.DMXExperience.PlayState)
                    {
                        closedCaption.Enabled = false;
                    }
                    else
                    {
                        closedCaption.Enabled = true;
                    }

                    thePopMenu.MenuItems.Add(AngleMenu());

                    thePopMenu.MenuItems.AddSeparator();

                    FlatMenuItem vsm = new FlatMenuItem();
                    if (vsm != null)
                    {
                        vsm.Text = ResourceManager.theResourceManager.GetString(Assembly, "tips.transpane.videostretch.title");
                        // The video stretch submenu follows the same rule as closed captions:
                        // disabled with no media or when stopped.
                        if ((int)PLAY_STATE_ENUM.PLAY_STATE_NOMEDIA == D3DApp.theApp.CurrentState.DMXExperience.PlayState ||
                            (int)PLAY_STATE_ENUM.PLAY_STATE_STOP == D3DApp.theApp.CurrentState.DMXExperience.PlayState)
                        {
                            vsm.Enabled = false;
                        }
                        else
                        {
                            vsm.Enabled = true;
                        }

                        AddVideoStretchMenu(vsm.MenuItems);

                        thePopMenu.MenuItems.Add(vsm);
                    }

                    // full screen
                    if (!theDMXView.FullScreenModeControl.bFullScreenMode)
                    {
                        str = ResourceManager.theResourceManager.GetString(Assembly, "popmenu.fullscreen");
                        thePopMenu.MenuItems.Add(str, new EventHandler(ChangeWindowMode), true);
                    }
                    else
                    {
                        str = ResourceManager.theResourceManager.GetString(Assembly, "popmenu.normal");
                        thePopMenu.MenuItems.Add(str, new EventHandler(ChangeWindowMode), true);
                    }

                    thePopMenu.MenuItems.AddSeparator();

                    FlatMenuItem openfilefolder = new FlatMenuItem();
                    PlaySourceControl nPlaySrcControl = D3DApp.theApp.PlaySource;
                    if (openfilefolder != null && nPlaySrcControl != null)
                    {
                        openfilefolder.Text = ResourceManager.theResourceManager.GetString(Assembly, "title.open.file.button");
                        openfilefolder.Enabled = true;

                        // The open file and open folder entries come from the play source list
                        // under fixed keys; a missing key simply leaves its entry out.
                        PlaySourceControl.Source_INFO fileInfo =
                            nPlaySrcControl.GetSourceInfoByKey("ZZ1_File");
                        if (fileInfo != null)
                        {
                            openfilefolder.MenuItems.Add(fileInfo.displayName, new EventHandler(theDMXView.TransPane.OnMenuChecked), true);
                        }
                        PlaySourceControl.Source_INFO folderInfo =
                            nPlaySrcControl.GetSourceInfoByKey("ZZ2_Folder");
                        if (folderInfo != null)
                        {
                            openfilefolder.MenuItems.Add(folderInfo.displayName, new EventHandler(theDMXView.TransPane.OnMenuChecked), true);
                        }

                        thePopMenu.MenuItems.Add(openfilefolder);
                    }
                    
                    FlatMenuItem home = new FlatMenuItem();
                    if (home != null)
                    {
                        home.Text = ResourceManager.theResourceManager.GetString(Assembly, "category.home");
                        home.Enabled = true;
                        str = ResourceManager.theResourceManager.GetString(Assembly, "regiter.now");
                        // The register item uses the same flag as the register button, so it is
                        // disabled once the product is registered.
                        home.MenuItems.Add(str, new EventHandler(OnRegister), bRegisterEnable);
                        str = ResourceManager.theResourceManager.GetString(Assembly, "online.store");
                        home.MenuItems.Add(str, new EventHandler(OnOnline), true);
                        str = ResourceManager.theResourceManager.GetString(Assembly, "technical.support");
                        home.MenuItems.Add(str, new EventHandler(OnTechnical), true);
                        str = ResourceManager.theResourceManager.GetString(Assembly, "check.updates");
                        home.MenuItems.Add(str, new EventHandler(OnCheckUpdates), true);

                        thePopMenu.MenuItems.Add(home);
                    }

                    str = ResourceManager.theResourceManager.GetString(Assembly, "category.settings");
                    thePopMenu.MenuItems.Add(str, new EventHandler(theDMXView.TransPane.OnSetting), true);

                    str = ResourceManager.theResourceManager.GetString(Assembly, "category.help");
                    FlatMenuItem helpMenu = thePopMenu.MenuItems.Add(str, null, true);
                    if (helpMenu != null)
                    {
                        theDMXView.TransPane.AddHelpMenu(helpMenu.MenuItems);
                    }


                    str = ResourceManager.theResourceManager.GetString(Assembly, "exit.title");
                    thePopMenu.MenuItems.Add(str, new EventHandler(theDMXView.TransPane.OnExit), true);
                    // The menu opens at the mouse position of the click that built it.
                    thePopMenu.TrackPopupMenu(D3DApp.theApp, e.X, e.Y);

                    // Returning here keeps the base handler from also acting on this right click.
                    return;
                }
            }

            base.OnMouseDown(sender, e);
        }
        
        /// <summary>
        /// Applies the forward rate whose enumeration index was stored on the clicked item.
        /// </summary>
        private void OnForwardChecked(Object sender, EventArgs e)
        {
            FlatMenuItem item = sender as FlatMenuItem;
            if (item != null)
            {
                m_nVideoPlaybackControl.ChangeForwardRate(item.Index);
            }
        }

        private void OnBackChecked(Object sender, EventArgs e)
        {
            FlatMenuItem item = sender as FlatMenuItem;
            if (item != null)
            {
                m_nVideoPlaybackControl.ChangeBackRate(item.Index);
            }
        }

        /// <summary>
        /// Builds the closed-caption menu with three radio items whose indexes equal the stored
        /// setting values, 2, 1 and 0, and checks the one matching the current setting.
        /// </summary>
        protected FlatMenuItem CloseCaptionMenu()
        {
            FlatMenuItem submenu = new FlatMenuItem();

            submenu.Text = ResourceManager.theResourceManager.GetString(Assembly, "dvdsetting.video.closed.caption.title");
            // A setting value outside 0 to 2 leaves all three items unchecked.
            int nCurCloseCaption = SettingArgu.DVDSetting_Video_Closed_Caption;

            FlatMenuItem closedCaption2 = new FlatMenuItem();
            closedCaption2.Style = FlatMenuItemStyle.Radio;
            closedCaption2.Text = ResourceManager.theResourceManager.GetString(Assembly, "dvdsetting.video.closed.caption.mute");

            closedCaption2.Index = 2;

            closedCaption2.Click += new EventHandler(OnCloseCaption);

            if (2 == nCurCloseCaption)
            {
                closedCaption2.Checked = true;
            }

            FlatMenuItem closedCaption1 = new FlatMenuItem();
            closedCaption1.Style = FlatMenuItemStyle.Radio;
            closedCaption1.Text = ResourceManager.theResourceManager.GetString(Assembly, "dvdsetting.video.closed.caption.always");

            closedCaption1.Index = 1;

            closedCaption1.Click += new EventHandler(OnCloseCaption);

            if (1 == nCurCloseCaption)
            {
                closedCaption1.Checked = true;
            }

            FlatMenuItem closedCaption0 = new FlatMenuItem();
            closedCaption0.Style = FlatMenuItemStyle.Radio;
            closedCaption0.Text = ResourceManager.theResourceManager.GetString(Assembly, "dvdsetting.video.closed.caption.off");

            closedCaption0.Index = 0;

            closedCaption0.Click += new EventHandler(OnCloseCaption);

            if (nCurCloseCaption == 0)
            {
                closedCaption0.Checked = true;
            }

            // Items are added in the order 2, 1, 0, so the menu order differs from the numeric
            // order.
            submenu.MenuItems.Add(closedCaption2);
            submenu.MenuItems.Add(closedCaption1);
            submenu.MenuItems.Add(closedCaption0);
            return submenu;
        }

        /// <summary>
        /// Saves the clicked value to the closed-caption setting and, when the current player is a
        /// DiscPlayer, re-initializes captions so the change takes effect at once.
        /// </summary>
        private void OnCloseCaption(Object sender, EventArgs e)
        {
            FlatMenuItem item = sender as FlatMenuItem;
            if (item != null)
            {
                SettingArgu.DVDSetting_Video_Closed_Caption = item.Index;
                if (D3DApp.theApp.player != null &&
                    D3DApp.theApp.player is VelmeNix.Controls.DiscPlayer)
                {
                    (D3DApp.theApp.player as VelmeNix.Controls.DiscPlayer).InitializeClosedCaption();
                }
            }
        }

        /// <summary>
        /// Both the full screen and normal items use this one toggle; the view decides which way to
        /// switch.
        /// </summary>
        private void ChangeWindowMode(Object sender, EventArgs e)
        {
            D3DApp.theApp.View.SwitchFullScreenMode();
        }

        /// <summary>
        /// Auto playback goes straight to the control with the given play type, bypassing
        /// PlaySourceControl and the readiness checks.
        /// </summary>
        public override void AutoPlaybackDVD(string path, PlayType playtype)
        {
            m_nVideoPlaybackControl.PlayDisc(path, playtype);
        }

        /// <summary>
        /// Steps to the next subtitle stream and shows its info, but only when a player exists and
        /// the disc has at least one subpicture stream.
        /// </summary>
        public override void OnDVDSubtitle(Object sender, EventArgs e)
        {

            if (null != D3DApp.theApp.player)
            {
                if (m_nVideoPlaybackControl.TotalNumSubpicture() > 0)
                {
                    (D3DApp.theApp.player as BasicPlayer).NextSubpicture();
                    (D3DApp.theApp.player as BasicPlayer).ShowSubpictureInfo();
                }
            }
        }

        /// <summary>
        /// On ALDENEX discs steps to the next audio stream and shows its info; on SONIC_VCD discs
        /// cycles the channel.
        /// </summary>
        public override void OnDVDAudio(Object sender, EventArgs e)
        {
            if (null != D3DApp.theApp.player)
            {
                if (m_nVideoPlaybackControl.CurrentDiscType == BelleNex.DISC_TYPE.ALDENEX)
                {
                    if (m_nVideoPlaybackControl.TotalNumAudio() > 0)
                    {
                        (D3DApp.theApp.player as BasicPlayer).NextAudio();
                        (D3DApp.theApp.player as BasicPlayer).ShowAudioInfo();
                    }
                }
                else if(m_nVideoPlaybackControl.CurrentDiscType == BelleNex.DISC_TYPE.SONIC_VCD)
                {
                    // The channel cycles through the three values in order, so 2 becomes (2 + 1) %
                    // 3 = 0, back to the left channel.
                    m_nVideoPlaybackControl.CurrentVCDAudioChannel = (m_nVideoPlaybackControl.CurrentVCDAudioChannel + 1) % 3;
                }
            }
        }
    }
}
