/*
 * A headphone setting pane. Loaded wires OK and Cancel and finds the headphone type combo. Init
 * fills the combo with two type labels and selects the stored setting. OK saves the selected
 * index, reapplies the headphone settings on the current player when it is a DVD player, and
 * returns. The stored setting is the combo position, so the order of entries in Init defines what
 * each value means.
 */
using System;
using System.Xml;
using System.Reflection;
using BelleNex;

using CommonUIManaged;
using CommonUIManaged.UIObjects;
using CommonUIManaged.Engine;
using CommonUIManaged.Utility;

namespace DVDPlayback
{
    public class DVDAdvHeadPhoneSettingPane : PaneWithTips
    {
        /// <summary>
        /// Write-only; builds a breadcrumb, so "Audio" becomes "Audio &gt; " followed by the
        /// headphone resource string.
        /// </summary>
        public string HeadText
        {
            set
            {
                Text text = this["text"] as Text;

                string subname = ResourceManager.theResourceManager.GetString(Assembly, "dvdsetting.audio.advance.headphone");
                text.Name = value + " > " + subname;
            }
        }
        private ComboBoxWithTips m_nHeadPhoneTypeComb = null;

        public DVDAdvHeadPhoneSettingPane(UIObject parent, XmlNode node, int iAssembly)
            : base(parent, node, iAssembly)
        {

        }

        public override void Loaded()
        {
            base.Loaded();
            Button buttonOk = this["ok.button"] as Button;
            if (buttonOk != null)
            {
                buttonOk.Click += new EventHandler(OnOK);
            }
            Button buttonCancel = this["cancel.button"] as Button;
            if (buttonCancel != null)
            {
                buttonCancel.Click += new EventHandler(OnCancel);
            }
            m_nHeadPhoneTypeComb = this["setting.dvd.headphone.type.combo"] as ComboBoxWithTips;
            // Loaded must run before Init, which adds entries to this combo; a missing combo
            // throws here.
            m_nHeadPhoneTypeComb.SelectionChanged += new EventHandler(OnHeadPhoneTypeComb_SelectionChanged);
        }

        /// <summary>
        /// The stored index selects an entry directly: 0 for the first label and 1 for the second.
        /// </summary>
        public void Init(SonicTexturePlayer player)
        {
            m_nHeadPhoneTypeComb.AddElement(ResourceManager.theResourceManager.GetString(Assembly, "dvdsetting.audio.headphone.type.dolby"));
            m_nHeadPhoneTypeComb.AddElement(ResourceManager.theResourceManager.GetString(Assembly, "dvdsetting.audio.headphone.type.soundcard"));

            m_nHeadPhoneTypeComb.SelectedIndex = SettingArgu.DVDSetting_Audio_Headphone_Type; 
        }

        private void OnOK(object o, EventArgs e)
        {
            SettingArgu.DVDSetting_Audio_Headphone_Type = m_nHeadPhoneTypeComb.SelectedIndex;

            
            // The is check already rules out null, so settings are reapplied only to a DVD player.
            if (D3DApp.theApp.player != null && D3DApp.theApp.player is DVDPlayback.Controls.DVDPlayer)
            {
                (D3DApp.theApp.player as DVDPlayback.Controls.DVDPlayer).InitializeHeadPhoneSetting();
            }
            

            D3DApp.theApp.ShowPreviousPane();
        }

        private void OnCancel(object o, EventArgs e)
        {
            D3DApp.theApp.ShowPreviousPane();
        }
        /***************************************************************************/
        private void OnHeadPhoneTypeComb_SelectionChanged(object o, EventArgs e)
        { }
    }
}
