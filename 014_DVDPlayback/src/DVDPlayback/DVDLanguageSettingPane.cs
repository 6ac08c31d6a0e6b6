/*
 * Shows combos for choosing the preferred DVD audio and subtitle languages. Their entries come
 * from the shared DVDLanguageInfo lists, in list order. Combo positions are stored directly in
 * SettingArgu, so a stored value only stays meaningful while those lists keep their order. After
 * saving, OnOK asks a current DVD player to apply the languages again. BackEnabled is saved,
 * forced on and then restored in the same way as on the general page.
 */
using System;
using System.Security.Permissions;
using System.Xml;
using CommonUIManaged;
using VelmeNix.Panes;
using CommonUIManaged.UIObjects;
using CommonUIManaged.Utility;
using CommonUIManaged.Engine;

namespace DVDPlayback
{
    public class DVDLanguageSettingPane : SettingItemPane
    {
        public enum LanguageType
        {
            AudioLanguage,
            SubtitleLanguage,
            MenuLanguage
        }

        private bool OriginalBackCap = false;

        private ComboBoxWithTips audioLanguageCombo = null;
        private ComboBoxWithTips subtitleLanguageCombo = null;
        public DVDLanguageSettingPane(UIObject parent, XmlNode node, int iAssembly)
            : base(parent, node, iAssembly)
        {
        }

        /// <summary>
        /// Elements are added in list order, so combo index i is entry i of the matching list. The
        /// two combos use different offsets because the subtitle list has an extra first entry.
        /// </summary>
        protected void RegisterButton()
        {
            audioLanguageCombo   = this["dvdlanguagesetting.audio.combo"]    as ComboBoxWithTips;
            subtitleLanguageCombo = this["dvdlanguagesetting.subtitle.combo"] as ComboBoxWithTips;

            foreach (LanguageClass language in DVDPlaybackPlugin.theClass.LangInfo.AudioLanguages)
            {
                audioLanguageCombo.AddElement(language.languageStr);
            }

            foreach (LanguageClass language in DVDPlaybackPlugin.theClass.LangInfo.SubtitleLanguages)
            {
                subtitleLanguageCombo.AddElement(language.languageStr);
            }
        }

        /// <summary>
        /// The stored values are combo indices, not language ids.
        /// </summary>
        private void InitRegister()
        {
            audioLanguageCombo.SelectedIndex = SettingArgu.DVDSetting_Language_Audio;
            subtitleLanguageCombo.SelectedIndex = SettingArgu.DVDSetting_Language_Subtitles;
        }

        protected override void OnOK(object o, EventArgs e)
        {
            SettingArgu.DVDSetting_Language_Audio = audioLanguageCombo.SelectedIndex;
            SettingArgu.DVDSetting_Language_Subtitles = subtitleLanguageCombo.SelectedIndex;

            // The setting takes effect at once only when the active player is a DVDPlayer. Any
            // other player just has the stored values.
            if (D3DApp.theApp.player != null)
            {
                if(D3DApp.theApp.player is DVDPlayback.Controls.DVDPlayer)
                {
                    (D3DApp.theApp.player as DVDPlayback.Controls.DVDPlayer).InitializeLanguage();
                }
            }
            base.OnOK(o, e);
        }

        public override void Loaded()
        {
            OriginalBackCap = D3DApp.theApp.BackEnabled;
            D3DApp.theApp.BackEnabled = true;

            RegisterButton();

            InitRegister();

            base.Loaded();
        }

        protected override void Destroy()
        {
            D3DApp.theApp.BackEnabled = OriginalBackCap;
            base.Destroy();
        }
    }
}
