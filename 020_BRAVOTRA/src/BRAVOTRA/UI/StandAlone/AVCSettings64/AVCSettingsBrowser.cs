/*
 * Hosts a hidden, zero-size COM-visible control that forwards folder-browser requests to a
 * separate settings service process. On load it starts the service if a named mutex shows none
 * running, then polls top-level windows until one answers the init message with the expected
 * value, and posts that window a create message. Each method writes its arguments to the clipboard
 * under a named format, sends a method message carrying an operation ID, and reads the reply back
 * from the clipboard. Dialog completion returns later as an acknowledgement message that raises
 * OnShowBrowserDlg.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Threading;
using Microsoft.Win32;

namespace AVCSettings64
{
    /// <summary>
    /// Dispatch-only, so COM clients reach these members by name through IDispatch.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch),
    Guid("169D8B70-68F9-4073-9750-06B697CCEE74")]
    public interface IAVCSettingsBrowser
    {
        int GetDiskAvailableSpaceKB(string strPath);
        string ShowBrowserDlg(string strDeviceID, string strDlgTitle, string strTitle, string strFolder, string strOK, string strCancel, string strReadOnly, bool bCheckReadOnly);
        string GetSelectedPathID();

    }


    // CAVCSettingsBrowser

    [
    ComVisible(true),
    ClassInterface(ClassInterfaceType.None),
    ComSourceInterfaces(typeof(IAVCSettings64Events)),
    Guid("52A2D454-4577-4df9-9633-982CACA731C1"),
    ProgId("AVCSettings64.Browser")
    ]
    public class AVCSettingsBrowser : System.Windows.Forms.UserControl, IAVCSettingsBrowser
    {
        private const string REG_AVGADGET_KEY = @"SOFTWARE\Wow6432Node\Valletra\AVCGadget";
        private const string REG_INSTALL_LOCATION = "Install Location";
        private const string REG_SETTINGS_SERVICE_NAME = @"AVCSettingService.exe";

       /// <summary>
       /// RegisterWindowMessage yields the same ID for the same string in every process, which is
       /// how this control and the service agree on message numbers, so these strings must match
       /// the service's exactly.
       /// </summary>
       public AVCSettingsBrowser()
        {
            InitializeComponent();

            m_msgInit = AVCSettingsBrowser.RegisterWindowMessage("AVCSettings_Init");
            m_msgCreate = AVCSettingsBrowser.RegisterWindowMessage("AVCSettings_Create");
            m_msgDestroy = AVCSettingsBrowser.RegisterWindowMessage("AVCSettings_Destroy");
            m_msgMethod = AVCSettingsBrowser.RegisterWindowMessage("AVCSettings_Method");
            m_msgLive = AVCSettingsBrowser.RegisterWindowMessage("AVCSettings_Check_Live_Browser");

        }
        #region user32 function imported

        public delegate bool EnumWinProc(IntPtr hwnd, ref IntPtr lParam);

       

        #endregion

        #region inner method and class definition
        public class CShowBrowserRes
        {
            public string strDeviceID;
            public string strDlgTitle;
            public string strTitle;
            public string strFolder;
            public string strOK;
            public string strCancel;
            public string strReadOnly;
            public bool bCheckReadOnly;

            public CShowBrowserRes()
            {
                strDeviceID="";
                strDlgTitle="";
                strTitle="";
                strFolder="";
                strOK="";
                strCancel="";
                strReadOnly="";
                bCheckReadOnly = false;
            }
        }

        private const int CBID_CLOSE = 1;

        [DllImport("user32.dll", EntryPoint = "RegisterWindowMessage")]
        public static extern int RegisterWindowMessage(string strMsgText);

        [DllImport("user32.dll", EntryPoint = "SendMessageA")]
        public static extern IntPtr SendMessage(IntPtr hwnd, int wMsg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", EntryPoint = "SendMessageTimeoutA")]
        private static extern IntPtr SendMessageTimeout(IntPtr hwnd, int wMsg, IntPtr wParam, IntPtr lParam, uint fuFlags, uint uTimeout, out IntPtr lpdwResult);

        [DllImport("user32.dll", EntryPoint = "PostMessageA")]        
        public static extern int PostMessage(IntPtr hwnd, int wMsg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", EntryPoint = "GetParent")]        
        public static extern IntPtr GetParent(IntPtr hwnd);

        [DllImport("user32.dll", EntryPoint = "EnumWindows")]        
        public static extern bool EnumWindows(EnumWinProc lpEnumFunc, ref IntPtr lParam);

        // Delegate the display of the browse dlg
        public delegate void OnShowBrowserDlgHandler(int bDeviceMode, string strPath);
        // Handlers of the browse dlg completion
        private OnShowBrowserDlgHandler m_pfnOnShowBrowserDlg;
		
	    

        /// <summary>
        /// EnumWindows callback: probes each top-level window with the init message and stops at
        /// the first that replies with the exact expected value, storing its handle through lParam.
        /// </summary>
        static public bool EnumWinPro(IntPtr hWnd, ref IntPtr lParam)
        {
            int nMsgInitAVCSettings = AVCSettingsBrowser.RegisterWindowMessage("AVCSettings_Init");
            int nCBID = AVCSettingsBrowser.CBID_CLOSE;
            IntPtr lResult;
            // Flag 0x0002 is SMTO_ABORTIFHUNG with a 500 ms timeout, so a hung window cannot stall
            // enumeration; a failed or timed-out send counts as reply 0.
            int nRet = (SendMessageTimeout(hWnd, nMsgInitAVCSettings, IntPtr.Zero, new System.IntPtr(nCBID), 0x0002, 500, out lResult) != IntPtr.Zero) ? (int)lResult : 0;


            if (nRet != 0 && 10251978 == nRet)
            {
                lParam = hWnd;

                return false;
            }

            return true;
        }

        protected override void WndProc(ref Message m)
        {
            const int WM_DESTROY = 0x2;
            if (m.Msg == WM_DESTROY)
            {
                if (m_hWndOutProc != System.IntPtr.Zero)
                {
                    AVCSettingsBrowser.SendMessage(m_hWndOutProc, m_msgDestroy, m_hWndControl, new System.IntPtr(m_nBrowserID));
                }

                // m_hWndOutProc is static, so this disconnects every instance in the process.
                m_hWndOutProc = System.IntPtr.Zero;
                m_hWndControl = System.IntPtr.Zero;
            }
            else if (m.Msg == m_msgLive)
            {
                // Echoes the message ID as the result and returns before base.WndProc so the
                // default handling cannot overwrite it.
                m.Result = new System.IntPtr(m_msgLive);
                return;
            }
            else if (m.Msg == m_msgMethod && (int)m.WParam == (int)eMethodID.METHOD_ID_SHOWBROWSERDLG_ACK)
            {
                // Get the browse data to notify the event  
                System.Windows.Forms.IDataObject iData = System.Windows.Forms.Clipboard.GetDataObject();

                // Without the acknowledgement format on the clipboard no event is raised.
                if (iData.GetDataPresent("AVCHost64SettingsBrowser_Clipboard_ACK"))
                {
                    string ack = iData.GetData("AVCHost64SettingsBrowser_Clipboard_ACK") as string;

                    // fire event
                    if (null != m_pfnOnShowBrowserDlg)
                    {
                        // lParam becomes the device-mode argument and the clipboard string the
                        // path, e.g. lParam 1 with "D:\Video" fires handlers with (1, "D:\Video").
                        m_pfnOnShowBrowserDlg((int)m.LParam, ack);
                    }
                }
            }

            // parent
            base.WndProc(ref m);
        }
        #endregion

        // define event for the function notify completion of ShowBroswerDlg
        public event OnShowBrowserDlgHandler OnShowBrowserDlg
        {
            // Synchronized on an instance accessor locks the control itself, so concurrent add and
            // remove calls cannot lose a delegate.
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add
            {
                m_pfnOnShowBrowserDlg += value;
            }

            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove
            {
                m_pfnOnShowBrowserDlg -= value;
            }
        }
 
        /// <summary>
        /// Sent as wParam of the method message to pick the operation; value 4 is only checked on
        /// incoming method messages in WndProc.
        /// </summary>
        private enum eMethodID
        {
            METHOD_ID_GETDISKSPACE = 1,
            METHOD_ID_SHOWBROWSERDLG = 2,
            METHOD_ID_GETPATHID = 3,

            METHOD_ID_SHOWBROWSERDLG_ACK = 4,
        }

        /// <summary>
        /// Runs on Load and only while no service window is known; because that handle is static,
        /// later instances skip the startup and search.
        /// </summary>
        void OnLoaded(Object sender, EventArgs e)
        {
            if (m_hWndOutProc == System.IntPtr.Zero)
            {
                bool bInitialOwner = true;
                bool blCreateNew;
                // Used only as a presence test and closed at once: blCreateNew is true when no
                // other process had created this name, and then the service is launched.
                System.Threading.Mutex AVCSettingServiceRuningMutex = new System.Threading.Mutex(bInitialOwner, "AVCSettingService", out blCreateNew);
                if (null != AVCSettingServiceRuningMutex)
                {
                    AVCSettingServiceRuningMutex.Close();
                    if (bInitialOwner)
                    {
                        if (blCreateNew)
                        {
                            string szValue;
                            RegistryKey AVGadgetKey = Registry.LocalMachine.OpenSubKey(REG_AVGADGET_KEY);
                            // No separator is inserted, so Install Location must end with one; a
                            // missing key or value throws NullReferenceException here.
                            szValue = AVGadgetKey.GetValue(REG_INSTALL_LOCATION).ToString();
                            szValue += REG_SETTINGS_SERVICE_NAME;
                            System.Diagnostics.Process.Start(szValue);
                        }
                    }
                }
               
                // Up to 1000 rounds with 500 ms sleeps, so a service that never answers keeps the
                // Load handler waiting over 8 minutes plus probe timeouts.
                for (int nWaitCount = 0; m_hWndOutProc == System.IntPtr.Zero && nWaitCount < 1000; nWaitCount++)
                {
                    EnumWinProc pFunc = new EnumWinProc(EnumWinPro);
                    // A false return is taken to mean the callback stopped at a matching window.
                    if (!AVCSettingsBrowser.EnumWindows(pFunc, ref m_hWndOutProc))
                    {
                       // Posted rather than sent, so it returns at once; this control's own handle
                       // goes as wParam, and the post's return value is what m_hWndControl keeps.
                       int ret = AVCSettingsBrowser.PostMessage(m_hWndOutProc, m_msgCreate, this.Handle, new System.IntPtr(m_nBrowserID));
                       m_hWndControl = (IntPtr)ret;
                       break;
                    }

                    Thread.Sleep(500);

                } // for
            }
        }

        public int GetDiskAvailableSpaceKB(string strPath)
        {
            string ss = strPath;

            System.Windows.Forms.IDataObject iData = new System.Windows.Forms.DataObject();
            iData.SetData("AVCHost64Settings_Clipboard", false, ss);
            // The argument must be on the clipboard before the send, because SendMessage does not
            // return until the service window has handled the message.
            System.Windows.Forms.Clipboard.SetDataObject(iData, false);

            AVCSettingsBrowser.SendMessage(m_hWndOutProc, m_msgMethod, new System.IntPtr((int)eMethodID.METHOD_ID_GETDISKSPACE), new System.IntPtr(m_nBrowserID));
            System.Windows.Forms.IDataObject iData2 = System.Windows.Forms.Clipboard.GetDataObject();
            if (iData2.GetDataPresent("AVCHost64Settings_Clipboard"))
            {
                string sData = iData2.GetData("AVCHost64Settings_Clipboard") as string;

                // A null reply converts to 0; non-numeric text throws FormatException.
                return System.Convert.ToInt32(sData);
            }

            // -1 when the reply format is absent.
            return -1;
        }

        // always returns an empty string,
        // the result is delivered through the OnShowBrowserDlg event.
        public string ShowBrowserDlg(string strDeviceID, string strDlgTitle, string strTitle, string strFolder, string strOK, string strCancel, string strReadOnly, bool bCheckReadOnly)
        {
            AVCSettingsBrowser.CShowBrowserRes res = new AVCSettingsBrowser.CShowBrowserRes();

            res.bCheckReadOnly = bCheckReadOnly;
            res.strCancel = strCancel;
            res.strDeviceID = strDeviceID;
            res.strDlgTitle = strDlgTitle;
            res.strFolder = strFolder;
            res.strOK = strOK;
            res.strReadOnly = strReadOnly;
            res.strTitle = strTitle;
            System.Windows.Forms.DataObject iData = new System.Windows.Forms.DataObject();

            // Each field is followed by '#' in this order: bCheckReadOnly, strCancel, strDeviceID,
            // strDlgTitle, strFolder, strOK, strReadOnly, strTitle; e.g. true with a to g gives
            // "True#a#b#c#d#e#f#g#", and a value containing '#' shifts every field after it.
            string strData = "";
            strData += bCheckReadOnly.ToString() + "#";
            strData += strCancel + "#";
            strData += strDeviceID + "#";
            strData += strDlgTitle + "#";
            strData += strFolder + "#";
            strData += strOK + "#";
            strData += strReadOnly + "#";
            strData += strTitle + "#";
            iData.SetData("AVCHost64SettingsBrowser_Clipboard", false, strData);

            System.Windows.Forms.Clipboard.SetDataObject(iData, false);

            AVCSettingsBrowser.SendMessage(m_hWndOutProc, m_msgMethod, new System.IntPtr((int)eMethodID.METHOD_ID_SHOWBROWSERDLG), new System.IntPtr(m_nBrowserID));

            return "";
        }

        /// <summary>
        /// Sends no argument; if the service writes nothing, whatever is already under the general
        /// clipboard format is returned, and an empty string only when that format is absent.
        /// </summary>
        public string GetSelectedPathID()
        {
            AVCSettingsBrowser.SendMessage(m_hWndOutProc, m_msgMethod, new System.IntPtr((int)eMethodID.METHOD_ID_GETPATHID), new System.IntPtr(m_nBrowserID));
            System.Windows.Forms.IDataObject iData = System.Windows.Forms.Clipboard.GetDataObject();
            if (iData.GetDataPresent("AVCHost64Settings_Clipboard"))
            {
                return iData.GetData("AVCHost64Settings_Clipboard") as string;            
            }

            return "";
        }


        /// <summary>
        /// Holds PostMessage's return value from OnLoaded and goes out as wParam of the destroy
        /// message.
        /// </summary>
        IntPtr m_hWndControl = System.IntPtr.Zero;
        int m_msgInit;
        int m_msgCreate;
        int m_msgDestroy;
        int m_msgMethod;
        int m_msgLive;

        /// <summary>
        /// Static, so all instances share one service window; OnLoaded hands it to EnumWindows by
        /// reference for the callback to fill.
        /// </summary>
        static IntPtr m_hWndOutProc = System.IntPtr.Zero;
        /// <summary>
        /// Sent as lParam of every create, method and destroy message.
        /// </summary>
        int m_nBrowserID = 0x01;

        #region Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // AVCSettingsBrowser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLight;
            this.Name = "AVCSettingsBrowser";
            this.Size = new System.Drawing.Size(0, 0);
            this.Load += new System.EventHandler(this.OnLoaded);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
