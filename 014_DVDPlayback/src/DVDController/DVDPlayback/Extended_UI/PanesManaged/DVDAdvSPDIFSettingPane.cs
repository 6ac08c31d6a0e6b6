/*
 * An SPDIF output device pane. Init reads the available audio renderers from the player, lists
 * them in the combo and selects the stored device. OK saves both the index and the name, shows a
 * restart notice when the index changed while a DVD player is active, reapplies the SPDIF setting
 * on that player and returns.
 */
using System;
using System.Xml;
using System.Reflection;

using CommonUIManaged;
using CommonUIManaged.UIObjects;
using CommonUIManaged.Engine;
using CommonUIManaged.Utility;
using BelleNex;

namespace DVDPlayback
{
    public class DVDAdvSPDIFSettingPane : PaneWithTips
    {
        public string HeadText
        {
            set
            {
                Text text = this["text"] as Text;

                string subname = ResourceManager.theResourceManager.GetString(Assembly, "dvdsetting.audio.advance.spdif");
                text.Name = value + " > " + subname;
            }
        }
        /// <summary>
        /// Null when the passed player is not an IPlayerBuilder; the renderer count then stays 0
        /// and the combo is left empty.
        /// </summary>
        private IPlayerBuilder m_player = null;
        private int m_nAudioRenderCount = 0;

        private ComboBoxWithTips m_nAudioRenderComb = null;

        public DVDAdvSPDIFSettingPane(UIObject parent, XmlNode node, int iAssembly)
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
            m_nAudioRenderComb = this["setting.dvd.spdif.devicecombo"] as ComboBoxWithTips;
        }

        private void SetButtonState()
        {
            int index = SettingArgu.DVDSetting_Audio_SPDIF_Out;
            // The stored index is kept only if it is in range and the renderer at that position
            // still has the stored name, so a changed device list falls back to the first entry.
            // Example: a stored index of 2 with only 2 renderers gives 0. A count of 0
            // short-circuits before m_player is called.
            if (index >= m_nAudioRenderCount || SettingArgu.DVDSetting_Audio_SPDIF_Out_Name != m_player.GetAudioRenderName(index))
            {
                index = 0;
            }

            m_nAudioRenderComb.SelectedIndex = index;
        }

        public void Init(SonicTexturePlayer player)
        {
            m_player = player as IPlayerBuilder;
            if (m_player != null)
            {
                m_nAudioRenderCount = m_player.AvailableAudioRender;
            }

            for (int i = 0; i < m_nAudioRenderCount; ++i)
            {
                m_nAudioRenderComb.AddElement(m_player.GetAudioRenderName(i));
            }

            SetButtonState();
        }

        private void OnOK(object o, EventArgs e)
        {
            // Compared before the setting is overwritten on the next line.
            bool m_bChanged = (SettingArgu.DVDSetting_Audio_SPDIF_Out != m_nAudioRenderComb.SelectedIndex);
            SettingArgu.DVDSetting_Audio_SPDIF_Out = m_nAudioRenderComb.SelectedIndex;
            // The name is saved next to the index so that SetButtonState can tell later whether
            // the device list has changed.
            SettingArgu.DVDSetting_Audio_SPDIF_Out_Name = m_player.GetAudioRenderName(m_nAudioRenderComb.SelectedIndex) ;

            if (D3DApp.theApp.player != null && D3DApp.theApp.player is DVDPlayback.Controls.DVDPlayer)
            {
                if (m_bChanged == true)
                {
                    string text = ResourceManager.theResourceManager.GetString(Assembly, "setting.restart.text");

                    // The restart notice depends only on the index changing, not on the name.
                    MessageBox.Show(text, "", MessageBox.DMXMessageBoxButtons.OK, 0);
                }
                (D3DApp.theApp.player as DVDPlayback.Controls.DVDPlayer).InitializeSPDIFOutputSetting() ;
                
            }

            D3DApp.theApp.ShowPreviousPane();
        }

        private void OnCancel(object o, EventArgs e)
        {
            D3DApp.theApp.ShowPreviousPane();
        }
    }
}
