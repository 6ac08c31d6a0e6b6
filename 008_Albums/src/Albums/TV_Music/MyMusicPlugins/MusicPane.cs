using System;
using System.Collections.Specialized;
using System.IO;
using System.Xml;

using VelmeNix;
using VelmeNix.App;
using VelmeNix.Controls;
using VelmeNix.Panes;

using CommonUIManaged;
using CommonUIManaged.Engine;
using static CommonUIManaged.Engine.Category;
using CommonUIManaged.PlugIn;
using CommonUIManaged.UIObjects;
using CommonUIManaged.Utility;

using MyMusic.Engine;
using MyMusic.View;
using MyMusic.Controls;

namespace MyMusic.Plugin
{
	/// <summary>
	/// MusicPane is the base pane of the music plugin.
	/// </summary>
	public abstract class MusicPane : VerbAndNounPane, FileImportClient, ImportClient
	{
        /// <summary>
        /// Button for cd ripping
        /// </summary>
        protected VerbButton m_cdrip;

        /// <summary>
        /// Write-only. PlayTracks passes the value on to the playback pane.
        /// </summary>
        public bool IsFromCDDisc { set{ mIsFromCDDisc = value; } }

        /// <summary>
        /// Whether the album hold is from CD
        /// </summary>
        protected bool mIsFromCDDisc = false;
        /// <summary>
        /// Whether the source CD has been removed from the drive
        /// </summary>
        protected bool mIsCDRemoved = false;

        /// <summary>
        /// View of the music pane
        /// </summary>
        protected MusicView mCurrentView;        
        /// <summary>
        /// holds the handler to talk to the music library
        /// </summary>
        protected MediaHandler mMediaHandler;
        /// <summary>
        /// Music Selection Manager
        /// </summary>
        protected TrackSelectionManager     mSelectionManager = new NullTrackSelectionManager();

        /// <summary>
        /// Text for navigation
        /// </summary>
        protected Text mNavigation; 

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="parent"></param>
		/// <param name="node"></param>
		/// <param name="iAssembly"></param>
		public MusicPane( UIObject parent, XmlNode node, int iAssembly ) : base( parent, node, iAssembly )
		{
			// Registered in the constructor, before Loaded runs.
			RegisterForRemoteButtons();

         
		}

        public override void Loaded()
        {
            base.Loaded();

            // set the plugin pane xml for all horizontal tabs
            if( m_acquire != null ){
                // Each tab is configured only if the pane's styling contains it.
                m_acquire.PlugInPaneXML = "AquirePluginMenu.xml";
            }
            if( m_export != null ){
                m_export.PlugInPaneXML = "ExportPluginMenu.xml";
            }
            if( m_services != null ){
                m_services.PlugInPaneXML = "ServicesPluginMenu.xml";
            }

            // Instruct categoryID for the button
            SetCategoryID( CategoryID.CAT_MUSIC );

            // The shortcut is optional; it is null when the styling has no
            // "cdrip.shortcut.button".
            m_cdrip = this["cdrip.shortcut.button"] as VerbButton;
            if (m_cdrip != null)
            {
                m_cdrip.VerbID = CommonUIManaged.PlugIn.LocationKey.Verb.PERFORM;
                m_cdrip.CategoryID = CategoryID.CAT_MUSIC;
                m_cdrip.Click += new EventHandler(this.OnCDRip);
            }

            mNavigation = this["navigation"] as Text;
        }

        /// <summary>
        /// Determine if we can enable export button
        /// </summary>
        protected void  CheckExport()
        {
            if (m_export != null)
            {
                // Export is enabled only while at least one track is selected. The default null
                // manager always reports 0, so export stays disabled until Init supplies a real
                // manager.
                m_export.Enabled = mSelectionManager.GetTrackCount() > 0;
            }
        }

        /// <summary>
        /// Init
        /// </summary>
        /// <param name="handler"></param>
        public void Init(MediaHandler handler, TrackSelectionManager manager)
        {            
            mMediaHandler = handler;
            mSelectionManager = manager;
            // Checked again now that a real manager is in place.
            CheckExport();
        }

        public override void ShowPane()
        {
            base.ShowPane();

            // Checked on every show, because the selection can change while the pane is hidden.
            CheckExport();
        }

        /// <summary>
        /// Set the navigation text
        /// </summary>
        /// <param name="info"></param>
        public void SetNavigationInfo( string info)
        {
            // Depends on Loaded having found the "navigation" text.
            mNavigation.Name = info;
        }
        
        /// <summary>
        /// Handler for the page(Artist/Album/Track) change
        /// </summary>
        /// <param name="view"></param>
        protected void     SwitchView(MusicView view)
        {
            // Switching to the current view does nothing, so Leave and Enter never run twice in a
            // row for one view.
            if (mCurrentView == view)
            {
                return;
            }

            if (mCurrentView != null)
            {
                // The old view leaves before the new one enters.
                mCurrentView.Leave();
            }

            view.Enter();

            mCurrentView = view;
        }

		/// <summary>
		/// Help Callback from a PluginVerb
		/// </summary>
		public void MusicHelp(object arg)
		{
            DMXView      dmxView = DMXApp.theDMXApp.View as DMXView;

            // Launch Help
            dmxView.LaunchHelp();

            // Jump to music help category
            HelpPane       curPane = dmxView.CurrentPane as HelpPane;
            curPane.LoadCategoryHelp(CategoryID.CAT_MUSIC);
		}

		/// <summary>
		/// Open the music settings
		/// </summary>
		/// <param name="arg"></param>
		public void MusicSettings(object arg)
		{
            // This is the way to tell the app that we want to go somewhere so that 
            // the app doesnt save any context. The end tells the back manager it can go 
            // back to where it was before it was told not to save.
            BackManager.theBackManager.Begin();

            // Launch Options
            DMXView     dmxView = DMXApp.theDMXApp.View as DMXView;
            dmxView.LaunchSettings();

            // Jump to setting music pane
            SettingsPane    pane = dmxView.CurrentPane as SettingsPane;

            // simulate the music click now
            pane.OnMusicClick(null, null);


            // Pairs with Begin above; the navigation between the two is not saved as back context.
            BackManager.theBackManager.End();               
		}

		/// <summary>
		/// Play all music in media library
		/// </summary>
		/// <param name="arg"></param>
		public virtual void PlayAll(object arg)
		{
            // The base CollectTracks returns an empty collection, so PlayAll does nothing unless a
            // derived pane overrides it.
            PlayTracks(CollectTracks(), null, false);
		}

        /// <summary>
        /// Play specified tracks
        /// </summary>
        /// <param name="tracks"></param>
        /// <param name="firstTrack"></param>
        protected void  PlayTracks(CDCollection tracks,
                                MediaTrack firstTrack,
                                bool       isCD)
        {            
            // With no tracks, the active pane is not switched.
            if (tracks.Count == 0)
            {
                return;
            }

            // CD playback and library playback use different pane layouts.
            string      paneName = isCD ? "PlayCDPane.xml" : "MusicPlaybackPane.xml";

            MusicPlaybackPane playbackPane = CommonUIManaged.D3DApp.theApp.SetActivePanePlugin( paneName, this.m_assembly ) as MusicPlaybackPane;

            // Init runs before Play, and the CD flag is set before Play so playback sees it.
            playbackPane.Init(mMediaHandler, null);
            playbackPane.IsFromCDDisc = this.mIsFromCDDisc;
            playbackPane.Play(tracks, firstTrack, isCD);
        }

        /// <summary>
        /// Play the selected tracks
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void OnPlay(object sender, EventArgs e)
        {
            // The flag is cleared before playing everything, so playback does not start from a
            // single selected track.
            CommonUIManaged.D3DApp.AudioPlayer.HasTrackSelected = false;
            PlayAll( null );
        }
        /// <summary>
        /// Implement the virtual function SelectedFilesUnparsed
        /// </summary>
        /// <returns></returns>
        public override StringCollection SelectedFilesUnparsed()
        {
            CDCollection     tracks = GetSelectedTracks();

            StringCollection unparsed = new StringCollection();

            foreach (MediaTrack track in tracks)
            {
                // Four fields joined by "||": title, artist, album and file name, in that order.
                unparsed.Add(track.Title + "||" + 
                                track.Artist + "||" + 
                                track.Album + "||" + 
                                track.FileName);
            }

            return unparsed;
        }

		/// <summary>
		/// This function overwrides the parent version and set our own defined text
		/// </summary>
		/// <param name="buttonID"></param>
		/// <param name="title"></param>
		/// <param name="tip"></param>
		protected override void PreSetTooltipToText(string buttonID, ref string title, ref string tip)
		{
            base.PreSetTooltipToText(buttonID, ref title, ref tip);

            // Override the tips of play buttons
            if ( buttonID == "transport.play" || buttonID == "play.button" )
            {
                // Both play buttons always show the no-selection text, whatever is selected.
                string tips = "tips.string.music.play.nocd.noselected";

                tip = ResourceManager.theResourceManager.GetString(this.m_assembly, tips);
            }
		}
        /// <summary>
        /// Empty tips use this one
        /// </summary>
        /// <param name="title"></param>
        /// <param name="tip"></param>
        protected override void SetDefaultToolTips(out string title, out string tip)
        {
            base.SetDefaultToolTips(out title, out tip);

            // The music default applies only when the base leaves the tip empty.
            if (tip == "")
            {
                tip = ResourceManager.theResourceManager.GetString(this.m_assembly, "tips.music.default.tooltip");
            }
        }

        /// <summary>
        /// Refresh the pane
        /// </summary>
        public virtual void Refresh()
        {

        }

        /// <summary>
        /// Retrieve selected tracks
        /// </summary>
        /// <returns></returns>
        public CDCollection GetSelectedTracks()
        {
            return mSelectionManager.GetTracks();
        }

        /// <summary>
        /// Play just copied tracks
        /// </summary>
        /// <param name="tracks"></param>
        protected virtual void PlayCopiedTracks(CDCollection tracks)
        {
            PlayTracks(tracks, null, false);
        }

        /// <summary>
        /// Callback from the cd rip button being clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnCDRip(object sender, EventArgs e)
        {
            m_cdrip.LoadPlugins();
        }

        /// <summary>
        /// Implement FileImportClient
        /// Retrieve home pane
        /// </summary>
        /// <returns></returns>
        public CommonUIManaged.UIObjects.Pane GetHomePane()
        {
            return this;
        }

        /// <summary>
        /// Implement FileImportClient
        /// Retrieve destination directory
        /// </summary>
        /// <returns></returns>
        public string GetDestinationDirectory()
        {
            return SettingArgu.MusicSetting_General_HomeDirectory;
        }

        /// <summary>
        /// Implement FileImportClient
        /// Retrieve background texture
        /// </summary>
        /// <returns></returns>
        public DirectUITexture GetBackground()
        {
            string bgTexture = "my.music.background";

            return ResourceManager.theResourceManager.GetTexture(m_assembly, bgTexture);
        }
        /// <summary>
        /// Implement FileImportClient
        /// Handle after OnCopyDone
        /// </summary>
        public void OnCopyDone(Wizard wizard, bool extraAction)
        {
            CopySession copySession = wizard.Session as CopySession;
            StringCollection fileNames = copySession.GetCopiedFiles();
            CDCollection tracks = new CDCollection();

            foreach (string fileName in fileNames)
            {
                MediaTrack track = mMediaHandler.AddFileToMediaLibrary(fileName);
                // Files the handler could not add are skipped, so tracks can be shorter than
                // fileNames.
                if( track != null )
                    tracks.AddTrack(track);
            }

            // Runs even when no file was added.
            Refresh();

            if (extraAction)
            {
                PlayCopiedTracks(tracks);
            }
        }


        /// <summary>
        /// Implement FileImportClient
        /// Handle OnWIAImportDone
        /// </summary>
        /// <param name="wizard"></param>
        /// <param name="extraAction"></param>
        public void OnWIAImportDone(Wizard wizard, bool extraAction)
        {
        }


        /// <summary>
        /// Implement FileImportClient
        /// Returns the kind of client that will be using the
        /// file browser.
        /// </summary>
        /// <returns></returns>
        public FileImportClientCategory GetCategory()
        {
            return FileImportClientCategory.DUNE_MUSIC;
        }


        /// <summary>
        /// Paired by index with GetSpecialDescs; the two lists must keep the same order.
        /// </summary>
        public StringCollection GetSpecialPaths()
        {
            StringCollection specialPaths = new StringCollection();
            specialPaths.Add(SettingArgu.MusicSetting_General_HomeDirectory);
            specialPaths.Add(FileBrowser.SharedMusic_Path);
            return specialPaths;
        }


        public StringCollection GetSpecialDescs()
        {
            StringCollection specialDescs = new StringCollection();
            specialDescs.Add( ResourceManager.theResourceManager.GetString(m_assembly, "tips.music.content.mymusic.title"));
            specialDescs.Add( ResourceManager.theResourceManager.GetString(m_assembly, "tips.music.content.sharemusic.title"));
            return specialDescs;
        }

        public void UpdateLibrary( object arg )
        {
            UpdateLibraryPane     pane = CommonUIManaged.D3DApp.theApp.SetActivePanePlugin("UpdateLibraryPane.xml", m_assembly) as UpdateLibraryPane;

            string          windowsFolder = Environment.GetFolderPath(Environment.SpecialFolder.Windows);
            
            pane.Receive( this, mMediaHandler, "", windowsFolder, 256000);
        }

        
        /// <summary>
        /// Virtual Function to collect tracks on the fly
        /// As different content pane may load the tracks in different ways
        /// </summary>
        /// <returns></returns>
        public virtual CDCollection     CollectTracks()
        {
            // The base returns an empty collection; derived panes supply the tracks.
            return new CDCollection();
        }

		/// <summary>
		/// Derived class should overwrite the play button state
		/// </summary>
		/// <returns></returns>
		public override ButtonState GetControlPanePlayButtonState()
		{
			// NORMAL unless a derived pane overrides it.
			return ButtonState.NORMAL;
		}

	}
}
