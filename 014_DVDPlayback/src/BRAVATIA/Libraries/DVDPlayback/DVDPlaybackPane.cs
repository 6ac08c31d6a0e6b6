/*
 * Runs disc playback and routes menu, audio, play, mouse-wheel and key actions according to the
 * disc type, with extra paths for BDAV and DASH_VR discs. Loaded looks up the overlay grid and the
 * BDAV directory list by name and subscribes to the follow-me, normal-mode and mute events, and
 * Destroy removes those three subscriptions. On its first run, Play initializes the player. If a
 * BDAV disc has more than one directory, playback waits until a list item is clicked; the click
 * selects that directory, discards the list and starts playback through PlayContent. CPRM codes
 * either show an error box and stop playback, or offer the decoder download pane.
 */
namespace DVDPlayback
{
    using D3DApp = CommonUIManaged.D3DApp;
    using CommonUIManaged.Engine;
    using CommonUIManaged.UIObjects;
    using CommonUIManaged.Utility;
    using VelmeNix.App;
    using BelleNex;
    using System;
    using System.Runtime.InteropServices.ComTypes;
    using System.Threading;
    using System.Windows.Forms;
    using System.Xml;
    using MessageBox = CommonUIManaged.UIObjects.MessageBox;

    public class DVDPlaybackPane : VelmeNix.Panes.VideoDiscPlaybackPane
    {
        public event ChangePlayingMeidaHandler ChangePlayingMeida;
        /// <summary>
        /// Overlay grid found by name in Loaded; it shows the BDAV or DASH_VR menu, and while it is
        /// visible it takes the mouse wheel.
        /// </summary>
        DVDPlayback.Controls.DMXDataGrid m_nDMXDataGrip = null;
        /// <summary>
        /// Set in Loaded and set to null after the first item click, so OnMouseWheel checks it for
        /// null before using it.
        /// </summary>
        DVDPlayback.Controls.BDAVDirectoryList directorylist = null;

        public DVDPlaybackPane(UIObject parent, XmlNode node, int iAssembly)
            : base(parent, node, iAssembly)
        {
        }

        /// <summary>
        /// base.Loaded runs first so the child controls can be found by name. The markup must
        /// contain a "bdav.directory.list" control of this type, because the result is used without
        /// a null check. The list starts hidden until ShowDirecotryContent needs it.
        /// </summary>
        public override void Loaded()
        {
            base.Loaded();
            m_nDMXDataGrip = this["overlay.menu"] as DVDPlayback.Controls.DMXDataGrid;
            directorylist = this["bdav.directory.list"] as DVDPlayback.Controls.BDAVDirectoryList;
            directorylist.ItemClicked += new EventHandler(directorylist_ItemClicked);
            directorylist.Visible = false;

            this.FollowMeMode += new EventHandler(OnFollowMeMode);
            this.NormalMode += new EventHandler(OnNormalMode);
            // Destroy removes this handler with a new delegate instance, which works because
            // delegates compare equal by target and method.
            D3DApp.theApp.Volume.OnVolumeMute += new CommonUIManaged.Engine.VolumeControl.VolumeMuteHandler(OnVolumeMute);
        }

        /// <summary>
        /// Shows the DASH_VR grid only while this pane is current and the grid is not already
        /// shown, so repeated menu presses do not show it again.
        /// </summary>
        private void ShowSpecifiedMenu()
        {
            if (D3DApp.theApp.CurrentPane.Equals(this) && !m_nDMXDataGrip.Visible)
                m_nDMXDataGrip.ShowDataGrid(DVDPlayback.Controls.DMXDataGrid.GridType.DashVRGrid);
        }

        private void ShowBDAVMenu()
        {
            if (D3DApp.theApp.CurrentPane.Equals(this) && !m_nDMXDataGrip.Visible)
                m_nDMXDataGrip.ShowDataGrid(DVDPlayback.Controls.DMXDataGrid.GridType.BDAVGrid);
        }

        /// <summary>
        /// BDAV and DASH_VR discs get the overlay grid in place of the player's own menu, and other
        /// disc types call m_player.Menu(). When there is no player, nothing happens.
        /// </summary>
        public override void OnDVDMenu(object sender, EventArgs e)
        {
            if (m_player != null)
            {
                switch (m_player.CurrentDiscType)
                {
                    case DISC_TYPE.BDAV:
                        ShowBDAVMenu();
                        break;
                    case DISC_TYPE.DASH_VR:
                        ShowSpecifiedMenu();
                        break;
                    default:
                        m_player.Menu();
                        break;
                }
            }
            
        }

        /// <summary>
        /// For a valid BDAV disc, this switches to the next audio stream and shows a localized
        /// title for its coding type. A coding type not listed leaves title null, so nothing is
        /// shown. Other discs use the base behaviour. Any exception ends the handler without
        /// feedback.
        /// </summary>
        public override void OnDVDAudio(object sender, EventArgs e)
        {
            try
            {
                if (m_player == null)
                    return;

                if (m_player.IsValidDVDDisc(Path) && m_player.CurrentDiscType == BelleNex.DISC_TYPE.BDAV)
                {
                    DVDPlayback.Controls.DVDPlayer dvdplayer = m_player as DVDPlayback.Controls.DVDPlayer;
                    BelleNex.BDAVAudio ba = dvdplayer.NextBDAVAudio();
                    if (ba != null)
                    {
                        string title = null;
                        switch (ba.CodingType)
                        {
                            case SMP_BDAV_StreamCodingTypes.MPEG1_AUDIO:
                                title = ResourceManager.theResourceManager.GetString(Assembly, "title.Mpeg1Audio");
                                break;
                            case SMP_BDAV_StreamCodingTypes.MPEG2_AUDIO:
                                title = ResourceManager.theResourceManager.GetString(Assembly, "title.Mpeg2Audio");
                                break;
                            case SMP_BDAV_StreamCodingTypes.LPCM_AUDIO:
                                title = ResourceManager.theResourceManager.GetString(Assembly, "title.LPCM");
                                break;
                            case SMP_BDAV_StreamCodingTypes.AC3_AUDIO:
                                title = ResourceManager.theResourceManager.GetString(Assembly, "title.Dolby");
                                break;
                        }

                        if (title != null)
                            ShowVideoInfo(title);
                    }
                }
                else
                {
                    base.OnDVDAudio(sender, e);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Sets ResumePlay and, on the first run, calls PreInit. It pauses a playing player and
        /// then calls base.Play directly. This skips both the BDAV directory choice and
        /// PlayContent, which would reset ResumePlay to false.
        /// </summary>
        public void ResumePlay()
        {
            DVDPlayback.Controls.DVDPlayer player = m_player as DVDPlayback.Controls.DVDPlayer;
            if (player != null)
            {
                player.ResumePlay = true;

                if (player.bFirstRun)
                {
                    player.PreInit();
                }

                if (player.State == StateMachine.States.PLAYING)
                    player.Pause();
            }

            base.Play();
        }

        /// <summary>
        /// After the first run, playback starts at once. On the first run, PreInit comes first, and
        /// a BDAV disc goes through directory selection, which may defer playback to the list
        /// click. Only BDAVNavDisableException is caught.
        /// </summary>
        public override void Play()
        {
            try
            {
                DVDPlayback.Controls.DVDPlayer player = m_player as DVDPlayback.Controls.DVDPlayer;
                if (player == null)
                    return;

                if (player.bFirstRun == false)
                {
                    PlayContent(player);
                }
                else
                {
                    // initialization
                    player.PreInit();
                    if (player.CurrentDiscType == BelleNex.DISC_TYPE.BDAV)
                    {
                        ShowDirecotryContent(player);
                        return;
                    }
                    else
                    {
                        PlayContent(player);
                    }
                }
            }
            catch (BDAVNavDisableException)
            {
                // "%0" in the resource text is replaced by the application name, and the pane then
                // returns to the previous one.
                string msg = ResourceManager.theResourceManager.GetString(Assembly, "title.bdav.disable").Replace("%0", D3DApp.theApp.AppName);
                MessageBox.Show(msg, null, MessageBox.DMXMessageBoxButtons.OK);
                D3DApp.theApp.ShowPreviousPane(this);
            }
            
        }

        /// <summary>
        /// With 0 or 1 directories, directory 0 is selected and playback starts at once. Otherwise
        /// the stop button status is set and a list of num entries is shown. Playback then
        /// continues in directorylist_ItemClicked.
        /// </summary>
        private void ShowDirecotryContent(DVDPlayback.Controls.DVDPlayer player)
        {
            uint num = player.GetBDAVDirectoryNum();
            if (num <= 1)
            {
                // no directory found, or only one directory, play the main content
                player.SelectDirectory(0);
                // Sleep(0) yields the rest of the thread's time slice between selecting the
                // directory and starting playback.
                Thread.Sleep(0);
                PlayContent(player);
                return;
            }

            DMXView view = DMXApp.theDMXApp.View as DMXView;
            view.ControlPane.SetPlayerButtonStatus("transport.stop", true, true);

            // show directory content list
            DVDPlayback.Controls.BDAVDirectoryList bdav = this["bdav.directory.list"] as DVDPlayback.Controls.BDAVDirectoryList;
            bdav.Visible = true;

            bdav.CreateDirectoryList(player, num);
        }

        /// <summary>
        /// Clears ResumePlay so base.Play starts normally, unlike ResumePlay, which leaves the flag
        /// set.
        /// </summary>
        private void PlayContent(DVDPlayback.Controls.DVDPlayer player)
        {
            player.ResumePlay = false;
            base.Play();
        }

        private void OnVolumeMute(bool isMute)
        {
            // Value 2 is the third closed-caption entry ("mute") in the settings pane. Only in
            // that mode do captions follow the mute state, with muting passing true.
            if (SettingArgu.DVDSetting_Video_Closed_Caption != 2)
            {
                return;
            }
            m_player.SetClosedCaption(isMute);
        }

        /// <summary>
        /// The Open DVD button is disabled before the pane leaves.
        /// </summary>
        public override bool Previous()
        {
            DisableOpenDVD();

            return base.Previous();
        }

        protected override void Destroy()
        {
            DVDPlayback.Controls.DVDPlayer player = m_player as DVDPlayback.Controls.DVDPlayer;
            // bReplay and Path are read before base.Destroy runs, so the region pane below
            // receives the values from this playback.
            bool replay = player != null && player.bReplay;
            string strPath = Path;
            base.Destroy();

            this.FollowMeMode -= new EventHandler(OnFollowMeMode);
            this.NormalMode -= new EventHandler(OnNormalMode);
            D3DApp.theApp.Volume.OnVolumeMute -= new CommonUIManaged.Engine.VolumeControl.VolumeMuteHandler(OnVolumeMute);

            // the disc needs another region, let the user change it
            if (replay)
            {
                // When the player asked for a replay, the region-change pane opens with the caller
                // pane and the disc path.
                ChangeDVDRegionPane pane = D3DApp.theApp.SetActivePanePlugin("ChangeDVDRegionPane.xml", Assembly) as ChangeDVDRegionPane;
                pane.Init(GetCallerPane(), strPath);
            }
        }

        /// <summary>
        /// Acts only while this pane is current. Without a valid Open DVD application, the user is
        /// offered the browser link. With one, the user is warned, and a Yes stops playback and
        /// launches it.
        /// </summary>
        public override void OnEditOpenDVD(object sender, EventArgs e)
        {
            if (D3DApp.theApp.CurrentPane.Equals(this))
            {
                if (!DVDPlaybackPlugin.theClass.EditOpenDVDControl.ValidOpenDVDApplication())
                {
                    string txt = ResourceManager.theResourceManager.GetString(Assembly, "edit.opendvd.online");
                    DMXApp.theDMXApp.DialogActived = true;
                    // Mouse and keyboard support on the player are off while the modal box is up,
                    // and are restored afterwards together with DialogActived.
                    m_player.MouseSupport = false;
                    m_player.KeyboardSupport = false;
                    DialogResult result = MessageBox.Show(txt, null, MessageBox.DMXMessageBoxButtons.YESNO);
                    m_player.KeyboardSupport = true;
                    m_player.MouseSupport = true;
                    DMXApp.theDMXApp.DialogActived = false;

                    if (result == DialogResult.Yes)
                    {
                        CommonUIManaged.UIObjects.BrowserPane bPane = D3DApp.theApp.View.SetActivePane("Browser.xml") as CommonUIManaged.UIObjects.BrowserPane;
                        bPane.BrowseTo(DVDPlaybackPlugin.theClass.EditOpenDVDControl.Link);
                    }
                }
                else
                {
                    string txt = ResourceManager.theResourceManager.GetString(Assembly, "edit.opendvd.warning"); 
                    DMXApp.theDMXApp.DialogActived = true;
                    DialogResult result = MessageBox.Show(txt, null, MessageBox.DMXMessageBoxButtons.YESNO);
                    DMXApp.theDMXApp.DialogActived = false;

                    if (result == DialogResult.Yes)
                    {
                        OnStop(sender, e);
                        DVDPlaybackPlugin.theClass.EditOpenDVDControl.LaunchOpenDVD();
                    }
                }
            }
        }

        public override void OnFF(object sender, EventArgs e)
        {
            base.OnFF(sender, e);
        }

        /// <summary>
        /// The follow-me ID comes from the manager's mapping for the DVDPlayback type.
        /// </summary>
        public override string GetID()
        {
            return DMXFollowMeManager.theManager.GetPaneIDFromType(DMXFollowMeManager.FollowMeType.DVDPlayback);
        }

        /// <summary>
        /// In follow-me mode the overlay grid is hidden and Open DVD is disabled. OnNormalMode
        /// restores the button through EnableOpenDVD.
        /// </summary>
        protected void OnFollowMeMode(object sender, EventArgs e)
        {
            this.m_nDMXDataGrip.HideDataGrid();
            this.DisableOpenDVD();
        }

        protected void OnNormalMode(object sender, EventArgs e)
        {
            this.EnableOpenDVD();
        }

        private void DisableOpenDVD()
        {
            DMXView v = DMXApp.theDMXApp.View as DMXView;
            if (v != null)
            {
                v.ControlPane.SetPlayerButtonStatus("transport.dvdopendvd", false, false);
            }
        }

        /// <summary>
        /// The button is enabled only when the build setting shows it and the current path is a
        /// valid Open DVD disc. Otherwise it gets the same false, false status as DisableOpenDVD.
        /// </summary>
        private void EnableOpenDVD()
        {
            DMXView v = DMXApp.theDMXApp.View as DMXView;
            if (v != null)
            {
                if (SettingArgu.BuildSetting_ShowOpenDVDButton)
                {
                    bool enable = DVDPlaybackPlugin.theClass.EditOpenDVDControl.IsValidOpenDVD(this.Path);
                    v.ControlPane.SetPlayerButtonStatus("transport.dvdopendvd", enable, true);
                }
                else
                    v.ControlPane.SetPlayerButtonStatus("transport.dvdopendvd", false, false);
            }
        }

        /// <summary>
        /// The base sets the text first, and then the two custom-skip buttons get their tip
        /// formatted with the configured amount. For example, if CustomSkipRate.Value returns 30,
        /// the {0} in the resource string becomes 30. Other buttons keep the base text.
        /// </summary>
        protected override void PreSetTooltipToText(string buttonID, ref string title, ref string tip)
        {
            base.PreSetTooltipToText(buttonID, ref title, ref tip);
            switch (buttonID)
            {
                case "transport.customskip.prev":
                    {
                        int reverseSkip = CustomSkipRate.Value(SettingArgu.DVDSetting_Option_Custom_Reverse_Skip);
                        tip = string.Format(ResourceManager.theResourceManager.GetString(Assembly, "tips.controlpane.custom.skip.previous.text"), reverseSkip);
                    }
                    break;
                case "transport.customskip.next":
                    {
                        int forwardSkip = CustomSkipRate.Value(SettingArgu.DVDSetting_Option_Custom_Forward_Skip);
                        tip = string.Format(ResourceManager.theResourceManager.GetString(Assembly, "tips.controlpane.custom.skip.next.text"), forwardSkip);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The handler is chosen by the disc type of Path. Other types leave m_nOverlapListHandler
        /// as it was, and registration is skipped while it is null.
        /// </summary>
        protected override void InitOverlapList()
        {
            if (m_player.DiskType(this.Path) == DISC_TYPE.DASH_VR)
            {
                this.m_nOverlapListHandler = new DVDPlayback.Controls.DashVROverlapListHandler();
            }
            else if (m_player.DiskType(this.Path) == DISC_TYPE.BDAV)
            {
                this.m_nOverlapListHandler = new DVDPlayback.Controls.BDAVOverlapListHandler();
            }

            if (this.m_nOverlapListHandler != null)
            {
                this.m_nOverlapListHandler.RegisterList(this.m_nOverlapList);
            }
        }

        // Print Screen - overwrite the clipboard unless in follow-me mode
        public override void OnKeyUp(object sender, KeyEventArgs e)
        {
            // Keys already handled elsewhere are ignored.
            if (e.Handled)
                return;

            if (e.KeyCode.CompareTo(Keys.PrintScreen) == 0)
            {
                IDMXFollowMe followMe = this;
                if (followMe != null)
                {
                    // In active follow-me mode, Print Screen is left alone. In both cases Print
                    // Screen never reaches base.OnKeyUp.
                    if (followMe.IsFollowMeEnabled() && followMe.IsFollowMeMode())
                        return;

                    int result = 0;
                    // The integer 0 replaces the clipboard contents, and copy=true keeps it after
                    // the application exits.
                    Clipboard.SetDataObject(result, true);
                }
                return;
            }
            
            base.OnKeyUp(sender, e);
        }

        /// <summary>
        /// Priority is the overlay grid first, then the directory list (only while it still
        /// exists), and then the base handler.
        /// </summary>
        protected override void OnMouseWheel(object sender, MouseEventArgs e)
        {
            if (this.m_nDMXDataGrip.Visible)
            {
                this.RaiseMouseWheelEvent(m_nDMXDataGrip, e);
            }
            else if (directorylist != null && directorylist.Visible)
            {
                this.RaiseMouseWheelEvent(directorylist, e);
            }
            else
            {
                // if no grid shown, pass it to original handler
                base.OnMouseWheel(sender, e);
            }
        }

        private void CPRMDownloadDecoder()
        {
            // Path is captured before OnStop, so the download pane receives the disc path used for
            // playback.
            string strPath = Path;
            OnStop(null, null);

            CPRMDecoderDownloadPane pane = D3DApp.theApp.SetActivePanePlugin("CPRMDecoderDownloadPane.xml", Assembly) as CPRMDecoderDownloadPane;

            pane.EjectDisc(strPath);
            pane.BrowerToDownLoad();
        }

        /// <summary>
        /// Codes 0 to 3 show a matching error and stop playback. For example, 2 shows
        /// "CPRM.prompt.CERTIFICATION". Code 4 offers the decoder download, and other codes are
        /// ignored.
        /// </summary>
        public override void CPRMEventsControl(int error)
        {
            switch (error)
            {
                case 2:
                    CPRMERROR("CPRM.prompt.CERTIFICATION");
                    break;
                case 1:
                    CPRMERROR("CPRM.prompt.COPYPROTECTION");
                    break;
                case 3:
                    CPRMERROR("CPRM.prompt.NOT_AVAILABLE");
                    break;
                case 0:
                    CPRMERROR("CPRM.prompt.NOTSUPPORTED");
                    break;
                case 4:
                    CPRMReady();
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// DialogActived is set around the modal box, and playback stops after the box is closed.
        /// </summary>
        private void CPRMERROR(string errorInfo)
        {
            string txt = ResourceManager.theResourceManager.GetString(Assembly, errorInfo);
            D3DApp.theApp.DialogActived = true;
            MessageBox.Show(txt, null, MessageBox.DMXMessageBoxButtons.OK, 10);
            D3DApp.theApp.DialogActived = false;
            OnStop(null, null);
        }

        /// <summary>
        /// On Vista, when the UAC setting is on, a warning comes first. Then a Yes or Abort result
        /// from the download question opens the download pane.
        /// </summary>
        private void CPRMReady()
        {
            string info;
            if (D3DApp.theApp.RunningInVISTA && SettingArgu.bVistaUserAccountControl)
            {
                info = ResourceManager.theResourceManager.GetString(Assembly, "text.vista.cprmwarning");
                D3DApp.theApp.DialogActived = true;
                MessageBox.Show(info, null, MessageBox.DMXMessageBoxButtons.OK, 10);
                D3DApp.theApp.DialogActived = false;
            }

            string txt = ResourceManager.theResourceManager.GetString(Assembly, "CPRM.prompt.download.decoder"); 
            D3DApp.theApp.DialogActived = true;
            DialogResult result = MessageBox.Show(txt, null, MessageBox.DMXMessageBoxButtons.YESNO, 10);
            D3DApp.theApp.DialogActived = false;

            if(result == DialogResult.Yes || result == DialogResult.Abort)
               CPRMDownloadDecoder();
        }

        /// <summary>
        /// The clicked index becomes the directory number. The handler then unsubscribes, clears
        /// the list and drops the field before playback starts, so later wheel events skip the
        /// list.
        /// </summary>
        void directorylist_ItemClicked(object sender, EventArgs e)
        {
            DVDPlayback.Controls.DVDPlayer player = m_player as DVDPlayback.Controls.DVDPlayer;
            player.SelectDirectory((uint)directorylist.SelectedIndex);

            directorylist.ItemClicked -= new EventHandler(directorylist_ItemClicked);
            directorylist.Clear();
            directorylist = null;
            PlayContent(player);
        }

        public delegate void ChangePlayingMeidaHandler(string driveLetter);
    }
}
