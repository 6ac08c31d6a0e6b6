/*
 * Tests the settings service window by handing it registered window messages directly. Each
 * request puts its argument on the clipboard under the control's format, then sends
 * AVCSettings_Method with the method number as wParam and the gadget ID as lParam; the answer
 * comes back on the clipboard or in the message result. Requests for a gadget that never joined
 * through AVCSettings_Create get no answer. Later tests cover the folder dialog round trip, the
 * live check from another thread, the service as a separate process and the older control reading
 * the mode from the registry.
 */
using System;
using System.IO;
using System.Threading;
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
        /// <summary>
        /// Gadget IDs travel as lParam; the service answers only for an ID that joined.
        /// </summary>
        const int BrowserID = 1, ProfileID = 2;

        class Service : Form1
        {
            public IntPtr Send(string msg, IntPtr wParam, int lParam)
            {
                // Registering the name gives the same message number the controls use; WndProc
                // runs synchronously, so the answer is in place when Send returns.
                Message m = Message.Create(Handle, RegisterWindowMessage(msg), wParam, (IntPtr)lParam);
                WndProc(ref m);
                return m.Result;
            }

            // a control of the gadget (it answers the service's live check) joins the service; hidden, it does not load
            // (Load looks for the service window itself)
            public Service(Control control, int id) { Send("AVCSettings_Create", control.Handle, id); }

            public IntPtr Method(int gadget, int method, string format, string request)
            {
                // A null request leaves the clipboard untouched, for methods without an argument
                // such as reading back the chosen path.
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
                // Method 2 lists a video type's frame rates; for H.264 the expected array is 29.97
                // then 25.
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
                // The rate is formatted with the current culture rather than written out, so its
                // decimal separator is this process's own.
                string rate = 29.97.ToString();
                // Method 4 takes rate, type and resolution each ended by a semicolon; an exact
                // match is expected first, then a profile matching the resolution, then one
                // matching the rate, else an empty string.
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
                // Method 9 takes stereo flag, sample rate, bit rate and type; mono 22050 Hz at
                // 64000 bit/s MP3 gives a profile, the same in stereo none.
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
                // Methods 14 to 16 answer in the message result: bit rate, sample rate, then 0 for
                // the mono profile and 1 for the stereo one.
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
                // The request names the profile gadget while only the browser gadget joined, so
                // nothing is written under the array format.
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
                    // Takes the drive whose root is the longest prefix of the folder, so a mount
                    // point below the root filesystem wins over the root.
                    foreach (DriveInfo d in DriveInfo.GetDrives())
                        if ((dir + Path.DirectorySeparatorChar).StartsWith(d.RootDirectory.FullName) && (volume == null || d.RootDirectory.FullName.Length > volume.RootDirectory.FullName.Length))
                            volume = d;
                    // A margin of 65536 KB either side allows for other writes to the volume
                    // between the two readings.
                    Assert.InRange(kb, volume.AvailableFreeSpace / 1024 - 65536, volume.AvailableFreeSpace / 1024 + 65536);

                    // A folder that does not exist gives -1, as a string.
                    service.Method(BrowserID, 1, "AVCHost64Settings_Clipboard", Path.Combine(dir, "missing"));
                    Assert.Equal("-1", Answer("AVCHost64Settings_Clipboard"));
                }
            }
            finally { Directory.Delete(dir, true); }
        }

        // Browse... on the page: the service shows the folder dialog (here of a device: its folder); OK with the folder chosen
        // comes back to the control's event, and the service keeps it as the chosen path's ID
        [Fact]
        public void BrowseDialog_OKWithAFolderChosen_ReturnsItsPathToTheControl()
        {
            string dir = Path.Combine(Path.GetTempPath(), "avcsettings-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // The timer acts as the user: it ticks on this thread's message loop while the dialog
            // is modal, finds it by title and accepts the first tree node.
            System.Windows.Forms.Timer user = new System.Windows.Forms.Timer { Interval = 100 };
            user.Tick += (s, e) =>
            {
                Form dialog = null;
                foreach (Form f in Application.OpenForms)
                    if (f.Text == "Choose a folder")
                        dialog = f;
                if (dialog == null)
                    return;
                // The dialog's first control is the folder tree; its root node is expected to be
                // the folder given in the request.
                TreeView tree = (TreeView)dialog.Controls[0];
                tree.SelectedNode = tree.Nodes[0];
                ((Button)dialog.AcceptButton).PerformClick();
            };
            try
            {
                using (AVCSettingsBrowser control = new AVCSettingsBrowser { Visible = false })
                using (Service service = new Service(control, BrowserID))
                {
                    string chosen = null;
                    int deviceMode = -1;
                    control.OnShowBrowserDlg += (mode, path) => { deviceMode = mode; chosen = path; };
                    user.Start();
                    // Fields are separated and ended by #; the title field must match what the
                    // timer searches for, and the folder field is what the test expects back.
                    service.Method(BrowserID, 2, "AVCHost64SettingsBrowser_Clipboard", "False#Cancel#" + dir + "#Choose a folder#New Folder#OK#Read-only#Folder#");
                    // The path reaches the control's event asynchronously, so messages are pumped
                    // for up to about five seconds, 100 tries of 50 ms.
                    for (int i = 0; i < 100 && chosen == null; i++) { Application.DoEvents(); Thread.Sleep(50); }
                    Assert.Equal(dir, chosen);
                    Assert.Equal(1, deviceMode);
                    // Method 3 takes no request; the service answers with the path it kept from
                    // the dialog.
                    service.Method(BrowserID, 3, null, null);   // METHOD_ID_GETPATHID
                    Assert.Equal(dir, Answer("AVCHost64Settings_Clipboard"));
                }
            }
            finally
            {
                user.Dispose();
                Directory.Delete(dir, true);
            }
        }

        // the service checks from its timer thread (every 3 s, 3 tries) that the control still answers, else drops it
        [Fact]
        public void BrowserControl_AnswersTheLiveCheckFromTheServiceTimerThread()
        {
            using (AVCSettingsBrowser control = new AVCSettingsBrowser { Visible = false })
            {
                IntPtr window = control.Handle, answer = IntPtr.Zero;
                int live = AVCSettingsBrowser.RegisterWindowMessage("AVCSettings_Check_Live_Browser");
                // SendMessage on the other thread blocks until this UI thread handles the message,
                // so this thread must pump with DoEvents until that thread ends, or the two would
                // wait on each other.
                Thread timer = new Thread(() => answer = AVCSettingsBrowser.SendMessage(window, live, IntPtr.Zero, IntPtr.Zero));
                timer.Start();
                while (timer.IsAlive)
                    Application.DoEvents();
                Assert.Equal((IntPtr)live, answer);
            }
        }

        // windows answering the service's AVCSettings_Init on the display (other processes' too)
        static int Services()
        {
            // A window counts only if its reply equals the fixed value; the callback returns true
            // so every top-level window is visited.
            int init = AVCSettingsProfile.RegisterWindowMessage("AVCSettings_Init"), count = 0;
            IntPtr none = IntPtr.Zero;
            AVCSettingsProfile.EnumWindows((IntPtr w, ref IntPtr l) => { count += (int)AVCSettingsProfile.SendMessage(w, init, IntPtr.Zero, IntPtr.Zero) == 10251978 ? 1 : 0; return true; }, ref none);
            return count;
        }

        // The settings page's part, in its own process as on Windows: its controls start the service from the installer's
        // Install Location, find its window, get its answers through the clipboard, and the service ends when they go.
        [Fact]
        public void SettingsPageControls_StartTheServiceInAProcessOfItsOwn_CallIt_AndEndIt()
        {
            string root = Path.GetDirectoryName(typeof(AVCSettingServiceTests).Assembly.Location);
            // Walks up from the test assembly's folder to the first folder holding
            // setup\AVCGadget.reg.
            while (!File.Exists(Path.Combine(root, "setup", "AVCGadget.reg")))
                root = Path.GetDirectoryName(root);
            // Imports the gadget's registry file together with the gadget's build output folder,
            // ended by a separator.
            SeedRegistry.Import(Path.Combine(root, "setup", "AVCGadget.reg"), Path.Combine(root, "out", "AVCGadget") + Path.DirectorySeparatorChar);
            using (Form page = new Form())
            {
                AVCSettingsProfile profile = new AVCSettingsProfile();
                AVCSettingsBrowser browser = new AVCSettingsBrowser();
                page.Controls.AddRange(new Control[] { profile, browser });
                // Showing the form creates the controls' windows, which is when they load and look
                // for the service.
                page.Show();
                Assert.Equal(1, Services());   // the browser control found the service the profile control started
                Assert.Contains("H.264", profile.GetVideoTypeList().Split(';'));
                Assert.Equal("H264_VGA_30", profile.GetVideoProfileName("H.264", 29.97.ToString(), "640x480"));
                Assert.Equal(64000, profile.GetAudioBitRatebyID("WMA_64_44_M"));
                Assert.InRange(browser.GetDiskAvailableSpaceKB(root), 1, int.MaxValue);
                Application.DoEvents();
            }
            // Once the form is disposed the service is expected to exit by itself; the loop waits
            // up to about five seconds, 50 checks 100 ms apart.
            for (int i = 0; i < 50 && Services() > 0; i++)
                Thread.Sleep(100);
            Assert.Equal(0, Services());
        }

        // the older profile control (003) reads the gadget's current mode from the user's settings
        [Fact]
        public void OlderProfileControl_GetCurMode_ReadsTheGadgetMode()
        {
            // The value is written under the current user's key and deleted again in finally,
            // whatever the assertion's outcome.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Valletra\AVCGadget\Settings"))
                key.SetValue("CurActiveMode", 3);
            try
            {
                // global:: is needed because AVCSettings here would resolve to this test class's
                // own enclosing namespace.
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
