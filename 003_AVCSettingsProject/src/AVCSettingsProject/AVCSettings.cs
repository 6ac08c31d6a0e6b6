/*
 * A zero-size, COM-visible WinForms control that finds a separate host window and talks to it
 * through registered window messages. On load it polls for a window with a fixed title and posts
 * it a create message carrying its own handle and profile ID. SaveSettings and the control's
 * WM_DESTROY then send save and destroy messages to that same window. GetCurMode reads a per-user
 * registry value and falls back to the last known mode. The host handle is static, so every
 * instance in the process shares it.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Resources;
using Microsoft.Win32;
using System.Threading;

namespace AVCSettings
{
    /// <summary>
    /// Summary description for AVCSettingsProfile.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), ComVisible(true), ProgId("AVCSettings64.Profile"), Guid("2AE7F22A-D7C9-45c3-89FE-D2E867D2F850")]
	public class AVCSettingsProfile : System.Windows.Forms.UserControl, IAVCHost64Settings
    {
        #region Import external Win32 functions.

        /// <summary>
        /// Callback shape for EnumWindows; EnumWinPro matches it and returns false to stop the
        /// enumeration.
        /// </summary>
        public delegate bool EnumWinProc(IntPtr hwnd, ref IntPtr lParam);

        /// <summary>
        /// Zero means no host window is known. It is set by OnLoaded or EnumWinPro and cleared on
        /// WM_DESTROY.
        /// </summary>
        static IntPtr m_hWndOutProc = IntPtr.Zero;
        /// <summary>
        /// Holds the int returned by PostMessage in OnLoaded and is passed as wParam with the save
        /// and destroy messages.
        /// </summary>
        IntPtr m_hWndControl = IntPtr.Zero;

        [DllImport("user32.dll")]
        public static extern int RegisterWindowMessage(string strMsgText);

        [DllImport("user32.dll", EntryPoint = "SendMessageA")]
        public static extern IntPtr SendMessage(IntPtr hwnd, int wMsg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", EntryPoint = "SendMessageTimeoutA")]
        private static extern IntPtr SendMessageTimeout(IntPtr hwnd, int wMsg, IntPtr wParam, IntPtr lParam, uint fuFlags, uint uTimeout, out IntPtr lpdwResult);

        [DllImport("user32.dll", EntryPoint = "PostMessageA")]
        public static extern int PostMessage(IntPtr hwnd, int wMsg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        public static extern IntPtr GetParent(IntPtr hwnd);

        [DllImport("user32.dll")]
        public static extern bool EnumWindows(EnumWinProc lpEnumFunc, ref IntPtr lParam);

        [DllImport("User32.dll")]
        private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        /// <summary>
        /// Key under HKEY_CURRENT_USER and value name read by GetCurMode.
        /// </summary>
        const string REG_AVGADGET_KEY = @"Software\Valletra\AVCGadget\Settings";
        const string REG_AVGADGET_NAME = @"CurActiveMode";
        const string REG_SETTINGS_SERVICE_NAME = @"AVCSettingService.exe";        

        #endregion

        #region Class constructor, destructor

        /// <summary>
        /// RegisterWindowMessage returns the same ID for the same string across processes, so the
        /// host and this control agree on message numbers.
        /// </summary>
        public AVCSettingsProfile()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();            

            // Register wundows message used for comunication.
            m_msgInit = RegisterWindowMessage("AVCSettings_Init");
            m_msgCreate = RegisterWindowMessage("AVCSettings_Create");
            m_msgDestroy = RegisterWindowMessage("AVCSettings_Destroy");
            m_msgSave = RegisterWindowMessage("AVCSettings_SaveSettings");
            m_msgMethod = RegisterWindowMessage("AVCSettings_Method");
            m_msgLive = RegisterWindowMessage("AVCSettings_Check_Live_Profile");
        }        
        #endregion

        #region EnumWinPro

        /// <summary>
        /// Sends the init message with profile ID 2 and waits at most 500 ms, with flag 0x0002
        /// (SMTO_ABORTIFHUNG). A window whose reply equals m_nResponse becomes the host, and
        /// enumeration stops.
        /// </summary>
        public static bool EnumWinPro(IntPtr hWnd, ref IntPtr lParam)
        {
            int msg = RegisterWindowMessage("AVCSettings_Init");
            Int32 nProfileID = 2;
            IntPtr lResult;
            // A zero return means the call failed or timed out, so lResult is ignored and lRes
            // becomes 0.
            int lRes = (SendMessageTimeout(hWnd, msg, IntPtr.Zero, (IntPtr)nProfileID, 0x0002, 500, out lResult) != IntPtr.Zero) ? (int)lResult : 0;
            if (lRes != 0) 
            {
                if (lRes == m_nResponse)
                {
                    m_hWndOutProc = hWnd;
                    return false;
                }
            }
            return true;
        }
        #endregion

        private int m_msgInit;
        private int m_msgCreate;
        private int m_msgDestroy;
        private int m_msgSave;
        private int m_msgMethod;
        private int m_msgLive;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// On WM_DESTROY the host is told before both handles are cleared, which turns later
        /// SaveSettings calls into no-ops.
        /// </summary>
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            if (m.Msg == 0x0002) //WM_DESTROY
            {
                if (m_hWndOutProc != IntPtr.Zero) 
                {
                    SendMessage(m_hWndOutProc, m_msgDestroy, m_hWndControl, (IntPtr)m_nProfileID);
                }
                m_hWndOutProc = IntPtr.Zero;
                m_hWndControl = IntPtr.Zero;
            }
            else if (m.Msg == m_msgLive)
            {
                // Replies with the message's own ID and skips base handling, so a sender can
                // confirm the control is alive by comparing the reply with its registered ID.
                m.Result = new IntPtr(m_msgLive);

                return;
            }

            base.WndProc(ref m);
        }

        #region OnLoaded

        private Int32 m_nProfileID = 2;
        /// <summary>
        /// Reply value that EnumWinPro requires from a host window.
        /// </summary>
        private const Int32 m_nResponse = 10251978;
        /// <summary>
        /// Returned by GetCurMode until a registry value is found.
        /// </summary>
        private Int32 m_nCurMode = 1;
        private string m_strKey = REG_AVGADGET_KEY;
        private string m_strValueName = REG_AVGADGET_NAME;

        /// <summary>
        /// Runs only when no host is known yet. It polls up to 1000 times with 500 ms sleeps, up to
        /// about 500 seconds, blocking the UI thread. If nothing is found the handle stays zero,
        /// and no save or destroy messages are sent.
        /// </summary>
        private void OnLoaded(object sender, EventArgs e)
        {
            if (m_hWndOutProc == IntPtr.Zero)
            {
                for (int nCnt = 0; (m_hWndOutProc == IntPtr.Zero) && (nCnt < 1000); nCnt++)
                {
                    m_hWndOutProc = FindWindow(null, "{A7FDA100-C58C-4be5-B007-AF84A72BAC8B}");

                    if (m_hWndOutProc != IntPtr.Zero)
                    {
                        m_hWndControl = (IntPtr)PostMessage(m_hWndOutProc, m_msgCreate, this.Handle, (IntPtr)m_nProfileID);
                        return;
                    }

                    Thread.Sleep(500);
                }
            }
        }
        #endregion

        #region IAVCHost64Settings Members

        /// <summary>
        /// Opens the key read-only. The value must be a DWORD, since casting any other type to
        /// Int32 throws. A found value also replaces the cached mode.
        /// </summary>
        public int GetCurMode()
        {
            RegistryKey rKey = Registry.CurrentUser.OpenSubKey(m_strKey);

            object oValue = (rKey != null) ? rKey.GetValue(m_strValueName) : null;
            if (oValue != null)
                m_nCurMode = (Int32)oValue;

            return m_nCurMode;
        }

        /// <summary>
        /// SendMessage is synchronous and returns only after the host window has processed the save
        /// message.
        /// </summary>
        public void SaveSettings()
        {
            if (m_hWndOutProc != IntPtr.Zero)
            {
                SendMessage(m_hWndOutProc, m_msgSave, m_hWndControl, (IntPtr)m_nProfileID);
            }
        }
        #endregion

        #region AVCSettings - GENERATED CODE

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() 
		{
            this.SuspendLayout();
            // 
            // AVCSettingsProfile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLight;
            this.Name = "AVCSettingsProfile";
            this.Size = new System.Drawing.Size(0, 0);
            this.Load += new System.EventHandler(OnLoaded);
            this.ResumeLayout(false);

        }
		#endregion
		
	    #endregion
	}

    /// <summary>
    /// COM interface exposed by the settings profile control.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("0CC639F3-2B0E-4dcd-9D6E-F72FB9D75529")]
	public interface IAVCHost64Settings {
		/// <summary>
		/// Both members are reached over IDispatch because of the interface's attribute.
		/// </summary>
		void	SaveSettings();
		int		GetCurMode();
    }
}
