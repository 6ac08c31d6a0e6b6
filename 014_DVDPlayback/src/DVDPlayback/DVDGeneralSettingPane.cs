/*
 * Builds the general DVD settings page, where the user picks a default disc drive, a mouse wheel
 * action and whether interactive contents are used, all stored in SettingArgu. The drive list is
 * read once at construction. Loaded then fills the three combos and selects the stored values, and
 * OnOK writes the selections back. The app's BackEnabled flag is saved and forced on while the
 * page is loaded, and restored in Destroy. The interactive contents setting goes through
 * ConvertIndex both ways, because its combo order differs from the stored value order.
 */
using System;
using System.Collections.Specialized;
using System.Security.Permissions;
using System.Text;
using VelmeNix.Panes;
using System.Xml;
using CommonUIManaged;
using CommonUIManaged.UIObjects;
using CommonUIManaged.Utility;
using CommonUIManaged.Engine;

namespace DVDPlayback
{
    public class DVDGeneralSettingPane : SettingItemPane
    {
        /// <summary>
        /// Holds the BackEnabled value from before Loaded, so that Destroy can put it back.
        /// </summary>
        private bool OriginalBackCap = false;

        /// <summary>
        /// Drive names in combo order, so a combo index is also an index into this collection.
        /// </summary>
        StringCollection DiscDriverString = null;
        private ComboBoxWithTips mouseWheelCombo = null;
        private ComboBoxWithTips defaultdriver = null;

        private ComboBoxWithTips interactualCombo = null;
        /// <summary>
        /// The drive list is read here, before Loaded, so RegisterButton has names to add.
        /// </summary>
        public DVDGeneralSettingPane(UIObject parent, XmlNode node, int iAssembly)
            : base(parent, node, iAssembly)
        {
            DiscDriverString = new StringCollection();
            InitialComboBox();
        }

        protected void InitialComboBox()
        {
            DriverInfo driverInfo = new DriverInfo();
            DiscDriverString = driverInfo.GetAllCDDrivers();
        }

        /// <summary>
        /// Needs RegisterButton to have run first, because selecting an index only works once the
        /// combos have their elements.
        /// </summary>
        private void InitRegister()
        {
            if (defaultdriver != null)
            {                
                string cddriver = SettingArgu.GeneralSetting_DVDPlayer_DefaultDriver;
                // If the stored drive is not among the current drives, IndexOf returns -1 and the
                // first drive is selected.
                int   iSelIndex = DiscDriverString.IndexOf(cddriver);
                if (iSelIndex < 0)
                    iSelIndex = 0;

                defaultdriver.SelectedIndex = iSelIndex;
            }
          
            mouseWheelCombo.SelectedIndex = SettingArgu.DVDSetting_General_Mouse_Wheel;
            // A stored 1 is shown as index 0, the Yes entry, and a stored 0 as index 1, the No
            // entry.
            interactualCombo.SelectedIndex = ConvertIndex(SettingArgu.GeneralSetting_DVDPlayer_InteractualContents);
        }

        protected void RegisterButton()
        {
            defaultdriver = m_children["setting.app.defaultdrivercombo"] as ComboBoxWithTips;

            if (defaultdriver != null)
            {
                // The tip format is filled with each drive's name, giving one tip per drive in the
                // same order as the elements.
                string tipfmtstr = ResourceManager.theResourceManager.GetString(this.Assembly, "tips.setting.main.dvdplayer.default.driver.contents");
                for (int i = 0; i < DiscDriverString.Count; i++)
                {
                    defaultdriver.AddElement(DiscDriverString[i]);
                    defaultdriver.AddTipsTitleItem(string.Format(tipfmtstr, DiscDriverString[i]));
                }
            }

            mouseWheelCombo = this["dvdgeneralsetting.mousewheel.mode.combo"] as ComboBoxWithTips;
            if (mouseWheelCombo != null)
            {
                mouseWheelCombo.AddElement(ResourceManager.theResourceManager.GetString(this.Assembly, "setting.mousewheel.none"));
                mouseWheelCombo.AddElement(ResourceManager.theResourceManager.GetString(this.Assembly, "setting.mousewheel.step.fast"));
                mouseWheelCombo.AddElement(ResourceManager.theResourceManager.GetString(this.Assembly, "setting.mousewheel.step.all"));

                mouseWheelCombo.AddElement(ResourceManager.theResourceManager.GetString(this.Assembly, "setting.mousewheel.volume"));
                mouseWheelCombo.AddElement(ResourceManager.theResourceManager.GetString(this.Assembly, "setting.mousewheel.next"));

                // These tips are passed as resource keys rather than loaded strings, one per wheel
                // element and in the same order.
                mouseWheelCombo.AddTipsTitleItem("tips.mousewheel.none");
                mouseWheelCombo.AddTipsTitleItem("tips.mousewheel.fast.speed");
                mouseWheelCombo.AddTipsTitleItem("tips.mousewheel.full.speed");
                mouseWheelCombo.AddTipsTitleItem("tips.mousewheel.volume");
                mouseWheelCombo.AddTipsTitleItem("tips.mousewheel.next.previous");
            }

            interactualCombo = this["dvdgeneralsetting.interactual.mode.combo"] as ComboBoxWithTips;
            if (interactualCombo != null)
            {
                interactualCombo.AddElement(ResourceManager.theResourceManager.GetString(this.Assembly, "setting.Yes.title"));
                interactualCombo.AddElement(ResourceManager.theResourceManager.GetString(this.Assembly, "setting.No.title"));
                interactualCombo.AddElement(ResourceManager.theResourceManager.GetString(this.Assembly, "setting.option.resume.prompt"));
                interactualCombo.AddTipsTitleItem("tips.IA.yes");
                interactualCombo.AddTipsTitleItem("tips.IA.no");
                interactualCombo.AddTipsTitleItem("tips.IA.prompt");
            }
        }
        public override void  Loaded()
        {
            // The previous value is kept before Back is forced on, and Destroy restores it.
            OriginalBackCap = D3DApp.theApp.BackEnabled;
            D3DApp.theApp.BackEnabled = true;

            RegisterButton();
            InitRegister();

            // Without interactive contents support, only the label and combo are hidden, so OnOK
            // still saves this combo's selection.
            if (!D3DApp.theApp.IsIASupporting)
            {
                Text tex = m_children["general.interactual.mode.text"] as Text;
                if (tex != null)
                {
                    tex.Visible = false;
                }
                interactualCombo.Visible = false;
            }

            base.Loaded();
        }

        protected override void OnOK(object o, EventArgs e)
        {
            SettingArgu.DVDSetting_General_Mouse_Wheel = mouseWheelCombo.SelectedIndex;
            // The range check leaves the stored drive unchanged when no drive is selected or the
            // drive list is empty.
            if (defaultdriver != null && defaultdriver.SelectedIndex >= 0 && defaultdriver.SelectedIndex < DiscDriverString.Count)
                SettingArgu.GeneralSetting_DVDPlayer_DefaultDriver = DiscDriverString[defaultdriver.SelectedIndex];
            SettingArgu.GeneralSetting_DVDPlayer_InteractualContents = ConvertIndex(interactualCombo.SelectedIndex);
            base.OnOK(o, e);
        }

        protected override void Destroy()
        {
            D3DApp.theApp.BackEnabled = OriginalBackCap;
            base.Destroy();
        }

        /// <summary>
        /// Swaps 0 and 1 and passes any other value through, so Prompt (2) is stored as 2. Applying
        /// it twice gives back the starting value, which is why one method serves both loading and
        /// saving.
        /// </summary>
        private int ConvertIndex(int value)
        {
            int nvalue = value;

            switch (nvalue)
            {
                case 0:
                    {
                        nvalue = 1;
                        break;
                    }
                case 1:
                    {
                        nvalue = 0;
                        break;
                    }
            }
            return nvalue;
        }
    }
}
