using System;
using System.IO;
using System.Windows.Forms;
using AVCSettingService;
using AVCSettings64;
using Microsoft.Win32;
using Xunit;

namespace Program.Tests.AVCSettings
{
    // AVCSettingService's own message handling (Form1.WndProc) over the AVCSettingsAtx stand-in. The window messages come
    // from the AVCSettings64 controls in another process on Windows; here the test sends them and plays the control's part
    // of the protocol: request and answer go through the clipboard formats the controls use.
    public class AVCSettingServiceTests
    {
        const int BrowserID = 1, ProfileID = 2;

        class Service : Form1
        {
            public IntPtr Send(string msg, IntPtr wParam, int lParam)
            {
                Message m = Message.Create(Handle, RegisterWindowMessage(msg), wParam, (IntPtr)lParam);
                WndProc(ref m);
                return m.Result;
            }

            // a control of the gadget (it answers the service's live check) joins the service; hidden, it does not load
            // (Load looks for the service window itself)
            public Service(Control control, int id) { Send("AVCSettings_Create", control.Handle, id); }

            public IntPtr Method(int gadget, int method, string format, string request)
            {
                if (request != null)
                {
                    DataObject data = new DataObject();
                    data.SetData(format, false, request);
                    Clipboard.SetDataObject(data, false);
                }
                return Send("AVCSettings_Method", (IntPtr)method, gadget);
            }
        }

        static object Answer(string format) { return Clipboard.GetDataObject().GetData(format); }

        [Fact]
        public void ProfileRequest_AnswersTheFrameRatesOfAVideoType()
        {
            using (AVCSettingsProfile control = new AVCSettingsProfile { Visible = false })
            using (Service service = new Service(control, ProfileID))
            {
                service.Method(ProfileID, 2, "AVCHost64SettingsProfile_Clipboard", "H.264");   // METHOD_ID_GETVIDEOPROFILEFRAMERATE
                Assert.Equal(new double[] { 29.97, 25 }, Answer("AVCHost64SettingsArray_Clipboard"));
            }
        }

        [Fact]
        public void ProfileNameRequest_JoinedFrameRateTypeResolution_AnswersTheProfile_ThenFallsBack()
        {
            using (AVCSettingsProfile control = new AVCSettingsProfile { Visible = false })
            using (Service service = new Service(control, ProfileID))
            {
                string rate = 29.97.ToString();
                service.Method(ProfileID, 4, "AVCHost64SettingsProfile_Clipboard", rate + ";H.264;640x480;");
                Assert.Equal("H264_VGA_30", Answer("AVCHost64SettingsProfile_Clipboard"));
                service.Method(ProfileID, 4, "AVCHost64SettingsProfile_Clipboard", rate + ";H.264;720x576;");   // resolution only
                Assert.Equal("H264_D1P_25", Answer("AVCHost64SettingsProfile_Clipboard"));
                service.Method(ProfileID, 4, "AVCHost64SettingsProfile_Clipboard", "15;MPEG-4;176x144;");      // frame rate only
                Assert.Equal("MP4_QVGA_15", Answer("AVCHost64SettingsProfile_Clipboard"));
                service.Method(ProfileID, 4, "AVCHost64SettingsProfile_Clipboard", "25;WMV;176x144;");         // neither
                Assert.Equal("", Answer("AVCHost64SettingsProfile_Clipboard"));
            }
        }

        [Fact]
        public void AudioProfileNameRequest_StereoSampleBitRateType_AnswersTheProfile()
        {
            using (AVCSettingsProfile control = new AVCSettingsProfile { Visible = false })
            using (Service service = new Service(control, ProfileID))
            {
                service.Method(ProfileID, 9, "AVCHost64SettingsProfile_Clipboard", "False;22050;64000;MP3;");   // METHOD_ID_GETAUDIOPROFILENAME
                Assert.Equal("MP3_64_22_M", Answer("AVCHost64SettingsProfile_Clipboard"));
                service.Method(ProfileID, 9, "AVCHost64SettingsProfile_Clipboard", "True;22050;64000;MP3;");
                Assert.Equal("", Answer("AVCHost64SettingsProfile_Clipboard"));
            }
        }

        [Fact]
        public void ByIDRequests_AnswerInTheMessageResult()
        {
            using (AVCSettingsProfile control = new AVCSettingsProfile { Visible = false })
            using (Service service = new Service(control, ProfileID))
            {
                Assert.Equal(64000, (int)service.Method(ProfileID, 14, "AVCHost64SettingsProfile_Clipboard", "WMA_64_44_M"));
                Assert.Equal(44100, (int)service.Method(ProfileID, 15, "AVCHost64SettingsProfile_Clipboard", "WMA_64_44_M"));
                Assert.Equal(0, (int)service.Method(ProfileID, 16, "AVCHost64SettingsProfile_Clipboard", "WMA_64_44_M"));
                Assert.Equal(1, (int)service.Method(ProfileID, 16, "AVCHost64SettingsProfile_Clipboard", "WMA_128_44_S"));
            }
        }

        [Fact]
        public void RequestToAGadgetNotCreated_IsNotAnswered()
        {
            using (AVCSettingsBrowser control = new AVCSettingsBrowser { Visible = false })
            using (Service service = new Service(control, BrowserID))
            {
                service.Method(ProfileID, 2, "AVCHost64SettingsProfile_Clipboard", "H.264");
                Assert.False(Clipboard.GetDataObject().GetDataPresent("AVCHost64SettingsArray_Clipboard"));
            }
        }

        [Fact]
        public void FreeSpaceRequest_AnswersKBOfTheFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "avcsettings-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                using (AVCSettingsBrowser control = new AVCSettingsBrowser { Visible = false })
                using (Service service = new Service(control, BrowserID))
                {
                    service.Method(BrowserID, 1, "AVCHost64Settings_Clipboard", dir);   // METHOD_ID_GETDISKSPACE
                    long kb = Convert.ToInt64(Answer("AVCHost64Settings_Clipboard"));
                    DriveInfo volume = null;
                    foreach (DriveInfo d in DriveInfo.GetDrives())
                        if ((dir + Path.DirectorySeparatorChar).StartsWith(d.RootDirectory.FullName) && (volume == null || d.RootDirectory.FullName.Length > volume.RootDirectory.FullName.Length))
                            volume = d;
                    Assert.InRange(kb, volume.AvailableFreeSpace / 1024 - 65536, volume.AvailableFreeSpace / 1024 + 65536);

                    service.Method(BrowserID, 1, "AVCHost64Settings_Clipboard", Path.Combine(dir, "missing"));
                    Assert.Equal("-1", Answer("AVCHost64Settings_Clipboard"));
                }
            }
            finally { Directory.Delete(dir, true); }
        }

        class Browser : AVCSettingsBrowser
        {
            public IntPtr Send(string msg)
            {
                Message m = Message.Create(Handle, RegisterWindowMessage(msg), IntPtr.Zero, IntPtr.Zero);
                WndProc(ref m);
                return m.Result;
            }
        }

        // the service drops a browser control that does not answer its live check (3 tries, every 3 s)
        [Fact]
        public void BrowserControl_AnswersTheServiceLiveCheck()
        {
            using (Browser control = new Browser { Visible = false })
                Assert.Equal((IntPtr)AVCSettingsBrowser.RegisterWindowMessage("AVCSettings_Check_Live_Browser"), control.Send("AVCSettings_Check_Live_Browser"));
        }

        // the older profile control (003) reads the gadget's current mode from the user's settings
        [Fact]
        public void OlderProfileControl_GetCurMode_ReadsTheGadgetMode()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Valletra\AVCGadget\Settings"))
                key.SetValue("CurActiveMode", 3);
            try
            {
                using (global::AVCSettings.AVCSettingsProfile control = new global::AVCSettings.AVCSettingsProfile { Visible = false })
                    Assert.Equal(3, control.GetCurMode());
            }
            finally
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\Valletra\AVCGadget\Settings", true))
                    key.DeleteValue("CurActiveMode");
            }
        }
    }
}
