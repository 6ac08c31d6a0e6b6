/*
 * Creates an IAFrameWork.CFrameWork when constructed and passes release_events through to it. It
 * also holds the string names for framework, window, browser, skin, disk, download and broadcast
 * events. Dispose overrides the base IReceivable version: it calls the Dispose(bool) overload with
 * true and then suppresses finalization. The event names are public static fields, so every
 * instance reads the same shared value.
 */
using System;
using System.Windows.Forms;

namespace EvreDex
{
	public partial class IAFrameWorkHandler  : IReceivable
	{
		public IAFrameWorkHandler()
		{
			// The framework object is created here and never set to null in this class, so
			// release_events can call it without a null check unless a subclass reassigns the
			// field.
			m_pFrameWork = new IAFrameWork.CFrameWork();
		}

		public override void Dispose()
		{
			// Runs the cleanup overload first, then removes the object from the finalization queue
			// so a finalizer does not run cleanup again.
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		public int release_events()
		{
			// Returns the framework's result unchanged; this class adds no handling of its own.
			return m_pFrameWork.release_events();
		}

		/// <summary>
		/// Protected so other parts and subclasses can reach the framework object directly.
		/// </summary>
		protected IAFrameWork.CFrameWork m_pFrameWork;



		/// <summary>
		/// These fields are static but not readonly or const, so assigning one changes it for all
		/// readers. gcEventNavigate lacks the underscore the other fields use. Its value "navigate"
		/// is also the only lowercase name, so code that matches it by exact text must use that
		/// casing.
		/// </summary>
		public static String gcEventNavigate 					= "navigate";
		public static String gcEvent_RestoreDefault 			= "RestoreDefault";
			  
		public static String gcEvent_WindowHeight               = "WindowHeight";
		public static String gcEvent_WindowWidth                = "WindowWidth";						 
		public static String gcEvent_WindowMaxHeight            = "WindowMaxHeight";
		public static String gcEvent_WindowMaxWidth             = "WindowMaxWidth";
		public static String gcEvent_WindowMinHeight            = "WindowMinHeight";
		public static String gcEvent_WindowMinWidth             = "WindowMinWidth";						 
		public static String gcEvent_ShowBrowserControl         = "ShowBrowserControl";	
		/// <summary>
		/// The field name and its value differ: gcEvent_ShowIAController holds
		/// "ShowiArcadeControl", so searching for the field name's text will not find the value.
		/// </summary>
		public static String gcEvent_ShowIAController			= "ShowiArcadeControl";
		public static String gcEvent_DefaultSkin                = "DefaultSkin";
		public static String gcEvent_DisableBrowserControl      = "DisableBrowserControl";


			// **************************************************
			// browser events
			// **************************************************
		public static String gcEvent_BeforeNavigate				= "BeforeNavigate";
		/// <summary>
		/// "NavigateComplete2" and "NavigateComplete" are separate strings, so matching one does
		/// not match the other. The same holds for the Frame-prefixed names below.
		/// </summary>
		public static String gcEvent_NavigateComplete2			= "NavigateComplete2";
		public static String gcEvent_NavigateComplete           = "NavigateComplete";
		public static String gcEvent_FrameBeforeNavigate         = "FrameBeforeNavigate";
		public static String gcEvent_FrameNavigateComplete       = "FrameNavigateComplete";
		public static String gcEvent_FrameNewWindow              = "FrameNewWindow";
		public static String gcEvent_TitleChange				= "TitleChange";
		public static String gcEvent_FullScreen                  = "FullScreen";
		public static String gcEvent_BeforeCanClose				= "BeforeCanClose";
		public static String gcEvent_Error						= "Error";
		public static String gcEvent_Warning                     = "Warning";
		public static String gcEvent_StatusTextChange			= "StatusTextChange";
		public static String gcEvent_CommandStateChange			= "CommandStateChange";
		/// <summary>
		/// "NewWindow", "NewWindow2" and "NewWindow3" are three distinct names, and none is a
		/// prefix match target for the others under exact comparison.
		/// </summary>
		public static String gcEvent_NewWindow2					= "NewWindow2";
		public static String gcEvent_NewWindow3                  = "NewWindow3";
		public static String gcEvent_NewWindow 					= "NewWindow";

		public static String gcEvent_SkinsChooser				= "SkinsChooser";
		public static String gcEvent_ChangeSkin					= "ChangeSkin";
		public static String gcEvent_GetBrowser					= "GetBrowser";

		public static String gcEvent_Help                        = "Help";
		public static String gcEvent_DiskInserted                = "DiskInserted";
		public static String gcEvent_DiskQueryEject              = "DiskQueryEject";
		public static String gcEvent_DiskPendingEject            = "DiskPendingEject";
		public static String gcEvent_DiskEjected                 = "DiskEjected";
		public static String gcEvent_SkinDeleted                 = "SkinDeleted";
		public static String gcEvent_InstallContent              = "InstallContent";
		public static String gcEvent_Exit                        = "Exit";

		/// <summary>
		/// Casing is mixed across this group: "NO" is all capitals while "Yes" is not. An exact,
		/// case-sensitive comparison against "No" or "YES" would therefore fail.
		/// </summary>
		public static String gcEvent_OK                          = "OK";
		public static String gcEvent_Cancel                      = "Cancel";
		public static String gcEvent_NO                          = "NO";
		public static String gcEvent_Yes                         = "Yes";
		public static String gcEvent_ConfigurationChanged        = "ConfigurationChanged";
		public static String gcEvent_BrowseForSkins              = "BrowseForSkins";
		public static String gcEvent_ApplySkinChange             = "ApplySkinChange";
		public static String gcEvent_SkinDownloaded				= "SkinDownloaded";

		public static String gcEvent_RADownloadBegin             = "RADownloadBegin";
		public static String gcEvent_RADownloadProgress          = "RADownloadProgress";
		public static String gcEvent_CancelProgress              = "CancelProgress";
		public static String gcEvent_DriveChange                 = "DriveChange";

		public static String gcEvent_ShowDefaultDlg              = "ShowDefaultDlg";
		public static String gcEvent_CreateSkinzProgressDlg      = "CreateSkinzProgressDlg";
		public static String gcEvent_NavigateMyPlayer            = "NavigateMyPlayer";
		public static String gcEvent_NavigateEnhanced            = "NavigateEnhanced";
		public static String gcEvent_NavigateMovie               = "NavigateMovie";
		/// <summary>
		/// The spacing here differs from the neighbouring lines, but the value "NavigateDisk"
		/// follows the same pattern as the other Navigate names.
		/// </summary>
		public static String gcEvent_NavigateDisk               = "NavigateDisk";
		public static String gcEvent_LaunchDiskInstall           = "LaunchDiskInstall";

		public static String gcEvent_CreateBroadcastDlg          = "CreateBroadcastDlg";
		public static String gcEvent_OpenBroadcastWindow         = "OpenBroadcastWindow";
		public static String gcEvent_NavigatePlayerDownload		= "NavigatePlayerDownload";
		public static String gcEvent_PlayVideoCommand            = "PlayVideoCommand";	
		public static String gcEvent_StopVideoCommand            = "StopVideoCommand";	

		public static String gcEvent_ApplicationHasLaunched      = "ApplicationHasLaunched";
		public static String gcEvent_ExitAndLaunchExe            = "ExitAndLaunchExe";
		public static String gcEvent_HasModal                    = "HasModal";
		public static String gcEvent_LogConnectionEvent          = "LogConnectionEvent";

		public static String gcEvent_BroadcastStatus             = "BroadcastStatus";
		public static String gcEvent_InternetStatusConnected     = "InternetStatusConnected";
		public static String gcEvent_SubscribeInternetStatus     = "SubscribeInternetStatus";
		/// <summary>
		/// The last field declared in the class. Its position has no effect on its value, because
		/// each field is a plain string.
		/// </summary>
		public static String gcEvent_LastInSequence              = "LastInSequence";

	}
}
