/*
 * Plugs disc-burning entry points into the host's location menus and launches the burn wizard from
 * them. When the host asks for location keys, the plugin returns one unhandled key for the current
 * page and action. For Organize on the video, picture and music pages it adds handled buttons
 * whose load delegates are BurnVideo, BurnPictures, BurnMusicCD or BurnMusicDVD. Each of these
 * handlers collects the selected files, fills a burn options object from saved settings and opens
 * the wizard pane. It then calls Options before AddFiles on the wizard, the order BurnWizard
 * needs. CheckConfig hides the audio DVD entry when the application has that feature turned off.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Text;
using System.IO;

using CommonUIManaged;
using CommonUIManaged.UIObjects;
using CommonUIManaged.PlugIn;
using CommonUIManaged.Engine;
using CommonUIManaged.Utility;
using VelmeNix.Panes;
using VelmeNix;
using VelmeNix.Controls;
using VelmeNix.Plugin;
using BurnWizard.Controls;
using MyMusic.Plugin;

namespace BurnWizard
{
    public class BurnWizardPlugin : DMXPlugInDll
    {
        /// <summary>
        /// Video options are created once and reused on later video burns, whereas the picture and
        /// music handlers build fresh options each time.
        /// </summary>
        private BurnOptions m_burnVideosOptions = null;
        private MyPicturesBurnOptions m_burnPicturesOptions = null;
        private BurnMusicOptions m_burnMusicOptions = null;

        public BurnWizardPlugin()
            : base()
        {
        }

        public override string GetSkinFile()
        {
            // The skin path depends on the process working directory rather than on the plugin's
            // own location.
            String strImageFile = Directory.GetCurrentDirectory() + "\\Skin\\BurnWizard.skn";
            return strImageFile;
        }

        public override string GetPaneXML(String szCommand)
        {
            // The command is ignored; every entry point opens the same wizard pane definition.
            String strPaneFileName = "BurnWizard.xml";
            return strPaneFileName;
        }

        public override bool CheckConfig(LocationKey key)
        {
            if (key.Page == Category.CategoryID.Music)
            {
               // The entry is recognised by comparing its localized label, so it matches only
               // while both sides resolve the same resource string.
               if (key.SelectionText == ResourceManager.theResourceManager.GetString(AssemblyID, "burn.audio.dvd"))
               {
                   return D3DApp.theApp.IsBurnToDVDJukeboxEnabled;
               }
            }            

            // Every other entry, including all other music entries, is always allowed.
            return true;
        }

        #region DynamicAdd
        public override void GetLocationTextAndEvent(LocationKey currentkey, out ArrayList keys, Pane callingPane)
        {
            // The first key returned is a plain copy of the current page and action marked as not
            // handled, and the plugin's buttons follow it.
            keys = new ArrayList();
            LocationKey key = new LocationKey(currentkey.Page, currentkey.Action);
            LocationKey.PluginLoadDelegate loadHandler = null;
            key.Handled = false;
            keys.Add(key);

            if (currentkey.Page == Category.CategoryID.Video && currentkey.Action == LocationKey.Verb.Organize)
            {
                loadHandler = new LocationKey.PluginLoadDelegate(BurnVideo);
                DynamicAddNounButtons(currentkey, keys, "Export", "burn.videos.button.text",
                                      "tips.string.plugin.movie.copy.to.cd", null, @"movie.to.disc.icon",
                                      callingPane, loadHandler);
            }

            // Picture burning appears only when slide-show burning is enabled in the application.
            if (currentkey.Page == Category.CategoryID.Pictures && currentkey.Action == LocationKey.Verb.Organize && D3DApp.theApp.IsSlideshowBurningEnabled)
            {
                loadHandler = new LocationKey.PluginLoadDelegate(BurnPictures);
                DynamicAddNounButtons(currentkey, keys, "Export", "button.burn.pictures", 
                                      "tips.string.plugin.picture.copy.to.cd", null, @"picture.to.disc.icon",
                                      callingPane, loadHandler);
            }

            // The music page gets two buttons, one for an audio CD and one for an audio DVD, each
            // with its own load delegate.
            if (currentkey.Page == Category.CategoryID.Music && currentkey.Action == LocationKey.Verb.Organize)
            {
                loadHandler = new LocationKey.PluginLoadDelegate(BurnMusicCD);
                DynamicAddNounButtons(currentkey, keys, "Export", "burn.music.cd",
                                      "tips.string.plugin.music.copy.to.cd", null, @"copy.to.cd.icon",
                                      callingPane, loadHandler);

                loadHandler = new LocationKey.PluginLoadDelegate(BurnMusicDVD);
                DynamicAddNounButtons(currentkey, keys, "Export", "burn.audio.dvd",
                                      "tips.string.plugin.copy.to.dvd.jukebox", null, @"copy.to.DVDJukebox.icon",
                                      callingPane, loadHandler);
            }
        }

        /// <summary>
        /// Each argument is a resource key resolved against this plugin's assembly, not display
        /// text; null keys leave that property of the key unset.
        /// </summary>
        private void DynamicAddNounButtons(LocationKey currentkey, ArrayList keys, string buttonText, string selectionText,
                                            string tooltipText, string tooltipTitle, string imageText, Pane arg,
                                            LocationKey.PluginLoadDelegate loadDelegate)
        {
            LocationKey key = new LocationKey(currentkey.Page, currentkey.Action);
            
            key.ButtonText = ResourceManager.theResourceManager.GetString(AssemblyID, buttonText);
            if (selectionText != null)
                key.SelectionText = ResourceManager.theResourceManager.GetString(AssemblyID, selectionText);
            if (tooltipText != null)
                key.Tip_Content = ResourceManager.theResourceManager.GetString(AssemblyID, tooltipText);
            if (tooltipTitle != null)
                key.Tip_Title = ResourceManager.theResourceManager.GetString(AssemblyID, tooltipTitle);
            if (imageText != null)
                key.Texture = ResourceManager.theResourceManager.GetTexture(AssemblyID, imageText);

            if (arg != null)
                key.Argument = arg;
            if (loadDelegate != null)
                key.PluginLoad = loadDelegate;

            // Marking the key handled separates these plugin buttons from the unhandled
            // placeholder key added first.
            key.Handled = true;
            keys.Add(key);
        }

        #endregion

        #region Events

        protected void BurnVideo(object arg)
        {
            VerbAndNounPane currentPane = arg as VerbAndNounPane;
            // Video and picture burns take the file list from the application's current state,
            // while music burns read it from the calling pane.
            StringCollection strings = ((D3DApp)DMXApp.theDMXApp).CurrentState.DMXFileListStrings();
            if (strings != null && strings.Count > 0)
            {
                // A selection of 100 or more videos is refused with a warning, and no wizard is
                // opened.
                if (strings.Count > 99)
                {
                    string description = ResourceManager.theResourceManager.GetString(AssemblyID, "videos.error.select.over"); 
                    string title = ResourceManager.theResourceManager.GetString(AssemblyID, "warning");;
                    MessageBox.Show(description, title, MessageBox.DMXMessageBoxButtons.OK);
                    return;
                }

                if (m_burnVideosOptions == null)
                { 
                    m_burnVideosOptions = new BurnOptions();
                }
                // The reused options object is refreshed from settings on every call, so earlier
                // runs do not leave stale disc or device choices.
                m_burnVideosOptions.HomePane = currentPane;
                m_burnVideosOptions.WizardType = BurnOptions.WIZARD_TYPE.VIDEO_DISC;
                m_burnVideosOptions.DiscType = (BurnOptions.DISC_TYPE)SettingArgu.GeneralSetting_VideoDisc_DiscType;
                m_burnVideosOptions.PreferedDevice = SettingArgu.GeneralSetting_VideoDisc_DiscDriver; 

                m_burnVideosOptions.InstalledStylePath = SettingArgu.InstalledStylePath;
                // NTSC is chosen only when the saved project type is 0; any other value turns
                // IsNTSC off.
                m_burnVideosOptions.IsNTSC = SettingArgu.GeneralSetting_VideoDisc_PrjType == 0;
                m_burnVideosOptions.StyleName = SettingArgu.GeneralSetting_VideoDisc_MenuStyle;
                // An empty saved style falls back to the default menu style string, which is read
                // from resource assembly 0.
                if (m_burnVideosOptions.StyleName.Equals(""))
                    m_burnVideosOptions.StyleName = ResourceManager.theResourceManager.GetString(0, "settings.defaultmenustyle");

                // SetActivePanePlugin opens the wizard pane; if the result is not a BurnWizard
                // nothing else happens and no message is shown.
                BurnWizard burnWizard = D3DApp.theApp.SetActivePanePlugin(GetPaneXML(""), AssemblyID) as BurnWizard;
                if (burnWizard != null)
                {
                    burnWizard.Options = m_burnVideosOptions;
                    // AddFiles must follow the Options assignment because it builds the Burner
                    // from those options.
                    burnWizard.AddFiles(strings);
                }
            }
            else
            {
                string description = ResourceManager.theResourceManager.GetString(AssemblyID, "videos.none.selected.content"); 
                string title = ResourceManager.theResourceManager.GetString(AssemblyID, "videos.none.selected.title");;
                MessageBox.Show(description, title);
            }
        }

        protected void BurnPictures(object arg)
        {
            VerbAndNounPane currentPane = arg as VerbAndNounPane;
            StringCollection strings = ((D3DApp)DMXApp.theDMXApp).CurrentState.DMXFileListStrings();
            if (strings != null && strings.Count > 0)
            {
                // Picture options combine the disc settings with the current slide-show settings,
                // so the burned slide show follows them.
                m_burnPicturesOptions = new MyPicturesBurnOptions();
                m_burnPicturesOptions.HomePane = currentPane;
                m_burnPicturesOptions.WizardType = BurnOptions.WIZARD_TYPE.PICTURE_DISC;
                m_burnPicturesOptions.DiscType = (BurnOptions.DISC_TYPE)SettingArgu.GeneralSetting_PictureDisc_DiscType;
                m_burnPicturesOptions.PreferedDevice = SettingArgu.GeneralSetting_PictureDisc_DiscDriver;

                m_burnPicturesOptions.InstalledStylePath = SettingArgu.InstalledStylePath;
                m_burnPicturesOptions.IsNTSC = SettingArgu.GeneralSetting_PictureDisc_PrjType == 0;
                m_burnPicturesOptions.StyleName = SettingArgu.GeneralSetting_PictureDisc_MenuStyle;
                if (m_burnPicturesOptions.StyleName.Equals(""))
                    m_burnPicturesOptions.StyleName = ResourceManager.theResourceManager.GetString(0, "settings.defaultmenustyle");

                m_burnPicturesOptions.BackgroundColor = SettingArgu.PictureSetting_SlideShow_BackgroundColor;
                m_burnPicturesOptions.BackgroundColorIndex = -1;
                m_burnPicturesOptions.TransitionName = SettingArgu.PictureSetting_SlideShow_Transition;
                // A missing transition name is stored as an empty string rather than null.
                if (m_burnPicturesOptions.TransitionName == null)
                    m_burnPicturesOptions.TransitionName = "";
                // Each index field is set to -1 while its value comes from the slide-show settings
                // above.
                m_burnPicturesOptions.TransIndex = -1;
                m_burnPicturesOptions.Duration = SettingArgu.PictureSetting_SlideShow_Duration;
                m_burnPicturesOptions.DurationIndex = -1;
                m_burnPicturesOptions.SoundTrackPath = SettingArgu.PictureSetting_SlideShow_SoundTrackName;
                 
                BurnWizard burnWizard = D3DApp.theApp.SetActivePanePlugin(GetPaneXML(""), AssemblyID) as BurnWizard;
                if (burnWizard != null)
                {
                    burnWizard.Options = m_burnPicturesOptions;
                    burnWizard.AddFiles(strings);
                }
            }
            else
            {
                string description = ResourceManager.theResourceManager.GetString(AssemblyID, "pictures.none.selected.content");
                string title = ResourceManager.theResourceManager.GetString(AssemblyID, "pictures.none.selected.title");
                MessageBox.Show(description, title);
            }
        }

        protected void BurnMusicCD(object arg)
        {
            //Get Selected Tracks
            VerbAndNounPane currentPane = arg as VerbAndNounPane;
            // The pane's own unparsed selection is used here, and arg is expected to be a
            // VerbAndNounPane.
            StringCollection strings = currentPane.SelectedFilesUnparsed();
            if (strings == null || strings.Count <= 0)
            {
                string description = ResourceManager.theResourceManager.GetString(AssemblyID, "music.none.selected.content");
                string title = ResourceManager.theResourceManager.GetString(AssemblyID, "music.none.selected.title");
                MessageBox.Show(description, title);
                // After the warning the handler backs out until the calling pane is current again,
                // undoing any navigation that happened after it.
                while (D3DApp.theApp.CurrentPane != currentPane)
                {
                    BackManager.theBackManager.Back();
                }
                return;
            }

            // A selection on a pane that is not a MusicPane ends silently, because the track list
            // needed for the options comes only from MusicPane.
            MusicPane musicPane = currentPane as MusicPane;
            if (musicPane == null)
                return;

            m_burnMusicOptions = new BurnMusicOptions(musicPane.GetSelectedTracks());
            m_burnMusicOptions.HomePane = currentPane;            
            m_burnMusicOptions.WizardType = BurnOptions.WIZARD_TYPE.AUDIO_CD;
            m_burnMusicOptions.DiscType = (BurnOptions.DISC_TYPE)SettingArgu.GeneralSetting_MusicDisc_DiscType;
            m_burnMusicOptions.PreferedDevice = SettingArgu.GeneralSetting_MusicDisc_DiscDriver;
            // Audio CD burns carry no installed style path, unlike the video, picture and audio
            // DVD options.
            m_burnMusicOptions.InstalledStylePath = null;
            
            BurnWizard burnWizard = D3DApp.theApp.SetActivePanePlugin(GetPaneXML(""), AssemblyID) as BurnWizard;
            if (burnWizard != null)
            {
                burnWizard.Options = m_burnMusicOptions;
                burnWizard.AddFiles(strings);
            }
        }

        protected void BurnMusicDVD(object arg)
        {
            VerbAndNounPane currentPane = arg as VerbAndNounPane;
            MusicPane musicPane = currentPane as MusicPane;
            // Without a MusicPane there is no track list, so the handler ends without a message.
            if (musicPane == null)
                return;

            StringCollection strings = new StringCollection();
            CDCollection tracks = musicPane.GetSelectedTracks();
            // The file list is built from each selected track's file name, so it has one entry per
            // track in selection order.
            foreach (MediaTrack trk in tracks)
            {
                strings.Add(trk.FileName);
            }

            // The list was created just above, so only the empty case can occur here.
            if (strings == null || strings.Count <= 0)
            {
                string description = ResourceManager.theResourceManager.GetString(AssemblyID, "audiodvd.none.selected.content");
                string title = ResourceManager.theResourceManager.GetString(AssemblyID, "audiodvd.none.selected.title");
                MessageBox.Show(description, title);

                while (D3DApp.theApp.CurrentPane != currentPane)
                {
                    BackManager.theBackManager.Back();
                }
                return;
            }

            BurnMusicOptions burnOptions = new BurnMusicOptions(tracks);
            burnOptions.HomePane = currentPane;
            burnOptions.WizardType = BurnOptions.WIZARD_TYPE.AUDIO_DVD;
            // No disc type is read from settings for audio DVD; the fixed NONE value is used.
            burnOptions.DiscType = BurnOptions.DISC_TYPE.NONE;
            burnOptions.PreferedDevice = SettingArgu.GeneralSetting_MusicDisc_DiscDriver;
            // The NTSC choice uses the video disc project type setting, not a music setting.
            burnOptions.IsNTSC = SettingArgu.GeneralSetting_VideoDisc_PrjType == 0;
            burnOptions.InstalledStylePath = SettingArgu.InstalledStylePath;

            BurnWizard burnWizard = D3DApp.theApp.SetActivePanePlugin(GetPaneXML(""), AssemblyID) as BurnWizard;
            if (burnWizard != null)
            {
                // These options live only in the wizard, as the plugin keeps no field for audio
                // DVD burns.
                burnWizard.Options = burnOptions;
                burnWizard.AddFiles(strings);
            }
        }

        #endregion
    }

}
