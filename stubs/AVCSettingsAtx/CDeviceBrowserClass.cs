// Stand-in for the AVCSettingsAtx COM server's CDeviceBrowser (folder browser dialog for a portable device or the PC, and
// free-space query). A device is a folder: a device ID names the device's folder; without one the PC's drives are browsed.
using System;
using System.IO;
using System.Windows.Forms;

namespace AVCSettingsAtx {
    public class CDeviceBrowserClass {
        private Form m_dlg;
        private string m_strSelectedPath = "";

        // Modal folder dialog; returns the chosen folder, "" when cancelled. bszFolder captions the new-folder button;
        // with bCheckReadOnly a read-only choice is refused with the bszReadOnly message.
        public string ShowBrowserDlg(string bszDeviceID, string bszDlgTitle, string bszTitle, string bszFolder, string bszOK, string bszCancel, string bszReadOnly, bool bCheckReadOnly) {
            TreeView tree = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
            string[] roots = bszDeviceID.Length > 0 ? new string[] { bszDeviceID } : Array.ConvertAll(DriveInfo.GetDrives(), d => d.RootDirectory.FullName);
            foreach (string root in roots) AddFolder(tree.Nodes, root, root);
            tree.BeforeExpand += (s, e) => {
                e.Node.Nodes.Clear();
                foreach (string dir in SubFolders((string)e.Node.Tag)) AddFolder(e.Node.Nodes, Path.GetFileName(dir), dir);
            };
            Button ok = new Button { Text = bszOK, DialogResult = DialogResult.OK };
            Button cancel = new Button { Text = bszCancel, DialogResult = DialogResult.Cancel };
            Button newFolder = new Button { Text = bszFolder, AutoSize = true };
            newFolder.Click += (s, e) => {
                if (tree.SelectedNode == null) return;
                string dir = Path.Combine((string)tree.SelectedNode.Tag, bszFolder);
                for (int n = 2; Directory.Exists(dir); n++) dir = Path.Combine((string)tree.SelectedNode.Tag, bszFolder + " (" + n + ")");
                Directory.CreateDirectory(dir);
                tree.SelectedNode.Collapse();
                tree.SelectedNode.Expand();
            };
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.AddRange(new Control[] { cancel, ok, newFolder });
            m_dlg = new Form { Text = bszDlgTitle, Width = 360, Height = 420, StartPosition = FormStartPosition.CenterScreen, AcceptButton = ok, CancelButton = cancel };
            m_dlg.Controls.AddRange(new Control[] { tree, new Label { Text = bszTitle, Dock = DockStyle.Top }, buttons });
            string picked = "";     // the tree has no selection left once the dialog has closed
            m_dlg.FormClosing += (s, e) => {
                if (m_dlg.DialogResult != DialogResult.OK) return;
                if (tree.SelectedNode == null) { e.Cancel = true; return; }
                string path = (string)tree.SelectedNode.Tag;
                if (bCheckReadOnly && (new DirectoryInfo(path).Attributes & FileAttributes.ReadOnly) != 0) {
                    MessageBox.Show(m_dlg, bszReadOnly, bszDlgTitle);
                    e.Cancel = true;
                }
                else picked = path;
            };
            DialogResult result = m_dlg.ShowDialog();
            string chosen = result == DialogResult.OK ? picked : "";
            m_dlg.Dispose();
            m_dlg = null;
            if (chosen.Length > 0) m_strSelectedPath = chosen;
            return chosen;
        }

        private static void AddFolder(TreeNodeCollection nodes, string text, string path) {
            TreeNode node = nodes.Add(text);
            node.Tag = path;
            node.Nodes.Add("");     // expandable until opened
        }

        private static string[] SubFolders(string path) {
            try { return Directory.GetDirectories(path); }
            catch (UnauthorizedAccessException) { return new string[0]; }
        }

        // Free space, in KB, of the volume holding the folder; -1 when there is no such folder.
        public int GetDiskAvailableSpaceKB(string bszPath) {
            if (!Directory.Exists(bszPath)) return -1;
            string full = Path.GetFullPath(bszPath).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            DriveInfo volume = null;
            foreach (DriveInfo d in DriveInfo.GetDrives()) {
                string root = d.RootDirectory.FullName.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
                if (full.StartsWith(root, StringComparison.OrdinalIgnoreCase) && (volume == null || root.Length > volume.RootDirectory.FullName.TrimEnd(Path.DirectorySeparatorChar).Length + 1))
                    volume = d;
            }
            return (int)(volume.AvailableFreeSpace / 1024);
        }

        // The ID of the folder last chosen in the dialog: on a device that is a folder, its path is its ID.
        public string GetSelectedPathID() { return m_strSelectedPath; }

        public void CloseBrowserDlg() {
            if (m_dlg != null) m_dlg.Close();
        }
    }
}
