/*
 * Runs an invisible window that serves a browser gadget and a profile gadget to another program
 * through registered window messages. A create message records the caller's window for the gadget
 * named in LParam and builds that gadget's backing object. Method messages carry a method ID in
 * WParam and the gadget ID in LParam, and WndProc routes them to DoBrowserMethod or
 * DoProfileMethod. Arguments and most results travel through the clipboard under named custom
 * formats, while a few integer results come back as the message result. A timer pings each
 * recorded caller every few seconds and posts a destroy when one stops answering; once both
 * gadgets are released, the process kills itself.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Timers;
using System.Threading;
using System.Diagnostics;
using AVCSettingsAtx;
using System.Drawing;

namespace AVCSettingService
{
    /// <summary>
    /// Hidden window whose WndProc is the entry point for every request; the timer handler only
    /// posts messages to it, so the gadget state is changed on the UI thread.
    /// </summary>
    public class Form1 : Form
    {
        /// <summary>
        /// Parameters for the folder browser dialog, filled from the '#'-separated clipboard string
        /// in DoBrowserMethod and read later by OnShowBrowserDlg; created lazily and reused, so its
        /// fields keep their last values between requests.
        /// </summary>
        public class CShowBrowserRes
        {
            public string strDeviceID;
            public string strDlgTitle;
            public string strTitle;
            public string strFolder;
            public string strOK;
            public string strCancel;
            public string strReadOnly;
            public bool   bCheckReadOnly;

            public CShowBrowserRes()
            {
                strDeviceID   = "";
                strDlgTitle   = "";
                strTitle      = "";
                strFolder     = "";
                strOK         = "";
                strCancel     = "";
                strReadOnly   = "";
                bCheckReadOnly = false;
            }
        }

        /// <summary>
        /// Values carried in WParam of a browser method message; METHOD_ID_SHOWBROWSERDLG_ACK is
        /// only sent back to the caller window and has no case in DoBrowserMethod.
        /// </summary>
        private enum eMethodBrowserID
        {
            METHOD_ID_GETDISKSPACE  = 1,
            METHOD_ID_SHOWBROWSERDLG,       // 2
            METHOD_ID_GETPATHID,            // 3
            METHOD_ID_SHOWBROWSERDLG_ACK,   // 4
        }

        /// <summary>
        /// Scratch holder for the three fields split from the ';'-separated video profile request.
        /// </summary>
        public class CVideoProfile
        {
            public string strVideoType;
            public string strFrameRate;
            public string strVideResolution;

            public CVideoProfile()
            {
                strVideoType = "";
                strFrameRate = "";
                strVideResolution = "";
            }
        }

        /// <summary>
        /// Scratch holder for the four fields split from the audio profile request; the long fields
        /// are filled from Convert.ToInt32 and cast back to int when passed on.
        /// </summary>
        public class CAudioProfile
        {
            public string strAudioType;
            public long lBitRateRate;
            public long lAudioSample;
            public bool bStereo;

            public CAudioProfile()
            {
                strAudioType = "";
                lBitRateRate = 0;
                lAudioSample = 0;
                bStereo      = true;
            }
        }

        /// <summary>
        /// Values carried in WParam of a profile method message, starting at 1 so that each one
        /// matches a case in DoProfileMethod.
        /// </summary>
        private enum eMethodProfileID
        {
            METHOD_ID_GETVIDEOTYPELIST  = 1, // 1
            METHOD_ID_GETVIDEOPROFILEFRAMERATE,     // 2
            METHOD_ID_GETVIDEOPROFILERESOLUTION,    // 3
            METHOD_ID_GETVIDEOPROFILENAME,          // 4
            METHOD_ID_GETAUDIOTYPELIST,             // 5
            METHOD_ID_GETAUDIOPROFILEBITRATE,       // 6
            METHOD_ID_GETAUDIOPROFILESAMPLE,        // 7
            METHOD_ID_GETAUDIOPROFILESTEREO,        // 8
            METHOD_ID_GETAUDIOPROFILENAME,          // 9
            METHOD_ID_GETVIDEOTYPEBYID,             // 10
            METHOD_ID_GETVIDEOFRAMERATEBYID,        // 11
            METHOD_ID_GETVIDEORESOLUTIONBYID,       // 12
            METHOD_ID_GETAUDIOTYPEBYID,             // 13
            METHOD_ID_GETAUDIOBITRATEBYID,          // 14
            METHOD_ID_GETAUDIOSAMPLEBYID,           // 15
            METHOD_ID_GETAUDIOSTEREOBYID,           // 16
            METHOD_ID_ISDEFAULTNTSC,                // 17
        }

        [DllImport("user32.dll")]
        public static extern int MoveWindow(IntPtr hwnd, int X, int Y, int nWidth, int nHeight, int bRepaints);

        [DllImport("user32.dll")]
        public static extern IntPtr GetParent(IntPtr hwnd);

        [DllImport("user32.dll")]
        public static extern IntPtr SetParent(IntPtr hwnd, IntPtr hParent);

        [DllImport("user32.dll")]
        public static extern int RegisterWindowMessage(string strMsgText);

        /// <summary>
        /// SendMessage blocks until the target window has handled the message and returns that
        /// window's result, which the liveness check depends on; PostMessage only queues the
        /// message and returns at once.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessageA")]
        public static extern int SendMessage(IntPtr hwnd, int wMsg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", EntryPoint = "PostMessageA")]
        public static extern int PostMessage(IntPtr hwnd, int wMsg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Used to disable the caller's top window while the modal browser dialog is open.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int EnableWindow( IntPtr hwnd, int bEnable );

        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Makes the form zero-sized, fully transparent, minimized and absent from the taskbar, so
        /// it serves only as a window handle that receives the registered messages.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(0, 0);
            this.ControlBox = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form1";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Opacity = 0;
            this.Text = "AVCSettingService";
            this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
            this.ResumeLayout(false);

        }
        /// <summary>
        /// IDs from RegisterWindowMessage; the same string yields the same ID in every process, so
        /// the other program must register identical strings, including the trailing space in the
        /// close message's name.
        /// </summary>
        private int m_msgInit;
        private int m_msgCreate;
        private int m_msgDestroy;
        private int m_msgMethod;
        private int m_msgUSER_CLOSE;
        private int m_msgLiveProfile;
        private int m_msgLiveBrowser;
        /// <summary>
        /// Caller windows recorded by the create message; IntPtr.Zero means that gadget is
        /// inactive, and both the timer and ReleaseGadget test for it.
        /// </summary>
        private IntPtr m_hParentBrowser = IntPtr.Zero;
        private IntPtr m_hParentProfile = IntPtr.Zero;
        /// <summary>
        /// Gadget IDs expected in LParam of create, method and destroy messages.
        /// </summary>
        private int m_nBrowserID        = 1;
        private int m_nProfileID        = 2;
        /// <summary>
        /// Hidden child window built on the first create message and shared by both gadgets; its
        /// WndProc opens the browser dialog when a method message is posted to it.
        /// </summary>
        private MyForm  m_form;

        /// <summary>
        /// Backing objects created by the create message and set to null on destroy; WndProc skips
        /// method calls while the matching one is null.
        /// </summary>
        private CDeviceBrowserClass m_browser;
        private CDeviceProfileClass m_profile;
        private CShowBrowserRes m_res;

        /// <summary>
        /// Created once by CreateTimer; stopped and closed only by the close message.
        /// </summary>
        private System.Timers.Timer m_timer;

        public Form1()
        {
            InitializeComponent();

            // WndProc compares each incoming message number against these IDs.
            m_msgInit       = RegisterWindowMessage("AVCSettings_Init");
            m_msgCreate     = RegisterWindowMessage("AVCSettings_Create");
            m_msgDestroy    = RegisterWindowMessage("AVCSettings_Destroy");
            m_msgMethod     = RegisterWindowMessage("AVCSettings_Method");
            m_msgUSER_CLOSE = RegisterWindowMessage("AVCSettings_USER_CLOSE ");
            m_msgLiveProfile = RegisterWindowMessage("AVCSettings_Check_Live_Profile");
            m_msgLiveBrowser = RegisterWindowMessage("AVCSettings_Check_Live_Browser");
        }

        /// <summary>
        /// Runs from MyForm's WndProc after DoBrowserMethod has posted the request, so the request
        /// message has already returned before the blocking dialog opens. It disables the
        /// grandparent of the browser caller window while the dialog is open. Only when a non-empty
        /// path comes back does it put that path on the clipboard and send the ACK method to the
        /// caller.
        /// </summary>
        private void OnShowBrowserDlg()
        {
            EnableWindow(GetParent(GetParent(m_hParentBrowser)), 0);
            // Blocks until the dialog closes; an empty result skips both the clipboard write and
            // the ACK.
            string strDirPath = m_browser.ShowBrowserDlg(m_res.strDeviceID, m_res.strDlgTitle, m_res.strTitle, m_res.strFolder, m_res.strOK, m_res.strCancel, m_res.strReadOnly, m_res.bCheckReadOnly);
            EnableWindow(GetParent(GetParent(m_hParentBrowser)), 1);
            if ( strDirPath.Length > 0 )
            {
                IDataObject data = new DataObject();
                // The path is written under the ACK format, separate from the format the request
                // came in.
                data.SetData("AVCHost64SettingsBrowser_Clipboard_ACK", false, strDirPath);
                Clipboard.SetDataObject(data, false);

                // LParam of the ACK is 1 when the request supplied a device ID and 0 when that
                // field was empty.
                if (m_res.strDeviceID.Length > 0)
                {
                    SendMessage(m_hParentBrowser, m_msgMethod, (IntPtr)(int)eMethodBrowserID.METHOD_ID_SHOWBROWSERDLG_ACK, (IntPtr)1);
                }
                else
                {
                    SendMessage(m_hParentBrowser, m_msgMethod, (IntPtr)(int)eMethodBrowserID.METHOD_ID_SHOWBROWSERDLG_ACK, (IntPtr)0);
                }
            }
        }

        /// <summary>
        /// Handles browser methods; every case returns 0, so results reach the caller only through
        /// the clipboard.
        /// </summary>
        private IntPtr DoBrowserMethod(int nMethodID)
        {
            switch (nMethodID)
            {
            // Reads a path from the clipboard and replaces it with the free space as a decimal
            // string under the same format. Example: a missing or empty path leaves nRetValue at
            // -1, so the caller reads "-1".
            case (int)eMethodBrowserID.METHOD_ID_GETDISKSPACE:
                    {
                        IDataObject data = Clipboard.GetDataObject();

                        int nRetValue = -1;
                        if (data.GetDataPresent("AVCHost64Settings_Clipboard"))
                        {
                            string strDirPath = data.GetData("AVCHost64Settings_Clipboard") as string;
                            if (strDirPath != null && strDirPath.Length > 0)
                            {
                                // The browser object's result is cast to int before it is
                                // formatted.
                                nRetValue = (int)m_browser.GetDiskAvailableSpaceKB(strDirPath);
                            }
                        }

                        data = new DataObject();
                        string strRetValue = nRetValue.ToString();

                        data.SetData("AVCHost64Settings_Clipboard", false, strRetValue);
                        Clipboard.SetDataObject(data, false);
                    }
                    break;
            case (int)eMethodBrowserID.METHOD_ID_SHOWBROWSERDLG:
                    {
                        // Created on first use and kept, so fields from an earlier request stay
                        // until a new one overwrites them.
                        if (m_res == null)
                        {
                            m_res = new CShowBrowserRes();
                        }

                        IDataObject data = Clipboard.GetDataObject();
                        if (data.GetDataPresent("AVCHost64SettingsBrowser_Clipboard"))
                        {
                            string strPara = data.GetData("AVCHost64SettingsBrowser_Clipboard") as string;
                            if (strPara != null)
                            {
                                // The request must hold at least eight '#'-separated fields in
                                // this order: read-only flag, cancel text, device ID, dialog
                                // title, folder, OK text, read-only text, title. Fewer fields
                                // throw IndexOutOfRangeException, and the first field must parse
                                // as a Boolean such as "True" or "false". A field that itself
                                // contains '#' shifts every later field.
                                string[] strStringArray = strPara.Split('#');
                                m_res.bCheckReadOnly = Convert.ToBoolean(strStringArray[0]);
                                m_res.strCancel = strStringArray[1];
                                m_res.strDeviceID = strStringArray[2];
                                m_res.strDlgTitle = strStringArray[3];
                                m_res.strFolder = strStringArray[4];
                                m_res.strOK = strStringArray[5];
                                m_res.strReadOnly = strStringArray[6];
                                m_res.strTitle = strStringArray[7];
                                // Posted rather than sent to the hidden MyForm, so this method
                                // returns 0 at once and OnShowBrowserDlg opens the dialog later
                                // from the message loop; MyForm treats any method message as this
                                // request.
                                PostMessage(m_form.Handle, m_msgMethod, (IntPtr)(int)eMethodBrowserID.METHOD_ID_SHOWBROWSERDLG, (IntPtr)m_nBrowserID);
                            }
                        }
                    }
                    break;
            case (int)eMethodBrowserID.METHOD_ID_GETPATHID:
                    {
                        // The selected path ID replaces whatever the caller had put under the
                        // general browser format.
                        string strPathID = m_browser.GetSelectedPathID();
                        IDataObject data = new DataObject();

                        data.SetData("AVCHost64Settings_Clipboard", false, strPathID);
                        Clipboard.SetDataObject(data, false);
                    }
                    break;
            default:
                    {
                    }
                    break;
            }
            return (IntPtr)0;
        }

        /// <summary>
        /// Handles profile methods. String inputs come from the profile clipboard format; list
        /// results go out as an Array under the array format, single string results overwrite the
        /// profile format, and integer results are returned as the message result. When the input
        /// is missing, the method returns 0 and leaves the clipboard unchanged.
        /// </summary>
        private IntPtr DoProfileMethod( int nMethodID )
        {
            switch (nMethodID)
            {

            case (int)eMethodProfileID.METHOD_ID_GETVIDEOTYPELIST: // 1
                    {
                        // The returned object is treated as an Array; anything else becomes null
                        // through the 'as' cast.
                        Array obj = m_profile.GetVideoTypeList() as Array;
                        IDataObject data = new DataObject();

                        data.SetData("AVCHost64SettingsArray_Clipboard", false, obj);
                        Clipboard.SetDataObject(data, false);
                    }
                    break;
            case (int)eMethodProfileID.METHOD_ID_GETVIDEOPROFILEFRAMERATE:     // 2
                    {
                        string strVideoType;
                        IDataObject data = Clipboard.GetDataObject();
                        // The input is a video type string; if nothing is under the profile
                        // format, the method returns 0 without touching the clipboard.
                        if (data.GetDataPresent("AVCHost64SettingsProfile_Clipboard"))
                        {
                            strVideoType = data.GetData("AVCHost64SettingsProfile_Clipboard") as string;
                        }
                        else
                        {
                            return (IntPtr)0;
                        }
                        Array obj = m_profile.GetVideoProfileFrameRate(strVideoType) as Array;
                        data = new DataObject();
                        data.SetData("AVCHost64SettingsArray_Clipboard", false, obj);
                        Clipboard.SetDataObject(data, false);
                    }
                    break;
            case (int)eMethodProfileID.METHOD_ID_GETVIDEOPROFILERESOLUTION:    // 3
                    {
                        string strVideoType;
                        IDataObject data = Clipboard.GetDataObject();
                        if (data.GetDataPresent("AVCHost64SettingsProfile_Clipboard"))
                        {
                            strVideoType = data.GetData("AVCHost64SettingsProfile_Clipboard") as string;
                        }
                        else
                        {
                            return (IntPtr)0;
                        }
                        Array obj = m_profile.GetVideoProfileResolution(strVideoType) as Array;
                        data = new DataObject();
                        data.SetData("AVCHost64SettingsArray_Clipboard", false, obj);
                        Clipboard.SetDataObject(data, false);
                    }
                    break;
            case (int)eMethodProfileID.METHOD_ID_GETVIDEOPROFILENAME:          // 4
                    {
                        CVideoProfile v = new CVideoProfile();
                        IDataObject data = Clipboard.GetDataObject();
                        if (data.GetDataPresent("AVCHost64SettingsProfile_Clipboard"))
                        {
                            string str = data.GetData("AVCHost64SettingsProfile_Clipboard") as string;
                            // Fields are frame rate, video type and resolution, in that order. For
                            // example, "A;B;C" gives frame rate A, type B and resolution C, which
                            // GetVideoProfileName then receives in type, rate, resolution order.
                            // Fewer than three fields throw.
                            string[] strStringArray = str.Split(';');
                            v.strFrameRate      = strStringArray[0];
                            v.strVideoType      = strStringArray[1];
                            v.strVideResolution = strStringArray[2];
                        }
                        else
                        {
                            return (IntPtr)0;
                        }
                        string strProfileName = m_profile.GetVideoProfileName(v.strVideoType, v.strFrameRate, v.strVideResolution);
                        data                  = new DataObject();
                        // The profile name replaces the request under the same profile format.
                        data.SetData("AVCHost64SettingsProfile_Clipboard", false, strProfileName);
                        Clipboard.SetDataObject(data, false);
                    }
                    break;
            case (int)eMethodProfileID.METHOD_ID_GETAUDIOTYPELIST:             // 5
                    {
                        Array obj = m_profile.GetAudioTypeList() as Array;
                        IDataObject data = new DataObject();
                        data.SetData("AVCHost64SettingsArray_Clipboard", false, obj);
                        Clipboard.SetDataObject(data, false);
                    }
                    break;
            case (int)eMethodProfileID.METHOD_ID_GETAUDIOPROFILEBITRATE:       // 6
                    {
                        string strAudioType;
                        IDataObject data = Clipboard.GetDataObject();
                        if (data.GetDataPresent("AVCHost64SettingsProfile_Clipboard"))
                        {
                            strAudioType = data.GetData("AVCHost64SettingsProfile_Clipboard") as string;
                        }
                        else
                        {
                            return (IntPtr)0;
                        }
                        Array obj = m_profile.GetAudioProfileBitRate(strAudioType) as Array;
                        data = new DataObject();
                        data.SetData("AVCHost64SettingsArray_Clipboard", false, obj);
                        Clipboard.SetDataObject(data, false);
                    }
                    break;
            case (int)eMethodProfileID.METHOD_ID_GETAUDIOPROFILESAMPLE:        // 7
                    {
                        string strAudioType;
                        IDataObject data = Clipboard.GetDataObject();
                        if (data.GetDataPresent("AVCHost64SettingsProfile_Clipboard"))
                        {
                            strAudioType = data.GetData("AVCHost64SettingsProfile_Clipboard") as string;
                        }
                        else
                        {
                            return (IntPtr)0;
                        }
                        Array obj = m_profile.GetAudioProfileSample(strAudioType) as Array;
                        data = new DataObject();
                        data.SetData("AVCHost64SettingsArray_Clipboard", false, obj);
                        Clipboard.SetDataObject(data, false);
                    }
                    break;
            case (int)eMethodProfileID.METHOD_ID_GETAUDIOPROFILESTEREO:        // 8
                    {
                        string strAudioType;
                        IDataObject data = Clipboard.GetDataObject();
                        if (data.GetDataPresent("AVCHost64SettingsProfile_Clipboard"))
                        {
                            strAudioType = data.GetData("AVCHost64SettingsProfile_Clipboard") as string;
                        }
                        else
                        {
                            return (IntPtr)0;
                        }
                        Array obj = m_profile.GetAudioProfileStereo(strAudioType) as Array;
                        data = new DataObject();
                        data.SetData("AVCHost64SettingsArray_Clipboard", false, obj);
                        Clipboard.SetDataObject(data, false);
                    }
                    break;
            case (int)eMethodProfileID.METHOD_ID_GETAUDIOPROFILENAME:          // 9
                    {
                        CAudioProfile a = new CAudioProfile();
                        IDataObject data = Clipboard.GetDataObject();
                        if (data.GetDataPresent("AVCHost64SettingsProfile_Clipboard"))
                        {
                            string str = data.GetData("AVCHost64SettingsProfile_Clipboard") as string;
                            // Fields are stereo flag, sample rate, bit rate and audio type. For
                            // example, "True;48000;192;X" gives bStereo true, sample 48000, bit
                            // rate 192 and type X. Non-numeric rate fields throw FormatException
                            // from Convert.ToInt32.
                            string[] strStringArray = str.Split(';');
                            a.bStereo       = Convert.ToBoolean(strStringArray[0]);
                            a.lAudioSample  = Convert.ToInt32(strStringArray[1]);
                            a.lBitRateRate  = Convert.ToInt32(strStringArray[2]);
                            a.strAudioType  = strStringArray[3];
                        }
                        else
                        {
                            return (IntPtr)0;
                        }

                        // The stereo flag is passed on as an int: 1 for true, 0 for false.
                        long lStereo = 0;
                        if (a.bStereo)
                        {
                            lStereo = 1;
                        }
                        else
                        {
                            lStereo = 0;
                        }
                        string strProfileName = m_profile.GetAudioProfileName(a.strAudioType, (int)a.lBitRateRate, (int)a.lAudioSample, (int)lStereo);
                        data = new DataObject();
                        data.SetData("AVCHost64SettingsProfile_Clipboard", false, strProfileName);
                        Clipboard.SetDataObject(data, false);
                    }
                    break;
            case (int)eMethodProfileID.METHOD_ID_GETVIDEOTYPEBYID: // 10
                    {
                        IDataObject data = Clipboard.GetDataObject();
                        if (data.GetDataPresent("AVCHost64SettingsProfile_Clipboard"))
                        {
                            // For cases 10 to 13, the ID read from the clipboard is replaced by
                            // the looked-up value under the same format.
                            string strProfileID = data.GetData("AVCHost64SettingsProfile_Clipboard") as string;
                            string strProfileName = m_profile.GetVideoTypebyID(strProfileID);
                            data = new DataObject();
                            data.SetData("AVCHost64SettingsProfile_Clipboard", false, strProfileName);
                            Clipboard.SetDataObject(data, false);
                        }
                    }
                    break;
            case (int)eMethodProfileID.METHOD_ID_GETVIDEOFRAMERATEBYID:        // 11
                    {
                        IDataObject data = Clipboard.GetDataObject();
                        if (data.GetDataPresent("AVCHost64SettingsProfile_Clipboard"))
                        {
                            string strProfileID = data.GetData("AVCHost64SettingsProfile_Clipboard") as string;
                            double dRetValue = m_profile.GetVideoFrameRatebyID(strProfileID);
                            data = new DataObject();
                            // double.ToString() uses the current culture, so the decimal separator
                            // depends on this process's locale settings.
                            data.SetData("AVCHost64SettingsProfile_Clipboard", false, dRetValue.ToString());
                            Clipboard.SetDataObject(data, false);
                        }
                    }
                    break;
            case (int)eMethodProfileID.METHOD_ID_GETVIDEORESOLUTIONBYID:       // 12
                    {
                        IDataObject data = Clipboard.GetDataObject();
                        if (data.GetDataPresent("AVCHost64SettingsProfile_Clipboard"))
                        {
                            string strProfileID = data.GetData("AVCHost64SettingsProfile_Clipboard") as string;
                            string strProfileName = m_profile.GetVideoResolutionbyID(strProfileID);
                            data = new DataObject();
                            data.SetData("AVCHost64SettingsProfile_Clipboard", false, strProfileName);
                            Clipboard.SetDataObject(data, false);
                        }
                    }
                    break;
            case (int)eMethodProfileID.METHOD_ID_GETAUDIOTYPEBYID:             // 13
                    {
                        IDataObject data = Clipboard.GetDataObject();
                        if (data.GetDataPresent("AVCHost64SettingsProfile_Clipboard"))
                        {
                            string strProfileID = data.GetData("AVCHost64SettingsProfile_Clipboard") as string;
                            string strProfileName = m_profile.GetAudioTypebyID(strProfileID);
                            data = new DataObject();
                            data.SetData("AVCHost64SettingsProfile_Clipboard", false, strProfileName);
                            Clipboard.SetDataObject(data, false);
                        }
                    }
                    break;
            // Cases 14 to 16 return the value itself as the message result and write nothing to
            // the clipboard; a missing ID falls through to the final return of 0, which the caller
            // cannot tell apart from a stored value of 0.
            case (int)eMethodProfileID.METHOD_ID_GETAUDIOBITRATEBYID:          // 14
                    {
                        IDataObject dataID = Clipboard.GetDataObject();
                        if (dataID.GetDataPresent("AVCHost64SettingsProfile_Clipboard"))
                        {
                            string strProfileID = dataID.GetData("AVCHost64SettingsProfile_Clipboard") as string;
                            return (IntPtr)m_profile.GetAudioBitRatebyID(strProfileID);
                        }
                    }
                    break;
            case (int)eMethodProfileID.METHOD_ID_GETAUDIOSAMPLEBYID:           // 15
                    {
                        IDataObject data = Clipboard.GetDataObject();
                        if (data.GetDataPresent("AVCHost64SettingsProfile_Clipboard"))
                        {
                            string strProfileID = data.GetData("AVCHost64SettingsProfile_Clipboard") as string;
                            return (IntPtr)m_profile.GetAudioSamplebyID(strProfileID);
                        }
                    }
                    break;
            case (int)eMethodProfileID.METHOD_ID_GETAUDIOSTEREOBYID:           // 16
                    {
                        IDataObject data = Clipboard.GetDataObject();
                        if (data.GetDataPresent("AVCHost64SettingsProfile_Clipboard"))
                        {
                            string strProfileID = data.GetData("AVCHost64SettingsProfile_Clipboard") as string;
                            return (IntPtr)m_profile.GetAudioStereobyID(strProfileID);
                        }
                    }
                    break;
            case (int)eMethodProfileID.METHOD_ID_ISDEFAULTNTSC:                // 17
                    {
                        // Needs no clipboard input; the object's answer goes straight back as the
                        // message result.
                        return (IntPtr)m_profile.IsDefaultNTSC();
                    }
            default:
                    {

                    }
                    break;
            }
            return (IntPtr)0;
        }

        /// <summary>
        /// Runs on a thread-pool thread, because the timer has no synchronizing object, so the
        /// sleeps here do not stall the message loop. Stopping the timer first keeps ticks from
        /// overlapping while a check can take about three seconds per gadget.
        /// </summary>
        void OnTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            m_timer.Stop();
            if (m_hParentProfile != IntPtr.Zero)
            {
                bool bLive = false;
                // A caller counts as alive only if it answers the ping with the ping's own message
                // ID, with up to three tries a second apart. Example: a closed caller window makes
                // SendMessage return 0 every time, so after three tries and about three seconds a
                // destroy for that gadget is posted.
                for (int i = 0; i < 3; i++)
                {
                    int nResult = SendMessage(m_hParentProfile, m_msgLiveProfile, IntPtr.Zero, IntPtr.Zero);
                    if (nResult == m_msgLiveProfile)
                    {
                        bLive = true;
                        break;
                    }
                    Thread.Sleep(1000);
                }
                if (bLive == false)
                {
                    // Posted to this window so that ReleaseGadget runs on the UI thread rather
                    // than on the timer thread.
                    PostMessage(this.Handle, m_msgDestroy, IntPtr.Zero, (IntPtr)m_nProfileID);
                }
            }

            if (m_hParentBrowser != IntPtr.Zero)
            {
                bool bLive = false;
                for (int i = 0; i < 3; i++)
                {
                    int nResult = SendMessage(m_hParentBrowser, m_msgLiveBrowser, IntPtr.Zero, IntPtr.Zero);
                    if (nResult == m_msgLiveBrowser)
                    {
                        bLive = true;
                        break;
                    }
                    Thread.Sleep(1000);
                }
                if (bLive == false)
                {
                    PostMessage(this.Handle, m_msgDestroy, IntPtr.Zero, (IntPtr)m_nBrowserID);
                }
            }

            // Restarted only after both checks, so the next tick comes a full interval after this
            // one finished.
            m_timer.Start();
        }

        /// <summary>
        /// Creates the shared timer only once with a 3000 ms interval; later create messages leave
        /// a running timer alone.
        /// </summary>
        private void CreateTimer()
        {
            if (m_timer != null)
                return;

            m_timer = new System.Timers.Timer();
            m_timer.Enabled  = true;
            m_timer.Interval = 3000;
            m_timer.Elapsed += new ElapsedEventHandler(OnTimer_Elapsed);
        }

        /// <summary>
        /// Releases the gadget named by nID, closing the browser dialog first in the browser case,
        /// and clears its caller handle so the timer stops checking it. When neither gadget
        /// remains, it drops the hidden form and posts the close message, which ends the process
        /// after this message returns. An nID that matches neither gadget releases nothing, but
        /// still triggers the close if both handles are already zero.
        /// </summary>
        private void ReleaseGadget(int nID)
        {
            if (nID == m_nBrowserID)
            {
                m_browser.CloseBrowserDlg();
                m_browser = null;
                m_hParentBrowser = IntPtr.Zero;
            }
            else if (nID == m_nProfileID)
            {
                m_profile = null;
                m_hParentProfile = IntPtr.Zero;
            }

            if (m_hParentProfile == IntPtr.Zero && m_hParentBrowser == IntPtr.Zero)
            {
                m_form = null;
                PostMessage(this.Handle, m_msgUSER_CLOSE, IntPtr.Zero, IntPtr.Zero);
            }
        }

        /// <summary>
        /// Each registered message is handled and returns early without reaching the base
        /// procedure, except the close message, which falls through after its work.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == m_msgMethod)
            {
                // LParam names the gadget and WParam the method; if that gadget has not been
                // created, the message is swallowed without calling any method.
                if ((int)m.LParam == m_nBrowserID)
                {
                    if (m_browser != null)
                    {
                        m.Result = DoBrowserMethod((int)m.WParam);
                    }
                }
                else if ((int)m.LParam == m_nProfileID)
                {
                    if (m_profile != null)
                    {
                        m.Result = DoProfileMethod((int)m.WParam);
                    }
                }
                return;
            }

            if (m.Msg == m_msgInit)
            {
                // Answers the init message with a fixed constant as its result; nothing is
                // created.
                IntPtr hWnd = new IntPtr(10251978);
                m.Result = hWnd;
                return;
            }

            // WParam is the caller's window and LParam the gadget ID. The hidden MyForm is built
            // only on the first create, reparented under the caller's parent and shrunk to zero
            // size; later creates reuse it.
            if (m.Msg == m_msgCreate)
            {
                Thread.Sleep(500);
                if (m_form == null)
                {
                    m_form = new MyForm();
                    SetParent(m_form.Handle, GetParent(m.WParam));
                    // MyForm reacts to this same message ID, which is how DoBrowserMethod's posted
                    // request reaches OnShowBrowserDlg.
                    m_form.m_msgMethod = m_msgMethod;
                    m_form.OnShowBrowserDlg += new MyForm.OnShowBrowserDlgHandler( this.OnShowBrowserDlg );
                    m_form.ControlBox = false;
                    m_form.Text = "AVCSettings64";
                    m_form.ShowInTaskbar = false;
                    m_form.ShowIcon = false;

                    MoveWindow(m_form.Handle, 0, 0, 0, 0, 0);

                    m_form.Size = new System.Drawing.Size(0, 0);
                }

                // A repeated create for the same gadget replaces its object and caller handle; an
                // unknown ID records nothing.
                if ((int)m.LParam  == m_nBrowserID)
                {
                    m_hParentBrowser = m.WParam;
                    m_browser = new CDeviceBrowserClass();
                }
                else if ((int)m.LParam == m_nProfileID)
                {
                    m_hParentProfile = m.WParam;
                    m_profile = new CDeviceProfileClass();
                }

                // The timer starts with the first recognized gadget, and CreateTimer never builds
                // it twice.
                if (m_hParentBrowser != IntPtr.Zero || m_hParentProfile != IntPtr.Zero)
                {
                    CreateTimer();
                }

                if (m_form != null)
                {
                    m_form.Visible = false;
                }
                return;
            }

            // LParam carries the gadget ID, whether the message came from the caller or from the
            // timer's failed liveness check.
            if (m.Msg == m_msgDestroy)
            {
                ReleaseGadget((int)m.LParam);
                return;
            }

            // Stops and disposes the timer, then kills the current process, so Application.Run in
            // Main never returns along this path. If the timer is null, the exception is swallowed
            // and the message goes on to the base procedure.
            if (m.Msg == m_msgUSER_CLOSE)
            {
                try
                {
                    m_timer.Stop();
                    m_timer.Close();
                    m_timer = null;
                    System.Diagnostics.Process.GetCurrentProcess().Kill();
                }
                catch
                {
                }
            }
            base.WndProc(ref m);
        }
    }
}
