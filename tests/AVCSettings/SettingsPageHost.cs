using System;
using System.Windows.Forms;
using AVCSettings64;

namespace Program.Tests.AVCSettings
{
    // Example host (test code): does the part of the gadget's settings page (Sidebar HTML, not in the sources) that creates
    // the AVCSettings64 Profile and Browser controls and fills its fields through them. The controls reach
    // AVCSettingService through window messages between processes, which needs Windows (README).
    public class SettingsPageHost : Form
    {
        readonly AVCSettingsProfile m_profile = new AVCSettingsProfile();
        readonly AVCSettingsBrowser m_browser = new AVCSettingsBrowser();
        readonly ComboBox m_videoType = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
        readonly ComboBox m_audioType = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
        readonly Label m_folder = new Label { Dock = DockStyle.Top, AutoSize = true };

        public SettingsPageHost()
        {
            Text = "AVC settings";
            Button browse = new Button { Text = "Browse...", Dock = DockStyle.Top };
            browse.Click += (s, e) => m_browser.ShowBrowserDlg("", "Choose a folder", "Folder for converted files", "New Folder", "OK", "Cancel", "The folder is read-only.", true);
            m_browser.OnShowBrowserDlg += (bDeviceMode, strPath) =>
                m_folder.Text = strPath + " (" + m_browser.GetDiskAvailableSpaceKB(strPath) + " KB free)";
            Controls.AddRange(new Control[] { m_folder, browse, m_audioType, m_videoType, m_profile, m_browser });
            Shown += (s, e) =>
            {
                m_videoType.Items.AddRange((m_profile.GetVideoTypeList() ?? "").Split(';'));
                m_audioType.Items.AddRange((m_profile.GetAudioTypeList() ?? "").Split(';'));
                m_folder.Text = m_profile.IsDefaultNTSC() ? "NTSC" : "PAL";
            };
        }
    }
}
