/*
 * Starts the application, shows a splash screen, and runs the main render loop until the main
 * window closes. Main refuses to start inside a Remote Desktop session, and also refuses when
 * another instance holds a named system-wide mutex. In either case it shows a localized message
 * from the skin archive and writes a warning to the Windows event log. Otherwise the MainClass
 * constructor does the whole run: version checks, splash handling, DMXApp setup and the blocking
 * loop. The mutex is released only after the constructor returns.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;


using CommonUIManaged;
using CommonUIManaged.Engine;
using CommonUIManaged.Utility;
using CommonUIManaged.UIObjects;
using CommonUIManaged.PlugIn;

using VelmeNix;
using DMX.Controls;
using ICSharpCode.SharpZipLib.Zip; 
public class MainClass
{
	DMXApp graphics = null;
	bool mbCalledBySys = false;
	bool mbCalledByAutoRun = false;
	System.Drawing.Image mSplash = null;
	bool mbIncompatible = false;
	IntPtr m_hPXModule	= IntPtr.Zero;

	private const int SM_REMOTESESSION = 0x1000;
	public const int ERROR_ALREADY_EXISTS = 183;
	public const int ERROR_ACCESS_DENIED = 5; 
	[DllImport("kernel32.dll", SetLastError=true)]
	public static extern IntPtr CreateMutex(IntPtr lpMutexAttributes, bool bInitialOwner, string lpName);
	[DllImport("kernel32.dll")]
	public static extern bool ReleaseMutex(IntPtr hMutex);
	[DllImport("kernel32.dll")]
	public static extern int GetLastError();
	[DllImport("User32.dll", CharSet=CharSet.Auto)]
	private static extern int GetSystemMetrics(int index);

	[STAThread]
	public static void Main(string[] args)
	{
		// A nonzero SM_REMOTESESSION metric means the process runs in a remote session, so the app
		// shows the "remote.desktop.text" message and exits without creating the mutex.
		if (GetSystemMetrics(SM_REMOTESESSION) != 0)
		{
			int iLangID = SettingArgu.BuildSetting_InstallLangID;
			string szDMXSkin = @".\Skin\";
			szDMXSkin += "DMX";
			szDMXSkin += ".skn";
			string szSkinLanguage = ConvertLanguage(iLangID);
			ResourceManager resourceManager = new ResourceManager(szDMXSkin, szSkinLanguage);
			string strMSG = resourceManager.GetString(0, "remote.desktop.text");
			string strAppName = resourceManager.GetString(0, "application.name");
			System.Windows.Forms.MessageBox.Show(strMSG, strAppName);
			// Creating an event source can fail without administrator rights, so the fallback
			// writes under the existing "EventSystem" source, and any failure there is swallowed.
			try
			{
				if (!System.Diagnostics.EventLog.SourceExists(strAppName)) 
				{
					System.Diagnostics.EventLog.CreateEventSource(strAppName, "Application");
				}
				System.Diagnostics.EventLog.WriteEntry(strAppName, strMSG,System.Diagnostics.EventLogEntryType.Warning);
			}
			catch
			{
				string strWarning = strAppName + ":";
				strWarning += strMSG;
				try
				{
					System.Diagnostics.EventLog.WriteEntry("EventSystem", strWarning, System.Diagnostics.EventLogEntryType.Warning);
				}
				catch(Exception)
				{
				}
			}
			return;
		}
		IntPtr lpMutexAttributes = IntPtr.Zero;
		IntPtr hMutex = IntPtr.Zero;

		// Create mutex with global context
		hMutex = CreateMutex(lpMutexAttributes, true, "Global\\OurDMXMutex");
		int lastErr = Marshal.GetLastWin32Error();
		// ERROR_ALREADY_EXISTS means another instance created the mutex first; ERROR_ACCESS_DENIED
		// comes back when another user's session owns it; a zero handle means creation failed
		// outright.
		if( hMutex == IntPtr.Zero || lastErr == ERROR_ACCESS_DENIED || lastErr == ERROR_ALREADY_EXISTS)
		{
			int iLangID = SettingArgu.BuildSetting_InstallLangID;
			string szDMXSkin = @".\Skin\";
			szDMXSkin += "DMX";
			szDMXSkin += ".skn";
			string szSkinLanguage = ConvertLanguage(iLangID);
			ResourceManager resourceManager = new ResourceManager(szDMXSkin, szSkinLanguage);
			string strMSG = resourceManager.GetString(0, "multicase.text");
			string strAppName = resourceManager.GetString(0, "application.name");
			System.Windows.Forms.MessageBox.Show(strMSG, strAppName);
			try
			{
				if (!System.Diagnostics.EventLog.SourceExists(strAppName)) 
				{
					System.Diagnostics.EventLog.CreateEventSource(strAppName, "Application");
				}
				System.Diagnostics.EventLog.WriteEntry(strAppName, "The application is currently open or being used by another user.",System.Diagnostics.EventLogEntryType.Warning);
			}
			catch
			{
				string strWarning = strAppName;
				strWarning += ":";
				strWarning += "The application is currently open or being used by another user.";
				try
				{
					System.Diagnostics.EventLog.WriteEntry("EventSystem", strWarning, System.Diagnostics.EventLogEntryType.Warning);
				}
				catch(Exception)
				{
				}
			}
		}
		else
		{
			// The constructor blocks until the main window is destroyed, so the mutex stays held
			// for the app's whole lifetime.
			new MainClass(args);
			ReleaseMutex(hMutex);
		}
	}

	/// <summary>
	/// Maps an install language ID to the three-letter skin language code used by ResourceManager,
	/// accepting both the short and the full ID for most languages, e.g. 17 or 1041 both give
	/// "JPN"; any ID not listed falls back to "ENU".
	/// </summary>
	private static string ConvertLanguage(int iLangID)
	{
		string szSkinLanguage = "ENU";

		switch(iLangID)
		{
			case 1032: // Greek
			case 8:  // it's a undefined Language
			case 9: //english
			case 11:
			case 13:
			case 14:
			case 15:
			case 1029: // Czech
			case 1033: // English - United States
			case 1037: // Hebrew
			case 1038: // Hungarian
			case 1039: // Icelandic
			case 1045: // Polish
			case 1047: // Romansch
			case 1048: // Romanian
			case 1049: // Russian
			case 1050: // Croatian
			case 1051: // Slovak
			case 1052: // Albanian
				szSkinLanguage = "ENU";
				break;
			case 17:
			case 1041:
				szSkinLanguage = "JPN";
				break;
			case 7:
			case 1031:
				szSkinLanguage = "DEU";
				break;
			case 10:
			case 1034:
				szSkinLanguage = "ESP";
				break;
			case 12:
			case 1036:
				szSkinLanguage = "FRA";
				break;
			case 16:
			case 1040:
				szSkinLanguage = "ITA";
				break;
			case 18:
			case 1042:
				szSkinLanguage = "KOR";
				break;
			case 19:
			case 1043:
				szSkinLanguage = "NLD";
				break;
			case 29: //swedish
			case 1053:
				szSkinLanguage = "SVE";
				break;
			case 30: //thai
			case 1054:
				szSkinLanguage = "THA";
				break;
			case 1030:
				szSkinLanguage = "DAN";
				break;
			case 1035:
				szSkinLanguage = "FIN";
				break;
			case 1044:
				szSkinLanguage = "NOR";
				break;
			case 1046:
				szSkinLanguage = "PTB";
				break;
			case 2070:
				szSkinLanguage = "PTG";
				break;
			case 2052:
				szSkinLanguage = "CHS";
				break;
			case 1028:
				szSkinLanguage = "CHT";
				break;
			default:
				szSkinLanguage = "ENU";
				break;
		}
		return szSkinLanguage;
	}
	private void LoadSplashImage()
	{
		mSplash = DMXSystemUtils.GetLocaleSplashImage();
	}
	/// <summary>
	/// Bound to DMXApp.OnLoadingComplete; on an incompatible card/OS it waits briefly, closes the
	/// splash, then forces a device reset.
	/// </summary>
	private void LoadingComplete(object sender, EventArgs e)
	{
		if(mbIncompatible)
		{
			Thread.Sleep(500);
		}
		SplashScreen.CloseForm();
		if(mbIncompatible)
		{
			DisplayProperty.DoDeviceReset();
		}
	}
	private void ShowSplash(object sender, EventArgs e)
	{
		SplashScreen.ShowSplashScreen(mSplash, mbCalledBySys);
	}

	/// <summary>
	/// Runs the entire session; every early return here ends the process, because Main then just
	/// releases the mutex.
	/// </summary>
	public MainClass(string[] args)
	{
		this.LoadSplashImage();
		// When the card/OS pair is incompatible, the splash is not shown now; it is deferred until
		// DMXApp raises OnReadyToShowSplash.
		if(!DisplayProperty.CheckVideoCardAndOSIncompatible()) // <----- make sure it is good to go, otherwise we have nothing to show
		{
			this.ShowSplash(null, null);
		}
		else
		{
			mbIncompatible = true;
		}
		Thread.Sleep(500);

		// Both version failures load their message key from the DMX.skn zip under the install
		// directory and return before any UI is built.
		if (!VersionCheck.DirectXVersionCheck())
		{
			string szDMXSkin = SettingArgu.BuildSetting_InstallDir + @"\skin\DMX.skn";
			ZipFile cZipSkin = new ZipFile(szDMXSkin);
			if (cZipSkin != null)
			{
				VersionCheck.ErrorMessage(cZipSkin, "directx.version.error");
				cZipSkin.Close();
			}
			return;
		}
		if (!VersionCheck.NetFrameWorkVersionCheck())
		{
			string szDMXSkin = SettingArgu.BuildSetting_InstallDir + @"\skin\DMX.skn";
			ZipFile cZipSkin = new ZipFile(szDMXSkin);
			if (cZipSkin != null)
			{
				VersionCheck.ErrorMessage(cZipSkin, "platform.version.error");
				cZipSkin.Close();
			}
			return;
		}
		SettingArgu.InitCPRegPath();
		mbCalledBySys = false;
		// "-sys" as the first argument marks a system launch, passed to the splash screen; "DVD"
		// or "/DVD", or a player-only build, marks an autorun launch.
		if (args.Length>0)
		{
			if (args[0].Equals("-sys"))
				mbCalledBySys = true;
		}
		mbCalledByAutoRun = false;
		if(args.Length>0)
		{
			if(args[0].Equals("DVD") || args[0].Equals("/DVD"))
				mbCalledByAutoRun = true;
		}
		if (!mbCalledByAutoRun)
			if(SettingArgu.bOnlyCinePlayer)
				mbCalledByAutoRun = true;

		SettingArgu.DVDSetting_Video_Stretch_Mode = (int)StretchMode.eDVDStretch_On;
		this.graphics = new DMXApp(args);
		if(mbCalledByAutoRun)
		{
			DMXApp.theApp.bAutoLaunch = true;
		}
		// The handler must be attached before InitializeGraphics and is invoked explicitly once
		// the window is shown and activated.
		this.graphics.OnLoadingComplete +=new EventHandler(LoadingComplete);
		if(mbIncompatible)
		{
			this.graphics.OnReadyToShowSplash +=new EventHandler(ShowSplash);
		}
		if (this.graphics.InitializeGraphics())
		{
			this.graphics.Show();
			ToolTipControl.theTipControl.SetToolTip(".");
			ToolTipControl.theTipControl.SetToolTip(null);

			this.graphics.Activate();
			this.graphics.ActiveAction();
			this.graphics.Hide();
			this.graphics.Show();

			//Check the IA is installed or not
			if (System.IO.File.Exists(SettingArgu.BuildSetting_InstallDir + @"InterActual\IAManager.dll"))
				this.graphics.IsIAInstalled = true;	

			//COM Registration.
			if (this.graphics.IsIASupporting)
			{
				// If registering the optional IAManager.dll fails, the constructor returns before
				// the render loop, so the app exits.
				if (!COMRegister.DllRegisterServer(SettingArgu.BuildSetting_InstallDir + @"InterActual\IAManager.dll"))
					return;
			}

			if (this.graphics.OnLoadingComplete != null)
			{
				this.graphics.OnLoadingComplete(null, null);
			}

			// A first run goes to the startup wizard instead of the default item.
			if (!SettingArgu.bFirstRun)
			{
				this.graphics.DisplayDefaultItem(null);
			}
			else
			{
				this.graphics.LaunchStartUpWizard();
			}

			if (!VersionCheck.WMPVersionCheck())
			{
				this.graphics.m_bCheckWMPVersionSucceed = false;
				VersionCheck.ShowWMAVersionErrorMSG();
			}

			//load px.dll
			string szPx_Path = Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles) + @"\Px Storage Engine\px.dll";
			// px.dll is loaded only if present; the handle is kept in m_hPXModule and freed in the
			// finalizer.
			if (System.IO.File.Exists(szPx_Path))
				m_hPXModule = COMRegister.LoadLibrary(szPx_Path);
			
			DMXApp.theApp.View.FireControlPaneButtonEvents("transport.play"); //to launch the autorun movie.
			// D3DApp.GoEvents pumps messages and renders; the loop ends only when the DMXApp
			// window is destroyed.
			while (this.graphics.Created) // <---- This Loop Produced the entire DMX Main Pane. DO NOT BREAK!!
			{
				D3DApp.GoEvents();
			}
			Application.Exit();

			// Unless the setting says to quit DMX only, leaving the app also shuts down the
			// system.
			if (!GetSettingValue.ShutDownQuitDMXOnly)
			{
				SystemTools.ShutDownSystem();
			}
		}
	}
	~MainClass()
	{
		if (IntPtr.Zero != m_hPXModule)
			COMRegister.FreeLibrary(m_hPXModule);
	}
}
