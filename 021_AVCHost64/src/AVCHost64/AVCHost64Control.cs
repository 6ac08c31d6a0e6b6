/*
 * Connects a COM-visible Windows Forms control to a separate host process through registered
 * window messages. When the control loads, it may start the host executable whose folder comes
 * from the registry. It then polls the top-level windows until one answers the init message with
 * an expected value, stores that window and posts it the create message with this control's
 * handle. Each interface method sends the method message with an eMethodID code in wParam; strings
 * travel through a private clipboard format, written before the send for setters and read after it
 * for getters. Event messages from the host arrive in WndProc and are raised as .NET events
 * matching the COM source interface.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace AVCHost64
{

    [ComVisible(true), ClassInterface(ClassInterfaceType.None),
        Guid("E343B57F-853A-4671-9992-7C6D262CB06D"),
        ProgId("AVCHost64.WPFPrograme"),
        ComSourceInterfaces(typeof(IAVCHost64Events))]
    public partial class AVCHost64Control : UserControl, IAVCHost64Incoming
    {
        #region communication with AVC Host


		/// <summary>
		/// Codes sent as wParam of the method message. Members after the fifth are numbered
		/// implicitly, so METHOD_ID_ONDOCK is 6 and METHOD_ID_REFRESHUI is 34. Inserting or
		/// reordering a member changes the code sent for every member after it.
		/// </summary>
		private enum eMethodID
        {
            METHOD_ID_SETAVFOCUS = 1,
            METHOD_ID_CHECKHOSTLOADED = 2,
            METHOD_ID_CHECKONEINSTANCE = 3,

            METHOD_ID_CREATEAVCGADGET = 4,
            METHOD_ID_DESTROYAVCGADGET = 5,

            METHOD_ID_ONDOCK,
            METHOD_ID_ONUNDOCK,

            METHOD_ID_SETAUDIOPROFILEID,
            METHOD_ID_SETVIDEOPROFILEID,

            METHOD_ID_SETTARGETFOLDER,
            METHOD_ID_SETTARGETFOLDERID,

            METHOD_ID_SETTEMPFOLDER,
            METHOD_ID_SETVIDEOEXTRASETTINGS,
            METHOD_ID_GETACTIVEMODEID,
            METHOD_ID_GETAUDIOPROFILEID,
            METHOD_ID_GETAUDIOFORMAT,
            METHOD_ID_GETALLAUDIOFORMAT,
            METHOD_ID_GETVIDEOPROFILEID,
            METHOD_ID_GETVIDEOFORMAT,
            METHOD_ID_GETALLVIDEOFORMAT,
            METHOD_ID_GETTARGETFOLDER,
            METHOD_ID_GETTARGETFOLDERID,
            METHOD_ID_GETTEMPFOLDER,
            METHOD_ID_GETVIDEOSCREENADAPTATION,
            METHOD_ID_GETVIDEOCOMPATIBILITY,
            METHOD_ID_GETACTIVEMODEFRIENDLYNAME,
            METHOD_ID_GETACTIVEMODESTRID,

            METHOD_ID_GETAUDIOTARGETFOLDER,
            METHOD_ID_GETAUDIOTARGETFOLDERID,
            METHOD_ID_SETAUDIOTARGETFOLDER,
            METHOD_ID_SETAUDIOTARGETFOLDERID,

            METHOD_ID_GETAUDIOISFIXED,
            METHOD_ID_GETVIDEOISFIXED,
			METHOD_ID_REFRESHUI
        };

        /// <summary>
        /// Codes that arrive as wParam of the event message; WndProc maps each code to one of the
        /// events below.
        /// </summary>
        private enum eEventID
        {
            EVENT_ID_MODECHANGED = 1,
            EVENT_ID_FLASH = 2,
            EVENT_ID_CLOSEGADGET = 3,
            EVENT_ID_SETTINGENABLEDCHANGED = 4
        };

        /// <summary>
        /// Each event's name and signature match a member of IAVCHost64Events, which
        /// ComSourceInterfaces exposes to COM clients as the control's event source.
        /// </summary>
        public delegate void OnAvcModeChangedHandler(Int64 nModeIDs);
        public event OnAvcModeChangedHandler OnAvcModeChanged;

        public delegate void OnAvcFlashHandler();
        public event OnAvcFlashHandler OnAvcFlash;

        public delegate void OnCloseGadgetHandler();
        public event OnCloseGadgetHandler OnCloseGadget;

        public delegate void OnAvcSettingEnabledChangedHandler(bool bSettingEnabled);
        public event OnAvcSettingEnabledChangedHandler OnAvcSettingEnabledChanged;

        [DllImport("user32.dll", EntryPoint = "RegisterWindowMessage")]
        public static extern int RegisterWindowMessage(string strMsgText);

        /// <summary>
        /// SendMessage blocks until the target window has processed the message. This is what lets
        /// the getters read the clipboard, or use the return value, right after the call.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessageA")]
        public static extern IntPtr SendMessage(IntPtr hwnd, int wMsg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Used only while searching for the host, so that an unresponsive window cannot stall the
        /// enumeration indefinitely.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessageTimeoutA")]
        private static extern IntPtr SendMessageTimeout(IntPtr hwnd, int wMsg, IntPtr wParam, IntPtr lParam, uint fuFlags, uint uTimeout, out IntPtr lpdwResult);

        /// <summary>
        /// Returns at once; OnLoaded stores its nonzero-or-zero success result in m_hWndControl.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "PostMessageA")]
        public static extern int PostMessage(IntPtr hwnd, int wMsg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", EntryPoint = "GetParent")]
        public static extern IntPtr GetParent(IntPtr hwnd);


        /// <summary>
        /// The ref parameter lets the callback write the found window handle back into the variable
        /// the caller passed to EnumWindows.
        /// </summary>
        public delegate bool EnumWinProc(IntPtr hwnd, ref IntPtr lParam);
        [DllImport("user32.dll", EntryPoint = "EnumWindows")]
        public static extern bool EnumWindows(EnumWinProc lpEnumFunc, ref IntPtr lParam);

        /// <summary>
        /// Set from PostMessage's return value in OnLoaded, passed as wParam of the destroy
        /// message, and cleared on WM_DESTROY.
        /// </summary>
        private IntPtr m_hWndControl = IntPtr.Zero;
        /// <summary>
        /// Host window that receives every method message; zero means not connected, and OnLoaded
        /// only searches while it is zero.
        /// </summary>
        private IntPtr m_hWndOutProc = IntPtr.Zero;

        /// <summary>
        /// Ids come from RegisterWindowMessage; the same string yields the same id in every process
        /// of the session, so both sides agree on these ids.
        /// </summary>
        private int m_msgInit = 0;
        private int m_msgCreate = 0;
        private int m_msgDestroy = 0;
        private int m_msgEvent = 0;
        private int m_msgMethod = 0;
        private int m_msgLive = 0;

        public AVCHost64Control()
        {

            InitializeComponent();

            m_msgInit = RegisterWindowMessage("AVC_Init");
            m_msgCreate = RegisterWindowMessage("AVC_Create");
            m_msgDestroy = RegisterWindowMessage("AVC_Destroy");
            m_msgEvent = RegisterWindowMessage("AVC_Event");
            m_msgMethod = RegisterWindowMessage("AVC_Method");
            m_msgLive = RegisterWindowMessage("AVC_Check_Live");
        }

        /// <summary>
        /// Runs once per top-level window. It sends the init message with flag 0x0002 (abort if
        /// hung) and a 500 ms timeout, and a failed or timed-out send counts as 0. On the expected
        /// reply it writes the handle to lParam and returns false, which stops the enumeration and
        /// makes EnumWindows return false.
        /// </summary>
        public static bool EnumWinPro(IntPtr hWnd, ref IntPtr lParam)
        {
            // Registered again because this static method cannot reach m_msgInit; registering the
            // same string returns the same id.
            int msgID = RegisterWindowMessage("AVC_Init");
            IntPtr lResult;
            int nResult = (SendMessageTimeout(hWnd, msgID, IntPtr.Zero, IntPtr.Zero, 0x0002, 500, out lResult) != IntPtr.Zero) ? (int)lResult : 0;
            if (10251978 == nResult)
            {
                lParam = hWnd;
                return false;
            }
            return true;
        }

        protected override void WndProc(ref Message m)
        {
            // 2 is WM_DESTROY. The host gets the destroy message while the window still exists,
            // and both fields are cleared so a later Load searches again.
            if (m.Msg == 2)
            {
                if (m_hWndOutProc != IntPtr.Zero)
                {
                    SendMessage(m_hWndOutProc, m_msgDestroy, m_hWndControl, IntPtr.Zero);
                }
                m_hWndOutProc = IntPtr.Zero;
                m_hWndControl = IntPtr.Zero;
            }
            else if (m.Msg == m_msgLive)
            {
                // Answers the liveness check by echoing its own id, and returns without base
                // processing.
                m.Result = (IntPtr)m_msgLive;
                return;
            }
            else if (m.Msg == m_msgEvent)
            {
                // Unknown codes raise nothing and simply fall through to base.WndProc.
                switch ((int)m.WParam)
                {
                    case (int)eEventID.EVENT_ID_MODECHANGED:
                        if (OnAvcModeChanged != null)
                        {
                            // The mode value travels directly in LParam rather than through the
                            // clipboard.
                            OnAvcModeChanged((Int64)m.LParam);
                        }
                        break;
                    case (int)eEventID.EVENT_ID_FLASH:
                        if (OnAvcFlash != null)
                        {
                            OnAvcFlash();
                        }
                        break;
                    case (int)eEventID.EVENT_ID_CLOSEGADGET:
                        if (OnCloseGadget != null)
                        {
                            // The host handle is cleared only when a handler is subscribed. After
                            // it is cleared, method calls target a zero handle.
                            m_hWndOutProc = IntPtr.Zero;
                            OnCloseGadget();
                        }
                        break;
                    case (int)eEventID.EVENT_ID_SETTINGENABLEDCHANGED:
                        if (OnAvcSettingEnabledChanged != null)
                        {
                            bool bEnabled = true;
                            // Any nonzero LParam means enabled; only zero means disabled.
                            if (m.LParam == IntPtr.Zero)
                            {
                                bEnabled = false;
                            }
                            OnAvcSettingEnabledChanged(bEnabled);
                        }
                        break;
                }
            }
            // Every message except the liveness check reaches the base handler, including the
            // event messages after their events are raised.
            base.WndProc(ref m);
        }

        private const string REG_AVGADGET_KEY = @"SOFTWARE\Wow6432Node\Valletra\AVCGadget";
        private const string REG_INSTALL_LOCATION = @"Install Location";
        private const string REG_HOST_SERVICE_NAME = @"AVCHostService.exe";

        /// <summary>
        /// Wired to Load in InitializeComponent, and does nothing once a host window is known. It
        /// creates a named mutex only to learn, from mutexCreated, whether the name was new. In
        /// that case it starts the executable from the registry folder, and then polls for the host
        /// window.
        /// </summary>
        private void OnLoaded(object sender, EventArgs e)
        {
            if (m_hWndOutProc == IntPtr.Zero)
            {
                bool initiallyOwned = true;
                bool mutexCreated = false;
                System.Threading.Mutex instanceMutex = new System.Threading.Mutex(initiallyOwned, "AVCHostService", out mutexCreated);
                if (instanceMutex != null)
                {
                    // Closed at once, so only the creation result is kept.
                    instanceMutex.Close();
                    if (initiallyOwned)
                    {
                        if (mutexCreated)
                        {
                            string strExePath;
                            Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(REG_AVGADGET_KEY, false);
                            strExePath = rk.GetValue(REG_INSTALL_LOCATION).ToString();
                            // Plain concatenation, so the stored location must end with a
                            // separator: "C:\App\" gives "C:\App\AVCHostService.exe".
                            strExePath += REG_HOST_SERVICE_NAME;
                            System.Diagnostics.Process.Start(strExePath);
                        }
                    }
                }

                // Up to 1000 attempts 500 ms apart, which is over eight minutes of sleeping in the
                // worst case, on the thread that raised Load.
                for (int i = 0; m_hWndOutProc == IntPtr.Zero && i < 1000; i++)
                {
                    EnumWinProc p = new EnumWinProc(EnumWinPro);
                    // A false return is taken to mean the callback found the host and already
                    // stored it in m_hWndOutProc.
                    if (!EnumWindows(p, ref m_hWndOutProc))
                    {
                        // Passes this control's window handle as wParam; reading Handle creates
                        // the window if it does not exist yet.
                        m_hWndControl = (IntPtr)PostMessage(m_hWndOutProc, m_msgCreate, this.Handle, IntPtr.Zero);
                        break;
                    }

                    System.Threading.Thread.Sleep(500);
                }
            }
        }

        /// <summary>
        /// Stores the text under a private format, with null sent as an empty string. Passing false
        /// to SetDataObject means the data is not kept on the clipboard after the application
        /// exits.
        /// </summary>
        private void SetStringToClipboard(string strText)
        {
            if (strText == null)
            {
                strText = "";
            }

            IDataObject obj = new DataObject();
            obj.SetData("AVCHost64_Clipboard", false, strText);
            Clipboard.SetDataObject(obj, false);
        }

        /// <summary>
        /// Returns an empty string when the format is absent, and null when the stored data is not
        /// a string.
        /// </summary>
        private string GetStringFromClipboard()
        {
            IDataObject iData = Clipboard.GetDataObject();
            if (iData.GetDataPresent("AVCHost64_Clipboard"))
            {
                string strText = iData.GetData("AVCHost64_Clipboard") as string;
                return strText;
            }
            return "";
        }
        #endregion

		#region IAVCHost64Incoming Members
		public void CreateAVCGadget()
		{
            SendMessage(m_hWndOutProc, m_msgMethod, (IntPtr)eMethodID.METHOD_ID_CREATEAVCGADGET, IntPtr.Zero);
		}

		public void DestroyAVCGadget()
		{
            SendMessage(m_hWndOutProc, m_msgMethod, (IntPtr)eMethodID.METHOD_ID_DESTROYAVCGADGET, IntPtr.Zero);
		}

		/// <summary>
		/// Always returns an empty string without contacting the host.
		/// </summary>
		public string LoadString(string ID)
		{
			return "";
		}

		/// <summary>
		/// Getter pattern: after the blocking send returns, the reply is read from the clipboard,
		/// and it is empty if the private format is absent.
		/// </summary>
		public string GetAudioProfileID()
		{
            SendMessage(m_hWndOutProc, m_msgMethod, (IntPtr)eMethodID.METHOD_ID_GETAUDIOPROFILEID, IntPtr.Zero);
            return GetStringFromClipboard();
		}

		/// <summary>
		/// Setter pattern: the value goes onto the clipboard before the send, so it is already
		/// present while the host handles the method code.
		/// </summary>
		public void SetAudioProfileID(string strProfileID)
		{
            SetStringToClipboard(strProfileID);
            SendMessage(m_hWndOutProc, m_msgMethod, (IntPtr)eMethodID.METHOD_ID_SETAUDIOPROFILEID, IntPtr.Zero);
		}

		public string GetVideoProfileID()
		{
            SendMessage(m_hWndOutProc, m_msgMethod, (IntPtr)eMethodID.METHOD_ID_GETVIDEOPROFILEID, IntPtr.Zero);
            return GetStringFromClipboard();
		}

		public void SetVideoProfileID(string strProfileID)
		{
            SetStringToClipboard(strProfileID);
            SendMessage(m_hWndOutProc, m_msgMethod, (IntPtr)eMethodID.METHOD_ID_SETVIDEOPROFILEID, IntPtr.Zero);
		}

		public string GetAllAudioFormat()
		{
            SendMessage(m_hWndOutProc, m_msgMethod, (IntPtr)eMethodID.METHOD_ID_GETALLAUDIOFORMAT, IntPtr.Zero);
			return  GetStringFromClipboard();
		}

		public string GetAudioFormat()
		{
            SendMessage(m_hWndOutProc, m_msgMethod, (IntPtr)eMethodID.METHOD_ID_GETAUDIOFORMAT, IntPtr.Zero);
            return GetStringFromClipboard();
		}

		/// <summary>
		/// Has no body and sends nothing to the host.
		/// </summary>
		public void SetAudioFormat(long lID)
		{
		}

		/// <summary>
		/// Returns an empty string without contacting the host, as does GetVideoFormat below.
		/// </summary>
		public string GetAllVideoFormat()
		{
			return "";
		}

		public string GetVideoFormat()
		{
			return "";
		}

		public void SetVideoFormat(long lID)
		{
		}

		public string GetTargetFolder()
		{
            SendMessage(m_hWndOutProc, m_msgMethod, (IntPtr)eMethodID.METHOD_ID_GETTARGETFOLDER, IntPtr.Zero);
            return GetStringFromClipboard();
		}

		public void SetTargetFolder(string strFolder)
		{
            SetStringToClipboard(strFolder);
            SendMessage(m_hWndOutProc, m_msgMethod, (IntPtr)eMethodID.METHOD_ID_SETTARGETFOLDER, IntPtr.Zero);
		}

		public string GetAudioTargetFolder()
		{
            SendMessage(m_hWndOutProc, m_msgMethod, (IntPtr)eMethodID.METHOD_ID_GETAUDIOTARGETFOLDER, IntPtr.Zero);
            return GetStringFromClipboard();
		}

		public void SetAudioTargetFolder(string strFolder)
		{
            SetStringToClipboard(strFolder);
            SendMessage(m_hWndOutProc, m_msgMethod, (IntPtr)eMethodID.METHOD_ID_SETAUDIOTARGETFOLDER, IntPtr.Zero);
		}

		public string GetTargetFolderID()
		{
            SendMessage(m_hWndOutProc, m_msgMethod, (IntPtr)eMethodID.METHOD_ID_GETTARGETFOLDERID, IntPtr.Zero);
            return GetStringFromClipboard();
		}

		public void SetTargetFolderID(string strFolderID)
		{
            SetStringToClipboard(strFolderID);
            SendMessage(m_hWndOutProc, m_msgMethod, (IntPtr)eMethodID.METHOD_ID_SETTARGETFOLDERID, IntPtr.Zero);
		}

		public string GetAudioTargetFolderID()
		{
            SendMessage(m_hWndOutProc, m_msgMethod, (IntPtr)eMethodID.METHOD_ID_GETAUDIOTARGETFOLDERID, IntPtr.Zero);
            return GetStringFromClipboard();
		}

		public void SetAudioTargetFolderID(string strFolderID)
		{
            SetStringToClipboard(strFolderID);
            SendMessage(m_hWndOutProc, m_msgMethod, (IntPtr)eMethodID.METHOD_ID_SETAUDIOTARGETFOLDERID, IntPtr.Zero);
		}

		public string GetTempFolder()
		{
            SendMessage(m_hWndOutProc, m_msgMethod, (IntPtr)eMethodID.METHOD_ID_GETTEMPFOLDER, IntPtr.Zero);
            return GetStringFromClipboard();
		}

		public void SetTempFolder(string strFolder)
		{
            SetStringToClipboard(strFolder);
            SendMessage(m_hWndOutProc, m_msgMethod, (IntPtr)eMethodID.METHOD_ID_SETTEMPFOLDER, IntPtr.Zero);
		}

		public void OnDock()
		{
            SendMessage(m_hWndOutProc, m_msgMethod, (IntPtr)eMethodID.METHOD_ID_ONDOCK, IntPtr.Zero);
		}

		public void OnUndock()
		{
            SendMessage(m_hWndOutProc, m_msgMethod, (IntPtr)eMethodID.METHOD_ID_ONUNDOCK, IntPtr.Zero);
		}

		/// <summary>
		/// Has no body; the mode id is not forwarded.
		/// </summary>
		public void SetConverterMode(System.UInt64 nModeID)
		{
		}

		/// <summary>
		/// Always returns 0 without contacting the host.
		/// </summary>
		public Int64 AskForClose()
		{
			return 0;			
		}

		public Int64 GetActiveModeID()
		{
			// The result is SendMessage's return value itself, with no clipboard use.
			Int64 lID = (Int64)SendMessage(m_hWndOutProc, m_msgMethod, (IntPtr)eMethodID.METHOD_ID_GETACTIVEMODEID, IntPtr.Zero);
			return lID;			
		}

		public bool CheckHostLoaded()
		{
			// Returns true only when the reply is exactly 1. Any other value, including 0 from a
			// send to a zero handle, gives false.
			IntPtr nActive = SendMessage(m_hWndOutProc, m_msgMethod, (IntPtr)eMethodID .METHOD_ID_CHECKHOSTLOADED, IntPtr.Zero);
			if (1 == (int)nActive)
			{
				return true;
			}
			return false;
		}
        public bool GetVideoIsFixed()
        {
            IntPtr nActive = SendMessage(m_hWndOutProc, m_msgMethod, (IntPtr)eMethodID.METHOD_ID_GETVIDEOISFIXED, IntPtr.Zero);
            if (1 == (int)nActive)
            {
                return true;
            }
            return false;
        }

        public bool GetAudioIsFixed()
        {
            IntPtr nActive = SendMessage(m_hWndOutProc, m_msgMethod, (IntPtr)eMethodID.METHOD_ID_GETAUDIOISFIXED, IntPtr.Zero);
            if (1 == (int)nActive )
            {
                return true;
            }
            return false;
        }
		public Int64 GetVideoScreenAdaptation(Int64 lDeviceType)
		{
			// The device type travels in lParam, and the answer is the return value of the send.
			Int64 lID = (Int64)SendMessage(m_hWndOutProc, m_msgMethod, (IntPtr)eMethodID.METHOD_ID_GETVIDEOSCREENADAPTATION, (IntPtr)lDeviceType);
			return lID;
		}

		public Int64 GetVideoCompatibility(Int64 lDeviceType)
		{
			Int64 lID = (Int64)SendMessage(m_hWndOutProc, m_msgMethod, (IntPtr)eMethodID.METHOD_ID_GETVIDEOCOMPATIBILITY, (IntPtr)lDeviceType);
			return lID;
		}

		public void SetVideoExtraSettings(Int64 lDeviceType, Int64 lScrAdapt, Int64 lCompatibility)
		{
			// Packs the three values into a semicolon-terminated string: 2, 1 and 0 give "2;1;0;".
			string strSet = lDeviceType.ToString() + ";" + lScrAdapt.ToString() + ";" + lCompatibility.ToString() + ";";
            SetStringToClipboard(strSet);
            SendMessage(m_hWndOutProc, m_msgMethod, (IntPtr)eMethodID.METHOD_ID_SETVIDEOEXTRASETTINGS, IntPtr.Zero);
		}

		public string GetActiveModeStrID()
		{
            SendMessage(m_hWndOutProc, m_msgMethod, (IntPtr)eMethodID.METHOD_ID_GETACTIVEMODESTRID, IntPtr.Zero);
			return GetStringFromClipboard();			
		}

		public string GetActiveModeFriendlyName()
		{
            SendMessage(m_hWndOutProc, m_msgMethod, (IntPtr)eMethodID.METHOD_ID_GETACTIVEMODEFRIENDLYNAME, IntPtr.Zero);
            return GetStringFromClipboard();
		}

		public bool CheckOneInstance()
		{
			IntPtr nActive = SendMessage(m_hWndOutProc, m_msgMethod, (IntPtr)eMethodID.METHOD_ID_CHECKONEINSTANCE, IntPtr.Zero);
			if (1 == (int)nActive)
			{
				return true;
			}
			return false;				
		}

		/// <summary>
		/// Has no body and sends nothing to the host.
		/// </summary>
		public void Stop()
		{
		}

		public void SetAVCFocus()
		{
            // Sends code 1, the lowest method code.
            SendMessage(m_hWndOutProc, m_msgMethod, (IntPtr)eMethodID.METHOD_ID_SETAVFOCUS, IntPtr.Zero);
		}

		public void RefreshUI()
		{
            SendMessage(m_hWndOutProc, m_msgMethod, (IntPtr)eMethodID.METHOD_ID_REFRESHUI, IntPtr.Zero);
		}
		#endregion
	}
}
