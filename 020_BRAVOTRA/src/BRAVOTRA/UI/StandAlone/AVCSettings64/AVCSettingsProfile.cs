using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Threading;
using Microsoft.Win32;

namespace AVCSettings64
{
#if !APIS_IAVCSETTINGSPROFILE // built from APIS/AVCSettings64/IAVCSettingsProfile.cs
    public interface IAVCSettingsProfile
    {
        string GetVideoTypeList();
        // return value strFrameRate=#1 clipboard
        string GetVideoProfileFrameRate(string strVideoType);
        // return value strVideoResolution=#1#2#3 clipboard
        string GetVideoProfileResolution(string strVideoType);
        // return value profile name
        // strFrameRateRate=#1 clipboard
        // strVideoResolution=#1#2#3 clipboard
        // strVideoType
        // function would search and return value
        //      (1) base on both "frame rate" and "video resolution" at first
        //      (2) base on only "video resolution"
        //      (3) base on only "frame rate"
        //      (4) leave it blank ""
        string GetVideoProfileName(string strVideoType, string strdFrameRateRate, string strVideoResolution);

        // return value audio type list string
        string GetAudioTypeList();
        // return value "lBitRateRate=#1 clipboard"
        string GetAudioProfileBitRate(string strAudioType);
        // return value "lAudioSample=#1 clipboard"
        string GetAudioProfileSample(string strAudioType);
        // return value "bStereo=#1 clipboard" (1=yes 0=no)
        string GetAudioProfileStereo(string strAudioType);
        // return value audio profile name
        // function would search and return audio profile name by audio type, bit rate, sample and stereo
        string GetAudioProfileName(string strAudioType, long lBitRateRate, long lAudioSample, bool bStereo);
        string GetVideoTypebyID(string strProfileID);
        string GetVideoFrameRatebyID(string strProfileID);
        string GetVideoResolutionbyID(string strProfileID);

        string GetAudioTypebyID(string strProfileID);
        long GetAudioBitRatebyID(string strProfileID);
        long GetAudioSamplebyID(string strProfileID);
        bool GetAudioStereobyID(string strProfileID);

        bool IsDefaultNTSC();
    }
#endif

    // CAVCSettingsProfile
    [
    ClassInterface(ClassInterfaceType.None),
    Guid("2AE7F22A-D7C9-45c3-89FE-D2E867D2F850"),
    ProgId("AVCSettings64.Profile"),
    ComVisible(true)
    ]
    public class AVCSettingsProfile : System.Windows.Forms.UserControl, IAVCSettingsProfile
    {
        private const string REG_AVGADGET_KEY = @"SOFTWARE\Wow6432Node\Valletra\AVCGadget";
        private const string REG_INSTALL_LOCATION = "Install Location";
        private const string REG_SETTINGS_SERVICE_NAME = @"AVCSettingService.exe";

        public AVCSettingsProfile()
        {
            InitializeComponent();

            m_msgInit = AVCSettingsProfile.RegisterWindowMessage("AVCSettings_Init");
            m_msgCreate = AVCSettingsProfile.RegisterWindowMessage("AVCSettings_Create");
            m_msgDestroy = AVCSettingsProfile.RegisterWindowMessage("AVCSettings_Destroy");
            m_msgMethod = AVCSettingsProfile.RegisterWindowMessage("AVCSettings_Method");
            m_msgLive = AVCSettingsProfile.RegisterWindowMessage("AVCSettings_Check_Live_Profile");
        }
        

        #region user32 function imported

        public delegate bool EnumWinProc(IntPtr hwnd, ref IntPtr lParam);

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

        #endregion

        #region inner method and class definition
        
        private const int CBID_CLOSE = 2;

        static public bool EnumWinPro(IntPtr hWnd, ref IntPtr lParam)
        {
            int nMsgInitAVCSettings = AVCSettingsProfile.RegisterWindowMessage("AVCSettings_Init");
            int nCBID = AVCSettingsProfile.CBID_CLOSE;
            IntPtr lResult;
            int nRet = (SendMessageTimeout(hWnd, nMsgInitAVCSettings, IntPtr.Zero, new System.IntPtr(nCBID), 0x0002, 500, out lResult) != IntPtr.Zero) ? (int)lResult : 0;

            if (nRet != 0 && 10251978 == nRet)
            {
                m_hWndOutProc = hWnd;

                return false;
            }

            return true;
        }

        protected override void WndProc(ref Message m)
        {
            const int WM_DESTROY = 2;
            if (m.Msg == WM_DESTROY)
            {
                if (m_hWndOutProc != System.IntPtr.Zero)
                {
                    AVCSettingsProfile.SendMessage(m_hWndOutProc, m_msgDestroy, m_hWndControl, new System.IntPtr(m_nProfileID));
                }

                m_hWndOutProc = System.IntPtr.Zero;
                m_hWndControl = System.IntPtr.Zero;
            }
            else if (m.Msg == m_msgLive)
            {
                m.Result = new System.IntPtr(m_msgLive);
                return;
            }

            base.WndProc(ref m);
        }

        #endregion
        void OnLoaded(Object sender, EventArgs e)
        {
            if (m_hWndOutProc == System.IntPtr.Zero)
            {
                bool bInitialOwner = true;
                bool blCreateNew;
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
                            szValue = AVGadgetKey.GetValue(REG_INSTALL_LOCATION).ToString();
                            szValue += REG_SETTINGS_SERVICE_NAME;
                            System.Diagnostics.Process.Start(szValue);
                        }
                    }
                }

                for (int nWaitCount = 0; m_hWndOutProc == System.IntPtr.Zero && nWaitCount < 1000; nWaitCount++)
                {
                    EnumWinProc pFunc = new EnumWinProc(EnumWinPro);
                    IntPtr lParam = System.IntPtr.Zero;

                    if (!AVCSettingsProfile.EnumWindows(pFunc, ref lParam))
                    {
                        int ret = AVCSettingsProfile.PostMessage(m_hWndOutProc, m_msgCreate, this.Handle, new System.IntPtr(m_nProfileID));
                        m_hWndControl = (IntPtr)ret;
                        break;
                    }

                    Thread.Sleep(500); // Sleep
                } // for

            }

        }

        private enum eMethodID
        {
            METHOD_ID_GETVIDEOTYPELIST = 1,
            METHOD_ID_GETVIDEOPROFILEFRAMERATE = 2,
            METHOD_ID_GETVIDEOPROFILERESOLUTION = 3,
            METHOD_ID_GETVIDEOPROFILENAME = 4,

            METHOD_ID_GETAUDIOTYPELIST = 5,
            METHOD_ID_GETAUDIOPROFILEBITRATE = 6,
            METHOD_ID_GETAUDIOPROFILESAMPLE = 7,
            METHOD_ID_GETAUDIOPROFILESTEREO = 8,
            METHOD_ID_GETAUDIOPROFILENAME = 9,
            METHOD_ID_GETVIDEOTYPEBYID = 10,
            METHOD_ID_GETVIDEOFRAMERATEBYID=11,
            METHOD_ID_GETVIDEORESOLUTIONBYID =12,
            METHOD_ID_GETAUDIOTYPEBYID = 13,
            METHOD_ID_GETAUDIOBITRATEBYID =14,
            METHOD_ID_GETAUDIOSAMPLEBYID = 15,
            METHOD_ID_GETAUDIOSTEREOBYID = 16,
            METHOD_ID_ISDEFAULTNTSC = 17,
        };

        #region interface class IAVCSettingsProfile implemented

        public string GetVideoTypeList()
        {
            AVCSettingsProfile.SendMessage(m_hWndOutProc, m_msgMethod, new System.IntPtr((int)eMethodID.METHOD_ID_GETVIDEOTYPELIST), new System.IntPtr(m_nProfileID));


            System.Windows.Forms.IDataObject iData2 = System.Windows.Forms.Clipboard.GetDataObject();

            if (iData2.GetDataPresent("AVCHost64SettingsArray_Clipboard"))
            {

                Array strArray = (iData2.GetData("AVCHost64SettingsArray_Clipboard") as Array);

                string s = null;

                for (int i = 0; i < strArray.Length; i++)
                {
                    if (0 == i)
                    {
                        s = (strArray.GetValue(i) as string) + ";";
                    }
                    else if ((strArray.Length - 1) == i)
                    {
                        s += (strArray.GetValue(i) as string);
                    }
                    else
                    {
                        s = s + (strArray.GetValue(i) as string) + ";";
                    }

                }

                return s;
            }

            return null;

        }
        // return value strVideoType=#1 clipboard
        // return value strFrameRate=#2 clipboard
        public string GetVideoProfileFrameRate(string strVideoType)
        {
            System.Windows.Forms.IDataObject iData = new System.Windows.Forms.DataObject();
            iData.SetData("AVCHost64SettingsProfile_Clipboard", false, strVideoType);
            System.Windows.Forms.Clipboard.SetDataObject(iData, false);

            AVCSettingsProfile.SendMessage(m_hWndOutProc, m_msgMethod, new System.IntPtr((int)eMethodID.METHOD_ID_GETVIDEOPROFILEFRAMERATE), new System.IntPtr(m_nProfileID));


            System.Windows.Forms.IDataObject iData2 = System.Windows.Forms.Clipboard.GetDataObject();

           if (iData2.GetDataPresent("AVCHost64SettingsArray_Clipboard"))
            {

                Array strArray = (iData2.GetData("AVCHost64SettingsArray_Clipboard") as Array);

                string s = null;

                for (int i = 0; i < strArray.Length; i++)
                {
                    if (0 == i)
                    {
                        s = strArray.GetValue(i).ToString() + ";";
                    }
                    else if ((strArray.Length - 1) == i)
                    {
                        s += strArray.GetValue(i).ToString();
                    }
                    else
                    {
                        s = s + strArray.GetValue(i).ToString() + ";";
                    }

                }

                return s;
            }

            return null;
        }
        // return value strVideoType=#1 clipboard
        // return value strVideoResolution=#2 clipboard
        public string GetVideoProfileResolution(string strVideoType)
        {
            System.Windows.Forms.IDataObject iData = new System.Windows.Forms.DataObject();
            iData.SetData("AVCHost64SettingsProfile_Clipboard", false, strVideoType);
            System.Windows.Forms.Clipboard.SetDataObject(iData, false);

            AVCSettingsProfile.SendMessage(m_hWndOutProc, m_msgMethod, new System.IntPtr((int)eMethodID.METHOD_ID_GETVIDEOPROFILERESOLUTION), new System.IntPtr(m_nProfileID));

            System.Windows.Forms.IDataObject iData2 = System.Windows.Forms.Clipboard.GetDataObject();

            if (iData2.GetDataPresent("AVCHost64SettingsArray_Clipboard"))
            {

                Array strArray = (iData2.GetData("AVCHost64SettingsArray_Clipboard") as Array);

                string s = null;

                for (int i = 0; i < strArray.Length; i++)
                {
                    if (0 == i)
                    {
                        s = (strArray.GetValue(i) as string) + ";";
                    }
                    else if ((strArray.Length - 1) == i)
                    {
                        s += (strArray.GetValue(i) as string);
                    }
                    else
                    {
                        s = s + (strArray.GetValue(i) as string) + ";";
                    }

                }
                return s;

            }

            return null;
        }
        // sent value
        // * strFrameRate;strVideoType;strVideoResolution; in one clipboard string
        // function would search and return value 
        //      (1) name base on both "frame rate" and "video resolution" at first
        //      (2) name base on only "video resolution"
        //      (3) name base on only "frame rate"
        //      (4) leave it blank ""
        public string GetVideoProfileName(string strVideoType, string strdFrameRateRate, string strVideoResolution)
        {
            AVCSettingsProfile.CVideoProfile oProfile = new AVCSettingsProfile.CVideoProfile();

            oProfile.strFrameRate = strdFrameRateRate;
            oProfile.strVideoType = strVideoType;
            oProfile.strVideResolution = strVideoResolution;

            System.Windows.Forms.IDataObject iData = new System.Windows.Forms.DataObject();

            string strData = "";
            strData = strData  + oProfile.strFrameRate + ";";
            strData = strData + oProfile.strVideoType + ";";
            strData = strData + oProfile.strVideResolution + ";";
            iData.SetData("AVCHost64SettingsProfile_Clipboard", false, strData);

            System.Windows.Forms.Clipboard.SetDataObject(iData, false);

            AVCSettingsProfile.SendMessage(m_hWndOutProc, m_msgMethod, new System.IntPtr((int)eMethodID.METHOD_ID_GETVIDEOPROFILENAME), new System.IntPtr(m_nProfileID));

            System.Windows.Forms.IDataObject iData2 = System.Windows.Forms.Clipboard.GetDataObject();

            if (iData2.GetDataPresent("AVCHost64SettingsProfile_Clipboard"))
            {
                return iData2.GetData("AVCHost64SettingsProfile_Clipboard") as string;
            }

            return ("");
        }


        public string GetAudioTypeList()
        {
            AVCSettingsProfile.SendMessage(m_hWndOutProc, m_msgMethod, new System.IntPtr((int)eMethodID.METHOD_ID_GETAUDIOTYPELIST), new System.IntPtr(m_nProfileID));


            System.Windows.Forms.IDataObject iData2 = System.Windows.Forms.Clipboard.GetDataObject();

            string s = null;
            if (iData2.GetDataPresent("AVCHost64SettingsArray_Clipboard"))
            {

                Array strArray = (iData2.GetData("AVCHost64SettingsArray_Clipboard") as Array);

                for (int i = 0; i < strArray.Length; i++)
                {
                    if (0 == i)
                    {
                        s = (strArray.GetValue(i) as string) + ";";
                    }
                    else if ((strArray.Length - 1) == i)
                    {
                        s += (strArray.GetValue(i) as string);
                    }
                    else
                    {
                        s = s + (strArray.GetValue(i) as string) + ";";
                    }

                }

                return s;
            }

            return s;
        }

        public string GetAudioProfileBitRate(string strAudioType)
        {
            System.Windows.Forms.IDataObject iData = new System.Windows.Forms.DataObject();
            iData.SetData("AVCHost64SettingsProfile_Clipboard", false, strAudioType);
            System.Windows.Forms.Clipboard.SetDataObject(iData, false);

            AVCSettingsProfile.SendMessage(m_hWndOutProc, m_msgMethod, new System.IntPtr((int)eMethodID.METHOD_ID_GETAUDIOPROFILEBITRATE), new System.IntPtr(m_nProfileID));


            System.Windows.Forms.IDataObject iData2 = System.Windows.Forms.Clipboard.GetDataObject();

            if (iData2.GetDataPresent("AVCHost64SettingsArray_Clipboard"))
            {

                Array strArray = (iData2.GetData("AVCHost64SettingsArray_Clipboard") as Array);

                string s = null;

                for (int i = 0; i < strArray.Length; i++)
                {
                    if (0 == i)
                    {
                        s = strArray.GetValue(i).ToString() + ";";
                    }
                    else if ((strArray.Length - 1) == i)
                    {
                        s += strArray.GetValue(i).ToString();
                    }
                    else
                    {
                        s = s + strArray.GetValue(i).ToString() + ";";
                    }

                }

                return s;
            }

            return null;
        }
        // return value "strAudioType=#1 clipboard"
        // return value "lAudioSample=#2 clipboard"
        public string GetAudioProfileSample(string strAudioType)
        {
            System.Windows.Forms.IDataObject iData = new System.Windows.Forms.DataObject();
            iData.SetData("AVCHost64SettingsProfile_Clipboard", false, strAudioType);
            System.Windows.Forms.Clipboard.SetDataObject(iData, false);

            AVCSettingsProfile.SendMessage(m_hWndOutProc, m_msgMethod, new System.IntPtr((int)eMethodID.METHOD_ID_GETAUDIOPROFILESAMPLE), new System.IntPtr(m_nProfileID));


            System.Windows.Forms.IDataObject iData2 = System.Windows.Forms.Clipboard.GetDataObject();

            if (iData2.GetDataPresent("AVCHost64SettingsArray_Clipboard"))
            {
                Array strArray = (iData2.GetData("AVCHost64SettingsArray_Clipboard") as Array);

                string s = null;

                for (int i = 0; i < strArray.Length; i++)
                {
                    if (0 == i)
                    {
                        s = strArray.GetValue(i).ToString() + ";";
                    }
                    else if ((strArray.Length - 1) == i)
                    {
                        s += strArray.GetValue(i).ToString();
                    }
                    else
                    {
                        s = s + strArray.GetValue(i).ToString() + ";";
                    }

                }

                return s;
            }

            return null;
        }
        public string GetAudioProfileStereo(string strAudioType)
        {
            System.Windows.Forms.IDataObject iData = new System.Windows.Forms.DataObject();
            iData.SetData("AVCHost64SettingsProfile_Clipboard", false, strAudioType);
            System.Windows.Forms.Clipboard.SetDataObject(iData, false);

            AVCSettingsProfile.SendMessage(m_hWndOutProc, m_msgMethod, new System.IntPtr((int)eMethodID.METHOD_ID_GETAUDIOPROFILESTEREO), new System.IntPtr(m_nProfileID));


            System.Windows.Forms.IDataObject iData2 = System.Windows.Forms.Clipboard.GetDataObject();

            if (iData2.GetDataPresent("AVCHost64SettingsArray_Clipboard"))
            {

                Array strArray = (iData2.GetData("AVCHost64SettingsArray_Clipboard") as Array);

                string s = null;

                for (int i = 0; i < strArray.Length; i++)
                {
                    if (0 == i)
                    {
                        s = strArray.GetValue(i).ToString() + ";";
                    }
                    else if ((strArray.Length - 1) == i)
                    {
                        s += strArray.GetValue(i).ToString();
                    }
                    else
                    {
                        s = s + strArray.GetValue(i).ToString() + ";";
                    }

                }

                return s;
            }

            return null;
        }
        // return value audio profile name
        // function would search and return audio profile name by audio type, bit rate, sample and stereo
        public string GetAudioProfileName(string strAudioType, long lBitRateRate, long lAudioSample, bool bStereo)
        {
            AVCSettingsProfile.CAudioProfile oProfile = new AVCSettingsProfile.CAudioProfile();

            oProfile.bStereo = bStereo;
            oProfile.lAudioSample = lAudioSample;
            oProfile.lBitRateRate = lBitRateRate;
            oProfile.strAudioType = strAudioType;


            System.Windows.Forms.IDataObject iData = new System.Windows.Forms.DataObject();

            string strData = "";
            strData += oProfile.bStereo.ToString() + ";";
            strData += oProfile.lAudioSample.ToString() + ";";
            strData += oProfile.lBitRateRate.ToString() + ";";
            strData += oProfile.strAudioType + ";";
            iData.SetData("AVCHost64SettingsProfile_Clipboard", false, strData);

            System.Windows.Forms.Clipboard.SetDataObject(iData, false);

            AVCSettingsProfile.SendMessage(m_hWndOutProc, m_msgMethod, new System.IntPtr((int)eMethodID.METHOD_ID_GETAUDIOPROFILENAME), new System.IntPtr(m_nProfileID));

            System.Windows.Forms.IDataObject iData2 = System.Windows.Forms.Clipboard.GetDataObject();

            if (iData2.GetDataPresent("AVCHost64SettingsProfile_Clipboard"))
            {
                return iData2.GetData("AVCHost64SettingsProfile_Clipboard") as string;
            }

            return ("");
        }

        public string GetVideoTypebyID(string strProfileID)
        {
            // Send Message
            System.Windows.Forms.IDataObject iData = new System.Windows.Forms.DataObject();
            iData.SetData("AVCHost64SettingsProfile_Clipboard", false, strProfileID);
            System.Windows.Forms.Clipboard.SetDataObject(iData, false);


            AVCSettingsProfile.SendMessage(m_hWndOutProc, m_msgMethod, new System.IntPtr((int)eMethodID.METHOD_ID_GETVIDEOTYPEBYID), new System.IntPtr(m_nProfileID));

            // Come back
            System.Windows.Forms.IDataObject iData2 = System.Windows.Forms.Clipboard.GetDataObject();
            if (iData2.GetDataPresent("AVCHost64SettingsProfile_Clipboard"))
            {
                return iData2.GetData("AVCHost64SettingsProfile_Clipboard") as string;
            }

            return ("");
        }

        public string GetVideoFrameRatebyID(string strProfileID)
        {
            // Send Message
            System.Windows.Forms.IDataObject iData = new System.Windows.Forms.DataObject();
            iData.SetData("AVCHost64SettingsProfile_Clipboard", false, strProfileID);
            System.Windows.Forms.Clipboard.SetDataObject(iData, false);


            AVCSettingsProfile.SendMessage(m_hWndOutProc, m_msgMethod, new System.IntPtr((int)eMethodID.METHOD_ID_GETVIDEOFRAMERATEBYID), new System.IntPtr(m_nProfileID));

            // Come back
            System.Windows.Forms.IDataObject iData2 = System.Windows.Forms.Clipboard.GetDataObject();
            if (iData2.GetDataPresent("AVCHost64SettingsProfile_Clipboard"))
            {
                return (string)iData2.GetData("AVCHost64SettingsProfile_Clipboard");
            }

            return "0.0";
        }

        public string GetVideoResolutionbyID(string strProfileID)
        {
            // Send
            System.Windows.Forms.IDataObject iData = new System.Windows.Forms.DataObject();
            iData.SetData("AVCHost64SettingsProfile_Clipboard", false, strProfileID);
            System.Windows.Forms.Clipboard.SetDataObject(iData, false);


            AVCSettingsProfile.SendMessage(m_hWndOutProc, m_msgMethod, new System.IntPtr((int)eMethodID.METHOD_ID_GETVIDEORESOLUTIONBYID), new System.IntPtr(m_nProfileID));

            // Come back
            System.Windows.Forms.IDataObject iData2 = System.Windows.Forms.Clipboard.GetDataObject();
            if (iData2.GetDataPresent("AVCHost64SettingsProfile_Clipboard"))
            {
                return iData2.GetData("AVCHost64SettingsProfile_Clipboard") as string;
            }


            return "";
        }

        public string GetAudioTypebyID(string strProfileID)
        {
            // Send
            System.Windows.Forms.IDataObject iData = new System.Windows.Forms.DataObject();
            iData.SetData("AVCHost64SettingsProfile_Clipboard", false, strProfileID);
            System.Windows.Forms.Clipboard.SetDataObject(iData, false);


            AVCSettingsProfile.SendMessage(m_hWndOutProc, m_msgMethod, new System.IntPtr((int)eMethodID.METHOD_ID_GETAUDIOTYPEBYID), new System.IntPtr(m_nProfileID));

            // Come back
            System.Windows.Forms.IDataObject iData2 = System.Windows.Forms.Clipboard.GetDataObject();
            if (iData2.GetDataPresent("AVCHost64SettingsProfile_Clipboard"))
            {
                return iData2.GetData("AVCHost64SettingsProfile_Clipboard") as string ;
            }

            return ("");
        }

        public long GetAudioBitRatebyID(string strProfileID)
        {
            // Send
            System.Windows.Forms.IDataObject iData = new System.Windows.Forms.DataObject();
            iData.SetData("AVCHost64SettingsProfile_Clipboard", false, strProfileID);
            System.Windows.Forms.Clipboard.SetDataObject(iData, false);


            return (long)AVCSettingsProfile.SendMessage(m_hWndOutProc, m_msgMethod, new System.IntPtr((int)eMethodID.METHOD_ID_GETAUDIOBITRATEBYID), new System.IntPtr(m_nProfileID));
        }

        public long GetAudioSamplebyID(string strProfileID)
        {
            // Send
            System.Windows.Forms.IDataObject iData = new System.Windows.Forms.DataObject();
            iData.SetData("AVCHost64SettingsProfile_Clipboard", false, strProfileID);
            System.Windows.Forms.Clipboard.SetDataObject(iData, false);


            return (long)AVCSettingsProfile.SendMessage(m_hWndOutProc, m_msgMethod, new System.IntPtr((int)eMethodID.METHOD_ID_GETAUDIOSAMPLEBYID), new System.IntPtr(m_nProfileID));
        }

        public bool GetAudioStereobyID(string strProfileID)
        {
            // Send
            System.Windows.Forms.IDataObject iData = new System.Windows.Forms.DataObject();
            iData.SetData("AVCHost64SettingsProfile_Clipboard", false, strProfileID);
            System.Windows.Forms.Clipboard.SetDataObject(iData, false);


            if (0 == (int)AVCSettingsProfile.SendMessage(m_hWndOutProc, m_msgMethod, new System.IntPtr((int)eMethodID.METHOD_ID_GETAUDIOSTEREOBYID), new System.IntPtr(m_nProfileID)))
            {
                return false;
            }


            return (true);
        }

        public bool IsDefaultNTSC()
        {
            if (0 == (int)AVCSettingsProfile.SendMessage(m_hWndOutProc, m_msgMethod, new System.IntPtr((int)eMethodID.METHOD_ID_ISDEFAULTNTSC), new System.IntPtr(m_nProfileID)))
            {
                return false;
            }

            return (true);
        }

        #endregion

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
        };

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
                bStereo = true;
            }
        };

        IntPtr m_hWndControl = System.IntPtr.Zero;

        int m_msgInit;
        int m_msgCreate;
        int m_msgDestroy;
        int m_msgMethod;
        int m_msgLive;


        static IntPtr m_hWndOutProc = System.IntPtr.Zero;
        int m_nProfileID = 0x2;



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
            // AVCSettingsProfile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLight;
            this.Name = "AVCSettingsProfile";
            this.Size = new System.Drawing.Size(0, 0);
            this.Load += new System.EventHandler(this.OnLoaded);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
