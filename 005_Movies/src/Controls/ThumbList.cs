/*
 * Extends the base thumbnail file list for videos rooted at the configured home directory. When
 * the home directory is shown with no view selected, each refresh first adds one CDButton per
 * playable disc drive. The drive list filled at that point is later used to offset the start of
 * folder and file sorting past those buttons. On destruction, the current selection is copied into
 * the plugin's static list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using CommonUIManaged.Engine;
using System.IO;
using System.Collections.Specialized;
using MyVideos.Panes;
using CommonUIManaged.UIObjects;
using VelmeNix.App;
using VelmeNix.Controls;
using BelleNex;
using CommonUIManaged.Utility;
using CommonUIManaged.PlugIn;
namespace MyVideos.Controls
{
    /// <summary>
    /// Orders keys by their ToString text with string.CompareTo, which is culture-sensitive. A null
    /// key would fail on ToString.
    /// </summary>
    public class StringComparer : IComparer
    {
        int IComparer.Compare(Object x, Object y)
        {
            int ret;
            string str1 = x.ToString();
            string str2 = y.ToString();

            ret = str1.CompareTo(str2);
            return ret;
        }
    }

    public class ThumbList : DMXThumbList
    {
        /// <summary>
        /// Maps each drive key to its display name for the disc buttons of the current refresh. It
        /// is cleared before each fill, so its Count equals the number of disc buttons.
        /// </summary>
        private ListDictionary drivelist;
        public EventHandler CDClickEvent;
        public ThumbList(UIObject parent, XmlNode node, int iAssembly)
            : base(parent, node, iAssembly)
        {
            // The m_homePath initializer runs before this body, so HomePath is set here to the
            // full path of the configured home directory. That directory is created if it does not
            // exist yet.
            HomePath = new DirectoryInfo(SettingArgu.MovieSetting_General_HomeDirectory).FullName;	// as MyVideosPane names it
            drivelist = new ListDictionary(new StringComparer());
            DirectoryInfo di = new DirectoryInfo(HomePath);
            if (!di.Exists)
            {
                Directory.CreateDirectory(HomePath);
            }
        }
        private string m_homePath = null;

        public override void Loaded()
        {
            Type = FILE_TYPE_SUPPORTED.Video;
            
            base.Loaded();

            KeepFocusOnNavAway = false;
        }
        /// <summary>
        /// Number of disc buttons created since the last PreRefresh reset.
        /// </summary>
        private int m_nSpcecialChild;

        /// <summary>
        /// Disc buttons are only built at the home path, when the main pane exists and reports
        /// NoSelectedView. The same conditions are checked by the sort overrides.
        /// </summary>
        protected override void PreRefresh()
        {
            m_nSpcecialChild = 0;
            if (CurrentPath == HomePath && MyVideosPane.theMainPane != null && MyVideosPane.theMainPane.NoSelectedView)
            {
                CreateCDButtons();
            }
            
        }

        public override void Refresh()
        {
            base.Refresh();
        }

        /// <summary>
        /// Two passes over the app's drive list. The first adds VCD buttons for VIDEO_CD drives.
        /// The second, run only when a DVD player is available, adds DVD buttons for DVD_MOVIE,
        /// SVCD and BD_MOVIE drives. For example, with D holding a DVD and E a VCD, E's button
        /// comes first.
        /// </summary>
        protected void CreateCDButtons()
        {
            drivelist.Clear();
            SortedList driverlist = CommonUIManaged.D3DApp.theApp.DriverControl.DriverList;
            foreach (DictionaryEntry temp in driverlist)
            {
                CommonUIManaged.Engine.DriverInfo.DriveInformation drive = (temp.Value as CommonUIManaged.Engine.DriverInfo.DriveInformation);
                if (drive != null && drive.videoType == DISC_TYPE.VIDEO_CD)
                {
                    drivelist.Add(temp.Key, drive.displayName);
                    CreateCDButton(false, (temp.Key).ToString(), drive.displayName);
                }
            }

            if (!(DMXApp.theDMXApp.DMXPluginApp as CommonUIManaged.PlugIn.PluginApp).bNoDVDPlayer())
            {
                foreach (DictionaryEntry temp in driverlist)
                {
                    CommonUIManaged.Engine.DriverInfo.DriveInformation drive = (temp.Value as CommonUIManaged.Engine.DriverInfo.DriveInformation);
                    if (drive != null &&
                        (drive.videoType == DISC_TYPE.DVD_MOVIE ||
                        drive.videoType == DISC_TYPE.SVCD ||
                        drive.videoType == DISC_TYPE.BD_MOVIE)
                        )
                    {
                        drivelist.Add(temp.Key, drive.displayName);
                        CreateCDButton(true, (temp.Key).ToString(), drive.displayName);
                    }
                }
            }
        }

        private void CreateCDButton(bool bDVD, String key, String name)
        {
            // Click is bound to the handler CDClickEvent holds at this moment. A handler assigned
            // afterwards does not reach existing buttons.
            CDButton button = CreateChild(@"cd.button") as CDButton;
            button.Click += this.CDClickEvent;

            // Key "D" with name "Film" gives "D[Film]". A null or empty name leaves just "D".
            if (name != null && name != "")
            {
                button.Name = key + "[" + name + "]";
            }
            else
            {
                button.Name = key;
            }
            button.CDTitle = name;
            
            
            if (bDVD)
            {
                button.Type = ResourceManager.theResourceManager.GetString(this.Assembly, "dvd");
            }
            else
            {
                button.Type = ResourceManager.theResourceManager.GetString(this.Assembly, "vcd");
            }

            button.ShowCDIcon(key, bDVD);
            m_nSpcecialChild++;
        }

        /// <summary>
        /// Sums file lengths over the first GetSelectedCount entries of the selection, skipping any
        /// entry that is not a ThumbButton. It returns 0 when nothing is selected.
        /// </summary>
        public long GetSelectedFilesSize()
        {
            long size = 0;
            int nCount = GetSelectedCount();

            for (int i = 0; i < nCount; i++)
            {
                ThumbButton button = SelectItemlist[i] as ThumbButton;
                if (button != null)
                {
                    size += button.FileInfo.Length;
                }
            }
            return size;
        }
        protected override void OnItemClicked(object sender, EventArgs e)
        {
            // Disc buttons bypass the base click handling and are handled only through
            // CDClickEvent.
            CDButton button = sender as CDButton;
            if (button != null)
                return;
            base.OnItemClicked(sender, e);
        }

        protected override void Destroy()
        {
            MyVideosPlugin.SelectedVideoList = GetSelectedStrings();
            base.Destroy();
        }
        public string HomePath
        {
            get { return m_homePath; }
            set { m_homePath = value; }
        }
        /// <summary>
        /// Sorts only the folders, starting after the items that sit before them. For example, with
        /// an up entry and two disc buttons at home, sorting starts at index 3 and covers
        /// m_nDirctoryList.Count items.
        /// </summary>
        protected override void SortForFolder(CommonUIManaged.UIObjects.FileBrowser.SortType type, bool b_Ascending)
        {
            int un_sorted_began_index = 0;
            if (NeedUpWard)
            {
                un_sorted_began_index++;
            }
            if (CurrentPath == HomePath && MyVideosPane.theMainPane.NoSelectedView)
            {
                un_sorted_began_index = un_sorted_began_index + drivelist.Count;
            }
            SortThumb(type, un_sorted_began_index, m_nDirctoryList.Count, b_Ascending);
        }

        /// <summary>
        /// Like SortForFolder, but also skips the folders when NeedFolder is set. For example, an
        /// up entry plus 4 folders plus 2 disc buttons gives start index 7, then m_nFileList.Count
        /// files are sorted.
        /// </summary>
        protected override void SortForFile(CommonUIManaged.UIObjects.FileBrowser.SortType type, bool b_Ascending)
        {
            int un_sorted_began_index = 0;
            if (NeedUpWard)
            {
                un_sorted_began_index++;
            }
            if (NeedFolder)
            {
                un_sorted_began_index += m_nDirctoryList.Count;
            }
            if (CurrentPath == HomePath && MyVideosPane.theMainPane.NoSelectedView)
            {
                un_sorted_began_index = un_sorted_began_index + drivelist.Count;
            }

            SortThumb(type, un_sorted_began_index, m_nFileList.Count, b_Ascending);
        }
    }
}
