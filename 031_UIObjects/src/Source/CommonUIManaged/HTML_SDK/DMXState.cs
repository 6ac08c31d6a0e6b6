/*
 * Acts as the scripting object that HTML pages in a browser pane call into. It reports version
 * numbers and audio decoder capabilities, shows dialogs, starts audio and video playback, writes
 * or downloads plugin descriptor files, and sends host events back to the page's script functions.
 * The constructor builds the child objects (audio mixer, capabilities, both viewports, experience,
 * parental control selector), which read-only properties then expose. Playback runs from
 * PlayMedia, GoToFullScreen or SetFullScreenWithControls into SetViewportPane, which puts the pane
 * in the shared or the custom viewport. m_bFullScreen is set by GoToFullScreen and cleared only by
 * the Reset methods.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

using CommonUIManaged.UIObjects;
using CommonUIManaged.Utility;
using CommonUIManaged.Engine;

using CommonUIManaged.PlugIn;

using BelleNex;

using MessageBox = CommonUIManaged.UIObjects.MessageBox;

namespace CommonUIManaged.HTML_SDK
{
    /// <summary>
    /// Several members expose the same child object under two names, for example DMXAudioMixer and
    /// AudioMixer both return m_AudioMixer, so either name reaches one shared instance.
    /// </summary>
    public class DMXState: CommonUIManaged.HTML_SDK.IMediaCenter, IMediaCenterEventSink
    {        
        private string m_text;
        private BrowserPane m_browserPane = null;
        private AudioMixer m_AudioMixer = null;
        private Capabilities m_Capabilities = null;
        private string m_strBGColor = null;
        /// <summary>
        /// Hosts a pane directly through its Pane property. SetViewportPane shows it and hides the
        /// shared viewport when bShared is false.
        /// </summary>
        private CustomViewPort m_CustomViewPort = null;
        bool m_DirectXExclusive = false;
        Experience m_Experience = null;
        /// <summary>
        /// Shows a pane through FollowMePane. While this viewport is visible, GoToFullScreen,
        /// PlayMedia and SetFullScreenWithControls send their pane here instead of to the custom
        /// viewport.
        /// </summary>
        SharedViewPort m_SharedViewPort = null;
        /// <summary>
        /// Holds FileItem objects in the order AddFileItem added them. WriteDMXFileList writes them
        /// out in that order, and DMXFileListStrings filters them by whether the file exists on
        /// disk.
        /// </summary>
        private ArrayList m_DMXFileList;
        /// <summary>
        /// Set by GoToFullScreen. While true it blocks repeat GoToFullScreen calls and enables
        /// SetFullScreenWithControls; ResetCustomViewport or ResetSharedViewport clears it.
        /// </summary>
        private bool m_bFullScreen;
        private ParentalControlSelector m_pcSelector = null;

        /// <summary>
        /// converts a XmlDialogResult code to a DMX_Browser_MessageBoxResult code
        /// </summary>
        private int ConvertDialgResultToMCERResult(int dResult)
        {
            // Starts at -1, so an unmapped code that is zero or negative comes back as -1.
            int result = -1;
            switch (dResult)
            {
                case (int)MessageBox.DMXMessageBoxResult.IDOK:
                    result = (int)DMX_Browser_MessageBoxResult.IDOK;
                    break;
                case (int)MessageBox.DMXMessageBoxResult.IDCANCEL:
                    result = (int)DMX_Browser_MessageBoxResult.IDCANCEL;
                    break;
                case (int)MessageBox.DMXMessageBoxResult.IDRETRY:
                    result = (int)DMX_Browser_MessageBoxResult.IDRETRY;
                    break;
                case (int)MessageBox.DMXMessageBoxResult.IDCONTINUE:
                    result= (int)DMX_Browser_MessageBoxResult.IDCONTINUE;
                    break;
                case (int)MessageBox.DMXMessageBoxResult.IDTIMEOUT:
                    result= (int)DMX_Browser_MessageBoxResult.IDTIMEOUT;
                    break;
                // Codes outside the five mapped ones pass through unchanged when positive: a
                // result of 7 returns 7, while 0 returns -1.
                default:
                    if (dResult > 0)
                    {
                        result = dResult;
                    }
                    break;
            }
            return result;
        }
#region IDMXState implementation

        /// <summary>
        /// Returns the same field that OwnerPane sets, so it is null until the hosting pane assigns
        /// itself.
        /// </summary>
        public BrowserPane CurrentBrowserPane
        {
            get{
                return m_browserPane;
            }
        }

        public AudioMixer DMXAudioMixer
        {
            get
            {
                return m_AudioMixer;
            }
        }

        public Capabilities DMXCapabilities
        {
            get
            {
                return m_Capabilities;
            }
        }

        public Experience DMXExperience
        {
            get
            {
                return m_Experience;
            }
        }

        public string BackgroundColor
        {
            get
            {
                return m_strBGColor;
            }
            set
            {
                m_strBGColor = value;
            }
        }
        
        public CustomViewPort DMXCustomViewPort
        {
            get
            {
                return m_CustomViewPort;
            }
        }

        public bool DirectXExclusive
        {
            get
            {
                return m_DirectXExclusive;
            }
            set
            {
                m_DirectXExclusive = value;
            }
        }

        /// <summary>
        /// Reads the digits before the first dot of the configured DMX version, so "3.1" yields 3.
        /// A missing dot makes Substring(0, -1) throw, and a null or non-numeric string also
        /// throws. Each of these cases falls back to 3.
        /// </summary>
        public int DMXMajorVersion
        {
            get
            {
                string verString = CommonUIManaged.Utility.SettingArgu.DMX_Version;
                int val = 3;
                try
                {
                    string strOut = verString.Substring(0, verString.IndexOf('.'));
                    val = Convert.ToInt32(strOut);
                }
                catch
                {
                    val = 3;
                }
                
                return val;
                
            }
        }

        /// <summary>
        /// Parses the CP version string the same way as DMXMajorVersion and also falls back to 3.
        /// </summary>
        public int CPMajorVersion
        {
            get
            {
                string verString = CommonUIManaged.Utility.SettingArgu.CP_Version;
                int val = 3;
                try
                {
                    string strOut = verString.Substring(0, verString.IndexOf('.'));
                    val = Convert.ToInt32(strOut);
                }
                catch
                {
                    val = 3;
                }
                
                return val;
                
            }
        }

        /// <summary>
        /// Takes everything after the first dot and strips any remaining dots before converting.
        /// "3.1" yields 1, and "3.1.5" becomes "1.5" and then 15. A null or non-numeric string
        /// falls back to 1.
        /// </summary>
        public int DMXMinorVersion
        {
            get
            {
                string verString = CommonUIManaged.Utility.SettingArgu.DMX_Version;
                int val = 1;
                try
                {
                    string strOut = verString.Substring(verString.IndexOf('.') + 1);
                    val = Convert.ToInt32(strOut.Replace(".", ""));
                }
                catch
                {
                    val = 1;
                }
                return val;
            }
        }

        /// <summary>
        /// Takes the text after the first dot and removes everything from a second dot onward. For
        /// "4.2.7" this gives "2.7"; ".7" is then removed, leaving 2. Any failure returns 0.
        /// </summary>
        public int CPMinorVersion
        {
            get
            {
                string verString = CommonUIManaged.Utility.SettingArgu.CP_Version;
                int val = 0;
                try
                {
                    string strOut = verString.Substring(verString.IndexOf('.')+1);
                    if (strOut.IndexOf('.') > 0)
                        val = Convert.ToInt32(strOut.Replace(strOut.Substring(strOut.IndexOf('.')), ""));
                    else
                        val = Convert.ToInt32(strOut);
                }
                catch
                {
                    val = 0;
                }
                return val;
            }
        }

        public string BuildNumber
        {
            get
            {
                return CommonUIManaged.Utility.SettingArgu.BuildSetting_BuildNumber;
            }
        }

        public string CPBuildNumber
        {
            get
            {
                return CommonUIManaged.Utility.SettingArgu.CPBuildSetting_BuildNumber;
            }
        }

        /// <summary>
        /// Creates a COM player, asks which output it produces when decoding Dolby Digital, and
        /// maps the returned bit flags to a channel label. The result stays "UnSupported" when no
        /// recognised flag is set.
        /// </summary>
        public string SupportedDolbyVersions
        {
            get
            {
                string strRetVal = "UnSupported";
                BelleNex.SonicTexturePlayer th = new BelleNex.SonicTexturePlayerClass();
                if (th != null)
                {
                    BelleNex.IPlayerBuilder uPlayerBuilder = (BelleNex.IPlayerBuilder)th;
                    if (uPlayerBuilder != null)
                    {
                        Int32 iDecodeFormat = uPlayerBuilder.GetDecodeFormatOutput(SMP_AUDIO_DECODER_FORMAT.SMP_AUDIO_DECODER_FORMAT_DOLBYDIGITAL);

                        // The checks run from the lowest flag to the highest and each match
                        // overwrites the previous label, so the highest set flag wins: 145 (1 + 16
                        // + 128) gives "5.1".
                        if ((iDecodeFormat & 1) == 1)
                            strRetVal = "2.0";

                        if ((iDecodeFormat & 16) == 16)
                            strRetVal = "2.1";

                        if ((iDecodeFormat & 128) == 128)
                            strRetVal = "5.1";

                        if ((iDecodeFormat & 256) == 256)
                            strRetVal = "7.1";

                        // Releases the COM reference created above once the decode format has been
                        // read.
                        Marshal.ReleaseComObject(th);
                    }
                }
                return strRetVal;
            }
        }

        /// <summary>
        /// Works like the Dolby getter, but tests only the 256 and 128 flags. Here the 128 test
        /// runs last, so 384 (both bits) gives "5.1" and 256 alone gives "7.1".
        /// </summary>
        public string SupportedDTSSettings
        {
            get
            {
                SonicTexturePlayer th = new SonicTexturePlayerClass();
                string strRetVal = "UnSupported";

                if (th != null)
                {
                    IPlayerBuilder uPlayerBuilder = (IPlayerBuilder)th;
                    if (uPlayerBuilder != null)
                    {

                        Int32 iDecodeFormat = uPlayerBuilder.GetDecodeFormatOutput(SMP_AUDIO_DECODER_FORMAT.SMP_AUDIO_DECODER_FORMAT_DTS);

                        if ((iDecodeFormat & 256) == 256)
                            strRetVal = "7.1";

                        if ((iDecodeFormat & 128) == 128)
                            strRetVal = "5.1";

                    }
                    // Releases the COM player after the format query and clears the local so the
                    // released object is not used again.
                    Marshal.ReleaseComObject(th);
                    th = null;
                }
                return strRetVal;
            }
        }

        public SharedViewPort DMXSharedViewPort
        {
            get
            {
                return m_SharedViewPort;
            }
        }

        /// <summary>
        /// The hosting browser pane attaches itself through this setter. Every page script call and
        /// navigation in this class goes through the field it sets.
        /// </summary>
        public CommonUIManaged.UIObjects.BrowserPane OwnerPane
        {
            get
            {
                return m_browserPane;
            }
            set
            {
                m_browserPane = value;
            }
        }
#endregion
        /// <summary>
        /// Creates each child object once. Experience and ParentalControlSelector receive this
        /// instance so they can reach back into the state.
        /// </summary>
        public DMXState()
        {
            m_text = "hello";
            m_browserPane= null;
            m_AudioMixer= null;
            m_Capabilities = null;
            m_CustomViewPort= null;
            m_DirectXExclusive= false;
            m_Experience= null;
            m_SharedViewPort = null;
            m_DMXFileList = new ArrayList();
            m_bFullScreen = false;
            m_pcSelector = null;

            if (m_AudioMixer == null)
            {
                m_AudioMixer = new AudioMixer();
            }

            if (m_Capabilities == null)
            {
                m_Capabilities = new Capabilities();
            }

            if (m_CustomViewPort == null)
            {
                m_CustomViewPort = new CustomViewPort();
            }

            if (m_Experience == null)
            {
                m_Experience = new Experience(this);
            }

            if (m_SharedViewPort == null)
            {
                m_SharedViewPort = new SharedViewPort();
            }

            if (m_pcSelector == null)
            {
                m_pcSelector = new ParentalControlSelector(this);
            }

            // m_PluginCatMap is created by its field initializer, which runs before this body, so
            // the map exists when these Adds run. Each key is a plugin name that
            // MCLFile.GetPluginName can return, and each value is the category ID text that
            // NavigateToPage matches. Adding the same key twice makes Add throw ArgumentException.
            m_PluginCatMap.Add("MorePrograms", Category.CategoryID.APPLICATIONS.ToString());
            m_PluginCatMap.Add("Start", Category.CategoryID.HOME.ToString());
            m_PluginCatMap.Add("MyVideos", Category.CategoryID.MOVIES.ToString());
            m_PluginCatMap.Add("MyMusic", Category.CategoryID.MUSIC.ToString());
            m_PluginCatMap.Add("MyPictures",Category.CategoryID.PICTURES.ToString());
        }

       /// <summary>
       /// Creates the shared audio player on first use. Play states 0, 5 and -1 pass the URL
       /// straight to PlayURL; any other state appends it as a new track to the current play list.
       /// In both cases the experience type is then set to audio.
       /// </summary>
       public bool AddSongToQueue(string sUrl)
        {
            bool retVal = false;

            if (D3DApp.AudioPlayer == null)
            {
                D3DApp.AudioPlayer = new AudioPlayer();
            }
            if (m_Experience.PlayState == 0 ||
                m_Experience.PlayState == 5 ||
                m_Experience.PlayState == -1)
            {
                D3DApp.AudioPlayer.PlayURL(sUrl);
            }
            else
            {
                CommonUIManaged.Engine.MediaTrack track = D3DApp.AudioPlayer.NewMedia(sUrl);

                D3DApp.AudioPlayer.AppendTrackToPlayList("", track);
            }

            CommonUIManaged.Engine.Collection currentPlayList = D3DApp.AudioPlayer.PlayList;

            // The return value comes from looking up sUrl in the player's play list, not from the
            // play or append call.
            retVal = currentPlayList.Contains(sUrl);

            // Goes through D3DApp.theApp.CurrentState rather than m_Experience, so it marks
            // whichever state the application currently holds.
            D3DApp.theApp.CurrentState.DMXExperience.Type = DMX_Browser_MediaType.DMX_Browser_MediaType_Audio;

            return retVal;
        }


        public void CloseApplication()
        {
            BackManager.theBackManager.CloseHTMLApplication();
        }

        /// <summary>
        /// Installs or refreshes a plugin descriptor in the Plugins folder under the install
        /// directory, then loads it. A null or empty file name or URL returns at once, and an empty
        /// install directory does nothing. Any exception is shown through ErrorMessageBox.
        /// </summary>
        public void LaunchDMXFile(string dmxFileName, string dmxFilePath, 
                    string imageFilePath, string imageName)
        {
            try
            {
                if ((dmxFilePath == null) || (dmxFilePath == "")
                     || (dmxFileName == null) || (dmxFileName == ""))
                    return;
                string sInstallDir = ".";
                sInstallDir = SettingArgu.BuildSetting_InstallDir;
                if ((sInstallDir != null) && (sInstallDir != ""))
                {
                    bool bNeedCreate = false;
                    bool bUpdated = false;

                    // Builds the target path: install dir "C:\App" and name "Game.dmx" give
                    // "C:\App\Plugins\Game.dmx".
                    string plugInDir = sInstallDir + "\\Plugins\\" + dmxFileName;

                    string plugInTempDir = sInstallDir + "\\Plugins\\Temp\\";

                    // First install. The descriptor and the optional image go straight into
                    // Plugins, and bNeedCreate later selects CreatePluginFromDMXFile.
                    if (!File.Exists(plugInDir))
                    {
                        WebClient myClient = new WebClient();
                        myClient.DownloadFile(dmxFilePath, plugInDir);
                        if ((imageFilePath != null) && (imageFilePath != ""))
                        {
                            string imageDir = sInstallDir + "\\Plugins\\" + imageName;
                            myClient.DownloadFile(imageFilePath, imageDir);
                        }
                        myClient.Dispose();
                        bNeedCreate = true;
                    }
                    else
                    {
                        // Existing install. The new copy is downloaded to Plugins\Temp so the
                        // versions of both files can be compared before anything is overwritten.
                        if (!Directory.Exists(plugInTempDir))
                        {
                            Directory.CreateDirectory(plugInTempDir);
                        }
                        plugInTempDir += dmxFileName;
                        WebClient myClient = new WebClient();
                        myClient.DownloadFile(dmxFilePath, plugInTempDir);
                        string version = D3DApp.theApp.PluginApp.GetDMXFileVersion(plugInTempDir);
                        string oldVersion = D3DApp.theApp.PluginApp.GetDMXFileVersion(plugInDir);
                        // Only when IsSecondVersionHigher reports the downloaded version as newer
                        // is the installed file overwritten and the temp copy deleted. The image
                        // is downloaded only in that case.
                        if (D3DApp.theApp.PluginApp.IsSecondVersionHigher(oldVersion, version))
                        {
                            File.Copy(plugInTempDir, plugInDir, true);
                            File.Delete(plugInTempDir);
                            bUpdated = true;

                            if ((imageFilePath != null) && (imageFilePath != ""))
                            {
                                string imageDir = sInstallDir + "\\Plugins\\" + imageName;
                                myClient.DownloadFile(imageFilePath, imageDir);
                            }
                        }
                        myClient.Dispose();
                    }

                    PlugInDll myPlugInDll = null;
                    bool bPlugInCreated = false;
                    // The plugin methods report through bPlugInCreated whether a plugin object was
                    // produced. LoadPlugin runs only when it was and the returned object is
                    // non-null.
                    if (bUpdated)
                    {
                        myPlugInDll = D3DApp.theApp.PluginApp.UpdatePluginFromFileName(plugInDir, dmxFileName, ref bPlugInCreated);
                        if (myPlugInDll != null)
                        {
                            if (bPlugInCreated)
                            {
                                D3DApp.theApp.PluginApp.LoadPlugin(myPlugInDll, "");

                            }
                        }
                    }
                    else if (bNeedCreate)
                    {
                        myPlugInDll = D3DApp.theApp.PluginApp.CreatePluginFromDMXFile(plugInDir, dmxFileName, ref bPlugInCreated);
                        if (bPlugInCreated)
                        {
                            if (myPlugInDll != null)
                                D3DApp.theApp.PluginApp.LoadPlugin(myPlugInDll, "");
                        }
                    }
                    else
                    {
                        // When the plugin is neither new nor updated, the one already registered
                        // under this file name is looked up and loaded as is.
                        myPlugInDll = D3DApp.theApp.PluginApp.FindPluginFromFileName(dmxFileName);
                        if (myPlugInDll != null)
                        {
                            D3DApp.theApp.PluginApp.LoadPlugin(myPlugInDll, "");
                        }
                    }
                }

            }
            catch(Exception ex)
            {
                ErrorMessageBox.ShowError(ex);
            }
        }

        /// <summary>
        /// Downloads a descriptor and an optional image into Plugins, replacing any existing
        /// descriptor of the same name. Unlike LaunchDMXFile, it creates and loads no plugin.
        /// </summary>
        public void CreateDMXFromFile(string dmxFileName, string dmxFilePath,
                    string imageFilePath, string imageName)
        {
            try
            {
                if ((dmxFileName == null) || (dmxFileName == "")
                     || (dmxFilePath == null) || (dmxFilePath == ""))
                    return;

                string sInstallDir = ".";
                sInstallDir = SettingArgu.BuildSetting_InstallDir;
                if ((sInstallDir != null) && (sInstallDir != ""))
                {

                    string dmxFileLoc = sInstallDir + "\\Plugins\\" + dmxFileName;

                    if (File.Exists(dmxFileLoc))
                        File.Delete(dmxFileLoc);
                   
                    WebClient myClient = new WebClient();
                    myClient.DownloadFile(dmxFilePath, dmxFileLoc);

                    if ((imageFilePath != null) && (imageFilePath != ""))
                    {
                        string imageFileLoc = sInstallDir + "\\Plugins\\" + imageName;
                        myClient.DownloadFile(imageFilePath, imageFileLoc);
                    }
                    myClient.Dispose();
                }
            }
            catch (Exception ex)
            {
                ErrorMessageBox.ShowError(ex);
            }
        }

        /// <summary>
        /// Writes a plugin descriptor to Plugins\&lt;menuString&gt;.dmx. filePath, menuString,
        /// typeName and companyName must be non-empty and locationPage non-negative, otherwise
        /// nothing is written. Help, Settings, Icon and Fallback appear only when their path is
        /// non-empty.
        /// </summary>
        public void CreateDMX(string filePath, bool bRelativeFilePath, string menuString,
            string typeName, string companyName, int locationPage, int locationAction,
            string helpPath, bool bRelativeHelpPath,
            string settingPath, bool bRelativeSettingPath,
            string iconPath, bool bRelativeIconPath,
            string fallbackPath, bool bRelativeFallbackPath)
        {
            if ((filePath == null) || (menuString == null) || (typeName == null) ||
                (companyName == null) || (locationPage<0))
                return;

            if ((filePath == "") || (menuString == "") || (typeName == "") ||
                (companyName == "") || (locationPage < 0))
                return;

            try
            {
                string sInstallDir = ".";
                sInstallDir = SettingArgu.BuildSetting_InstallDir;
                if ((sInstallDir != null) && (sInstallDir != ""))
                {
                    // The menu text becomes the file name, so two descriptors with the same menu
                    // text overwrite each other.
                    string dmxFileLoc = sInstallDir + "\\Plugins\\" + menuString + ".dmx";

                    if (File.Exists(dmxFileLoc))
                        File.Delete(dmxFileLoc);

                    // Disposing the writer at the end of the using block flushes and closes the
                    // file even if a later step throws; the exception then reaches the catch
                    // below.
                    using (StreamWriter sw = new StreamWriter(dmxFileLoc))
                    {
                        sw.WriteLine("<Plugin>");

                        sw.WriteLine("<Company name=\"" + companyName + "\"/>");

                        sw.Write("<File ");
                        DoFileLang(sw, "", filePath, bRelativeFilePath);
                        sw.WriteLine("/>");

                        sw.WriteLine("<Menu string=\"" + menuString + "\"/>");

                        sw.WriteLine("<Type name=\"" + typeName + "\"/>");

                        // Page 2 with action 5 writes <LocationKey page="2" action="5"/>; an
                        // action of -1 or lower leaves out the action attribute.
                        sw.Write("<LocationKey page=\"" + locationPage.ToString() + "\"");
                            if (locationAction > -1)
                            {
                                sw.Write(" action=\"" + locationAction.ToString() + "\"");
                            }
                            sw.WriteLine("/>");

                        if ((helpPath != null) && (helpPath != ""))
                        {
                            sw.Write("<Help ");
                            DoFileLang(sw, "", helpPath, bRelativeHelpPath);
                            sw.WriteLine("/>");
                        }

                        if ((settingPath != null) && (settingPath != ""))
                        {
                            sw.Write("<Settings ");
                            DoFileLang(sw, "", settingPath, bRelativeSettingPath);
                            sw.WriteLine("/>");
                        }

                        if ((iconPath != null) && (iconPath != ""))
                        {
                            sw.Write("<Icon path=\"" + iconPath + "\"");
                            if (bRelativeIconPath)
                            {
                                sw.WriteLine(" relativePath=\"true\"/>");
                            }
                            else
                            {
                                sw.WriteLine(" relativePath=\"false\"/>");
                            }
                        }

                        if ((fallbackPath != null) && (fallbackPath != ""))
                        {
                            sw.Write("<Fallback ");
                            DoFileLang(sw, "", fallbackPath, bRelativeFallbackPath);
                            sw.WriteLine("/>");
                        }

                        // The ID comes from Authorize, given the company name and the file part of
                        // filePath. A filePath ending in "\game.htm" passes "game.htm", while an
                        // http URL is passed whole.
                        Authorize auth = new Authorize(companyName.ToString(),
                            ConvertToFileName(filePath), null, false);
                        string id = auth.Result;
                        sw.WriteLine("<ID value=\"" + id + "\"/>");

                        sw.WriteLine("</Plugin>");
                    }

                }
            }
            catch (Exception ex)
            {
                ErrorMessageBox.ShowError(ex);
            }
        }

        /// <summary>
        /// Localized form of CreateDMX, with the same validation and output file. langs lists
        /// three-letter codes separated by single spaces. Unlike CreateDMX, the Help, Settings and
        /// Fallback elements are always opened and closed, even when they end up with no
        /// attributes.
        /// </summary>
        public void CreateDMXLangs(string langs, string filePath, bool bRelativeFilePath, string filePathLang,
            bool bRelativeFilePathLang, string menuString, string menuStringCHS, string menuStringCHT, 
            string menuStringDEU, string menuStringESP, string menuStringFRA,
            string menuStringITA, string menuStringJPN, string menuStringKOR, 
            string menuStringNLD, string menuStringPTB, string typeName, string companyName, 
            int locationPage, int locationAction, string helpPath, bool bRelativeHelpPath, string helpPathLang,
            bool bRelativeHelpPathLang, string settingPath, bool bRelativeSettingPath, string settingPathLang,
            bool bRelativeSettingPathLang, string iconPath, bool bRelativeIconPath, 
            string fallbackPath, bool bRelativeFallbackPath, string fallbackPathLang, bool bRelativeFallbackPathLang)
        {
            if ((filePath == null) || (menuString == null) || (typeName == null) ||
                (companyName == null) || (locationPage<0))
                return;

            if ((filePath == "") || (menuString == "") || (typeName == "") ||
                (companyName == "") || (locationPage < 0))
                return;

            try
            {
                string sInstallDir = ".";
                sInstallDir = SettingArgu.BuildSetting_InstallDir;
                if ((sInstallDir != null) && (sInstallDir != ""))
                {
                    string dmxFileLoc = sInstallDir + "\\Plugins\\" + menuString + ".dmx";

                    if (File.Exists(dmxFileLoc))
                        File.Delete(dmxFileLoc);

                    using (StreamWriter sw = new StreamWriter(dmxFileLoc))
                    {
                        StringCollection langList = ParseLangs(langs);

                        sw.WriteLine("<Plugin>");

                        sw.WriteLine("<Company name=\"" + companyName + "\"/>");

                        sw.Write("<File ");
                        DoFileLang(sw, "", filePath, bRelativeFilePath);
                        // Writes the default path first, then one localized path per language in
                        // the order the codes appear in langs.
                        foreach (string lang in langList)
                        {
                            DoFileLang(sw, lang, filePathLang, bRelativeFilePathLang);
                        }
                        sw.WriteLine("/>");

                        sw.Write("<Menu ");
                        DoMenuString(sw, "", menuString);
                        DoMenuString(sw, "CHS", menuStringCHS);
                        DoMenuString(sw, "CHT", menuStringCHT);
                        DoMenuString(sw, "DEU", menuStringDEU);
                        DoMenuString(sw, "ESP", menuStringESP);
                        DoMenuString(sw, "FRA", menuStringFRA);
                        DoMenuString(sw, "ITA", menuStringITA);
                        DoMenuString(sw, "JPN", menuStringJPN);
                        DoMenuString(sw, "KOR", menuStringKOR);
                        DoMenuString(sw, "NLD", menuStringNLD);
                        DoMenuString(sw, "PTB", menuStringPTB);
                        sw.WriteLine("/>");

                        sw.WriteLine("<Type name=\"" + typeName + "\"/>");

                        sw.Write("<LocationKey page=\"" + locationPage.ToString() + "\"");
                        if (locationAction > -1)
                        {
                            sw.Write(" action=\"" + locationAction.ToString() + "\"");
                        }
                        sw.WriteLine("/>");


                        sw.Write("<Help ");
                        DoFileLang(sw, "", helpPath, bRelativeHelpPath);
                        foreach (string lang in langList)
                        {
                            DoFileLang(sw, lang, helpPathLang, bRelativeHelpPathLang);
                        }
                        sw.WriteLine("/>");

                        sw.Write("<Settings ");
                        DoFileLang(sw, "", settingPath, bRelativeSettingPath);
                        foreach (string lang in langList)
                        {
                            DoFileLang(sw, lang, settingPathLang, bRelativeSettingPathLang);
                        }
                        sw.WriteLine("/>");

                        if ((iconPath != null) && (iconPath != ""))
                        {
                            sw.Write("<Icon path=\"" + iconPath + "\"");
                            if (bRelativeIconPath)
                            {
                                sw.WriteLine(" relativePath=\"true\"/>");
                            }
                            else
                            {
                                sw.WriteLine(" relativePath=\"false\"/>");
                            }
                        }

                        sw.Write("<Fallback ");
                        DoFileLang(sw, "", fallbackPath, bRelativeFallbackPath);
                        foreach (string lang in langList)
                        {
                            DoFileLang(sw, lang, fallbackPathLang, bRelativeFallbackPathLang);
                        }
                        sw.WriteLine("/>");

                        Authorize auth = new Authorize(companyName.ToString(),
                            ConvertToFileName(filePath), null, false);
                        string id = auth.Result;
                        sw.WriteLine("<ID value=\"" + id + "\"/>");

                        sw.WriteLine("</Plugin>");
                    }

                }
            }
            catch (Exception ex)
            {
                ErrorMessageBox.ShowError(ex);
            }
        }

        /// <summary>
        /// Writes path and relativePath attributes inside an element the caller has already opened,
        /// and writes nothing for an empty path. With a language code, filePath is used as a
        /// String.Format pattern with the code as {0}, so "help_{0}.htm" with "FRA" writes
        /// path.FRA="help_FRA.htm". Any other braces in the pattern must be valid format syntax or
        /// Format throws. Each call ends with a line break, which the descriptor treats as
        /// whitespace between attributes.
        /// </summary>
        private void DoFileLang(StreamWriter sw, string langID,string filePath, bool brelative)
        {
            if ((filePath != null) && (filePath != ""))
            {
                if ((langID == null) || (langID == ""))
                {
                    sw.Write("path=\"" + filePath + "\"");
                    if (brelative)
                        sw.WriteLine(" relativePath=\"true\"");
                    else
                        sw.WriteLine(" relativePath=\"false\"");
                }
                else
                {
                    string finalPath = String.Format(filePath, langID);

                    sw.Write("path." + langID + "=\"" + finalPath + "\"");
                    if (brelative)
                        sw.WriteLine(" relativePath." + langID + "=\"true\"");
                    else
                        sw.WriteLine(" relativePath." + langID + "=\"false\"");                 
                }
            }
        }

        /// <summary>
        /// Writes the string attribute only when the menu text is non-empty and no language code is
        /// given.
        /// </summary>
        private void DoMenuString(StreamWriter sw, string langID, string menuString)
        {
            if ((menuString != null) && (menuString != ""))
            {
                if ((langID == null) || (langID == ""))
                {
                    sw.WriteLine("string=\"" + menuString + "\"");
                }
            }
        }

        /// <summary>
        /// Returns any location starting with "http" whole; otherwise returns the part after the
        /// last backslash, so "C:\Apps\game.htm" gives "game.htm". A location with no backslash,
        /// such as "game.htm", gives null. Callers have already rejected a null location.
        /// </summary>
        protected string ConvertToFileName(string location)
        {
            string filename = null;

            if (location.StartsWith("http"))
            {
                filename = location;
            }
            else
            {
                int lastslash = location.LastIndexOf("\\");
                if (lastslash >= 0)
                {
                    filename = location.Substring(lastslash + 1);
                }
            }

            return filename;
        }

        /// <summary>
        /// langs: e.g, "CHS DEU" indicating multiple three-letter languages
        /// 
        /// return: a StringCollection of all languages separately
        /// </summary>
        private StringCollection ParseLangs(string langs)
        {
            StringCollection lCollection = new StringCollection();
            int ilen = 0;
            // Takes three characters from the front, then removes four (the code and its
            // separator). "CHS DEU" yields "CHS" and leaves "DEU", which is then taken; the last
            // removal empties the string because fewer than four characters remain.
            while ((langs != null) && (langs != ""))
            {
                // A token shorter than three characters makes Substring throw
                // ArgumentOutOfRangeException.
                string maskstr = langs.Substring(ilen, 3);
                lCollection.Add(maskstr);
                if (langs.Length >= 4)
                    langs = langs.Remove(ilen, 4);
                else
                    langs = "";
            }
            return lCollection;
        }

        /// <summary>
        /// Shows a message box and maps its DialogResult to the browser's result codes.
        /// </summary>
        public int Dialog(string dialogText, string Caption, long lbuttons, long timeout, bool bmodal)
        {
            int iRetval = -1;
            System.Windows.Forms.DialogResult dResult = System.Windows.Forms.DialogResult.Cancel;
            MessageBox.DMXMessageBoxButtons messageButtons = MessageBox.DMXMessageBoxButtons.OK;
            // Button codes 1 to 15 are cast to DMXMessageBoxButtons; any other value shows a
            // single OK button.
            if ((lbuttons >= 1) && (lbuttons <= 15))
            {
                messageButtons = (MessageBox.DMXMessageBoxButtons)lbuttons;
            }

            // A modal dialog with timeout -1 is given 0, and a modeless one with 0 or -1 is given
            // 5. All other timeouts reach MessageBox.Show unchanged.
            if ((bmodal == true) && (timeout == -1))
            {
                timeout = 0;
            }
            else if (bmodal == false)
            {
                if ((timeout == 0) || (timeout == -1))
                {
                    timeout = 5;
                }
            }
            dResult = MessageBox.Show(dialogText, Caption, messageButtons, timeout);

            iRetval = ConvertDialgResultToMCERResult((int)dResult);

            return iRetval;
        }

        /// <summary>
        /// Returns a one-element array holding 1, whatever the arguments.
        /// </summary>
        public Array FindProgram(string keywork, bool bTitleOnly)
        {
            long[] val;
            val = new long[1];
            val[0] = 1;
            return val;
        }
        
        /// <summary>
        /// Returns the same fixed one-element result as FindProgram.
        /// </summary>
        public Array FindService(string callsign, string description)
        {
            long[] val;
            val = new long[1];
            val[0] = 1;
            return val;
        }

        /// <summary>
        /// Runs only once until a Reset method clears m_bFullScreen; a second call returns without
        /// touching any viewport. It reuses the pane already in the custom viewport if there is
        /// one, otherwise it loads VideoPlayer.xml. The pane is then placed full screen in the
        /// shared viewport if that one is visible, else in the custom viewport.
        /// </summary>
        public void GoToFullScreen()
        {
            if (!m_bFullScreen)
            {
                m_bFullScreen = true;
            }
            else
            {
                return;
            }
            CommonUIManaged.UIObjects.PlaybackPane playBackPane = null;
            if (m_CustomViewPort.Pane != null)
            {
                // The as-cast yields null when the hosted pane is not a PlaybackPane.
                playBackPane = m_CustomViewPort.Pane as PlaybackPane;
            }
            else
            {
                playBackPane =
                    ResourceManager.theResourceManager[0].CreateObjectFromFile(
                        D3DApp.theApp.View, "VideoPlayer.xml") as PlaybackPane;
                // DisableFollow is called on video panes loaded here and in PlayMedia, but not in
                // SetFullScreenWithControls.
                if (playBackPane is VideoPlaybackPane)
                {
                    (playBackPane as VideoPlaybackPane).DisableFollow();
                }
            }

            SetViewportPane(playBackPane, DMXSharedViewPort.Visible, true);
        }

        /// <summary>
        /// Calls the page's HideCustomViewPort function. Returns true when no pane is attached or
        /// the function returns nothing, otherwise the function's boolean result.
        /// </summary>
        public bool HideCustomViewPort()
        {
            bool retVal = true;
            if (m_browserPane != null)
            {
                object result = m_browserPane.ExecuteScriptFunction("HideCustomViewPort", null);

                if (result != null)
                {
                    retVal = (bool)result;
                }
            }
     
            return retVal;
        }

        /// <summary>
        /// Returns the page's IsDMXEnabled answer, whatever happens with the prompt. Any exception,
        /// including one from a null pane or a non-boolean result, gives false.
        /// </summary>
        public bool IsDMXEnabled()
        {
            try
            {
                Object result = null;
                bool retVal = false;

                String functionName = "IsDMXEnabled";

                Object[] parameters = null;

                result = m_browserPane.ExecuteScriptFunction(functionName, parameters);

                if (result != null)
                {
                    retVal = (bool)result;
                }

                // The prompt appears only when the page answers false and the pane still has its
                // prompt flag set.
                if (retVal == false && m_browserPane.ShowTwoFootPrompt == true)
                {
                    // No prompt while another message box pane is showing.
                    if (D3DApp.theApp.View.ShowMessageBoxPane)
                        return retVal;

                    // No prompt when the view's current pane is not a browser pane and IA is not
                    // playing.
                    if (!(D3DApp.theApp.View.CurrentPane is BrowserPane) && !D3DApp.theApp.IsIAPlaying)
                        return retVal;

                    DialogResult dResult = DialogResult.Cancel;

                    // All four strings come from the browser pane's assembly resources. The yes
                    // and no texts replace the box's OK and Cancel captions.
                    string caption = ResourceManager.theResourceManager.GetString(m_browserPane.Assembly, "remote.support.prompt.caption");
                    string message = ResourceManager.theResourceManager.GetString(m_browserPane.Assembly, "remote.support.prompt.message");
                    string yes = ResourceManager.theResourceManager.GetString(m_browserPane.Assembly, "remote.support.prompt.yes");
                    string no = ResourceManager.theResourceManager.GetString(m_browserPane.Assembly, "remote.support.prompt.no");

                    CommonUIManaged.UIObjects.MessageBox message_box =
                         new CommonUIManaged.UIObjects.MessageBox(message, caption,
                         MessageBox.DMXMessageBoxButtons.OKCancel, null, 0);
                    message_box.SetButtonText(MessageBox.DMXMessageBoxButtons.OK, yes);
                    message_box.SetButtonText(MessageBox.DMXMessageBoxButtons.Cancel, no);
                    bool bshow = false;
                    dResult = message_box.Show(bshow);
                    // Choosing no sends the browser back. Choosing yes clears ShowTwoFootPrompt,
                    // so this pane does not prompt again.
                    if (dResult == DialogResult.Cancel)
                    {
                        m_browserPane.GoBackBrowser();
                    }
                    else
                    {
                        m_browserPane.ShowTwoFootPrompt = false;
                    }
                }

                return retVal;
            }
            catch
            {
                return false;
            }
        }


        /// <summary>
        /// True means BrowseTo was issued, not that navigation finished; the result is false only
        /// when no pane is attached.
        /// </summary>
        public bool Navigate(string URL)
        {
            bool retVal = false;
            if (m_browserPane != null)
            {
                m_browserPane.BrowseTo(URL);
                retVal = true;
            }
            return retVal;
        }

        /// <summary>
        /// Passes the play-state notification to the page's onPlayStateChange function, and drops
        /// it when no pane is attached.
        /// </summary>
        public void OnPlayStateChange()
        {
            if (m_browserPane != null)
            {
                m_browserPane.ExecuteScriptFunction("onPlayStateChange", null);
            }
        }

        /// <summary>
        /// Sends the key code as the single argument to the page's onRemoteEvent function and
        /// returns its boolean. No pane, a null result or any exception, including a failed cast,
        /// gives false.
        /// </summary>
        public bool OnRemoteEvent(int keycode)
        {
            try
            {
                bool retVal = false;
                if (m_browserPane != null)
                {
                    Object result = null;

                    String functionName = "onRemoteEvent";

                    Object[] parameters = new Object[1];
                    parameters[0] = keycode;

                    result = m_browserPane.ExecuteScriptFunction(functionName, parameters);

                    if (result != null)
                    {
                        retVal = (bool)result;
                    }
                }
                return retVal;

            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// The single argument sent to the page is the resize engine's HTMLScalingFactorY.
        /// </summary>
        public void OnScaleEvent(float scaleAmount)
        {
            String functionName = "onScaleEvent";
            Object[] parameters = new Object[1];

            parameters[0] = ResourceManager.theResourceManager.ResizeEngine.HTMLScalingFactorY;
            m_browserPane.ExecuteScriptFunction(functionName, parameters);
        }

        /// <summary>
        /// Records mediaType in the current experience before branching, and returns true in every
        /// case. Types other than audio and video change only the experience type.
        /// </summary>
        public bool PlayMedia(int mediaType, string mediaLocation)
        {
            CommonUIManaged.UIObjects.PlaybackPane playBackPane = null;

            // set type
            D3DApp.theApp.CurrentState.DMXExperience.Type = mediaType;

            switch (mediaType)
            {
                case CommonUIManaged.HTML_SDK.DMX_Browser_MediaType.DMX_Browser_MediaType_Audio:
                    {
                        if (D3DApp.AudioPlayer == null)
                        {
                            D3DApp.AudioPlayer = new CommonUIManaged.UIObjects.AudioPlayer();
                        }
                        else
                        {
                            // An existing shared player is stopped before the new URL is played.
                            D3DApp.AudioPlayer.Stop();
                        }


                        // Tell players that follow me is being used for something else
                        if (D3DApp.theApp.View.DMXFollowMePane != null)
                        {
                            // Only a follow-me pane that implements IDMXFollowMe is told to stop.
                            IDMXFollowMe dmxfollowme = D3DApp.theApp.View.DMXFollowMePane as IDMXFollowMe;
                            if (dmxfollowme != null)
                            {
                                dmxfollowme.StopPlaying();
                            }
                        }

                        //Disable activity timer for audio notification
                        D3DApp.theApp.View.UnRegisterAudioPlayer();

                        // The audio branch plays through the shared player and changes no
                        // viewport.
                        D3DApp.AudioPlayer.PlayURL(mediaLocation);
                        break;
                    }
                case CommonUIManaged.HTML_SDK.DMX_Browser_MediaType.DMX_Browser_MediaType_Video:
                    {
                        playBackPane =
                            ResourceManager.theResourceManager[0].CreateObjectFromFile(
                            D3DApp.theApp.View, "VideoPlayer.xml") as PlaybackPane;
                        if (playBackPane is VideoPlaybackPane)
                        {
                            (playBackPane as VideoPlaybackPane).DisableFollow();
                        }
                        break;
                    }
                default:
                    break;
            }

            // Only the video branch sets playBackPane, so this block runs for video only.
            if (playBackPane != null)
            {
                playBackPane.Path = mediaLocation;
                playBackPane.Play();

                // Placed windowed: bFullScreen is false here.
                SetViewportPane(playBackPane, DMXSharedViewPort.Visible, false);
            }
            return true;
        }

        /// <summary>
        /// Acts only after GoToFullScreen has set the flag. It loads a new VideoPlayer.xml pane and
        /// places it full screen, replacing the pane shown before.
        /// </summary>
        public void SetFullScreenWithControls()
        {
            if (m_bFullScreen)
            {
                CommonUIManaged.UIObjects.PlaybackPane playBackPane = null;

                playBackPane =
                    ResourceManager.theResourceManager[0].CreateObjectFromFile(
                        D3DApp.theApp.View, "VideoPlayer.xml") as PlaybackPane;

                SetViewportPane(playBackPane, DMXSharedViewPort.Visible, true);
            }
        }

        /// <summary>
        /// Puts pane into one viewport and hides the other. With bShared, the shared viewport is
        /// created if missing, sized to the view's video playback rectangle for full screen or
        /// otherwise to the fixed 238 by 174 rectangle at (20, 574), and given the pane as
        /// FollowMePane.
        /// </summary>
        public void SetViewportPane(Pane pane, bool bShared, bool bFullScreen)
        {
            if (bShared)
            {
                if (m_SharedViewPort == null)
                {
                    m_SharedViewPort = new SharedViewPort();
                }
                if (bFullScreen)
                {
                    m_SharedViewPort.CurrentRect = D3DApp.theApp.View.GetVideoPlaybackRect();
                }
                else
                {
                    m_SharedViewPort.CurrentRect = new System.Drawing.Rectangle(20, 574, 238, 174);
                }

                if (m_SharedViewPort != null)
                {
                    m_SharedViewPort.FollowMePane = pane;
                }

                if (!m_SharedViewPort.Visible)
                {
                    m_SharedViewPort.Visible = true;
                }

                // The custom viewport is hidden whenever the shared one takes a pane.
                if (m_CustomViewPort != null)
                {
                    if (m_CustomViewPort.Visible)
                    {
                        m_CustomViewPort.Visible = false;
                    }
                }
            }
            else
            {
                if (m_CustomViewPort != null)
                {
                    if (pane != null)
                    {
                        // Without bFullScreen, the custom viewport keeps whatever rectangle it
                        // already had.
                        if (bFullScreen)
                        {
                            m_CustomViewPort.CurrentRect = D3DApp.theApp.View.GetVideoPlaybackRect();
                        }

                        m_CustomViewPort.Pane = pane;

                        if (!m_CustomViewPort.Visible)
                        {
                            m_CustomViewPort.Visible = true;
                        }

                        if (m_SharedViewPort != null)
                        {
                            if (m_SharedViewPort.Visible)
                            {
                                m_SharedViewPort.Visible = false;
                            }
                        }
                    }
                }
                // Only the custom path removes the pane from the view's children by ID; the shared
                // path leaves the children unchanged.
                D3DApp.theApp.View.Children.Remove(pane.ID);

            }
        }
        /// <summary>
        /// Hides both viewports and clears the full-screen flag, which lets GoToFullScreen run
        /// again.
        /// </summary>
        public void ResetState()
        {
            ResetCustomViewport();
            ResetSharedViewport();
        }

        /// <summary>
        /// Either reset alone also clears m_bFullScreen, even though it hides only one viewport.
        /// </summary>
        public void ResetCustomViewport()
        {
            if (m_CustomViewPort != null)
            {
                m_CustomViewPort.Visible = false;
            }
            m_bFullScreen = false;
        }

        public void ResetSharedViewport()
        {
            if (m_SharedViewPort != null)
            {
                m_SharedViewPort.Visible = false;
            }
            m_bFullScreen = false;
        }

        public void WriteText()
        {
        }

        public Array DMXFileList
        {
            get
            {
                FileItem[] fileItems = new FileItem[m_DMXFileList.Count];
                return m_DMXFileList.ToArray(fileItems.GetType());
            }
        }

        /// <summary>
        /// Does not check for duplicates or whether the file exists, so the same location can
        /// appear twice. DMXFileListStrings later filters out missing files.
        /// </summary>
        public bool AddFileItem(string loc)
        {
            FileItem item = new FileItem(loc);
            m_DMXFileList.Add(item);

            return true;
        }

        public void ClearFileList()
        {
            m_DMXFileList.Clear();
        }

        /// <summary>
        /// index must be in 0..Count-1 or the ArrayList indexer throws. An entry that is not a
        /// FileItem returns false and stays in the list.
        /// </summary>
        public bool RemoveFileItem(int index)
        {
            bool retVal = false;
            FileItem item = m_DMXFileList[index] as FileItem;
            if (item != null)
            {
                m_DMXFileList.Remove(item);
                retVal = true;
            }
            return retVal;
        }

        /// <summary>
        /// Returns only locations that exist on disk at call time, in list order.
        /// </summary>
        public StringCollection DMXFileListStrings()
        {
            StringCollection scRetVal = new StringCollection();
            foreach (FileItem item in m_DMXFileList)
            {
                if (File.Exists(item.Location))
                {
                    scRetVal.Add(item.Location);
                }
            }
            return scRetVal;
        }

        /// <summary>
        /// Rewrites SelectedFiles.xml in the install directory with one file element per entry, in
        /// insertion order and without existence checks. Any error, such as an unwritable
        /// directory, is discarded without notice.
        /// </summary>
        public void WriteDMXFileList()
        {

            try
            {
                string sInstallDir = ".";
                sInstallDir = SettingArgu.BuildSetting_InstallDir;
                if ((sInstallDir != null) && (sInstallDir != ""))
                {
                    string fileLoc = sInstallDir + "\\SelectedFiles.xml";

                    if (File.Exists(fileLoc))
                        File.Delete(fileLoc);

                    using (StreamWriter sw = new StreamWriter(fileLoc))
                    {
                        sw.WriteLine("<DMX.Files>");

                        foreach (FileItem item in m_DMXFileList)
                        {
                            sw.WriteLine("<file path=\"" + item.Location + "\"/>");
                        }
                        sw.WriteLine("</DMX.Files>");

                    }
                }
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Assigns the visible viewport's pane back to itself, which runs that property's setter
        /// again with the same value. When the shared viewport is hidden, the custom one is used
        /// whether or not it is visible.
        /// </summary>
        public void ToughPorts()
        {
            if (DMXSharedViewPort.Visible)
            {
                DMXSharedViewPort.FollowMePane = DMXSharedViewPort.FollowMePane;
            }
            else
            {
                DMXCustomViewPort.Pane = DMXCustomViewPort.Pane;
            }
        }

        public bool IsMediaFullScreen
        {
            get
            {
                return m_bFullScreen;
            }
        }
        /// <summary>
        /// Return the DMX version parsing above, so the same fallbacks of 3 and 1 apply.
        /// </summary>
        public int MajorVersion
        {
            get
            {
                return DMXMajorVersion;
            }
        }
        public int MinorVersion
        {
            get
            {
                return DMXMinorVersion;
            }
        }

        /// <summary>
        /// Write-only alias that stores through BackgroundColor.
        /// </summary>
        public string BGColor
        {
            set
            {
                BackgroundColor = value;
            }
        }

        public string Context
        {
            get
            {
                //default to null for compatibility with current Companion products
                //which does not support the additional Context parameter in the playmedia api
                return null;
            }

        }

        /// <summary>
        /// Reads and writes the global setting directly, so a change is seen by every instance.
        /// </summary>
        public Boolean EnableOnLoadOnReturnFromMediaCenter
        {
            get
            {
                return SettingArgu.GeneralSetting_MCECompatible_EnableOnLoadOnReturnFromMCE;
            }

            set
            {
                SettingArgu.GeneralSetting_MCECompatible_EnableOnLoadOnReturnFromMCE = value;
            }
        }

        public Boolean HighContrast
        {
            get
            {
                return SystemInformation.HighContrast;
            }

        }

        public int MediaCenterControlLevel
        {
            get
            {
                return SettingArgu.GeneralSetting_MCECompatible_ControlLevel;                
            }
        }

        public string PostalCode
        {
            get
            {
                return null;
            }

        }

        public bool ScreenSaverEnabledHint
        {
            get
            {
                return false;
            }

            set
            {
                
            }

        }

    #region IMediaCenter implementation
        /// <summary>
        /// Each shortcut, MCL and registration call builds a new MCLFile; these methods keep no MCL
        /// state of their own.
        /// </summary>
        public int CreateDesktopShortcut(string sTitle, string sUrl)
        {
            MCLFile mclFile = new MCLFile(this);
            return mclFile.CreateDesktopShortcut(sTitle, sUrl);
        }

        public bool CreateEntryPointShortcut(string shortcutGuid, string entryPointGuid, string category,
            string name, string description, string context, string thumbnailUrl)
        {
            MCLFile file = new MCLFile();
            return file.CreateEntryPointShortcut(shortcutGuid, entryPointGuid, category, 
                name, description, context, thumbnailUrl);
        }

        public void CreateMCL(string Name, string Url, string StartImageUrl, string ThumbnailUrl, Int32 Category, Int32 Type, Int32 Capabilities, string Description, string CompanyName)
        {
            MCLFile mclFile = new MCLFile(this);
            mclFile.CreateMCL(Name, Url, StartImageUrl, ThumbnailUrl, Category, (Type != 0) ? 0 : Type, Capabilities, Description, CompanyName);
        }

        public void DeleteEntryPointShortcut(string shortcutId, string entrypointId, string category)
        {
            MCLFile file = new MCLFile();
            file.DeleteEntryPointShortcut(shortcutId, entrypointId, category);
        }

        // Dialog
        int IMediaCenter.Dialog(string text, string caption, Int32 nType, Int32 timeout, bool modal)
        {
            // Explicit interface implementation. The Int32 type and timeout widen to the long
            // parameters of the public Dialog, so the same button and timeout rules apply.
            return Dialog(text, caption, nType, timeout, modal);
        }

        /// <summary>
        /// Accepts a mixed list of buttons. Every Int32 entry is added into one flag value (1 and 2
        /// give 3), every string becomes a custom caption in list order, and other types are
        /// skipped. Timeouts are normalised as in Dialog. The converted result is returned, and
        /// first passed to the page function named by onClose when one is given and a pane is
        /// attached.
        /// </summary>
        public int DialogEx(string text, string caption, IEnumerable buttons, Int32 timeout, bool modal, string imagePath, string onClose)
        {
            int buttonFlags = 0;
            ArrayList strButtons = new ArrayList(3);

            if(buttons != null)
            {
                IEnumerator buttonEnum = buttons.GetEnumerator();
                while(buttonEnum.MoveNext())
                {
                    if(Convert.GetTypeCode(buttonEnum.Current) == TypeCode.Int32)
                    {
                        buttonFlags += Convert.ToInt32(buttonEnum.Current);
                    }
                    else if(Convert.GetTypeCode(buttonEnum.Current) == TypeCode.String)
                    {
                        strButtons.Add(buttonEnum.Current);
                    }
                }
            }

            int nRet = -1;
            // Unlike Dialog, the summed flags are cast as they are, so 0 is passed when the list
            // holds no integers.
            MessageBox.DMXMessageBoxButtons messageButtons = (MessageBox.DMXMessageBoxButtons)buttonFlags;            

            if(modal == true && timeout == -1)
            {
                timeout = 0;
            }
            else if(modal == false)
            {
                if(timeout == 0 || timeout == -1)
                {
                    timeout = 5;
                }
            }

            string[] customButtons = null;
            // customButtons stays null when the list holds no strings.
            if(strButtons.Count > 0)
            {
                customButtons = new string[strButtons.Count];
                for(int x = 0; x < strButtons.Count; ++x)
                {
                    customButtons[x] = (string) strButtons[x];
                }
            }

            nRet = MessageBox.Show(text, caption, messageButtons, timeout, customButtons, imagePath);

            nRet = ConvertDialgResultToMCERResult(nRet);

            if((onClose != null) && (m_browserPane != null) && (onClose != ""))
            {
                Object[] parameters = new Object[1] { nRet };
                Object result = m_browserPane.ExecuteScriptFunction(onClose, parameters);

                if(result != null)
                {
                    Boolean retVal = (Boolean)result;
                }
            }
            return nRet;
        }

        /// <summary>
        /// Still Not Implemented
        /// </summary>
        public int DialogNotification(string text, IEnumerable buttons, Int32 nTimeout, string sImagePath, string onClose)
        {
            return 0;
        }

        /// <summary>
        /// DoesMCLExist
        /// </summary>
        public bool DoesMCLExist(Int32 Category, string Url)
        {
            MCLFile file = new MCLFile();
            return file.DoesMCLExist(Category, Url);
        }

        public bool IsApplicationActive(string appGuid)
        {
            throw new Exception("Not Implemented yet as MCE.");
        }

        /// <summary>
        /// IsEntryPointRegistered
        /// </summary>
        public bool IsEntryPointRegistered(string entryPointId)
        {
            MCLFile file = new MCLFile();
            return file.IsEntryPointRegistered(entryPointId);
        }

        public bool IsForegroundApplication(string entryPointId)
        {
            return false;
        }

        /// <summary>
        /// Resolves pageId to a plugin name through MCLFile, maps that name through m_PluginCatMap
        /// to a category ID, and launches the first plugin category whose ID text matches, ignoring
        /// case. Returns 1 when the name or its mapping is missing, and 0 otherwise, even if no
        /// category matched. The map lookup is case-sensitive, so "mymusic" would not match
        /// "MyMusic".
        /// </summary>
        public int NavigateToPage(string pageId, string param)
        {
            MCLFile mclFile = new MCLFile();
            string fileName;
            if((fileName = mclFile.GetPluginName(pageId)) == null)
            {
                return 1;
            }

            if(m_PluginCatMap.Contains(fileName) == false)
            {
                return 1;
            }

            string catName = m_PluginCatMap[fileName].ToString();
            foreach(CommonUIManaged.Engine.Category cat in D3DApp.theApp.PluginApp.Categories)
            {
                if(String.Compare(cat.CatID.ToString(), catName, true) == 0)
                {
                    D3DApp.theApp.View.LaunchItem(cat, param);
                    break;
                }
            }
            return 0;
        }
        
        public bool PlayMediaEx(int mediaType, string mediaLocation, bool addToQueue)
        {
            return false;
        }


        /// <summary>
        /// Returns 0 after passing the registration to MCLFile.
        /// </summary>
        public int RegisterApplication(string sXMLAppInfo, bool fUnRegister, bool fAllUsers)
        {
            MCLFile mclFile = new MCLFile(this);
            mclFile.RegisterApplication(sXMLAppInfo, fUnRegister, fAllUsers);
            return 0;
        }

        public void ReturnToApplication()
        {
        }

        public void ScheduleRecording(string sXML)
        {
        }

        /// <summary>
        /// These interface properties return the same instances as the DMX-prefixed properties.
        /// </summary>
        public AudioMixer AudioMixer//IAudioMixer interface
        {
            get
            {
                return DMXAudioMixer;
            }

        }

        public Capabilities Capabilities//IDMX_Browser_Capabilities interface
        {
            get
            {
                return DMXCapabilities;
            }

        }

        public CustomViewPort CustomViewPort//IDMX_Browser_CustomViewPort interface
        {
            get
            {
                return DMXCustomViewPort;
            }

        }

        public Experience Experience//IDMX_Browser_Experience interface
        {
            get
            {
                return DMXExperience;
            }

        }

        public SharedViewPort SharedViewPort
        {
            get
            {
                return DMXSharedViewPort;
            }

        }

        public MediaContext MediaContext
        {
            get
            {
                return null;
            }
        }

        public ParentalControlSelector ParentalControl
        {
            get
            {
                return m_pcSelector;
            }
        }

        /// <summary>
        /// Follows IsDMXEnabled but without its checks for an open message box or the current pane.
        /// The prompt can appear whenever the page answers false and the pane's prompt flag is set,
        /// and it uses the parameterless Show overload.
        /// </summary>
        public bool IsMCEEnabled()
        {
            try
            {
                Object result = null;
                bool retVal = false;

                String functionName = "IsMCEEnabled";

                Object[] parameters = null;

                result = m_browserPane.ExecuteScriptFunction(functionName, parameters);

                if (result != null)
                {
                    retVal = (bool)result;
                }

                if (retVal == false && m_browserPane.ShowTwoFootPrompt == true)
                {
                    DialogResult dResult = DialogResult.Cancel;

                    string caption = ResourceManager.theResourceManager.GetString(m_browserPane.Assembly, "remote.support.prompt.caption");
                    string message = ResourceManager.theResourceManager.GetString(m_browserPane.Assembly, "remote.support.prompt.message");
                    string yes = ResourceManager.theResourceManager.GetString(m_browserPane.Assembly, "remote.support.prompt.yes");
                    string no = ResourceManager.theResourceManager.GetString(m_browserPane.Assembly, "remote.support.prompt.no");

                    CommonUIManaged.UIObjects.MessageBox message_box =
                         new CommonUIManaged.UIObjects.MessageBox(message,
                         caption, MessageBox.DMXMessageBoxButtons.OKCancel, null, 0);
                    message_box.SetButtonText(MessageBox.DMXMessageBoxButtons.OK, yes);
                    message_box.SetButtonText(MessageBox.DMXMessageBoxButtons.Cancel, no);

                    dResult = message_box.Show();

                    if (dResult == DialogResult.Cancel)
                    {
                        m_browserPane.GoBackBrowser();
                    }
                    else
                    {
                        m_browserPane.ShowTwoFootPrompt = false;
                    }
                }

                return retVal;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Passes the resume notification to the page's onAPMResume function when a pane is
        /// attached.
        /// </summary>
        public void onAPMResume()
        {
            if (m_browserPane != null)
            {
                m_browserPane.ExecuteScriptFunction("onAPMResume", null);
            }
        }

        public void onReturnFromMediaCenter()
        {
        }

        public void onTVRecordStateChange(string TunerID, bool RecordingFlag)
        {
        }

        public void ReEnterDirectXExclusiveMode()
        {
        }

        /// <summary>
        /// The lower-case event sink handlers forward to the capitalised methods above, so both
        /// call paths share one implementation.
        /// </summary>
        public void onPlayStateChange()
        {
            OnPlayStateChange();
        }

        public bool onRemoteEvent(int keyCode)
        {
            return OnRemoteEvent(keyCode);
        }

        public void onScaleEvent(float ScaleAmount)
        {
            OnScaleEvent(ScaleAmount);
        }
    #endregion IMediaCenter implementation
	
        /// <summary>
        /// Filled by the constructor, keyed by plugin name with category ID text as the value, and
        /// created with room for 20 entries.
        /// </summary>
        private HybridDictionary m_PluginCatMap = new HybridDictionary(20);
    }
}
