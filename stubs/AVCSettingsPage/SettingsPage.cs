// Stand-in for the AVC gadget's settings page (Windows Sidebar HTML, not in the sources): the part of it that creates the
// AVCSettings64 Profile and Browser controls and fills its fields through them (video and audio profiles, the PAL/NTSC
// default, the converted files' folder with its free space). The controls find AVCSettingService, or start it.
using System;
using System.Windows.Forms;
using AVCSettings64;

namespace AVCSettingsPage
{
    public class SettingsPage : Form
    {
        readonly AVCSettingsProfile m_profile = new AVCSettingsProfile();
        readonly AVCSettingsBrowser m_browser = new AVCSettingsBrowser();
        readonly ComboBox m_videoType = List(), m_frameRate = List(), m_resolution = List(), m_audioType = List();
        readonly Label m_videoProfile = Field(), m_standard = Field(), m_folder = Field();

        static ComboBox List() { return new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList }; }
        static Label Field() { return new Label { Dock = DockStyle.Top, Height = 20 }; }
        static string[] Items(string list) { return (list ?? "").Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries); }

        public SettingsPage()
        {
            Text = "AVC settings";
            Width = 420;
            Height = 330;
            Button browse = new Button { Text = "Browse...", Dock = DockStyle.Top };
            browse.Click += (s, e) => m_browser.ShowBrowserDlg("", "Choose a folder", "Folder for converted files", "New Folder", "OK", "Cancel", "The folder is read-only.", true);
            m_browser.OnShowBrowserDlg += (bDeviceMode, strPath) =>
                m_folder.Text = "Folder: " + m_browser.GetSelectedPathID() + " (" + m_browser.GetDiskAvailableSpaceKB(strPath) + " KB free)";
            m_videoType.SelectedIndexChanged += (s, e) =>
            {
                m_frameRate.Items.Clear();
                m_frameRate.Items.AddRange(Items(m_profile.GetVideoProfileFrameRate((string)m_videoType.SelectedItem)));
                m_resolution.Items.Clear();
                m_resolution.Items.AddRange(Items(m_profile.GetVideoProfileResolution((string)m_videoType.SelectedItem)));
                m_frameRate.SelectedIndex = m_frameRate.Items.Count > 0 ? 0 : -1;
                m_resolution.SelectedIndex = m_resolution.Items.Count > 0 ? 0 : -1;
            };
            EventHandler profile = (s, e) => m_videoProfile.Text = "Video profile: " + m_profile.GetVideoProfileName((string)m_videoType.SelectedItem, (string)m_frameRate.SelectedItem, (string)m_resolution.SelectedItem);
            m_frameRate.SelectedIndexChanged += profile;
            m_resolution.SelectedIndexChanged += profile;
            Controls.AddRange(new Control[] { m_folder, browse, m_audioType, m_standard, m_videoProfile, m_resolution, m_frameRate, m_videoType, m_profile, m_browser });
            Shown += (s, e) =>
            {
                m_standard.Text = m_profile.IsDefaultNTSC() ? "Default standard: NTSC" : "Default standard: PAL";
                m_audioType.Items.AddRange(Items(m_profile.GetAudioTypeList()));
                m_videoType.Items.AddRange(Items(m_profile.GetVideoTypeList()));
                m_audioType.SelectedIndex = m_audioType.Items.Count > 0 ? 0 : -1;
                m_videoType.SelectedIndex = m_videoType.Items.Count > 0 ? 0 : -1;
            };
        }

        [STAThread]
        static void Main()
        {
            Application.Run(new SettingsPage());
        }
    }
}
