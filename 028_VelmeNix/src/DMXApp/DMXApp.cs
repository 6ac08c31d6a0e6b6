/*
 * Hosts the media-center window: it extends the Direct3D application form, builds the skin
 * resources, playback services and plugin host in its constructor, and routes Windows messages to
 * the view, panes and player in WndProc. Command-line arguments are parsed at construction but
 * acted on only after the form is first activated, when a private message is posted back to the
 * window and handled in WndProc. Media arrival comes either through the autorun handler or a
 * drive-name message, and both are gated by m_bIgnoreAutoRun, InProgress and a visible message
 * box. It also tracks which monitor holds the window so a device change can be requested, copies
 * sample content on the first graphics init, and checks for updates on a worker thread.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Threading;
using System.Runtime.InteropServices;
using Microsoft.Win32;

using CommonUIManaged;
using CommonUIManaged.UIObjects;
using CommonUIManaged.Engine;
using CommonUIManaged.Utility;
using static CommonUIManaged.UIObjects.ScrollBar;
using CommonUIManaged.Utility.InputToolKit;

using VelmeNix.App;
using VelmeNix.Panes;
using VelmeNix.Plugin;

using AutoRunHandler;

/// <summary>
/// Summary description for CommonUIApp.
/// </summary>
public class DMXApp: CommonUIManaged.D3DApp
{
	/// <summary>
	/// A private window message this form posts to itself on first activation. WndProc answers it
	/// by running ImplementCommandline, so the command line is acted on only once the window is
	/// ready.
	/// </summary>
	private const int WM_USER_IMPLEMENTCMDLINE = 1044;

	/// <summary>
	/// Direction set by the arrow-key handlers. Each key sets one component to +1 or -1 while it is
	/// held, and key-up clears that component back to 0.
	/// </summary>
	private System.Drawing.Point destination;
	protected DMXPluginApp m_dmxPluginApp=null;
	/// <summary>
	/// Created lazily in WndProc from the first message that matches none of the earlier branches.
	/// Until then autorun messages cannot be recognised, and InitializeGraphics sets its support
	/// flags only if it already exists.
	/// </summary>
	private AutoRunHandler.AutoRunHandler m_AutoRunHandler = null;
	/// <summary>
	/// When true, autorun requests, the drive-arrival message and the command-line launch are all
	/// ignored.
	/// </summary>
	private bool m_bIgnoreAutoRun = false;

	/// <summary>
	/// Assigned at the very start of the constructor, so theDMXApp is already non-null while the
	/// services below it are built.
	/// </summary>
	private static DMXApp app;
	/// <summary>
	/// Monitor list taken at construction and refreshed in ChangeDevice. ScreenIndex indexes into
	/// it.
	/// </summary>
	private Screen[] screens;
	/// <summary>
	/// The monitor the window was on at the last check. TestFormMoved and CheckDeviceChanged
	/// compare the window's current screen against it.
	/// </summary>
	private Screen cur_scr;

	public bool m_bCheckWMPVersionSucceed = true;
	
	public override bool IsCurrentScreenPrimary()
	{
		// Reads the cached screens array, so the answer reflects the monitor set from construction
		// or the last ChangeDevice, not a fresh enumeration.
		return screens[ScreenIndex].Primary;
	}

	public static DMXApp theDMXApp
	{
		get
		{
			return app;
		}
	}//=====================================================

	public DMXApp(string[] args)
	{
		app = this;
		// The language is resolved before the skin is loaded because it is passed to the resource
		// manager.
		Language = DMXSystemUtils.GetLocaleFromLanguageID();
		new ResourceManager(@".\Skin\DMX.skn", Language);
		RemoteConnection = new ConnectionManager(SettingArgu.RegistryLocalMachinePath, string.Empty);
		PlaySource = new PlaySourceControl();
		AudioPlayer = new AudioPlayer();
		m_dmxPluginApp = new DMXPluginApp(args);
		PluginApp = m_dmxPluginApp;
		// Runs after the plugin host exists. It only stores the launch target and command text,
		// which ImplementCommandline uses later.
		GetCommandLine(args);
		// Snapshot of the monitors. cur_scr starts as the one ScreenIndex selects.
		screens = Screen.AllScreens;
		cur_scr = screens[ScreenIndex];
	}


	public override bool DialogActived
	{
		set
		{
			// While a dialog is active the cursor is forced visible. When the dialog closes, the
			// view's own cursor state is restored, and this step is skipped if the view is not a
			// DMXView.
			base.DialogActived = value;
			if(m_bDialogActived)
			{
				CommonUIManaged.Utility.InputToolKit.Cursor.ShowCursor();
			}
			else
			{
				{
					DMXView view = m_view as DMXView;
					if (view != null)
					{
						CommonUIManaged.Utility.InputToolKit.Cursor.SetCursorCurState(view.CursorState);
					}
				}
			}
		}

		get
		{
			return base.DialogActived;
		}
	}

	public override bool IgnoreAutorun
	{
		 set
		{
			m_bIgnoreAutoRun = value;
		}
	}

	public DMXPluginApp DMXPluginApp
	{
		get
		{
			return m_dmxPluginApp;
		}
		set
		{
			m_dmxPluginApp = value;
		}
	}//================================================================
	
	protected override void Dispose( bool b )
	{
		base.Dispose( b );    // Dispose in base class
	}

	/// <summary>
	/// The first argument names what to launch, and the remaining arguments are appended to
	/// m_pluginCommand, each followed by a space. After each append, one trailing double quote is
	/// stripped from the running text. For example, args {"/DVD", "E:"} append "E: " to
	/// m_pluginCommand. With no arguments, neither field is touched.
	/// </summary>
	public void GetCommandLine(string[] args)
	{
		if(args.Length>0)
		{
			if(args.Length>=1)
				m_pluginToLaunch = args[0];
		

			if(args.Length >= 2) 
			{
				for(int i=1;i<args.Length;i++)
				{
					m_pluginCommand +=args[i];
					if(((m_pluginCommand.Substring(m_pluginCommand.Length-1,1).Equals("\""))))
						m_pluginCommand = m_pluginCommand.Remove(m_pluginCommand.Length-1,1);
					m_pluginCommand +=" ";
				}
			}
		}

	}

	/// <summary>
	/// Acts only on an autorun type with the 4 or 256 bit set. When the follow-me pane and the
	/// player exist, playing audio makes the request be dropped, and paused audio is resumed
	/// through the follow-me pane instead of starting new media. Otherwise, unless autorun is
	/// ignored, the view is asked to launch "Play &lt;path&gt;". bret is never set, so the result
	/// is false on every path.
	/// </summary>
	public bool OnAutoRunRequest(string path,uint type,string label, uint serialNo)
	{
		bool bret=false;

		if( ((type & 4u) > 0) || ((type & 256u) > 0))
		{
			if((D3DApp.theApp.View.DMXFollowMePane != null) && (D3DApp.AudioPlayer != null))
			{
				if(D3DApp.AudioPlayer.IsPlaying() == true)
				{
					return bret;
				}
				else if(D3DApp.AudioPlayer.IsPaused() == true)
				{
					// for operation of the playing... paused 
					IDMXFollowMe followme = D3DApp.theApp.View.DMXFollowMePane as IDMXFollowMe;
					if(followme != null)
					{
						followme.MakePlay();
					}

					return bret;
				}
			}


			if(m_bIgnoreAutoRun == true)
			{
				return bret;
			}
			
			DMXView view = m_view as DMXView;
			if (view != null)
			{
				string launchItem = string.Format("Play {0}", path);
				view.LaunchMusic(launchItem);
			}
		}

		return bret;

	}//=================================================================================

	private void OnPrivateKeyDown(object sender, KeyEventArgs e)
	{
		switch(e.KeyCode)
		{
			case Keys.Up:
				destination.X = +1;
				break; 

			case Keys.Down:
				destination.X = -1;
				break;

			case Keys.Left:
				destination.Y = +1;
				break;

			case Keys.Right:
				destination.Y = -1;
				break;

			default:
				break;
		}
	}//========================================

	private void OnPrivateKeyUp(object sender, KeyEventArgs e)
	{
		switch(e.KeyCode)
		{
			case Keys.Up:
			case Keys.Down:
				destination.X = 0;
				break;

			case Keys.Left:
			case Keys.Right:
				destination.Y = 0;
				break; 
			
			default:
				break;
		}
	}//=======================================================================


	protected override void InitializeComponent()
	{	
		System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DMXApp));
	}

	private void DMXApp_Load(object sender, System.EventArgs e)
	{
	
	}

	
	protected override CommonUIManaged.UIObjects.View CreateView()
	{
		// Builds the view from View.xml in the first loaded skin. The result is null if the built
		// object is not a DMXView.
		DMXView view = ResourceManager.theResourceManager[0].CreateObjectFromFile((UIObject)null, "View.xml") as DMXView;
		return view;
	}


	/// <summary>
	/// Collects every SettingItem whose CategoryID matches, across all setting categories, keeping
	/// their order and skipping categories with no items. The result is an empty list when nothing
	/// matches.
	/// </summary>
	public virtual System.Collections.ArrayList GetSettings(CommonUIManaged.Engine.Category.CategoryID category)
	{
		
		System.Collections.ArrayList alSettings = new ArrayList(); 

		foreach(SettingCategory sc in DMXPluginApp.Settings)
		if(sc.SettingItems != null)
		foreach(SettingItem si in sc.SettingItems)
		{
			if(si.CategoryID == category)
			{
				alSettings.Add(si);
			}
		}
		return alSettings;
	}


	/// <summary>
	/// Builds the General category from its fixed items plus two optional entries: Customize, which
	/// is skipped for the cine player, and Media Location, which is added when any movie, music or
	/// picture plugin exists. The category is then appended to Settings ahead of the plugins' own
	/// categories. Each call appends another General category, so calling it twice leaves two.
	/// </summary>
	public void AddSettings()
	{
		/////////////////////////////////////
		//General
		string sGeneral = ResourceManager.theResourceManager.GetString((int)CommonUIManaged.Engine.Category.CategoryID.General,"settings.general");
		SettingCategory scatGeneral    = new SettingCategory(sGeneral);
		scatGeneral.CategoryID = CommonUIManaged.Engine.Category.CategoryID.General;

		//-----------------------------------------------
		//General.GeneralApp
		string sGeneralApp = ResourceManager.theResourceManager.GetString((int)CommonUIManaged.Engine.Category.CategoryID.General,"settings.general.generalapp");
		SettingItem settingitemGeneralApp = new SettingItem(0,"GeneralSettingApp.xml",
			sGeneralApp,
			null,
			"folder.jpg",CommonUIManaged.Engine.Category.CategoryID.General);
		scatGeneral.AddSettingItem(settingitemGeneralApp);

		//-----------------------------------------------
		//General.Online
		string sGeneralOnline = ResourceManager.theResourceManager.GetString((int)CommonUIManaged.Engine.Category.CategoryID.General,"settings.general.online");
		SettingItem settingitemGeneralOnline = new SettingItem(0,"GeneralSettingOnline.xml",
			sGeneralOnline,
			null,
			"folder.jpg",CommonUIManaged.Engine.Category.CategoryID.General);
		scatGeneral.AddSettingItem(settingitemGeneralOnline);

		//-----------------------------------------------
		//General.Customize
		if(!theDMXApp.DMXPluginApp.bCinePlayer())
		{
			string sGeneralCustomize = ResourceManager.theResourceManager.GetString((int)CommonUIManaged.Engine.Category.CategoryID.General,"settings.general.customize");
			SettingItem settingitemGeneralCustomize = new SettingItem(0,"GeneralSettingCustomize.xml",
				sGeneralCustomize,
				null,
				"folder.jpg",CommonUIManaged.Engine.Category.CategoryID.General);
			scatGeneral.AddSettingItem(settingitemGeneralCustomize);
		}

		//General.Media Location
		if(theDMXApp.DMXPluginApp.WithMoviePlugin() ||
			theDMXApp.DMXPluginApp.WithMusicPlugin() ||
			theDMXApp.DMXPluginApp.WithPicturePlugin())
		{
			string sGeneralLocation = ResourceManager.theResourceManager.GetString((int)CommonUIManaged.Engine.Category.CategoryID.General,"settings.location");
			SettingItem settingitemGeneralLocation = new SettingItem(0,"GeneralSettingLocation.xml",
				sGeneralLocation,
				null,
				"folder.jpg",CommonUIManaged.Engine.Category.CategoryID.General);
			scatGeneral.AddSettingItem(settingitemGeneralLocation);
		}

		//General.Wizard
		string sGeneralWizard = ResourceManager.theResourceManager.GetString((int)CommonUIManaged.Engine.Category.CategoryID.General,"settings.general.wizard");
		SettingItem settingitemGeneralWizard = new SettingItem(0,"GeneralSettingWizard.xml",
			sGeneralWizard,
			null,
			"folder.jpg",CommonUIManaged.Engine.Category.CategoryID.General);
		scatGeneral.AddSettingItem(settingitemGeneralWizard);
		DMXPluginApp.Settings.Add(scatGeneral);


		System.Collections.ArrayList pluginSettings = DMXPluginApp.GetPluginsSettings();
		if(pluginSettings != null)
		{
			DMXPluginApp.Settings.AddRange(pluginSettings);
		}

	}//===============================================================

	/// <summary>
	/// Messages pass through two independent else-if chains and then reach base.WndProc. A branch
	/// that returns early keeps the message from the base handler.
	/// </summary>
	protected override void  WndProc(ref Message m)
	{
		// Done on every message, so the size entry of the system menu stays disabled.
		IntPtr hMenu = WindowsOperation.GetSystemMenu(this.Handle,0);
		if(hMenu != IntPtr.Zero)
		{
			//Grey out "size" in the system menu
			WindowsOperation.EnableMenuItem(hMenu, 0xF000, 1);
		}


		// Forwarded to the player only when it is a BasicPlayer. The message still falls through
		// to the chains below.
		if(m.Msg == 5123 && player != null)
		{
			BasicPlayer basicplayer = player as BasicPlayer;
			if(basicplayer != null)
				basicplayer.PostPlayerStateChange();
		}


		if(m.Msg == 976 || m.Msg == 977 || m.Msg == 1058)
		{
			UpdateVolumeButtons();
		}
		else if(m.Msg == 1027)
		{
			// Ignored while the first Direct3D device is still being created. Any exception from
			// Enlarge is swallowed so message handling continues.
			if(c_bFirstTimeDeviceCreate)
				return;
		
			DMXView dmxView = theDMXApp.View as DMXView;
			try
			{
				dmxView.Enlarge();
			}
			catch{}
		}
		else if(m.Msg == 0x007E) // WM_DISPLAYCHANGE
		{
			// A display change can leave the window on a different monitor, so the same screen
			// check used for a form move is run.
			TestFormMoved(this, null);
		}
		else if(m_AutoRunHandler != null)
		{
			// Once the handler exists, every message not caught by the earlier branches lands here
			// and is compared with the handler's message id.
			if((m.Msg == m_AutoRunHandler.Message))
			{

				if(
					InProgress == false &&
					m_bIgnoreAutoRun != true &&
					m_view.MessageBoxPane.Visible != true)
				{
					OnAutoRunRequest(m_AutoRunHandler.Path, m_AutoRunHandler.Type, m_AutoRunHandler.Label, m_AutoRunHandler.SerialNumber);
				}
			}
		}
		else
		{
			// Reached only while no handler exists, so the handler is built once, from the first
			// such message's window handle.
			m_AutoRunHandler = new AutoRunHandler.AutoRunHandler(m.HWnd);
		}			


		if(m.Msg == 1030)
		{
			PlaybackPane playback = View.CurrentPane as PlaybackPane;
			if(playback != null)
				playback.CPRMEventsControl(m.WParam.ToInt32());
		}

		else if(m.Msg == 1033)
		{
			// The drive name arrives as an unmanaged Unicode string in LParam and is freed here.
			// The sender must therefore allocate it from the HGlobal heap and must not touch it
			// after posting.
			string dvdirve = Marshal.PtrToStringUni(m.LParam);
			Marshal.FreeHGlobal(m.LParam);


			// Auto-play needs the DVD AutoPlay option to be 0, as well as the same idle conditions
			// as autorun. If the follow-me pane is visible, the disc is handed to the current pane
			// only when that pane is not follow-me itself, with a wait cursor that is restored in
			// finally. When follow-me is current, nothing happens. Otherwise the view launches
			// "View <drive>".
			if(
				InProgress == false &&
				m_bIgnoreAutoRun != true &&
				m_view.MessageBoxPane.Visible != true &&
				CommonUIManaged.Utility.SettingArgu.DVDSetting_Option_AutoPlay == 0)
			{
				Pane followme = CommonUIManaged.D3DApp.theApp.View.DMXFollowMePane;

				if(followme != null && followme.Visible)
				{
					if(!CommonUIManaged.D3DApp.theApp.View.CurrentPane.Equals(followme))
					{
						IAutoPlaybackDVD autoDvd = CommonUIManaged.D3DApp.theApp.View.CurrentPane as IAutoPlaybackDVD;
						try
						{
							((System.Windows.Forms.Control)CommonUIManaged.D3DApp.theApp).Cursor = System.Windows.Forms.Cursors.WaitCursor;
							autoDvd.AutoPlaybackDVD(dvdirve);
						}
						finally{((System.Windows.Forms.Control)CommonUIManaged.D3DApp.theApp).Cursor = System.Windows.Forms.Cursors.Default;}
					}
				}
				else
				{
					DMXView view = m_view as DMXView;
					if (view != null)
					{
						string launchItem = string.Format("View {0}", dvdirve);
						view.LaunchDVD(launchItem);
					}
				}
			}
		}
		else if(m.Msg == WM_USER_IMPLEMENTCMDLINE)
		{
			ImplementCommandline();
		}
		// a pane left something to play (My Videos after a file import with "play")
		else if(m.Msg == 1045)
		{
			PlayImpl impl = View.CurrentPane as PlayImpl;
			if(impl != null)
				impl.ImplCommit();
		}
		// Paint ControlPane after App has been launched
		else if(m.Msg == 1046)
		{
			DMXView dmxView = m_view as DMXView;
			if (dmxView != null)
			{
				dmxView.ControlPane.SetPlayerButtonStatus();
			}
		}
		else if(m.Msg == 1047)
		{
			DMXView dmxView = m_view as DMXView;
			if (dmxView != null)
			{
				dmxView.ControlPane.OnTime(m.WParam.ToInt32(), m.LParam.ToInt32());
				MouseActivity = true;
			}
		
		}
		else if(m.Msg == 1048)
		{
			// Same ownership rule as the drive message above. A nonzero WParam is passed on as
			// true.
			string name = Marshal.PtrToStringUni(m.LParam);
			Marshal.FreeHGlobal(m.LParam);
			CommonUIManaged.D3DApp.theApp.PlaySource.DriverChanged(name,  m.WParam.ToInt32() != 0);
		}
		else if(m.Msg == 1049)
		{
			DMXView dmxView =  m_view as DMXView;
			dmxView.DefaultPlaybackPane.EnabelHomeButtons(true);
		}
		else if(m.Msg == 1056)
		{
			DMXView dmxView =  m_view as DMXView;
			// Negative WParam values are ignored.
			if(dmxView != null && m.WParam.ToInt32() >= 0)
			{
				dmxView.DefaultPlaybackPane.ShowPlaylist(m.WParam.ToInt32());
			}
		}
		else if (m.Msg == 0x0112) // WM_SYSCOMMAND
		{
			// Windows uses the low four bits of a system-command value internally, so they are
			// cleared before comparing. For example, 0xF012 becomes 0xF010 and counts as a move.
			int curmsgresult = (int)m.WParam;
			int curmsg = curmsgresult >> 4 << 4;

			// SC_MINIMIZE, SC_MAXIMIZE, SC_RESTORE, SC_MOVE
			if(curmsg == 0xF020 || curmsg == 0xF030 || curmsg == 0xF120 || curmsg == 0xF010)
			{
				// Returning without calling base.WndProc swallows minimize, maximize, restore and
				// move while a dialog or message box is shown.
				if(DialogActived || View.ShowMessageBoxFrm)
					return;
			}
		}
		else if(m.Msg == 0x0010) // WM_CLOSE
		{
			// Closing is refused the same way while a dialog or message box is shown.
			if(DialogActived || View.ShowMessageBoxFrm)
				return;
		}
		else if(m.Msg == 1057)
		{
			D3DApp.theApp.PlaySource.PromptSourceChange();
		}
		else if(m.Msg == 0x0319) // WM_APPCOMMAND: the remote's (and the media keys') buttons
		{
			// Setting the result to 1 and skipping base.WndProc reports the command as handled, so
			// the default window procedure does not pass it on.
			View.ProcessRemoteMessages((int)(long)m.LParam);
			m.Result = (IntPtr)1;
			return;
		}

		base.WndProc(ref m);
	}//=================================================================
	
	/// <summary>
	/// Does nothing when the view is not a DMXView or has no control pane.
	/// </summary>
	public override void UpdateVolumeButtons()
	{
		DMXView dmxView = theDMXApp.View as DMXView;
		if (dmxView != null)
		{
			ControlPane controlPane = dmxView.ControlPane;
			if (controlPane != null)
			{
				controlPane.UpdateButtonState();
			}
		}
	}
	

	//-----------------------------------------------------------------------

	public override void PrepareForStartUpWizard()
	{
		// Turns off the register view state and blocks DVD auto-launch and the F1 key.
		// FinishStartUpWizard turns the view state back on.
		DMXView pView = View as DMXView;
		pView.SetRegisterViewState(false);
		this.bBlockDVDAutoLaunch = true;
		this.bBlockF1Key = true;
	}


	/// <summary>The first run's start-up wizard (MainClass opens it instead of the default item); its Finish ends the first run.</summary>
	public void LaunchStartUpWizard()
	{
		StartUpWizard startUpWizard = StartUpWizard.GetWizard(0);
		if (startUpWizard != null)
			DMX.Panes.GeneralSettingWizard.StartWizard(startUpWizard, 0, new Wizard.WizardFinishHandler(FinishStartUpWizard));
	}

	/// <summary>
	/// The values returned through ref are discarded. Only the registration flag is returned.
	/// </summary>
	protected override bool IsRegisterd()
	{
		string sBrand = "";
		string sDeviceID = "";
		string sTypeID = "";
		string sGroupTypeID = "";
		string scurVersionID = "";

		return D3DApp.theApp.RemoteConnection.IsRegistered(ref sBrand, ref sDeviceID, ref sTypeID, ref sGroupTypeID, ref scurVersionID);
	}

	//-----------------------------------------------------------------------
	public override bool InitializeGraphics()
	{
		// The post-init steps run only when the base init succeeds, but the sample-content copy
		// below runs either way.
		bool b = base.InitializeGraphics();
		if(b)
		{
			(View as DMXView).DefaultPlaybackPane.UpdateRegisterButtonState();

			cur_scr = screens[ScreenIndex];

			if(m_AutoRunHandler != null)
			{
				m_AutoRunHandler.bSupportMusic = theDMXApp.DMXPluginApp.WithMusicPlugin();
				m_AutoRunHandler.bSupportDVD = !theDMXApp.DMXPluginApp.bNoDVDPlayer();
			}
			D3DApp.GoEvents();

			//Check startup full screen.
			if(CommonUIManaged.Engine.GetSettingValue.StartUpFullScreen)
			{
				this.WindowState = FormWindowState.Maximized;
			}


			//Register the activated event, because we
			//are a static App, and the Form_Load event
			//will not by called
			this.Activated += new EventHandler(DMXAppActivated);
		}



		// Sample content is copied once, and not for the cine player. The flag is set only after
		// all three steps finish, so an exception in one leaves it unset and the copy is tried
		// again on the next init.
		if(!theDMXApp.DMXPluginApp.bCinePlayer())
		{
			//preload the sample contents here.
			if(!CommonUIManaged.Utility.SettingArgu.SampleContentsHasBeenCopied)
			{
				//videos
				this.PreLoad_Contents_Videos();
				//pictures
				this.PreLoad_Contents_Pictures();
				//audios
				this.PreLoad_Contents_Audios();

				CommonUIManaged.Utility.SettingArgu.SampleContentsHasBeenCopied = true;
			}
		} 

		return b;

	}//-------------------------------------------------------------------------


	/// <summary>
	/// Copies the install's sample movie tree into the movies home folder, leaving files already
	/// there untouched.
	/// </summary>
	private void PreLoad_Contents_Videos()
	{
		//copy the default sample videos
		string strMoviesHome = CommonUIManaged.Utility.SettingArgu.MovieSetting_General_HomeDirectory;
		string strInstallDir = CommonUIManaged.Utility.SettingArgu.BuildSetting_InstallDir;

		strInstallDir += @"\Sample Content\Movies\";

		System.IO.DirectoryInfo diSource = new System.IO.DirectoryInfo(strInstallDir);
		helper_copy_folders(diSource, strMoviesHome);

	}

	private void PreLoad_Contents_Pictures()
	{

		string strPicturesHome = CommonUIManaged.Utility.SettingArgu.PictureSetting_General_HomeDirectory;
		string strInstallDir = CommonUIManaged.Utility.SettingArgu.BuildSetting_InstallDir;
		strInstallDir += @"\Sample Content\Pictures\";

		System.IO.DirectoryInfo diSource = new System.IO.DirectoryInfo(strInstallDir);
		helper_copy_folders(diSource, strPicturesHome);

	}

	/// <summary>
	/// Music is not copied. The sample files are added to the media library where they are, with
	/// files in subfolders added before the folder's own files.
	/// </summary>
	private void PreLoad_Contents_Audios()
	{
		string audioContents = 
			CommonUIManaged.Utility.SettingArgu.BuildSetting_InstallDir+ @"\Sample Content\Music\";

		System.Collections.Specialized.StringCollection src = 
			helper_copy_folders(new System.IO.DirectoryInfo(audioContents));

		CommonUIManaged.UIObjects.AudioPlayer audioPlayer = new AudioPlayer();
		foreach(string song in src)
		{
			audioPlayer.AddFileToMediaLibrary(song);

		}
	}

	/// <summary>
	/// Mirrors di into strDestFolder recursively, creating folders as needed and copying only files
	/// whose name is not already present in the target. A missing source does nothing.
	/// </summary>
	private void helper_copy_folders(System.IO.DirectoryInfo di, string strDestFolder)
	{
		if(!di.Exists)
			return;

		if(!System.IO.Directory.Exists(strDestFolder))
		{
			System.IO.Directory.CreateDirectory(strDestFolder);
		}


		//copy files from current dir
		System.IO.FileInfo[] af = di.GetFiles();
		foreach(System.IO.FileInfo fi in af)
		{
			if(!System.IO.File.Exists(strDestFolder+"\\"+fi.Name))
			{
				fi.CopyTo(strDestFolder +"\\"+fi.Name);
			}
			
			
		}

		//copy from subfolders
		System.IO.DirectoryInfo[] asDir = di.GetDirectories();
		foreach(System.IO.DirectoryInfo subdi in asDir)
		{
			
			helper_copy_folders(subdi, strDestFolder + "\\" + subdi.Name);
		}

	}

	/// <summary>
	/// Returns the full paths of all files under di. Each subfolder's files come first, depth
	/// first, followed by the folder's own files. The collection is empty when di does not exist,
	/// and nothing is copied.
	/// </summary>
	private System.Collections.Specialized.StringCollection helper_copy_folders(System.IO.DirectoryInfo di)
	{
		System.Collections.Specialized.StringCollection sc = new System.Collections.Specialized.StringCollection();
		if(!di.Exists)
			return sc;

		System.IO.DirectoryInfo[] asDir = di.GetDirectories();
		foreach(System.IO.DirectoryInfo subdi in asDir)
		{
			System.Collections.Specialized.StringCollection cur_sc = helper_copy_folders(subdi);
			foreach(string file in cur_sc)
			{
				sc.Add(file);
			}
		}


		//collect files from current dir
		System.IO.FileInfo[] af = di.GetFiles();
		foreach(System.IO.FileInfo fi in af)
		{
			sc.Add(fi.FullName);
		}

		return sc;
	}
	
	/// <summary>
	/// Acts only when exactly one plugin is loaded. Otherwise the argument is ignored.
	/// </summary>
	public override void DisplayDefaultItem(string argument)
	{
		DMXPluginApp pluginApp = theDMXApp.DMXPluginApp;
		if(pluginApp.bOnlyOnePlugin)
		{
			DMXView view = theDMXApp.View as DMXView;
			if (view != null)
			{
				view.LauchDefaultItem(argument);
			}
		}
	}

	protected void FinishStartUpWizard(Wizard wizard, bool extraAction)
	{
		DMXView dmxView = View as DMXView;
		if(dmxView != null)
		{
			dmxView.SetRegisterViewState(true);
			dmxView.ShowToolbars();
		}
		// Clears bFirstRun, ending the first-run state, whatever extraAction is.
		CommonUIManaged.Utility.SettingArgu.bFirstRun = false;
	}
	//-------------------------------------------------------------------------
	protected override System.Windows.Forms.AccessibleObject CreateAccessibilityInstance() 
	{
		Console.Out.WriteLine("Create Accessibility Instance in app");
		return new DMXViewAccessibleObject(this);
	}

	public void ActiveAction()
	{
		this.OnActivated(new EventArgs());
	}

	/// <summary>
	/// Subscribed in InitializeGraphics. Posting instead of calling defers the command line until
	/// the message loop runs after activation, and the handler then detaches itself so later
	/// activations do not repeat it.
	/// </summary>
	private void DMXAppActivated(object sender, EventArgs e)
	{
		// Delay the autorun till the form is activated and ready.
		DMXApp.PostMessage(
			Handle, 
			WM_USER_IMPLEMENTCMDLINE, 
			0, 
			0);
		this.Activated -= new EventHandler(DMXAppActivated);			
	}

	/// <summary>
	/// Refreshes the volume buttons on every activation, including the one raised by ActiveAction.
	/// </summary>
	protected override void OnActivated(EventArgs e)
	{
		base.OnActivated (e);
		UpdateVolumeButtons();

	}//==============================================

	/// <summary>
	/// Maps the launch target, with or without a leading slash, onto the view's launchers, and
	/// unknown targets do nothing. Any command text is trimmed and given a trailing backslash, so
	/// "E: " becomes "E:\". Pictures ignores the command text.
	/// </summary>
	private void ImplementCommandline()
	{
		if(m_pluginToLaunch == null)
			return;

		if(m_bIgnoreAutoRun == true)
			return;


		DMXView view = base.View as DMXView;

		string m = PluginToLaunch;
		string strCmd=null;
		if(m_pluginCommand != null)
		{
			strCmd = PluginCommand.Trim();
			strCmd+="\\";
		}

		if(m == "/DVD" || m == "DVD")
		{
			view.LaunchDVD(strCmd);
		}
		else if(m =="/Music" || m=="Music")
		{
			view.LaunchMusic(strCmd);
		}
		else if(m =="/Pictures" || m== "Pictures")
		{
			view.LaunchPictures();
		}
		else if(m=="/Videos" || m == "Videos")
		{
			view.LaunchMovies(strCmd);
		}//==================================================================
	}//==============================================



	public override void TestFormMoved(object sender, EventArgs e)
	{
		// Only raises DeviceChange. cur_scr is updated in ChangeDevice.
		Screen src = Screen.FromHandle(Handle);

		if(!src.Equals(cur_scr))
			this.DeviceChange = true;
	}


	//----------------------------------------------------------------------------
	public override void ChangeDevice()
	{
		// Re-enumerates the monitors and sets ScreenIndex to the window's screen. If that screen
		// is not found, m_bInValidScreen stays true and index 0 is used. The index also falls back
		// to 0 when it is not below the Direct3D adapter count. For example, with three monitors,
		// two adapters and the window on the third, the index becomes 0.
		int i = 0;
		Screen formscreen = Screen.FromHandle(Handle);
		screens = Screen.AllScreens;
		m_bInValidScreen = true;
		ScreenIndex = 0;
		for ( i = 0; i < screens.Length; i++ )
		{
			if ( formscreen.Equals(screens[i]) )
			{
				ScreenIndex = i;
				m_bInValidScreen = false;
				break ;
			}

		}

		cur_scr = formscreen;

		if(ScreenIndex >= screens.Length)
			ScreenIndex = 0;

		if(ScreenIndex >= Microsoft.DirectX.Direct3D.Manager.Adapters.Count)
			ScreenIndex = 0;

		JudgeColorQuality();
		// Yields the rest of this thread's time slice.
		Thread.Sleep(0);
	}
	//----------------------------------------------------------------------------

	protected override bool CheckDeviceChanged()
	{
		// Uses the same screen comparison as TestFormMoved, but returns the result instead of
		// raising a flag.
		Screen src = Screen.FromHandle(Handle);
		if(!src.Equals(cur_scr))
			return true;

		return false;
	}

	//----------------------------------------------------------------------------

	private bool m_bNeedupdate = false;

	public void CheckingUpdateStatus()
	{
		// Starts a new thread on each call, and only when the update plugin is present. The result
		// arrives later through NeedUpdateDMX.
		if(this.DMXPluginApp != null && this.DMXPluginApp.WithUpdatePlugin())
		{
			Thread thread = new Thread(new ThreadStart(this.RequestUpdateInformation));
			thread.Start();
		}
	}//=============================================

	public bool NeedUpdateDMX
	{
		get
		{
			return m_bNeedupdate;
		}
		set
		{
			m_bNeedupdate = value;
		}
	}

	Thread _tdRequest = null;
	/// <summary>
	/// Runs on the worker thread, so NeedUpdateDMX is written off the UI thread. Only
	/// ThreadAbortException is caught.
	/// </summary>
	protected void RequestUpdateInformation()
	{
		try
		{
				if(this.RemoteConnection != null)
				{	
					NeedUpdateDMX = this.RemoteConnection.IsUpdateAvailable();
				}
		}
		catch (ThreadAbortException)
		{
		}
		_tdRequest = null;

	}//======================================================

	private void DMXApp_Closing(object sender, System.ComponentModel.CancelEventArgs e)
	{
		// Cancels closing while the message box pane is shown.
		if(theApp.View.ShowMessageBoxPane == true)
		{
			e.Cancel = true;
			return;
		}

		e.Cancel = false;
		return;

	}

}//===========================================================================
