/*
 * Builds a settings pane for burning video discs. It gets recorders and menu styles from a burner
 * object through SettingArgu, preselects the values SettingArgu already holds, and writes the
 * user's choices back on OK. The constructor fills the string collections before Loaded runs.
 * Loaded then either fills and preselects the combo boxes or, when no recorder was found, hides
 * them and shows an error element. The disc-type list depends on the chosen recorder: a recorder
 * that cannot burn DVD drops the first entry, so combo positions sit one below the stored disc
 * type until OnOK adds the shift back. A second pane modifies the videos selected in the main pane
 * and keeps that list in step with a rename pane.
 */
using System;
using System.Collections.Specialized;
using System.Xml;
using System.Text;

using CommonUIManaged;
using CommonUIManaged.Utility;
using VelmeNix.Panes;
using CommonUIManaged.UIObjects;
using CommonUIManaged.Engine;
using VelmeNix;
using VelmeNix.Controls;


using SimpleBurnEngineManaged;




namespace MyVideos.Panes
{
    public class GeneralSettingVideoDisk : SettingItemPane
    {
        /// <summary>
        /// Holds the recorder names from SettingArgu.GetRecorders; an empty collection makes Loaded
        /// hide the pane's controls and OnOK skip saving.
        /// </summary>
        StringCollection   DiscDriverString;
        StringCollection   ProjectTypeString;
        /// <summary>
        /// PictureStyleString and PictureStyleStringTips are parallel: entry i of one belongs to
        /// entry i of the other, which lets both be walked from the same offset.
        /// </summary>
        StringCollection   PictureStyleString;
        StringCollection   MenuStyleString;
        StringCollection   PictureStyleStringTips;

        /// <summary>
        /// Created in the constructor and used to query recorders, menu styles and style
        /// thumbnails; Destroy disposes it.
        /// </summary>
        VideoAndSlideshowBurner  burner = null;

        public GeneralSettingVideoDisk(UIObject parent, XmlNode node, int iAssembly)
            : base(parent, node, iAssembly)
        {
            SettingArgu.ResetParameter();
            burner = new VideoAndSlideshowBurner(
                VideoAndSlideshowBurner.DiscType.DiscType_CD, VideoAndSlideshowBurner.VideoStandard.VideoStandard_NTSC);
            // Runs in the constructor, after the burner exists, so the collections are ready
            // before Loaded reads DiscDriverString.Count.
            InitialComboBox();
        }

        public override void Loaded()
        {
            // RegisterButton runs first because it adds the device, project and menu elements that
            // InitRegister then selects by index.
            if (DiscDriverString.Count > 0)
            {
                RegisterButton();   
                InitRegister();
            }
            else
            {
                // No recorder: each labelled control found by its child key is hidden, missing
                // ones are skipped, and the nodevice.error element is shown instead.
                UIObject temp;
                temp = m_children["setting.videodisk.device"] as UIObject;
                if (temp != null)
                    temp.Visible = false;

                temp = m_children["setting.videodisk.devicecombo"] as UIObject;
                if (temp != null)
                    temp.Visible = false;

                temp = m_children["setting.videodisk.type"] as UIObject;
                if (temp != null)
                    temp.Visible = false;

                temp = m_children["setting.videodisk.prjtypecombo"] as UIObject;
                if (temp != null)
                    temp.Visible = false;

                temp = m_children["setting.musicdisk.disktype"] as UIObject;
                if (temp != null)
                    temp.Visible = false;

                temp = m_children["setting.videodisk.disktype.videocombo"] as UIObject;
                if (temp != null)
                    temp.Visible = false;

                temp = m_children["setting.musicdisk.menustyle"] as UIObject;
                if (temp != null)
                    temp.Visible = false;

                temp = m_children["styls.preview.thumb"] as UIObject;
                if (temp != null)
                    temp.Visible = false;


                temp = m_children["setting.videodisk.menucombo"] as UIObject;
                if (temp != null)
                    temp.Visible = false;

                temp = m_children["nodevice.error"] as UIObject;
                if (null != temp)
                    temp.Visible = true;





            }
            base.Loaded();

        }
        protected override void Destroy()
        {
            burner.Dispose();
            base.Destroy();
        }



        protected void InitialComboBox()
        {
            ProjectTypeString = new StringCollection();
            ProjectTypeString.Add("settings.general.diskburn.type.ntsc");
            ProjectTypeString.Add("settings.general.diskburn.type.pal");


            DiscDriverString = new StringCollection();
            // The empty collection made above is replaced by the one GetRecorders returns.
            DiscDriverString = SettingArgu.GetRecorders(burner);
          

            PictureStyleString = new StringCollection();

            // DVD must stay at index 0 and VCD at index 1, because the offset logic drops index 0
            // to remove DVD.
            PictureStyleString.Add("disktype.video.dvd");
            PictureStyleString.Add("disktype.video.vcd");

            PictureStyleStringTips = new StringCollection();
            PictureStyleStringTips.Add("tips.setting.movies.burn.preferred.disc.type.dvd.contents");
            PictureStyleStringTips.Add("tips.setting.movies.burn.preferred.disc.type.vcd.contents");

            MenuStyleString = new StringCollection();
            MenuStyleString = SettingArgu.GetMenuStyles(burner);
        }

        /// <summary>
        /// Fills the combo boxes and hooks their events; the disc-type combo gets only its handler
        /// here, since its elements depend on the selected recorder.
        /// </summary>
        protected void RegisterButton()
        {
            ComboBoxWithTips comboBox;
            string tipsTempStr = "";

            // ProjectType
            comboBox = m_children["setting.videodisk.prjtypecombo"] as ComboBoxWithTips;
            if (comboBox != null)
            {
                for (int i = 0; i < ProjectTypeString.Count; i++)
                {
                    string temp = ResourceManager.theResourceManager.GetString(base.Assembly, ProjectTypeString[i]);
                    comboBox.AddElement(temp);
                }
                // Tips are added in the same order as the NTSC and PAL elements above, so each tip
                // lines up with its element.
                comboBox.AddTipsTitleItem("tips.setting.movies.burn.default.type.ntsc.contents");
                comboBox.AddTipsTitleItem("tips.setting.movies.burn.default.type.pal.contents");
                comboBox.SelectionChanged += new EventHandler(OnPrjTypeSelectionChanged);

            }

            comboBox = m_children["setting.videodisk.devicecombo"] as ComboBoxWithTips;
            if (comboBox != null)
            {
                // The device tip is a format string into which each recorder name is inserted.
                tipsTempStr= ResourceManager.theResourceManager.GetString(base.Assembly,"tips.setting.movies.burn.preferred.device.contents");
                for (int i = 0; i < DiscDriverString.Count; i++)
                {
                    comboBox.AddElement(DiscDriverString[i]);
                    comboBox.AddTipsTitleItem(string.Format(tipsTempStr,DiscDriverString[i]));
                }
                comboBox.SelectionChanged += new EventHandler(OnDiscDeviceSelectionChanged);

            }

            comboBox = m_children["setting.videodisk.disktype.videocombo"] as ComboBoxWithTips;
            if (comboBox != null)
            { 
                comboBox.SelectionChanged += new EventHandler(OnDiscTypeSelectionChanged);
            }
            comboBox = m_children["setting.videodisk.menucombo"] as ComboBoxWithTips;
            if (comboBox != null)
            {

                // With no menu styles, the combo and its label are hidden; InitRegister checks
                // Visible to skip selecting a style.
                if (MenuStyleString.Count == 0)
                {
                    comboBox.Visible = false;
                    Text temp = m_children["setting.musicdisk.menustyle"] as Text;
                    temp.Visible = false;
                }
                else
                {
                    tipsTempStr = ResourceManager.theResourceManager.GetString(base.Assembly, "tips.setting.movies.burn.default.menustyle.contents");
                    for (int i = 0; i < MenuStyleString.Count; i++)
                    {

                        comboBox.AddElement(MenuStyleString[i]);

                        comboBox.AddTipsTitleItem(string.Format(tipsTempStr, MenuStyleString[i]));
                    }
                    comboBox.SelectionChanged += new EventHandler(OnMenuStyleSelectionChanged);
                }
            }
        }

        /// <summary>
        /// Selects the stored settings in each combo, which RegisterButton must already have
        /// filled.
        /// </summary>
        public void InitRegister()
        {
            ComboBoxWithTips comboBox;
            

            comboBox = m_children["setting.videodisk.devicecombo"] as ComboBoxWithTips;
            string strTemp = SettingArgu.GeneralSetting_VideoDisc_DiscDriver;
            int index = DiscDriverString.IndexOf(strTemp);
            // A stored recorder name that is not in the list gives -1, so the first recorder is
            // chosen.
            index = index < 0 ? 0 : index;

            comboBox.SelectedIndex = index;
            
            int iOffset = 0;
            // Example: a recorder without DVD support gives offset 1, so the loop starts at 1 and
            // lists only VCD, at position 0.
            if (!SettingArgu.CanBurnDVD(index))
            {
                iOffset= 1;
            }

            comboBox = m_children["setting.videodisk.disktype.videocombo"] as ComboBoxWithTips;
            comboBox.ClearElements();
            for (int i = iOffset; i < PictureStyleString.Count; i++)
            {
                string temp = ResourceManager.theResourceManager.GetString(base.Assembly, PictureStyleString[i]);
                comboBox.AddElement(temp);

                // Tip keys are added directly here, whereas OnDiscDeviceSelectionChanged collects
                // them and passes them through SetTitles.
                comboBox.AddTipsTitleItem(PictureStyleStringTips[i]);
            }


            // Continuing the example: a stored disc type of 1 (VCD) minus 1 gives position 0; a
            // stored 0 (DVD) gives -1 and leaves the selection untouched.
            index = SettingArgu.GeneralSetting_VideoDisc_DiscType - iOffset;
            if (index >= 0 && index < comboBox.ElementCount)
            {
                comboBox.SelectedIndex = index;
            }

            // project type
            comboBox = m_children["setting.videodisk.prjtypecombo"] as ComboBoxWithTips;
            index = SettingArgu.GeneralSetting_VideoDisc_PrjType;
            index = index < 0 ? 0 : index;
            comboBox.SelectedIndex = index;


            comboBox = m_children["setting.videodisk.menucombo"] as ComboBoxWithTips;
            if (comboBox.Visible)
            {
                string style = SettingArgu.GeneralSetting_VideoDisc_MenuStyle;
                // An empty stored style falls back to the default style name from resource
                // assembly 0.
                if (style.Equals(""))
                    style = ResourceManager.theResourceManager.GetString(0, "settings.defaultmenustyle");
                index = MenuStyleString.IndexOf(style);
                // If no style matches, the choice is 1 when there are several styles and 0 when
                // there is one. For example, three styles and no match select the second.
                if (MenuStyleString.Count > 1)
                    index = index < 0 ? 1 : index;
                else
                    index = index < 0 ? 0 : index;
                comboBox.SelectedIndex = index;
            }

        }


        /// <summary>
        /// Rebuilds the preview thumbnail for the selected menu-style index, sized to the bitmap's
        /// original rectangle cast to ushort.
        /// </summary>
        public void OnMenuStyleSelectionChanged(object sender, System.EventArgs e)
        {
            ComboBox comboBox = m_children["setting.videodisk.menucombo"] as ComboBox;
            
            int index = comboBox.SelectedIndex;
            Bitmap previewBp = base["styls.preview.thumb"] as Bitmap;
            if (previewBp != null)
            {
                previewBp.Texture = SettingArgu.GetStyleThumb(this.burner, index, (ushort)previewBp.OriginalRect.Width,
                    (ushort)previewBp.OriginalRect.Height);
            }
        }

        /// <summary>
        /// Project type and disc type take effect only when OnOK reads the combos, so these
        /// handlers do nothing.
        /// </summary>
        public void OnPrjTypeSelectionChanged(object sender, System.EventArgs e)
        {
        }
        public void OnDiscTypeSelectionChanged(object sender, System.EventArgs e)
        {
        }
        /// <summary>
        /// Rebuilds the disc-type list for the newly chosen recorder with the same offset rule as
        /// InitRegister. Here an out-of-range stored type falls back to position 0, so some entry
        /// is always selected.
        /// </summary>
        public void OnDiscDeviceSelectionChanged(object sender, System.EventArgs e)
        {

            ComboBoxWithTips comboBox = m_children["setting.videodisk.devicecombo"] as ComboBoxWithTips;

            int index = comboBox.SelectedIndex;
            int iOffset = 0;
            if (!SettingArgu.CanBurnDVD(index))
                iOffset = 1;

            comboBox = m_children["setting.videodisk.disktype.videocombo"] as ComboBoxWithTips;
            comboBox.ClearElements();
            StringCollection titles = new StringCollection();
            for (int i = iOffset; i < PictureStyleString.Count; i++)
            {
                string temp = ResourceManager.theResourceManager.GetString(base.Assembly, PictureStyleString[i]);
                comboBox.AddElement(temp);

                titles.Add(PictureStyleStringTips[i]);
            }
            comboBox.SetTitles(titles);

            index = SettingArgu.GeneralSetting_VideoDisc_DiscType - iOffset;
            comboBox.SelectedIndex = (index >= 0 && index < comboBox.ElementCount) ? index : 0;

        }
        /// <summary>
        /// Settings are written only when recorders exist; base.OnOK runs in both cases.
        /// </summary>
        protected override void OnOK(object o, System.EventArgs e)
        {
            if (DiscDriverString.Count > 0)
            {

                // get disk text
                ComboBox comboBox = m_children["setting.videodisk.devicecombo"] as ComboBox;
                int index = comboBox.SelectedIndex;
                SettingArgu.GeneralSetting_VideoDisc_DiscDriver = DiscDriverString[index];

                // get picture type
                comboBox = m_children["setting.videodisk.disktype.videocombo"] as ComboBox;
                index = comboBox.SelectedIndex;

                comboBox = m_children["setting.videodisk.devicecombo"] as ComboBox;
                int index_2 = comboBox.SelectedIndex;
                // Turns the combo position back into an index into the full list. With a non-DVD
                // recorder, position 0 (VCD) is saved as 1.
                if (SettingArgu.CanBurnDVD(index_2))
                    SettingArgu.GeneralSetting_VideoDisc_DiscType = index;
                else
                    SettingArgu.GeneralSetting_VideoDisc_DiscType = index + 1;
                


                // get project type
                comboBox = m_children["setting.videodisk.prjtypecombo"] as ComboBox;
                index = comboBox.SelectedIndex;
                SettingArgu.GeneralSetting_VideoDisc_PrjType = index;




                comboBox = m_children["setting.videodisk.menucombo"] as ComboBox;
                index = comboBox.SelectedIndex;
                // An index outside MenuStyleString, as with an empty combo, leaves the stored menu
                // style unchanged.
                if (index >= 0 && index < MenuStyleString.Count)
                    SettingArgu.GeneralSetting_VideoDisc_MenuStyle = MenuStyleString[index];
            }
            base.OnOK(o, e);
        }

        /// <summary>
        /// For any Bitmap child, disposes its texture and regenerates it from the current
        /// menu-style index at the bitmap's original size.
        /// </summary>
        public override void RecoverChildRes(UIObject child)
        {
            Bitmap tempbp = child as Bitmap;
            if (tempbp != null)
            {
                ComboBox comboBox = m_children["setting.videodisk.menucombo"] as ComboBox;
                int index = comboBox.SelectedIndex;

                int width = tempbp.OriginalRect.Width;
                int height = tempbp.OriginalRect.Height;
                tempbp.Texture.Dispose();
                tempbp.Texture = SettingArgu.GetStyleThumb(this.burner, index, (ushort)width, (ushort)height);
            }
        }

    }

}




namespace MyVideos.Panes
{
    /// <summary>
    /// Pane for acting on the videos selected in the main videos pane; the list of paths it works
    /// on is modifyList.
    /// </summary>
    public class ModifyVideoPane : DMXModifyAssetPane
    {
        /// <summary>
        /// Kept so OnNameChanged can read the new path from the rename pane that raised the event.
        /// </summary>
        RenameVideoPane m_nRenameVideoPane;
        public ModifyVideoPane(UIObject parent, XmlNode node, int iAssembly)
            : base(parent, node, iAssembly)
        {
            
        }

        public override void Loaded()
        {
            base.Loaded();
            // Runs after base.Loaded. Sets the movies category, then loads the main pane's
            // selected strings as the list to modify.
            this.SetCategoryID(Category.CategoryID.Movies_Whole);
			base.ModifyList = MyVideosPane.theMainPane.VideoList.GetSelectedStrings();

		}
        protected override void RegisterButton()
        {
            base.RegisterButton();

        }

        /// <summary>
        /// Opens the rename pane plugin for mFullPath and subscribes to its NameChanged. Any
        /// exception while opening or wiring it is caught and discarded.
        /// </summary>
        protected override void RenameFile()
        {
            try
            {
                m_nRenameVideoPane = D3DApp.theApp.SetActivePanePlugin("RenameVideoPane.xml", base.Assembly) as RenameVideoPane;
                m_nRenameVideoPane.Init(mFullPath);
                m_nRenameVideoPane.NameChanged += new EventHandler(OnNameChanged);
            }
            catch
            { 
            }
        }

        void OnNameChanged(object o, EventArgs e)
        {
            // Swaps the old path for the new one in modifyList and refreshes. If the old path is
            // not in the list, nothing changes.
            int index = modifyList.IndexOf(mFullPath);   
            if (index != -1)
            {
                modifyList[index] = m_nRenameVideoPane.NewFullPath;
                base.RefreshModifyList( m_nRenameVideoPane.NewFullPath );
            }
        }


        protected override void DeleteFile()
        {
            
            // Sets the registry path for movies before the base deletion runs.
            RegistryPath = "SoftWare\\Sonic\\DMX\\Movies";
            base.DeleteFile();
        }


        protected override void Back()
        {
            // Returns to the pane shown before this one.
            D3DApp.theApp.ShowPreviousPane();
        }

        protected override void ShowThumb()
        {
            base.ShowThumb();
        }

        public override bool PreviousPane()
        {
            // Hands the possibly renamed list back to the main pane as its selected thumbnails,
            // then returns true.
            MyVideosPane.theMainPane.SelectedThumbList = modifyList;
            return true;
        }
    }

}
