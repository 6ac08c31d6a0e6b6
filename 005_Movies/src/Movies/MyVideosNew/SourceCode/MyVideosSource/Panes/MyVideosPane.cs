/*
 * Browses video files as thumbnails and starts their playback. Each new instance becomes the
 * static main pane and is pushed on the shared pane stack. Destroy pops it and falls back to
 * whichever MyVideosPane is left on top. Play requests end in PlayVideoList, which stops other
 * playback and hands the file list to a playback pane, or in PlayDVD, which launches the DVD view
 * or a VCD player pane. Media changes and finished imports set NeedRedraw, and ShowPane then
 * reloads the list from the application's saved file list. After a copy wizard finishes, the
 * copied files are kept for ImplCommit to play.
 */
using System;
using System.Xml;
using System.IO;
using System.Collections.Specialized;
using System.Windows.Forms;

using CommonUIManaged.UIObjects;
using CommonUIManaged.Engine;
using CommonUIManaged;
using CommonUIManaged.PlugIn;
using VelmeNix.Panes;
using VelmeNix.App;
using CommonUIManaged.Utility;
using MyVideos.Controls;
using System.ComponentModel;
using ComboBox = CommonUIManaged.UIObjects.ComboBox;
using MessageBox = CommonUIManaged.UIObjects.MessageBox;
using RadioButton = CommonUIManaged.UIObjects.RadioButton;

namespace MyVideos.Panes
{
	public class MyVideosPane : DMXThumbPane, FileImportClient, PlayImpl
	{
        private const int selectedButtonIndex = 2;

        /// <summary>
        /// Set by the constructor to the newest instance. Destroy resets it to the top stack entry,
        /// or null when the stack is empty or its top is not a MyVideosPane.
        /// </summary>
        private static MyVideosPane m_MainPane = null;

        public static MyVideosPane theMainPane
        {
            get { return m_MainPane; }

        }
        /// <summary>
        /// Write-only: shows or hides the child text "no.movie.title". Loaded sets it to false only
        /// after base.Loaded has run.
        /// </summary>
        public bool NoSelectedMovie
        {
            set
            {
                Text noMovieTitle = this["no.movie.title"] as Text;
                noMovieTitle.Visible = value;

            }
        }

        /// <summary>
        /// Enables the export, edit and reserved buttons and the "view.selected" radio button for
        /// any count but zero. A count of 0 disables them, while 1 or 7 enables them. Hidden
        /// controls are left as they are, and the folder count is refreshed whatever the value.
        /// </summary>
        protected override int SelectedCount
        {
            set
            {
                int nCurrentCount = value;
                bool bEnable = false;

                // The default case and case 1 both enable, so only 0, the one case with no
                // assignment, leaves bEnable false.
                switch (nCurrentCount)
                {
                    default:
                        bEnable = true;
                        break;

                    case 0:
                        break;

                    case 1:
                        bEnable = true;
                        break;

                }

                if (m_export != null && m_export.Visible)
                {
                    m_export.Enabled = bEnable;
                }

                if (m_edit != null && m_edit.Visible)
                {
                    m_edit.Enabled = bEnable;
                }

                if (null != m_reserved && m_reserved.Visible)
                {
                    m_reserved.Enabled = bEnable;
                }

                SetNumberInFolder();

                if (m_nSortGroup != null && m_nSortGroup.Visible)
                {
                    RadioButton button = m_nSortGroup["view.selected"] as RadioButton;
                    button.Enabled = bEnable;
                }
            }
        }


        /// <summary>
        /// Undoes the constructor and Loaded. Commit runs first, and the pop assumes this pane is
        /// the top stack entry pushed by its own constructor.
        /// </summary>
        protected override void Destroy()
        {
            Commit();

            DMXThumbPane.m_paneStack.Pop();

            m_MainPane = null;

            if (DMXThumbPane.m_paneStack.Count > 0)
                m_MainPane = DMXThumbPane.m_paneStack.Peek() as MyVideosPane;

            // Removing a newly built delegate detaches the handlers added in Loaded, because
            // delegates compare equal by target and method.
            D3DApp.theApp.MediaRemoved -= new D3DApp.MediaRemovedHandler(OnMediaChanged);
            D3DApp.theApp.NewMediaArrived -= new D3DApp.NewMeidaArrivedHandler(OnMediaChanged);

            base.Destroy();
        }

        /// <summary>
        /// Null when m_list holds some other list type.
        /// </summary>
        public MyVideos.Controls.ThumbList VideoList
        {
            get { return m_list as MyVideos.Controls.ThumbList; }
        }

        /// <summary>
        /// Kept so OnNameChanged can read NewFullPath from the pane it opened.
        /// </summary>
        private RenameVideoPane renameVideoPane = null;
        /// <summary>
        /// Set in Loaded. PlayDVD uses it to choose between the DVD view and the VCD player.
        /// </summary>
        private bool bSupportDVDPlayback = false;
        /// <summary>
        /// Filled by OnCopyDone and played by ImplCommit.
        /// </summary>
        private StringCollection copyFiles = new StringCollection();


        /// <summary>
        /// Every construction pushes onto the shared stack, so each one needs a matching Destroy to
        /// keep the stack and m_MainPane in step.
        /// </summary>
        public MyVideosPane(UIObject parent, XmlNode node, int iAssembly)
            :
            base(parent, node, iAssembly)
        {
            m_MainPane = this;
            DMXThumbPane.m_paneStack.Push(m_MainPane);
        }



        public override void Loaded()
        {
            // the folder as the file system names it: the list's paths (a folder's parent) compare with it
            HomeDirectory = new System.IO.DirectoryInfo(CommonUIManaged.Utility.SettingArgu.MovieSetting_General_HomeDirectory).FullName;

            this.RegistryPath = "SoftWare\\Sonic\\DMX\\3.0\\Movie";

            // True unless the plugin app reports that no DVD player is present.
            bSupportDVDPlayback = !((PluginApp)DMXApp.theDMXApp.DMXPluginApp).bNoDVDPlayer();

            base.Loaded();

            NoSelectedMovie = false;

            this.SetCategoryID(CommonUIManaged.Engine.Category.CategoryID.MyVideos);

            // These subscriptions are removed again in Destroy.
            D3DApp.theApp.MediaRemoved += new D3DApp.MediaRemovedHandler(OnMediaChanged);
            D3DApp.theApp.NewMediaArrived += new D3DApp.NewMeidaArrivedHandler(OnMediaChanged);
        }

        /// <summary>
        /// Plays the one file only if it still exists on disk. A file deleted since the list was
        /// drawn is ignored without a message.
        /// </summary>
        protected override void OnItemDoubleClick(object sender, System.EventArgs e)
        {
            ThumbButton thumbnail = sender as ThumbButton;
            if (thumbnail != null)
            {
                if (null != thumbnail.FileInfo)
                {
                    StringCollection list = new StringCollection();
                    if (System.IO.File.Exists(thumbnail.FileInfo.FullName))
                    {
                        list.Add(thumbnail.FileInfo.FullName);
                        PlayVideoList(list);
                    }
                }
            }
        }

        protected override void RegisterThumbList()
        {
            // Null when the layout has no "videos.thumb.list" of this list type, and then nothing
            // else is wired.
            m_list = this["videos.thumb.list"] as MyVideos.Controls.ThumbList;

            if (m_list != null)
            {
                m_list.selectstring = MyVideosPlugin.SelectedVideoList;
                // PlayCD is attached only while no CD handler is set, so running this again does
                // not play a disc twice per click.
                if ((m_list as MyVideos.Controls.ThumbList).CDClickEvent == null)
                {
                    (m_list as MyVideos.Controls.ThumbList).CDClickEvent +=
                        new EventHandler(PlayCD);
                }
            }

            base.RegisterThumbList();
        }

        protected override void RegisterButton()
        {
            // m_list is used below without a null check, so RegisterThumbList must already have
            // found the list.
            base.RegisterButton();
            if (this["rename.file"] != null) this["rename.file"].Click += new EventHandler(OnRenameVideo);
            if (this["delete.file"] != null) this["delete.file"].Click += new EventHandler(OnDeleteVideo);
            if (this["back.button"] != null) this["back.button"].Click += new EventHandler(OnBack);
            m_list.ItemSelectChanged += new EventHandler(OnSetToolTips);
            m_list.ItemRightClicked += new EventHandler(OnMovieRightClicked);
        }

        //comboBox operation
        public void InitComboBox(ComboBox cb, StringCollection strList)
        {
            // Each entry is a resource key that is resolved to display text before it is added. A
            // null or empty list adds nothing.
            if (strList == null)
                return;
            if (strList.Count == 0)
                return;

            for (int i = 0; i < strList.Count; i++)
            {
                string szItem = ResourceManager.theResourceManager.GetString(Assembly, strList[i]);
                cb.AddElement(szItem);
            }

        }

        protected void OnRenameVideo(object o, System.EventArgs e)
        {
            // Renaming needs exactly one selected item. Zero or several selected items give the
            // same notice.
            if (m_list.GetSelectedCount() != 1)
            {
                string szNotice = ResourceManager.theResourceManager.GetString(Assembly, "error.modify.multiselection");
                MessageBox.Show(szNotice, null, MessageBox.DMXMessageBoxButtons.OK, 0);
                return;
            }
            renameVideoPane = D3DApp.theApp.SetActivePanePlugin("RenameVideoPane.xml", Assembly) as RenameVideoPane;
            renameVideoPane.Init(m_list.GetFirstSelectedFile());
            // The handler is attached to the pane just returned, so OnNameChanged reads that
            // pane's NewFullPath.
            renameVideoPane.NameChanged += new System.EventHandler(OnNameChanged);
        }

        private void OnNameChanged(object o, System.EventArgs e)
        {
            // Clearing the list and its selection, then selecting only the new path, makes the
            // renamed file come back selected after the redraw.
            m_list.Clear();
            m_list.selectstring.Clear();
            m_list.selectstring.Add(renameVideoPane.NewFullPath);
            m_list.Redraw();
        }
        private void OnFolderChanged(object o, System.EventArgs e)
        {
            SetNavigationInformation(m_list.CurrentPath);
        }
        protected void OnDeleteVideo(object o, System.EventArgs e)
        {
            // Delete uses the same single-selection rule as rename.
            if (m_list.GetSelectedCount() != 1)
            {
                string szNotice = ResourceManager.theResourceManager.GetString(Assembly, "error.modify.multiselection");
                MessageBox.Show(szNotice, null, MessageBox.DMXMessageBoxButtons.OK, 0);
                return;
            }

            string szDeleteWarning = ResourceManager.theResourceManager.GetString(Assembly, "delete.prompt");
            // The resource text's {0} placeholder receives the selected file's path. Files are
            // deleted only when the answer is Yes.
            szDeleteWarning = string.Format(szDeleteWarning, m_list.GetFirstSelectedFile());
            DialogResult res = MessageBox.Show(szDeleteWarning, null, MessageBox.DMXMessageBoxButtons.YesNo, 0);
            if (res == DialogResult.Yes)
            {
                m_list.DeleteSelecteFiles();
            }

        }

        /// <summary>
        /// Show ModifyVideoPane 
        /// </summary>
        public void ModifyVideo()
        {
            // Loads the modify pane layout as the active pane.
            D3DApp.theApp.SetActivePanePlugin("ModifyVideoPane.xml", Assembly);

        }
        public void OnSetting()
        {
            // The settings launch and the switch to the movies section happen between Begin and
            // End.
            BackManager.theBackManager.Begin();

            DMXView dmxView = DMXApp.theDMXApp.View as DMXView;

            dmxView.LaunchSettings();
            SettingsPane settingsPane = dmxView.CurrentPane as SettingsPane;
            settingsPane.OnMoviesClick(null, null);

            BackManager.theBackManager.End();
        }

        public void OnHelp()
        {
            DMXView dmxView = DMXApp.theDMXApp.View as DMXView;
            // Opens the help view and then loads the MyVideos help category into it.
            dmxView.LaunchHelp();

            HelpPane helpPane = dmxView.CurrentPane as HelpPane;
            helpPane.LoadCategoryHelp(CommonUIManaged.Engine.Category.CategoryID.MyVideos);
        }


        /// <summary>
        /// Refreshes at once when this pane is on screen. Otherwise it only flags the list, and
        /// ShowPane reloads it the next time the pane is shown.
        /// </summary>
        private void OnMediaChanged(object sender, string driveLetter)
        {
            #region validation
            if (m_list == null) return;
            #endregion

            if (this.Equals(D3DApp.theApp.CurrentPane))
            {
                m_list.Refresh();
            }
            else
            {
                m_list.NeedRedraw = true;
            }
        }

        protected void OnBack(object o, System.EventArgs e)
        {
            // The current path is cleared before the previous pane is shown.
            m_list.CurrentPath = "";
            D3DApp.theApp.ShowPreviousPane();
        }

        public void OnPlay()
        {
            // Fallback order: play the selected items. With nothing selected, play the drive of a
            // CD button that is the first list item. Failing that, play every thumbnail in the
            // folder. An empty folder plays nothing.
            if (m_list.GetSelectedCount() < 1)
            {
                DriverInfo di = new DriverInfo();
                string szFirstDrive = "";

                szFirstDrive = ValidCDButtonPath();

                if (szFirstDrive != "")
                {
                    PlayDVD(szFirstDrive);
                }
                else
                {
                    StringCollection szList = m_list.GetAllThumbInFolder();
                    if (szList.Count > 0)
                        PlayVideoList(szList);
                }
            }
            else
            {
                PlayVideoList(m_list.GetSelectedStrings());
            }
        }

        protected void PlayVideoList(StringCollection szlist)
        {
            // An empty list reports no file with an empty name and starts nothing.
            if (szlist.Count == 0)
            {
                NoFileExistinList("");
                return;
            }

            if (D3DApp.AudioPlayer != null)
            {
                D3DApp.AudioPlayer.Stop();
            }

            // Audio playback and any follow-me pane that is playing are stopped before video
            // starts.
            IDMXFollowMe followMe = null;

            //try to stop pane that used FollowMe;
            if (D3DApp.theApp.View.DMXFollowMePane != null)
            {
                followMe = D3DApp.theApp.View.DMXFollowMePane as IDMXFollowMe;
                if (followMe != null && followMe.IsFollowMeEnabled())
                {
                    followMe.StopPlaying();
                }
            }

            VideoPlaybackPane playbackPane = null;
            // An existing follow-me video pane is reused, and this pane is made current. Otherwise
            // a new player pane is loaded from Player.xml.
            if (DMXFollowMeManager.theManager.Contains(DMXFollowMeManager.FollowMeType.Videos))
            {
                playbackPane = DMXFollowMeManager.theManager[DMXFollowMeManager.FollowMeType.Videos].GetAttachedPane() as VideoPlaybackPane;
                D3DApp.theApp.View.CurrentPane = theMainPane;
            }
            else
            {
                playbackPane = D3DApp.theApp.SetActivePanePlugin("Player.xml", Assembly) as VideoPlaybackPane;
            }
            if (playbackPane != null)
            {
                IDMXFollowMe followMePane = playbackPane as IDMXFollowMe;

                // A follow-me pane is given theMainPane as its caller and set to normal before the
                // list is played.
                if (followMePane != null && followMePane.IsFollowMeEnabled())
                {
                    followMePane.SetCallerPane(theMainPane);
                    followMePane.SetToNormal();
                }
                playbackPane.PlayList(szlist);
            }
        }

        protected void PlayCD(object sender, System.EventArgs e)
        {
            // Only a CDButton sender plays anything.
            MyVideos.Controls.CDButton item = sender as MyVideos.Controls.CDButton;

            if (item != null)
            {
                PlayDVD(item.Drive);
            }
        }

        public void OnMovieRightClicked(object sender, System.EventArgs e)
        {
            // Unlike a double-click, a right-click plays the file without checking that it still
            // exists.
            ThumbButton thumbnail = sender as ThumbButton;
            if (thumbnail != null)
            {
                if (null != thumbnail.FileInfo)
                {
                    StringCollection list = new StringCollection();
                    list.Add(thumbnail.FileInfo.FullName);

                    PlayVideoList(list);
                }
            }
        }

        public override void OnPlay(object sender, EventArgs e)
        {

            // Hands off to OnPlay(), which picks what to play from the current selection.
            OnPlay();
        }

        private void PlayDVD(string path)
        {
            // Launches the DVD view with a command string. For path D:\ the string is "Play D:\
            // /Pane " followed by this pane's ID.
            if (bSupportDVDPlayback)
            {
                DMXView dmxView = DMXApp.theDMXApp.View as DMXView;
                if (dmxView != null)
                {
                    string parameters = string.Format("Play {0}", path);
                    parameters += " /Pane "; //playback DMXView now not support add _playbackPane in the previousPaneStack, so pass Caller pane ID
                    parameters += this.ID;
                    dmxView.LaunchDVD(parameters);
                }
                return;
            }
            else
            {
                // The video CD drive list should be checked if the given path is a valid video CD.
                DriverInfo driverInfo = new DriverInfo();
                // ListDictionary.Contains checks keys, so the path must equal a drive key exactly.
                // Any other path does nothing.
                ListDictionary driveList = driverInfo.GetAllAvailableVideoCDDrives();
                if (driveList.Contains(path) == true)
                {
                    if (D3DApp.theApp.View.DMXFollowMePane != null)
                    {
                        IDMXFollowMe followMe = D3DApp.theApp.View.DMXFollowMePane as IDMXFollowMe;
                        if (followMe != null && followMe.IsFollowMeEnabled())
                        {
                            followMe.StopPlaying();
                        }
                    }

                    VideoPlaybackPane vpp = D3DApp.theApp.SetActivePanePlugin("VCDPlayer.xml", Assembly) as VideoPlaybackPane;
                    if (vpp != null)
                    {
                        IDMXFollowMe followMePane = vpp as IDMXFollowMe;
                        if (followMePane != null && followMePane.IsFollowMeEnabled())
                        {
                            followMePane.SetCallerPane(theMainPane);
                            followMePane.SetToNormal();
                        }

                        // Path is set before Play so that the player starts on this drive.
                        vpp.Path = path;
                        vpp.Play();
                    }
                }
            }
        }

        private StringCollection GetCopyList()
        {
            #region condition validation
            if (m_list == null) return null;
            #endregion

            StringCollection retValue = new StringCollection();


            string current = m_list.CurrentPath;
            if (current.IndexOf(HomeDirectory) == 0)
            {
                return retValue;
            }

            StringCollection itemList = m_list.GetSelectedStrings();
            foreach (string strPath in itemList)
            {
                if (strPath.IndexOf(current) == 0 && strPath.IndexOf(HomeDirectory) != 0)
                {
                    retValue.Add(strPath);
                }
            }
            return retValue;
        }

        public override void SetupSelectedFileList()
        {
            // Clears the application's file list, fills it with the selected thumbnails and writes
            // it. ShowPane reads this list back to restore the selection after a reload.
            base.SetupSelectedFileList();
            StringCollection selectedThumbList = this.SelectedThumbList;

            DMXApp.theDMXApp.CurrentState.ClearFileList();

            foreach (string s in selectedThumbList)
            {
                DMXApp.theDMXApp.CurrentState.AddFileItem(s);
            }

            DMXApp.theDMXApp.CurrentState.WriteDMXFileList();
        }

        protected override void SetDefaultToolTips(out string title, out string tip)
        {
            // The tip is replaced with the default video tooltip only when the base produced a
            // non-null tip. The title stays as the base set it.
            base.SetDefaultToolTips(out title, out tip);

            CommonUIManaged.HTML_SDK.Experience dmxExp = CommonUIManaged.D3DApp.theApp.CurrentState.DMXExperience;
            CommonUIManaged.Experience.Type type = (CommonUIManaged.Experience.Type)dmxExp.Type;
            if (tip != null)
            {
                tip = ResourceManager.theResourceManager.GetString(Assembly, "tips.video.default.tooltip");
            }
        }

        protected override void PreSetTooltipToText(string buttonID, ref string title, ref string tip)
        {
            base.PreSetTooltipToText(buttonID, ref title, ref tip);
            // Picks the play tooltip in the same order OnPlay uses: selected items, then a CD
            // button as the first item, then the plain no-selection text.
            if (buttonID == "transport.play" || buttonID == "play.button")
            {
                string szTi = "tips.string.video.play.noselected.nodvd";
                if (m_list.GetSelectedCount() > 0)
                {
                    szTi = "tips.string.video.play.selected";
                }
                else
                {
                    if (ValidCDButtonPath() != "")
                    {
                        szTi = "tips.string.video.play.dvdselected";
                    }

                }
                tip = ResourceManager.theResourceManager.GetString(Assembly, szTi);
            }
        }

        protected void OnSetToolTips(object o, System.EventArgs e)
        {
            // On a selection change, chooses the play button's tooltip by whether anything is
            // selected.
            if (m_list.GetSelectedCount() > 0)
            {
                m_playall.SetButtonToolTips("", "tips.string.video.play.selected");
            }
            else
            {
                m_playall.SetButtonToolTips("", "tips.string.video.play.noselected.nodvd");
            }
        }

        public override void HidePane()
        {
            // Thumbnail drawing stops while hidden. ShowPane resumes it or reloads the list.
            m_list.StopDrawThumb();
            m_list.Visible = false;
            base.HidePane();
        }

        public override void ShowPane()
        {
            m_list.Visible = true;
            base.ShowPane();

            // When a media change or an import has flagged the list, the selection is restored
            // from the saved file list and the view reloads. Otherwise drawing just resumes.
            if (m_list.NeedRedraw == true)
            {
                base.SelectedThumbList = DMXApp.theDMXApp.CurrentState.DMXFileListStrings();
                m_nViewManager.Reload();
            }
            else
            {
                m_list.StartDrawThumb();
            }
        }

        /// <summary>
        /// return "" or path;
        /// </summary>
        private string ValidCDButtonPath()
        {
            // Only the first list item is checked. An empty list or a first item that is not a
            // CDButton gives "".
            string retValue = "";
            if (m_list.Count > 0)
            {
                CDButton btn = m_list[0] as CDButton;
                if (btn != null)
                {
                    retValue = btn.Drive;
                }
            }
            return retValue;
        }
        #region FileImportClient Members


        public FileImportClientCategory GetCategory()
        {
            // Asking for the category also flags the list for reload, so imported files appear
            // when the pane is next shown.
            m_list.NeedRedraw = true;
            return FileImportClientCategory.Videos;
        }

        public StringCollection GetSpecialPaths()
        {
            // Paired with GetSpecialDescs by index: path 0 goes with description 0.
            StringCollection szList = new StringCollection();

            szList.Add(FileBrowser.SharedVideo_Path);

            return szList;
        }

        public StringCollection GetSpecialDescs()
        {
            StringCollection szList = new StringCollection();

            szList.Add("Shared Videos");

            return szList;
        }

        public DirectUITexture GetBackground()
        {
            return ResourceManager.theResourceManager.GetTexture(Assembly, "my.videos.background"); ;
        }

        public Pane GetHomePane()
        {
            return this;
        }

        public string GetDestinationDirectory()
        {
            // Returns the raw setting, whereas Loaded stores its full-path form as HomeDirectory.
            return CommonUIManaged.Utility.SettingArgu.MovieSetting_General_HomeDirectory;
        }

        public void OnCopyDone(Wizard wizard, bool play)
        {
            // The copied files are kept even when play is false, so a later ImplCommit can still
            // play them.
            this.copyFiles = (wizard.Session as CopySession).GetCopiedFiles();
            if (play)
            {
                // The message is posted and so is handled after this method returns. The copied
                // files are already stored by then.
                D3DApp.PostMessage(D3DApp.theApp.Handle, 1045, 0, 0);
            }



        }

        public void OnWIAImportDone(Wizard wizard, bool extraAction)
        {

        }


        #endregion

        #region PlayImpl Members

        public void ImplCommit()
        {
            // Null or empty copy results start nothing. Otherwise the copied files are played like
            // any list.
            if ((null == this.copyFiles) || (this.copyFiles.Count <= 0))
                return;

            PlayVideoList(this.copyFiles);
        }

        #endregion
    }
}
