/*
 * Holds the values a start-up wizard collects and applies them, and drives the wizard pane that
 * gathers them. StartUpSession is the wizard's session object: pages fill it through its Fill
 * methods, and its Save methods push user details to the remote registration connection and write
 * recorder, start-mode, window and shut-down choices into SettingArgu and the per-user Run
 * registry key. StartUpWizard sets IgnoreAutorun for its lifetime, and on a first run it starts
 * background preloading of music, pictures and a sample video. It ends through finish, cancel or
 * skip, each of which raises OnWizardFinished, leaves the wizard or exits the application
 * according to the first-run flag and the forced-registration setting.
 */
using System;
using System.Windows.Forms;
using System.Collections.Specialized;

using CommonUIManaged;
using CommonUIManaged.UIObjects;
using CommonUIManaged.Engine;
using CommonUIManaged.Utility;
using VelmeNix.Engine;
using MessageBox = CommonUIManaged.UIObjects.MessageBox;

namespace VelmeNix.Panes
{
    /// <summary>
    /// Session state shared by the wizard pages; the wizard reads it back through its Session
    /// property, cast to this type.
    /// </summary>
    public class StartUpSession : WizardSession
    {
        private string m_firstname = "";
        private string m_lastname = "";
        private string m_emailaddress = "";
        private bool m_bReceiveTerms = false;
        private string m_activationcode = "";
        private string m_serialTLA = "";
        private string m_countryid = "";
        private string m_countryname = "";
        private bool m_bConnectedfromSonic = false;

        private string m_mypicturespath = "";
        private string m_mymusicpath = "";
        private string m_mymoviespath = "";

        private string m_defaultrecorder = "";

        private int m_startupmode = 0;
        private int m_appearance = 0;
        private int m_exitmode = 0;

        private StringCollection DiscDriverString;

        /// <summary>
        /// Stores the page values, then tries to replace the activation code with the remote
        /// service tag and to read the serial from the registry.
        /// </summary>
        public void FillUserInfo(string para1, string para2, string para3, bool para4, string para5, string para6, string para7, bool para8)
        {
            m_firstname = para1;
            m_lastname = para2;
            m_emailaddress = para3;
            m_bReceiveTerms = para4;
            m_activationcode = para5;
            m_countryid = para6;
            m_countryname = para7;
            m_bConnectedfromSonic = para8;
            // Any failure is swallowed, so para5 survives only if GetServiceTag throws; if the tag
            // is read but the registry read fails, the tag is kept and m_serialTLA keeps its
            // previous value.
            try
            {
                // Read service tag from remote connection
                m_activationcode = D3DApp.theApp.RemoteConnection.GetServiceTag();

                // Read TLA serial number from the Preference\SerialNumber registry value
                string name = SettingArgu.RegistryLocalMachinePath + "\\Preference";
                Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(name, false);
                if (key != null)
                {
                    // The current m_serialTLA is the default when the value is absent; if the
                    // stored value is not a string, the "as" cast leaves null.
                    m_serialTLA = key.GetValue("SerialNumber", m_serialTLA) as String;
                }
            }
            catch (Exception)
            {
            }
        }

        public string email
        {
            get
            {
                return m_emailaddress;
            }
        }

        public string firstname
        {
            get
            {
                return m_firstname;
            }
        }

        public string lastname
        {
            get
            {
                return m_lastname;
            }
        }

        public string activation_code
        {
            get
            {
                return m_activationcode;
            }
        }

		public string country_name
		{ 
			get
			{
				return m_countryname;
			}
		}

		/// <summary>
		/// True when FillUserInfo received true as its last argument; it is passed on as the
		/// subscriber flag in Register.
		/// </summary>
		public bool subscriber
		{
			get
			{
				return m_bConnectedfromSonic;
			}
		}
		
        public void FillHomeDirectory(string para1, string para2, string para3)
        {
            m_mypicturespath = para1;
            m_mymusicpath = para2;
            m_mymoviespath = para3;
        }

        public void FillDefaultRecorder(string para1)
        {
            m_defaultrecorder = para1;
        }

        public void FillGeneralSetting(int para1, int para2, int para3)
        {
            m_startupmode = para1;
            m_appearance = para2;
            m_exitmode = para3;
        }

        
        /// <summary>
        /// Keeps the caller's collection itself, not a copy, so later changes to it show through
        /// GetRecorderInfo.
        /// </summary>
        public void FillRecorderInfo(StringCollection para1)
        {
           DiscDriverString = para1;
        }

        public  StringCollection GetRecorderInfo()
        {
           return DiscDriverString;
        }
       
        /// <summary>
        /// Register receives the collected details first, and background registration is started
        /// only afterwards, so it runs on the data just handed over.
        /// </summary>
        public void SaveUserInfo()
        {
            D3DApp.theApp.RemoteConnection.Register(m_emailaddress, m_firstname, m_lastname, m_countryname, m_countryid, activation_code, m_bConnectedfromSonic, m_serialTLA);
            D3DApp.theApp.RemoteConnection.StartBackgroundRegistration();
        }

        /// <summary>
        /// IsRegistered writes into the fields through ref, so a true result refreshes email,
        /// names, country id and activation code; country name, the terms flag and the serial are
        /// left as they were.
        /// </summary>
        public bool GetUserInfo()
        {
            return D3DApp.theApp.RemoteConnection.IsRegistered(ref m_emailaddress, ref m_firstname, ref m_lastname, ref m_countryid, ref m_activationcode);
        }

        /// <summary>
        /// The one chosen recorder becomes the disc drive for music, picture and video discs alike.
        /// </summary>
        private void SaveDefaultRecorder()
        {
            SettingArgu.GeneralSetting_MusicDisc_DiscDriver = m_defaultrecorder;
            SettingArgu.GeneralSetting_PictureDisc_DiscDriver = m_defaultrecorder;
            SettingArgu.GeneralSetting_VideoDisc_DiscDriver = m_defaultrecorder;
        }

        /// <summary>
        /// Mode 0 removes the DMX auto-start entry, mode 1 writes it, and any other value leaves
        /// the Run key untouched while still saving the three settings.
        /// </summary>
        private void SaveGeneralSetting()
        {
            SettingArgu.GeneralSetting_StartMode = m_startupmode;
            SettingArgu.GeneralSetting_WinState = m_appearance;
            SettingArgu.GeneralSetting_ShutDownMode = m_exitmode;

            switch (m_startupmode)
            {
                case 0:
                    {
                        const String registryPath = "Software\\Microsoft\\Windows\\CurrentVersion\\Run";
                        Microsoft.Win32.RegistryKey myKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(registryPath, true);
                        // A missing Run key means there is no entry to remove, so the method
                        // simply returns.
                        if (myKey == null)
                        {
                            return;
                        }
                        try
                        {
                            // DeleteValue throws when the value does not exist, which is why the
                            // exception is ignored.
                            myKey.DeleteValue("DMX");
                        }
                        catch
                        {
                           //Do nothing here
                        }
                    }
                    break;
                case 1:
                    {
                        const String registryPath = "Software\\Microsoft\\Windows\\CurrentVersion\\Run";
                        Microsoft.Win32.RegistryKey myKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(registryPath, true);
                        // Unlike mode 0, a missing Run key is created here so the entry can be
                        // written.
                        if (myKey == null)
                        {
                            myKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(registryPath);
                        }
                        // The executable path is quoted so spaces survive; a start-up folder such
                        // as C:\App gives "C:\App\DMX.exe" -sys.
                        String startPath = "\"" + System.IO.Path.Combine(Application.StartupPath, "DMX.exe") + "\" -sys";
                        myKey.SetValue("DMX", startPath);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Recorder choice is saved before the general settings; SaveGeneralSetting may return
        /// early, but only after it has stored the three values.
        /// </summary>
        public void SaveStartUpSetting()
        {
            SaveDefaultRecorder();
            SaveGeneralSetting();
        }
        
        public void SaveUserInfoToServer()
        {
          SaveUserInfo();

          // if user clicks on skip, and later on registers via server.  this ensures that the skip mechanism is removed.
          SettingArgu.RemainderUserToRegister = false;
        }

     

    }
	/// <summary>
	/// Summary description for StartUpWizard.
	/// </summary>
	public class StartUpWizard : CommonUIManaged.UIObjects.Wizard
	{

        /// <summary>
        /// Number of steps held by the base wizard; UpdateWizardUI shows two fewer than this in the
        /// step text.
        /// </summary>
        public int TotalStep
        {
            get
            {
                return m_nTotalStep;
            }
        }
        
        public CommonUIManaged.UIObjects.Button nextbutton = null;
        public CommonUIManaged.UIObjects.Button stopbutton = null;
        public CommonUIManaged.UIObjects.Text subtitle = null;
        public CommonUIManaged.UIObjects.Text complete = null;
        public CommonUIManaged.UIObjects.Text diysubtitle = null;
        public CommonUIManaged.UIObjects.Button cancelbutton = null;
        public CommonUIManaged.UIObjects.Button skipbutton = null;
        public CommonUIManaged.UIObjects.Button finishbutton = null;

        /// <summary>
        /// Created with the wizard; StartPreload fills and runs it, and cancel, skip and finish
        /// cancel it or wait on it.
        /// </summary>
        private AssetPreloadManager mPreloadManager = new AssetPreloadManager();

        StartUpSession StartUpInfo;
        /// <summary>
        /// Backing field of OpenUserProfilePage; nothing else in this file reads or writes it.
        /// </summary>
        private bool _bBackFromHtml = false;

        /// <summary>
        /// Autorun handling is suppressed while the wizard exists; Destroy restores it.
        /// </summary>
        public StartUpWizard(CommonUIManaged.UIObjects.UIObject parent, System.Xml.XmlNode node, int iAssembly)
            : base(parent, node, iAssembly)
        {
            DMXApp.theDMXApp.IgnoreAutorun = true;
        }

        protected override void CancelWizard()
        {
         
            BackManager.theBackManager.BackToLast();
        }

        protected override void Destroy()
        {
            DMXApp.theDMXApp.IgnoreAutorun = false;
            base.Destroy();
        }

        /// <summary>
        /// Yields null when the activated pane is not a StartUpWizard.
        /// </summary>
        public static StartUpWizard GetWizard(int iAssembly)
        {
            CommonUIManaged.UIObjects.Pane newpane = D3DApp.theApp.SetActivePanePlugin("StartUpWizard.xml", iAssembly);
			return newpane as StartUpWizard;
        }

        /// <summary>
        /// Splits on backslashes and drops the first character of each piece, so an input such as
        /// "*.mp3\*.wma" yields ".mp3" and ".wma".
        /// </summary>
        private StringCollection FetchFilters(String filters)
        {
            StringCollection result = new StringCollection();

            char[] charseperator = new char[1];
            charseperator[0] = '\\';

            string[] sub = null;

            // An empty piece, as from a trailing backslash, has no first character, and
            // Substring(1) on it throws.
            sub = filters.Split(charseperator, filters.Length);
            foreach (String filter in sub)
            {
                result.Add(filter.Substring(1));
            }

            return result;
        }

        /// <summary>
        /// Sets the RunRegApp flag under the machine key on every call, then, only on a first run,
        /// queues and starts the three preloaders.
        /// </summary>
        public void StartPreload()
        {
            const String registryPath = "Software\\Fabrikam\\Registration\\DMX";
            Microsoft.Win32.RegistryKey myKey;
            try
            {
                // Opening for writing can fail without rights; only SecurityException is caught,
                // other exceptions reach the caller.
                myKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(registryPath,true);
                if (myKey != null)
                {
                    myKey.SetValue("RunRegApp", 1);
                }
            }
            catch (System.Security.SecurityException)
            {
               
            }

            if (SettingArgu.bFirstRun == false)
            {
                return;
            }
            // Only on the first run
            String path = SettingArgu.BuildSetting_InstallDir;
            // The trailing separator lets the sample folder names below be appended directly.
            if (!path.EndsWith("\\"))
            {
                path += "\\";
            }

            // Make the install folder writable
            AccessRightApi.AccessRight.AddAccessRights(SettingArgu.BuildSetting_InstallDir, "Everyone", 0x10000000u);

            String mymusicpath;

            StringCollection folders = new StringCollection();
            folders.Add(FileBrowser.SharedPictures_Path);
            folders.Add(path + "Sample Content\\Pictures");

            mymusicpath = System.Environment.GetFolderPath(Environment.SpecialFolder.MyMusic);
            StringCollection folders1 = new StringCollection();
            folders1.Add(mymusicpath);
            folders1.Add(FileBrowser.SharedMusic_Path);
            folders1.Add(path + "Sample Content\\Music");

            StringCollection folders2 = new StringCollection();
            folders2.Add(path + "Sample Content\\Movies\\Contoso Experience.mpg");

            
            //StartPreload
            if (null == D3DApp.AudioPlayer)
            {
                D3DApp.AudioPlayer = new AudioPlayer();
                (D3DApp.theApp.View as App.DMXView).RegisterAudioPlayer();
            }

            // Music is gathered from My Music, the shared music folder and the installed samples,
            // filtered by the extensions read from resources.
            MusicPreloader musicPreloader =
                new MusicPreloader(folders1,
                new StringCollection(),
                FetchFilters(ResourceManager.theResourceManager.GetString(this.Assembly, "music.files.extensions")),256000);

            FileCopyPreloader picturePreloader =
                new FileCopyPreloader(folders,
                new StringCollection(),
                FetchFilters(ResourceManager.theResourceManager.GetString(this.Assembly, "picture.files.extensions")),
                System.Environment.GetFolderPath(Environment.SpecialFolder.MyPictures),0);

            // Unlike the other two, this preloader gets an empty first collection and the single
            // sample video path in the second, with the movie home directory as its target.
            FileCopyPreloader videoPreloader =
                new FileCopyPreloader(new StringCollection(),
                folders2,
                 FetchFilters(ResourceManager.theResourceManager.GetString(this.Assembly, "video.files.extensions")),
                 SettingArgu.MovieSetting_General_HomeDirectory,0);

            mPreloadManager.AddPreloader(musicPreloader);
            mPreloadManager.AddPreloader(picturePreloader);
            mPreloadManager.AddPreloader(videoPreloader);
            
            // Preloading runs while the wizard pages are shown; OnFinish waits for it and the
            // cancel paths stop it.
            mPreloadManager.Run();

           
           
        }

        /// <summary>
        /// On a later run, listeners get OnWizardFinished with true before the wizard closes; on a
        /// first run, cancelling shuts the whole application down after preloads are cancelled.
        /// </summary>
        protected override void OnCancel(Object sender, EventArgs e)
        {
            if (SettingArgu.bFirstRun == false)
            {
                //Fast up showEditControl
                if (OnWizardFinished != null)
                {
                    OnWizardFinished(this, true);
                }
            }
            base.OnCancel(sender, e);

            mPreloadManager.Cancel();
            if (SettingArgu.bFirstRun == true)
            {
                Application.Exit();
            }
        }

        /// <summary>
        /// Returns false and leaves the session untouched when no recordable drive is found;
        /// otherwise the drive list is stored in the session for the recorder page.
        /// </summary>
        public bool bHaveRecorders()
        {
            StringCollection discdrivers = new StringCollection();
            discdrivers = SettingArgu.GetRecordDrivers();
            if (discdrivers.Count == 0)
            {
                return false;
            }

            StartUpInfo = Session as StartUpSession;
            StartUpInfo.FillRecorderInfo(discdrivers);

            return true;
        }

        /// <summary>
        /// Each control is looked up only while its field is still null, so repeated loads keep the
        /// same objects.
        /// </summary>
        public override void Loaded()
        {
            base.Loaded();
            //Set the Pane background
            CommonUIManaged.UIObjects.Bitmap imageBackground =
                Children["background"] as CommonUIManaged.UIObjects.Bitmap;
            if (imageBackground != null)
            {
                D3DApp.theApp.View.SetBackground(imageBackground.Texture, imageBackground.ImageName, imageBackground.Assembly);
            }
            if (nextbutton == null)
            {
                nextbutton = m_children["next.button"] as CommonUIManaged.UIObjects.Button;
            }

            if (stopbutton == null)
            {
                stopbutton = m_children["stop.button"] as CommonUIManaged.UIObjects.Button;
            }

            if (cancelbutton == null)
            {
                cancelbutton = m_children["cancel.button"] as CommonUIManaged.UIObjects.Button;
            }

            if (skipbutton == null)
            {
                skipbutton = m_children["skip.button"] as CommonUIManaged.UIObjects.Button;
                // The skip handler is attached only on the first lookup, so repeated loads do not
                // add it twice.
                skipbutton.Click += new EventHandler(OnSkipButton);
            }

            if (subtitle == null)
            {
                subtitle = m_children["subtitle.text"] as CommonUIManaged.UIObjects.Text;
            }

            if (complete == null)
            {
                complete = m_children["complete.text"] as CommonUIManaged.UIObjects.Text;
            }

            if (diysubtitle == null)
            {
                diysubtitle = m_children["diysubtilte.text"] as CommonUIManaged.UIObjects.Text;
            }
        }

        /// <summary>
        /// With forced registration, the user must register or the application exits; otherwise
        /// skipping records a reminder choice on a first run and closes the wizard.
        /// </summary>
        protected void OnSkipButton(Object o, EventArgs e)
        {
            String message = ResourceManager.theResourceManager.GetString(this.Assembly, "wizard.forceregister.dialog.content");
            String caption = ResourceManager.theResourceManager.GetString(this.Assembly, "wizard.forceregister.dialog.caption");
            String registerbutton = ResourceManager.theResourceManager.GetString(this.Assembly, "wizard.forceregister.dialog.registerbutton");
            String cancelbutton = ResourceManager.theResourceManager.GetString(this.Assembly, "wizard.forceregister.dialog.cancelbutton");
            if (D3DApp.theApp.IsRegistrationForced)
            {
                MessageBox forceRegistration =
                     new MessageBox(message,
                     caption,
                     MessageBox.DMXMessageBoxButtons.RegisterCancelButton,
                     null,
                     200);
                forceRegistration.SetButtonText(MessageBox.DMXMessageBoxButtons.RegisterButton, registerbutton);
                forceRegistration.SetButtonText(MessageBox.DMXMessageBoxButtons.CancelButton, cancelbutton);
                DialogResult dr = forceRegistration.Show();
                // Choosing register leaves the wizard open; any other answer cancels and exits,
                // and the finally block exits even if cancelling throws.
                if (dr != DialogResult.OK)
                {
                    try
                    {
                        base.OnCancel(o, e);
                        mPreloadManager.Cancel();
                    }
                    catch
                    {
                    }
                    finally
                    {
                        Application.Exit();
                    }
                }
            }
            else
            {
                // Disable skip and use higher re-call mechanism
                if (SettingArgu.bFirstRun)
                {
                    String text = ResourceManager.theResourceManager.GetString(this.Assembly, "wizard.startup.skip.dialog.text");
                    String button1 = ResourceManager.theResourceManager.GetString(this.Assembly, "wizard.startup.skip.dialog.button1");
                    String button2 = ResourceManager.theResourceManager.GetString(this.Assembly, "wizard.startup.skip.dialog.button2");

                    MessageBox messageBox = new MessageBox(text, caption, MessageBox.DMXMessageBoxButtons.RegisterCancelButton, null, 200);

                    messageBox.SetButtonText(MessageBox.DMXMessageBoxButtons.RegisterButton, button1);
                    messageBox.SetButtonText(MessageBox.DMXMessageBoxButtons.CancelButton, button2);

                    // OK turns on the later registration reminder, any other answer turns it off.
                    if (messageBox.Show() == DialogResult.OK)
                    {

                        SettingArgu.RemainderUserToRegister = true;
                    }
                    else
                    {
                        SettingArgu.RemainderUserToRegister = false;
                    }
                }

                // The register view is switched on and the first-run flag cleared before leaving,
                // so a later cancel follows the non-first-run path.
                VelmeNix.App.DMXView theView = (global::DMXApp.theDMXApp.View as VelmeNix.App.DMXView);
                theView.SetRegisterViewState(true);
                SettingArgu.bFirstRun = false;
                CancelWizard();
            }
        }

        /// <summary>
        /// Skip and cancel visibility follow the current page's flags after the base class has set
        /// the other buttons.
        /// </summary>
        protected override void UpdateButtonsState()
        {
            base.UpdateButtonsState();

            skipbutton.Visible = CurrentPage.SkipVisible;
            cancelbutton.Visible = CurrentPage.CancelVisible;
        }

        protected override void UpdateWizardUI()
        {
            // The total excludes two steps from the displayed count; with six steps, "[t]" in the
            // step text becomes 4.
            int realstep = m_nTotalStep - 2;

            m_strStep = ResourceManager.theResourceManager.GetString(this.Assembly, "step.text");
            m_strStep = m_strStep.Replace("[t]", realstep.ToString());

            base.UpdateWizardUI();

            // On the final step the normal and custom subtitles are hidden and the completion text
            // shown instead.
            if (CurrentPage.Step == m_nTotalStep && m_nTotalStep > 0)
            {
                subtitle.Visible = false;
                diysubtitle.Visible = false;
                complete.Visible = true;
            }
        }

        /// <summary>
        /// The step text is rebuilt after base.AddSteps, so it uses m_nTotalStep as that call
        /// leaves it.
        /// </summary>
        public override void AddSteps(StringCollection xmlList, int iAssembly)
        {
            base.AddSteps(xmlList, iAssembly);

            int realstep = m_nTotalStep - 2;

            m_strStep = ResourceManager.theResourceManager.GetString(this.Assembly, "step.text");
            m_strStep = m_strStep.Replace("[t]", realstep.ToString());
        }

        /// <summary>
        /// The argument is a resource key, not display text; the looked-up string replaces the
        /// standard subtitle in the custom one.
        /// </summary>
        public void SetSubtitleText(String text)
        {
            subtitle.Visible = false;
            diysubtitle.Visible = true;
            String stext = ResourceManager.theResourceManager.GetString(this.Assembly, text);
            diysubtitle.Name = stext;
        }

        /// <summary>
        /// Public, event-handler-shaped entry to the protected OnNext, so pages can advance the
        /// wizard.
        /// </summary>
        public void NextAction(Object o, EventArgs e)
        {
            OnNext(o, e);
        }

        /// <summary>
        /// A page that rejects Next keeps the wizard open; otherwise the page's ExtraAction value
        /// goes to listeners as the sync flag.
        /// </summary>
        protected override void OnFinish(Object sender, EventArgs e)
        {
            if (CurrentPage.Next() == false)
            {
                return;
            }

            Boolean bsync = CurrentPage.ExtraAction;
            // Notify
            if (OnWizardFinished != null)
            {
                OnWizardFinished(this, bsync);
            }

            // The wizard is left before waiting, so WaitToFinish blocks only after the user has
            // moved on.
            CancelWizard();

            mPreloadManager.WaitToFinish();

        }

        /// <summary>
        /// Registration view state is turned off while the wizard is active; skipping turns it back
        /// on.
        /// </summary>
        public override void OnActivate()
        {
            base.OnActivate();
            VelmeNix.App.DMXView theView = (global::DMXApp.theDMXApp.View as VelmeNix.App.DMXView);
            if (theView != null)
            {
                theView.SetRegisterViewState(false);
            }
 
        }

        /// <summary>
        /// Resizing is handed entirely to the current page; Shrink below does the same.
        /// </summary>
        public override void Enlarge(System.Drawing.Rectangle rect)
        {
            CurrentPage.Enlarge(rect);
        }

        public override void Shrink(System.Drawing.Rectangle rect)
        {
            CurrentPage.Shrink(rect);
        }

        public  bool OpenUserProfilePage
        { 
            get{return _bBackFromHtml;}
            set{_bBackFromHtml = value; }
        }


    }
}
