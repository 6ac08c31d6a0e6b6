/*
 * Runs the disc menu screen: it shows discs in a thumbnail list, enables the pane's buttons only
 * while a disc is selected, and starts playback either as interactive content or as a normal movie
 * pane. Play requests from buttons, thumbnail clicks, the control pane, auto-play calls and
 * command text held by the plugin all end in PlayDVD. PlayDVD stops any follow-me player, picks
 * interactive or movie content from a setting (asking the user when it is 2), and hands the
 * selected path to a playback pane. The fields bAfterPlay, mIAPlayed, callPane and bBlockShow
 * carry state from playback to the next ShowPane. That call can return to the pane named on the
 * command line, or wait while a dialog is open. Media arrival and removal events update the
 * selection, and removal can cancel an open interactive-content prompt.
 */
namespace DVDPlayback {
using System;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using System.Diagnostics;

using CommonUIManaged;
using CommonUIManaged.UIObjects;
using CommonUIManaged.Engine;
using static CommonUIManaged.Engine.Category;
using CommonUIManaged.Utility;


using DVDPlayback.Utility;
using DVDPlayback.Controls;

using Button = CommonUIManaged.UIObjects.Button;
using MessageBox = CommonUIManaged.UIObjects.MessageBox;
using ButtonState = CommonUIManaged.UIObjects.ButtonState;

public class DVDMenuPane : VelmeNix.Panes.VerbAndNounPane {
    /// <summary>
    /// Set when ShowPane or a media change arrives while a dialog is active; OnEventBlockPaneAction
    /// clears it and runs ShowPane again.
    /// </summary>
    private bool bBlockShow = false;

    private DVDPlayback.Controls.ThumbList m_nList = null;
    /// <summary>
    /// Keeps the last non-null enhanced URL found by IsIADVD. It is overwritten but never reset,
    /// and PlayIAContent passes it on as the playback path.
    /// </summary>
    private string m_szIAParsedUrl;
    private bool m_bDVDDriverValid = false;
    /// <summary>
    /// The setter enables the play, eject and play-on-PC buttons and the export control from the
    /// value; resume also needs the list's bSupportResume. It reads m_nList, so it is only usable
    /// after Loaded.
    /// </summary>
    private bool DVDDriverValid {
        get {
            return m_bDVDDriverValid;
        }
        set {
            m_bDVDDriverValid = value;
            Button btn = this["play.movie.button"] as Button;
            if ( btn != null ) {
                btn.Enabled = value;
            }
            btn = this["resume.button"] as Button;
            if ( btn != null ) {
                btn.Enabled = value && m_nList.bSupportResume;
            }
            btn = this["eject.button"] as Button;
            if ( btn != null ) {
                btn.Enabled = value;
            }
            btn = this["play.pc.button"] as Button;
            if ( btn != null ) {
                btn.Enabled = value;
            }
            // 支持 File Management
            if ( m_export != null ) {
                m_export.Enabled = value;
            }
        }
    }
    /// <summary>
    /// Set just before any playback starts in PlayDVD; ShowPane uses it to go back to callPane.
    /// </summary>
    private bool bAfterPlay = false;
    /// <summary>
    /// Pane ID taken from the "/Pane" part of the plugin command in AutoPlay; BackToCallPane shows
    /// previous panes until this ID is current.
    /// </summary>
    private string callPane = null;
    /// <summary>
    /// Playback pane from the last PlayPaneInit; PlayMovieContent and OnResumClick call into it
    /// right after init.
    /// </summary>
    private DVDPlaybackPane newPane = null;
    /// <summary>
    /// True after interactive playback and reset by PlayPaneInit. It stops ShowPane from returning
    /// to the caller and keeps resume disabled in UpdateState.
    /// </summary>
    private bool mIAPlayed = false;
    /// <summary>
    /// True only while the interactive-content prompt in PlayDVD is open, so OnMediaRemoved knows a
    /// box can be cancelled.
    /// </summary>
    private bool mbPromptMsg = false;
    public DVDMenuPane(UIObject parent, XmlNode node, int iAssembly) : base ( parent, node, iAssembly ) {
        // Subscribed at construction, so a removed disc can cancel the prompt even before Loaded
        // runs.
        D3DApp.theApp.MediaRemoved +=new D3DApp.MediaRemovedHandler(OnMediaRemoved);
    }

    public override void Loaded() {

        base.Loaded ();
        RegisterForRemoteButtons ();

        // Used without a null check from here on, so the layout must contain this list. The
        // selection starts empty until SetDefaultDVD or a media event sets it.
        m_nList = this ["dvd.thumbnail.list"] as ThumbList;
        m_nList.SelectedDVD = null;
        m_nList.ItemClicked += new EventHandler ( OnThumbListClick );

        Button btn = this ["play.movie.button"] as Button;
        if ( btn != null ) {
            btn.Click +=new EventHandler ( OnPlayClick );
        }
        btn = this ["resume.button"] as Button;
        if ( btn != null ) {
            btn.Click +=new EventHandler ( OnResumClick );
        }

        // 帮助按钮处理
        btn = this ["help.button"] as Button;
        if ( btn != null ) {
            btn.Click +=new EventHandler(this.OnHelp);
        }

        btn = this ["open.file.button"] as Button;
        if ( btn != null ) {
            // When the app disables opening files, the button is hidden instead of wired.
            if ( D3DApp.theApp.IsOpenFileEnable ) {
                btn.Click +=new EventHandler ( OnOpenFile );
            } else {
                btn.Visible = false;
            }
        }

        btn = this ["eject.button"] as Button;
        if ( btn != null ) {
            btn.Click +=new EventHandler ( OnEject );
        }

        btn = this ["play.pc.button"] as Button;
        if ( btn != null ) {
            btn.Click +=new EventHandler ( OnPlayPC );
        }

        btn = this ["settings.button"] as Button;
        if ( btn != null ) {
            btn.Click += delegate { OnSetting (); };
        }

        // Arrival and removal both go to OnMediaChanged, which selects the reported drive and
        // refreshes only while this pane is current.
        D3DApp.theApp.MediaRemoved += new D3DApp.MediaRemovedHandler(OnMediaChanged);
        D3DApp.theApp.NewMediaArrived += new D3DApp.NewMeidaArrivedHandler(OnMediaChanged);

        // 支持 ToolTips
        this.SetCategoryID ( CategoryID.DVDPlayback );

        // 支持 OpenDVD 按钮下载等
        DVDPlaybackPlugin.theClass.EditOpenDVDControl.AssemblyID = Assembly;

        // Lets a ShowPane that was deferred for an open dialog run once the app signals.
        D3DApp.theApp.EventBlockPaneAction += new EventHandler(OnEventBlockPaneAction);

    }

    private void OnEventBlockPaneAction ( object sender, System.EventArgs e ) {
        // Replays only a deferred show, and only if this pane is still the current one.
        if ( bBlockShow == true && D3DApp.theApp.View.CurrentPane.Equals ( this )) {
            bBlockShow = false;
            ShowPane();
        }
    }

    private void OnThumbListClick ( object sender, EventArgs e ) {
        DVDButton button = sender as DVDButton;
        if ( button != null ) {
            PlayDVD ( button.FilePath );
        }

    }

    private void PlayDVD ( string path ) {
        // A null or empty path is ignored.
        if ( path != null && path != "") {

            // 停止别的 ShortMenu, Photo, CDDA
            if ( D3DApp.theApp.View.DMXFollowMePane != null ) {

                IDMXFollowMe followme = D3DApp.theApp.View.DMXFollowMePane as IDMXFollowMe;
                if ( followme != null && followme.IsFollowMeEnabled () ) {
                    followme.StopPlaying();
                }

            }

            // The path becomes the selection before the parameterless PlayDVD, which reads it from
            // the list.
            m_nList.SelectedDVD = path;
            PlayDVD();
        }
    }

    private void PlayIAContent () {
        // With a cached URL the detection is skipped; without one, IsIADVD both checks the disc
        // and fills m_szIAParsedUrl.
        if ( m_szIAParsedUrl == null && IsIADVD ( m_nList.SelectedDVD) == false ) {
            return;
        }
        // Switches to the interactive playback pane and gives it the drive and the parsed URL.
        IAPlaybackPane p = D3DApp.theApp.SetActivePanePlugin( "IAPlaybackPane.xml", Assembly ) as IAPlaybackPane;
        p.Drive = m_nList.SelectedDVD;
        p.Path = m_szIAParsedUrl;
        p.Play();
        // Marks interactive playback so ShowPane does not jump back and resume stays disabled.
        mIAPlayed = true;
    }

    private bool IsIADVD ( string path ) {
        try {
            Content_Detect detector = new Content_Detect();
            // Both ref arguments point to the same unused local. The method returns true only for
            // a non-empty URL, and any exception is traced and gives false.
            detector.SetEnchancedDrive ( path );
            int type = 0;
            string IAurl = detector.EnhancedURL ( ref type, ref type );
            if ( IAurl != null ) {
                m_szIAParsedUrl = IAurl;
            }
            return IAurl != null && IAurl.Length > 0;
        } catch( System.Exception e ) {
            Trace.WriteLine( e.Message );
        }
        return false;
    }




    /// <summary>
    /// Reuses the DVD pane held by the follow-me manager when there is one and keeps this menu
    /// current. Otherwise it stops other follow-me playback and creates a new playback pane. Either
    /// way the pane gets the selected path, is told to return here, and is put back to normal view.
    /// </summary>
    private DVDPlaybackPane PlayPaneInit () {
        newPane = null;
        bool reuseFlag = false;

        if ( D3DApp.theApp.View.DMXFollowMePane != null ) {

            // 支持 TriMultiView
            if ( DMXFollowMeManager.theManager.Contains ( DMXFollowMeManager.FollowMeType.DVDPlayback ) ) {
                newPane = DMXFollowMeManager.theManager [ DMXFollowMeManager.FollowMeType.DVDPlayback ].GetAttachedPane () as DVDPlaybackPane;
                D3DApp.theApp.View.CurrentPane = this;
                reuseFlag = true;
            } else {
                IDMXFollowMe followme = D3DApp.theApp.View.DMXFollowMePane as IDMXFollowMe;
                if ( followme != null && followme.IsFollowMeEnabled () ) {
                    followme.StopPlaying();
                }
            }


        }
        if ( !reuseFlag ) {
            // 全新构造
            newPane = D3DApp.theApp.SetActivePanePlugin( "DVDPlaybackPane.xml", Assembly ) as DVDPlaybackPane;
            // Only newly created panes get this subscription, so a reused pane keeps the one it
            // got when it was built.
            newPane.ChangePlayingMeida += new DVDPlaybackPane.ChangePlayingMeidaHandler ( OnChangePlayingMedia );
        }

        newPane.Path = m_nList.SelectedDVD;

        // 返回更改
        IDMXFollowMe caller = newPane as IDMXFollowMe;
        if ( caller != null ) {
            caller.SetCallerPane ( this );
            // The follow-me slot is cleared once the pane knows its caller, so it is no longer
            // treated as a background player.
            D3DApp.theApp.View.DMXFollowMePane = null;
            caller.SetToNormal ();
        }

        mIAPlayed = false;

        return newPane;
    }

    private void PlayDVD () {


        if ( m_nList.SelectedDVD != null ) {
            // 停止别的 ShortMenu, Photo, CDDA
            if ( D3DApp.theApp.View.DMXFollowMePane != null ) {
                IDMXFollowMe followme = D3DApp.theApp.View.DMXFollowMePane as IDMXFollowMe;
                if ( followme != null && followme.IsFollowMeEnabled () ) {
                    followme.StopPlaying();
                }
            }

            bool bPlayIA = false;
            // Setting values: 0 always plays the movie, 1 plays interactive content when detected,
            // 2 asks. Without app support the movie always plays.
            if ( D3DApp.theApp.IsIASupporting ) {
                switch ( SettingArgu.GeneralSetting_DVDPlayer_InteractualContents ) {
                case 0:
                        bPlayIA = false;
                        break;
                case 1:
                        bPlayIA = IsIADVD ( m_nList.SelectedDVD );
                        break;
                case 2:
                    if ( IsIADVD ( m_nList.SelectedDVD ) ) {
                        mbPromptMsg = true;
                        string title = ResourceManager.theResourceManager.GetString ( Assembly, "interactual.prompt.caption" );
                        string text = ResourceManager.theResourceManager.GetString ( Assembly, "text.interactual.prompt.message" );
                        // Yes plays interactive content and No plays the movie. Any other result,
                        // including the cancel sent by OnMediaRemoved, returns without playing.
                        MessageBox msg = new MessageBox ( text, title, MessageBox.DMXMessageBoxButtons.DMX_MB_YESNO | MessageBox.DMXMessageBoxButtons.DMX_MB_CHECK ,null, 0 );

                        string customButton1 = ResourceManager.theResourceManager.GetString ( Assembly, "title.play.pc.button" );
                        string yesButon= ResourceManager.theResourceManager.GetString ( Assembly, "title.play.dvd.movie" );
                        string no = ResourceManager.theResourceManager.GetString(Assembly, "check.no.ask");

                        msg.SetButtonText ( MessageBox.DMXMessageBoxButtons.DMX_MB_CUSTOMBUTTON1, customButton1 );
                        msg.SetButtonText ( MessageBox.DMXMessageBoxButtons.DMX_MB_YES, yesButon );
                        msg.SetButtonText ( MessageBox.DMXMessageBoxButtons.DMX_MB_CHECK, no );
                        DialogResult dlgResult = msg.Show ();
                        if ( dlgResult == DialogResult.Yes ) {
                            mbPromptMsg = false;
                            bPlayIA = true;
                        } else if ( dlgResult == DialogResult.No ) {
                            mbPromptMsg = false;
                            bPlayIA = false;
                        } else {
                            mbPromptMsg = false;
                            return;
                        }

                        // save user selection
                        if ( msg.CheckEnable () ) {
                            if ( bPlayIA ) {
                                SettingArgu.GeneralSetting_DVDPlayer_InteractualContents = 1;
                            } else {
                                SettingArgu.GeneralSetting_DVDPlayer_InteractualContents = 0;
                            }
                        }

                    }
                    break;
                }
            }
            // Set before either kind of playback so the next ShowPane knows playback took place.
            bAfterPlay = true;
            if ( bPlayIA ) {
                PlayIAContent ();
            } else {
                PlayMovieContent ();
            }
        }
    }

    private void PlayMovieContent () {
        // The darkening overlay is shown and the message pump runs so it can paint. Errors from
        // the pump are ignored, and the overlay is hidden before the pane switch.
        DarkenBackground ( true );
        try {
            Application.DoEvents();
        } catch ( System.Exception ) {}

        DarkenBackground ( false );
        PlayPaneInit ();
        // newPane was just set by PlayPaneInit.
        newPane.Play();
        D3DApp.theApp.View.ShowToolbars ();
    }

    private void OnPlayClick ( object sender, EventArgs e ) {
        PlayDVD();
    }

    private void OnResumClick ( object sender, EventArgs e ) {
        PlayPaneInit ();
        newPane.ResumePlay();
    }

    private void OnPlayPC ( object sender, EventArgs e ) {
        // Plays only if detection finds a URL; otherwise the click does nothing.
        if ( IsIADVD ( m_nList.SelectedDVD ) ) {
            PlayIAContent();
        }
    }

    private void OnOpenFile ( object sender, EventArgs e ) {
        string initialDirectory = Environment.CurrentDirectory;
    }

    private void PlayFile ( string [] filelist ) {

    }


    private void OnEject ( object sender, EventArgs e ) {
        string drive = m_nList.SelectedDVD;
        if ( drive == null ) {
            return;
        }
        // Keeps the text before the first backslash, e.g. "D:\" gives "D:", so the prefix check
        // and the eject use the drive name.
        int iIndex = drive.IndexOf ( "\\" );
        if ( iIndex != -1 ) {
            drive = drive.Substring ( 0, iIndex );
        }
        try {

            if ( D3DApp.theApp.View.DMXFollowMePane != null ) {
                DVDPlaybackPane pane = D3DApp.theApp.View.DMXFollowMePane as DVDPlaybackPane;
                // A DVD pane in the follow-me slot that plays from this drive is stopped before
                // the disc is ejected.
                if ( pane != null && pane.Path.StartsWith ( drive ) ) {
                    IDMXFollowMe followme = D3DApp.theApp.View.DMXFollowMePane as IDMXFollowMe;
                    followme.StopPlaying ();
                }
            }

            BelleNex.SonicTexturePlayer player =new BelleNex.SonicTexturePlayer();
            player.Eject ( drive );
            // Releases the player's COM reference at once rather than waiting for collection.
            if (System.Runtime.InteropServices.Marshal.IsComObject(player)) System.Runtime.InteropServices.Marshal.ReleaseComObject ( player );
            player = null;
        } catch {
            string text = ResourceManager.theResourceManager.GetString ( Assembly, "eject.error" );
            MessageBox.Show ( text, null, MessageBox.DMXMessageBoxButtons.DMX_MB_OK, 0 );
        }
    }

    private bool AutoPlay () {
        bool bPlay = false;
        string cmdLine = DVDPlaybackPlugin.theClass.Command;
        // Example: "Play D: /Pane Home" has "/Pane" at index 8, so callPane is the text from
        // 8+5+1, "Home". The command is cut to "Play D: ", and the drive after the first space
        // trims to "D:". parseIndex comes from the uncut text.
        if ( cmdLine != null && cmdLine.IndexOf ( "Play" ) > -1 ) {
            int parseIndex = cmdLine.IndexOf ( " " );
            callPane = null;
            string tag = "/Pane";
            int index = cmdLine.IndexOf ( tag );
            if ( index > -1 ) {
                callPane = cmdLine.Substring ( index + tag.Length + 1);
                cmdLine = cmdLine.Substring ( 0, index );
            }

            string drive  = cmdLine.Substring ( parseIndex + 1);
            if ( drive != null ) {
                drive = drive.TrimEnd ( (char[])null );
            }
            // The command is cleared so auto-play runs only once.
            DVDPlaybackPlugin.theClass.Command = null;

            BelleNex.SonicTexturePlayer player  = new BelleNex.SonicTexturePlayer();
            player.DiskType ( drive );
            if (System.Runtime.InteropServices.Marshal.IsComObject(player)) System.Runtime.InteropServices.Marshal.ReleaseComObject ( player );
            player = null;

            // The menu is forced to redraw before playback starts.
            D3DApp.theApp.ForceDraw ();
            D3DApp.theApp.Draw();
            m_nList.SelectedDVD = drive;
            PlayDVD();
            bPlay = true;
        }
        return bPlay;
    }

    private void BackToCallPane () {
        while ( D3DApp.theApp.View.CurrentPane.ID != callPane ) {
            D3DApp.theApp.ShowPreviousPane ();
        }
    }

    public override void ShowPane() {
        // Check the callPane
        if ( callPane != null && bAfterPlay == true && mIAPlayed == false ) {
            bAfterPlay = false;
            BackToCallPane();
            return;
        }

        // While a dialog is active the show is deferred through bBlockShow.
        if ( DMXApp.theDMXApp.DialogActived == true ) {
            bBlockShow = true;
            return;
        }

        // The "View" selection is applied before the base show so the list opens on that drive;
        // AutoPlay runs last, after the pane is drawn and focused.
        SetDefaultDVD ();
        base.ShowPane ();
        UpdateState ();
        m_nList.SetFocus ();    // the first of the layout takes the keys, filled now (OnActivate found it empty)

        if ( AutoPlay () ) {
        }


    }

    private void SetDefaultDVD () {

        string cmdLine = DVDPlaybackPlugin.theClass.Command;
        if ( cmdLine == null ) {
            return;
        }

        // A "View D:" command selects a drive without playing it; the command is cleared only when
        // "View" is found.
        if ( cmdLine.IndexOf ( "View" ) > -1 ) {
            int parseIndex = cmdLine.IndexOf ( " " );
            string drive  = cmdLine.Substring ( parseIndex + 1 );
            DVDPlaybackPlugin.theClass.Command = null;

            if ( drive != null ) {
                drive = drive.TrimEnd ( (char[])null );
                m_nList.SelectedDVD = drive;
            }
        }

    }



    private void OnMediaChanged ( object sender, string driveLetter ) {
        // Deferred the same way as ShowPane while a dialog is open.
        if ( DMXApp.theDMXApp.DialogActived == true ) {
            bBlockShow = true;
            return;
        }
        if ( D3DApp.theApp.CurrentPane.Equals ( this ) ) {
            m_nList.SelectedDVD = driveLetter;
            UpdateState ();
        }
    }

    // OnMediaChanged, 工具条更动后动作
    private void OnChangePlayingMedia ( string driver ) {
        // Only updates the selection; the menu refreshes on its next show.
        m_nList.SelectedDVD = driver;
    }

    public override void OnPlay(object sender, System.EventArgs e) {
        PlayDVD();
    }

    private void UpdateState () {
        m_nList.Refresh ();
        // 不是 DVD
        DVDDriverValid = (m_nList.SelectedDVD != null );
        D3DApp.theApp.View.RefreshControlPaneState();


        VelmeNix.App.DMXView dmxView = DMXApp.theDMXApp.View as VelmeNix.App.DMXView;

        if ( dmxView != null ) {

            bool bEditOpenDVD = false;
            bool bFollowMeOnMyMovie = false;

            if ( DVDDriverValid ) {
                // 必须是光盘, 在工作到线程中修改
                bEditOpenDVD = DVDPlaybackPlugin.theClass.EditOpenDVDControl.IsValidOpenDVD ( m_nList.SelectedDVD );

                Pane dmxPane = D3DApp.theApp.View.DMXFollowMePane;
                bFollowMeOnMyMovie = ( dmxPane != null && dmxPane is DVDPlaybackPane );
            }
            if ( SettingArgu.BuildSetting_ShowOpenDVDButton ) {
                // The first flag needs a valid OpenDVD disc and no DVD playback pane in the
                // follow-me slot; the second follows the OpenDVD check alone.
                dmxView.ControlPane.SetPlayerButtonStatus ( "transport.dvdopendvd", bEditOpenDVD && !bFollowMeOnMyMovie, (bEditOpenDVD == true )? true : false );
            } else {
                dmxView.ControlPane.SetPlayerButtonStatus ( "transport.dvdopendvd", false, false );
            }
        }

        // 第三道防线
        Button btn = this ["resume.button"] as Button;
        if ( btn != null ) {
            // Can only turn resume off, never on, so it keeps the setter's result unless
            // interactive content was played.
            btn.Enabled = btn.Enabled && ( mIAPlayed == false );
        }


    }

    public override void OnEditOpenDVD(object sender, System.EventArgs e) {
        if ( D3DApp.theApp.CurrentPane.Equals ( this ) ) {
            // 线程可能尚未结束

            if ( DVDPlaybackPlugin.theClass.EditOpenDVDControl.ValidOpenDVDApplication () ) {
                // Launch The Local
                string text =ResourceManager.theResourceManager.GetString ( Assembly, "edit.opendvd.warning");
                DialogResult result = MessageBox.Show ( text, null,  MessageBox.DMXMessageBoxButtons.DMX_MB_YESNO, 0 );
                if ( result == DialogResult.Yes  ) {
                    DVDPlaybackPlugin.theClass.EditOpenDVDControl.LaunchOpenDVD ();
                }
            } else {
                // Compose message for select whether online or not.
                string text =ResourceManager.theResourceManager.GetString ( Assembly, "edit.opendvd.online");

                    // The dialog flag is raised around the box so media events and shows are
                    // deferred meanwhile.
                    DMXApp.theDMXApp.DialogActived = true;
                    DialogResult result = MessageBox.Show ( text, null,  MessageBox.DMXMessageBoxButtons.DMX_MB_YESNO, 0 );
                    DMXApp.theDMXApp.DialogActived = false;
                    if ( result == DialogResult.Yes ) {

                    // Jump to url
                    BrowserPane pane = D3DApp.theApp.View.SetActivePane( "Browser.xml") as BrowserPane;
                    pane.BrowseTo ( DVDPlaybackPlugin.theClass.EditOpenDVDControl.Link );

                }

            }
        }
    }

    protected override void Destroy() {
        base.Destroy ();
    }

    public override void HidePane() {
        base.HidePane ();
        // Leaving the menu, by hiding or going back, turns the OpenDVD transport button off.
        DisableOpenDVD();
    }

    public override bool Previous() {
        DisableOpenDVD ();
        return base.Previous();
    }

    private void DisableOpenDVD () {
        VelmeNix.App.DMXView dmxView = DMXApp.theDMXApp.View as VelmeNix.App.DMXView;
        if ( dmxView != null ) {
            dmxView.ControlPane.SetPlayerButtonStatus ( "transport.dvdopendvd", false, false );
        }
    }

    public override void OnHelp(object sender, System.EventArgs e) {
        VelmeNix.App.DMXView dmxView = DMXApp.theDMXApp.View as VelmeNix.App.DMXView;

        dmxView.LaunchHelp ();
    }


    // 复盖 DVD Menu 的提示信息
    protected override void PreSetTooltipToText ( string buttonID, ref string title, ref string tip ) {
        base.PreSetTooltipToText ( buttonID, ref title, ref tip );
        // Both the transport play and the pane play button get the menu-specific tip.
        if ( buttonID == "transport.play" || buttonID == "play.button" ) {
            tip = ResourceManager.theResourceManager.GetString ( Assembly, "tips.dvdmenu.play.contents" );
        }
    }


    private void OnMediaRemoved ( object sender, string driveLetter ) {
        // Cancels the box only when the prompt is open and the removed drive is the selected one.
        if ( mbPromptMsg && driveLetter.Equals ( m_nList.SelectedDVD ) ) {
            D3DApp.theApp.View.MessageBoxPane.OnCancelClick (null, null );
        }
    }

    private void DarkenBackground ( bool darken ) {
		// Does nothing if the layout has no darkening bitmap.
		Bitmap pane = this["darkenbackground"] as Bitmap;
		if ( pane != null ) {
			pane.Visible = darken;
		}
	}


    public void PlaybackFile ( string[] pathlist ) {
        PlayFile ( pathlist );
    }

    public void PlayDisc ( string path ) {
        PlayDVD ( path );
    }
    public override void OnSetting () {
        VelmeNix.SettingDialog dlg = new VelmeNix.SettingDialog ( Assembly );

        // Raising the dialog flag defers ShowPane and media handling while the settings dialog is
        // modal.
        D3DApp.theApp.DialogActived = true;
        dlg.ShowDialog ( D3DApp.theApp );
        D3DApp.theApp.DialogActived = false;

    }


    public override void AutoPlaybackDVD ( string path ) {
        PlayDVD ( path );
    }

    public override void AutoPlaybackDVD ( string path, PlayType playtype ) {
        // Open play skips the interactive-content choice and the follow-me stop in PlayDVD, and
        // plays the path as a movie at once.
        if ( playtype == PlayType.Open ) {
            m_nList.SelectedDVD = path;
            PlayMovieContent ();
        } else {
            PlayDVD ( path );
        }
    }

    public override ButtonState GetControlPanePlayButtonState () {
        // Play looks normal whenever a disc is selected; otherwise the base state applies.
        if ( DVDDriverValid ) {
            return ButtonState.Normal;
        } else {
            return base.GetControlPanePlayButtonState();
        }
    }
}

}
