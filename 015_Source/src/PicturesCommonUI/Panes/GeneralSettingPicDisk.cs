/*
 * A settings pane for burning picture discs that offers recorder, video standard, disc type and
 * menu style choices in drop-downs and saves them into SettingArgu. The constructor creates a
 * burner and builds the string lists. Loaded then either fills and preselects the combos
 * (RegisterButton, then InitRegister) or, when no recorder is found, hides them and shows an
 * error. Choosing a different drive rebuilds the disc type list, because drives that cannot burn
 * DVD get only the last two picture disc types. OnOK turns the combo indices back into stored
 * settings, and Destroy releases the burner.
 */
namespace MyPictures
{
    using System;
    using System.Collections.Specialized;
    using System.Xml;
    using Microsoft.DirectX.Direct3D;
    using CommonUIManaged;
    using CommonUIManaged.Engine;
    using CommonUIManaged.Utility;
    using CommonUIManaged.UIObjects;

    public class GeneralSettingPicDisk : VelmeNix.Panes.SettingItemPane
    {
        /// <summary>
        /// Recorder names reported by the burner. An empty list switches the pane into its
        /// no-device mode, and OnOK then saves nothing.
        /// </summary>
        private StringCollection DiscDriverString;
        private StringCollection ProjectTypeString;
        private StringCollection PictureStyleString;
        private StringCollection MenuStyleString;
        private StringCollection DiskTypeTips;
        /// <summary>
        /// Used to query recorders, menu styles and style thumbnails; it is created in the
        /// constructor and disposed in Destroy.
        /// </summary>
        SimpleBurnEngineManaged.VideoAndSlideshowBurner burner = null;
        public GeneralSettingPicDisk(UIObject parent, XmlNode node, int iAssembly)
            : base(parent, node, iAssembly)
        {
            // Settings are reset before the burner is queried, so the lists and later preselection
            // start from freshly read values.
            SettingArgu.ResetParameter();
            burner = new SimpleBurnEngineManaged.VideoAndSlideshowBurner(
                SimpleBurnEngineManaged.VideoAndSlideshowBurner.DiscType.CDMedia,
                SimpleBurnEngineManaged.VideoAndSlideshowBurner.VideoStandard.NTSC);
            InitialComboBox();
        }

        public override void Loaded()
        {
            // Combos are filled and preselected only when at least one recorder exists; otherwise
            // every device, type and menu control is hidden and only the error text stays visible.
            if (DiscDriverString.Count > 0)
            {
                RegisterButton();
                InitRegister();
            }
            else
            {
                //hide unused UIObjects.
                UIObject uiObj = m_children["setting.picdisk.device"] as UIObject;
                if (uiObj != null)
                {
                    uiObj.Visible = false;
                }
                uiObj = m_children["setting.picdisk.devicecombo"] as UIObject;
                if (uiObj != null)
                {
                    uiObj.Visible = false;
                }
                uiObj = m_children["setting.picdisk.type"] as UIObject;
                if (uiObj != null)
                {
                    uiObj.Visible = false;
                }
                uiObj = m_children["setting.picdisk.prjtypecombo"] as UIObject;
                if (uiObj != null)
                {
                    uiObj.Visible = false;
                }
                uiObj = m_children["setting.musicdisk.disktype"] as UIObject;
                if (uiObj != null)
                {
                    uiObj.Visible = false;
                }
                uiObj = m_children["setting.picdisk.disktype.videocombo"] as UIObject;
                if (uiObj != null)
                {
                    uiObj.Visible = false;
                }
                uiObj = m_children["setting.musicdisk.menustyle"] as UIObject;
                if (uiObj != null)
                {
                    uiObj.Visible = false;
                }
                uiObj = m_children["styls.preview.thumb"] as UIObject;
                if (uiObj != null)
                {
                    uiObj.Visible = false;
                }
                uiObj = m_children["setting.picdisk.menucombo"] as UIObject;
                if (uiObj != null)
                {
                    uiObj.Visible = false;
                }

                //Display error info.
                uiObj = m_children["nodevice.error"] as UIObject;
                if (uiObj != null)
                {
                    uiObj.Visible = true;
                }
            }
            // Called last, after the children have been filled or hidden.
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
            // Replaces the empty collection with the recorders the burner finds; its order is the
            // order of the device combo, so a combo index maps straight back to a name here.
            DiscDriverString = SettingArgu.GetRecorders(burner);

            PictureStyleString = new StringCollection();
            // Order matters: indices 0 and 1 are shown only for DVD-capable drives, and a stored
            // disc type is this index plus 6, e.g. index 3 is stored as 9.
            PictureStyleString.Add("disktype.picture.dvdwitharch");
            PictureStyleString.Add("disktype.picture.dvd");
            PictureStyleString.Add("disktype.picture.vcdwitharch");
            PictureStyleString.Add("disktype.picture.vcd");

            DiskTypeTips = new StringCollection();
            // Parallel to PictureStyleString: entry i is the tip for style i, so both lists must
            // keep the same order and count.
            DiskTypeTips.Add("tips.setting.pictures.burn.preferred.disc.type.dvd.archive");
            DiskTypeTips.Add("tips.setting.pictures.burn.preferred.disc.type.dvd");
            DiskTypeTips.Add("tips.setting.pictures.burn.preferred.disc.type.vcd.archive");
            DiskTypeTips.Add("tips.setting.pictures.burn.preferred.disc.type.vcd");

            MenuStyleString = new StringCollection();
            MenuStyleString = SettingArgu.GetMenuStyles(burner);
        }
        /// <summary>
        /// Fills the combos whose items do not depend on the selected drive, attaches the selection
        /// handlers and hides the menu style controls when the burner offers no styles.
        /// </summary>
        protected void RegisterButton()
        {
            ComboBoxWithTips dropdown = m_children["setting.picdisk.prjtypecombo"] as ComboBoxWithTips;
            string contentTitle = "";
            if (dropdown != null)
            {
                for (int i = 0; i < ProjectTypeString.Count; i++)
                {
                    string chapterFitString = ResourceManager.theResourceManager.GetString(Assembly, ProjectTypeString[i]);
                    dropdown.AddElement(chapterFitString);
                }
                dropdown.AddTipsTitleItem("tips.setting.pictures.burn.default.type.ntsc.contents");
                dropdown.AddTipsTitleItem("tips.setting.pictures.burn.default.type.pal.contents");

                dropdown.SelectionChanged += new EventHandler(OnPrjTypeSelectionChanged);
            }

            dropdown = m_children["setting.picdisk.devicecombo"] as ComboBoxWithTips;
            if (dropdown != null)
            {
                // The tip text is a format string that receives each recorder name as argument 0.
                contentTitle = ResourceManager.theResourceManager.GetString(Assembly, "tips.setting.pictures.burn.preferred.device.contents");
                for (int i = 0; i < DiscDriverString.Count; i++)
                {
                    dropdown.AddElement(DiscDriverString[i]);
                    dropdown.AddTipsTitleItem(string.Format(contentTitle,DiscDriverString[i]));
                }

                dropdown.SelectionChanged += new EventHandler(OnDiscDeviceSelectionChanged);
            }

            dropdown = m_children["setting.picdisk.disktype.videocombo"] as ComboBoxWithTips;
            if (dropdown != null)
            {
                // Its items are added in InitRegister and OnDiscDeviceSelectionChanged, because
                // they depend on the selected drive.
                dropdown.SelectionChanged += new EventHandler(OnDiscTypeSelectionChanged);
            }

            dropdown = m_children["setting.picdisk.menucombo"] as ComboBoxWithTips;
            if (dropdown != null)
            {
                // With no menu styles, the combo and its label are hidden; InitRegister then skips
                // menu preselection because the combo is not visible.
                if (MenuStyleString.Count == 0)
                {
                    dropdown.Visible = false;
                    Text label = m_children["setting.musicdisk.menustyle"] as Text;
                    label.Visible = false;
                    return;
                }
                contentTitle = ResourceManager.theResourceManager.GetString(Assembly, "tips.setting.pictures.burn.default.menu.style.contents");
                for (int i = 0; i < MenuStyleString.Count; i++)
                {
                    dropdown.AddElement(MenuStyleString[i]);
                    dropdown.AddTipsTitleItem(string.Format(contentTitle,MenuStyleString[i]));
                }

                dropdown.SelectionChanged += new EventHandler(OnMenuStyleSelectionChanged);
            }

        }
        /// <summary>
        /// Preselects each combo from the saved settings; it expects RegisterButton to have filled
        /// the project, device and menu combos first.
        /// </summary>
        public void InitRegister()
        {
            //DiscDrive 
            ComboBoxWithTips discDriveDropdown = m_children["setting.picdisk.devicecombo"] as ComboBoxWithTips;
            string recorder = SettingArgu.GeneralSetting_PictureDisc_DiscDriver;
            int index = DiscDriverString.IndexOf(recorder);
            // A saved recorder that is no longer present (IndexOf gives -1) falls back to the
            // first recorder.
            index = index < 0 ? 0 : index;
            discDriveDropdown.SelectedIndex = index;
            int imageindex = 0;
            // A drive that cannot burn DVD skips the first two picture styles, so the list offers
            // only entries 2 and 3.
            if (!SettingArgu.CanBurnDVD(index))
            {
                imageindex = 2;
            }
            //Disc Type
            ComboBoxWithTips pictureDropdown = m_children["setting.picdisk.disktype.videocombo"] as ComboBoxWithTips;
            pictureDropdown.ClearElements();
            for (int i = imageindex; i < PictureStyleString.Count; i++)
            {
                string fitString = ResourceManager.theResourceManager.GetString(Assembly, PictureStyleString[i]);
                pictureDropdown.AddElement(fitString);
                // The tip keeps the style's own index i, so it stays paired with its style even
                // when the list starts at 2.
                pictureDropdown.AddTipsTitleItem(DiskTypeTips[i]);
            }

            // Reverses the storage rule: saved 9 on a non-DVD drive gives 9 - 6 - 2 = 1, the
            // second shown item (style 3); a value outside the list leaves the selection
            // unchanged.
            index = SettingArgu.GeneralSetting_PictureDisc_DiscType - 6 - (imageindex);
            if (index >= 0 && index < pictureDropdown.ElementCount)
            {
                pictureDropdown.SelectedIndex = index;
            }
            //Project Type
            ComboBoxWithTips prjTypeDropdown = m_children["setting.picdisk.prjtypecombo"] as ComboBoxWithTips;
            index = SettingArgu.GeneralSetting_PictureDisc_PrjType;
            index = index < 0 ? 0 : index;
            prjTypeDropdown.SelectedIndex = index;

            //Menu Type
            ComboBoxWithTips menuDropdown = m_children["setting.picdisk.menucombo"] as ComboBoxWithTips;
            if (menuDropdown.Visible)
            {
                string menustyle = SettingArgu.GeneralSetting_PictureDisc_MenuStyle;
                // An empty saved style is replaced by the default style name from the resources of
                // assembly 0.
                if (menustyle.Equals(""))
                {
                    menustyle = ResourceManager.theResourceManager.GetString(0, "settings.defaultmenustyle");
                }
                index = MenuStyleString.IndexOf(menustyle);
                // An unknown style falls back to the second entry when there are several styles,
                // otherwise to the first.
                if (MenuStyleString.Count > 1)
                {
                    index = index < 0 ? 1 : index;
                }
                else
                {
                    index = index < 0 ? 0 : index;
                }
                menuDropdown.SelectedIndex = index;
            }
        }

        /// <summary>
        /// Redraws the preview thumbnail for the newly chosen style at the preview control's
        /// original width and height.
        /// </summary>
        public void OnMenuStyleSelectionChanged(object sender, EventArgs e)
        {
            ComboBox menuDropdown = m_children["setting.picdisk.menucombo"] as ComboBox;
            int index = menuDropdown.SelectedIndex;
            Bitmap previewbitmap = this["styls.preview.thumb"] as Bitmap;
            if(previewbitmap != null)
            {
                previewbitmap.Texture = CommonUIManaged.Utility.SettingArgu.GetStyleThumb(burner, index,(ushort)previewbitmap.OriginalRect.Width,(ushort)previewbitmap.OriginalRect.Height);
            }
            
        }

        public void OnPrjTypeSelectionChanged(object sender, EventArgs e)
        {
        }

        public void OnDiscTypeSelectionChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Rebuilds the disc type items for the newly chosen drive, because the DVD capability
        /// decides whether styles 0 and 1 are offered.
        /// </summary>
        public void OnDiscDeviceSelectionChanged(object sender, EventArgs e)
        {
            ComboBox discDriveDropdown = m_children["setting.picdisk.devicecombo"] as ComboBox;
            int index = discDriveDropdown.SelectedIndex;
            int imageindex = 0;
            if (!CommonUIManaged.Utility.SettingArgu.CanBurnDVD(index))
            {
                imageindex = 2;
            }

            ComboBox pictureDropdown = m_children["setting.picdisk.disktype.videocombo"] as ComboBox;
            pictureDropdown.ClearElements();
            for (int i = imageindex; i < PictureStyleString.Count; i++)
            {
                string fitString = ResourceManager.theResourceManager.GetString(Assembly, PictureStyleString[i]);
                pictureDropdown.AddElement(fitString);
            }            
            index = SettingArgu.GeneralSetting_PictureDisc_DiscType - 6 - imageindex;
            // Keeps the saved disc type if it still fits the new list; otherwise selects the first
            // item.
            pictureDropdown.SelectedIndex = (index >= 0 && index < pictureDropdown.ElementCount) ? index : 0;
        }

        /// <summary>
        /// Writes the selections back to SettingArgu only when a recorder exists; base.OnOK runs in
        /// either case.
        /// </summary>
        protected override void OnOK(object o, EventArgs e)
        {
            if (DiscDriverString.Count > 0)
            {
                //DiscDrive
                ComboBox discDriveDropdown = m_children["setting.picdisk.devicecombo"] as ComboBox;
                int index = discDriveDropdown.SelectedIndex;
                // The device combo holds the recorders in DiscDriverString order, so its index
                // maps straight back to a name.
                SettingArgu.GeneralSetting_PictureDisc_DiscDriver = DiscDriverString[index];

                //DiscType
                ComboBox pictureDropdown = m_children["setting.picdisk.disktype.videocombo"] as ComboBox;
                index = pictureDropdown.SelectedIndex;
                discDriveDropdown = m_children["setting.picdisk.devicecombo"] as ComboBox;
                int devicecombox = discDriveDropdown.SelectedIndex;
                // Inverse of the InitRegister mapping: a DVD drive stores index + 6, a non-DVD
                // drive stores index + 8 because its list starts at style 2; e.g. item 1 on a
                // non-DVD drive is stored as 9.
                if (SettingArgu.CanBurnDVD(devicecombox))
                {
                    SettingArgu.GeneralSetting_PictureDisc_DiscType = index + 6;
                }
                else
                {
                    SettingArgu.GeneralSetting_PictureDisc_DiscType = index + 6 + 2;
                }

                //ProjectType
                ComboBox prjTypeDropdown = m_children["setting.picdisk.prjtypecombo"] as ComboBox;
                index = prjTypeDropdown.SelectedIndex;
                SettingArgu.GeneralSetting_PictureDisc_PrjType = (int)index;

                //MenuStyle
                ComboBox menuDropdown = m_children["setting.picdisk.menucombo"] as ComboBox;
                index = menuDropdown.SelectedIndex;
                // The menu style is saved only when styles exist, since the menu combo is empty
                // and hidden otherwise.
                if (MenuStyleString.Count > 0)
                {
                    SettingArgu.GeneralSetting_PictureDisc_MenuStyle = MenuStyleString[index];
                }
                
            }

            base.OnOK(o, e);
        }
        /// <summary>
        /// Rebuilds a bitmap child's texture from the currently selected menu style at its original
        /// size; children that are not bitmaps are ignored.
        /// </summary>
        public override void RecoverChildRes(UIObject child)
        {
            Bitmap BM = child as Bitmap;
            if (BM != null)
            {
                ComboBox menuDropdown = m_children["setting.picdisk.menucombo"] as ComboBox;
                int index = menuDropdown.SelectedIndex;

                int width = BM.OriginalRect.Width;
                int height =  BM.OriginalRect.Height;

                // The old texture is released before its replacement is assigned.
                BM.Texture.Dispose();

                BM.Texture = CommonUIManaged.Utility.SettingArgu.GetStyleThumb(burner, index, 
                    (ushort)width,(ushort)height);
            }
        }

    }
}
