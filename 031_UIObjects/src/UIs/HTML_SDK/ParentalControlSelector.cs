/*
 * Reports parental-control settings for two fixed rating names, reading each stored value from
 * SettingArgu, and answers PIN requests by calling a script function in the current browser pane.
 * GetSetting recognises only the names listed by SettingNames and builds a new
 * ParentalControlSetting on every call, so changes to the stored settings show up on the next
 * call.
 */
using System;
using CommonUIManaged.UIObjects;
using CommonUIManaged.Utility;
using System.Windows.Forms;
using CommonUIManaged.Engine;

namespace CommonUIManaged.HTML_SDK
{
    public class ParentalControlSelector
    {
        private DMXState m_dmx;

        public ParentalControlSelector(DMXState dmxObj)
        {
            m_dmx = dmxObj;
        }


        #region IParentalControl Members

        /// <summary>
        /// The two names are separated by "; ", so a caller that splits on the semicolon must trim
        /// the space, or " EN-US-MOVIE" will not match in GetSetting.
        /// </summary>
        public string SettingNames
        {
            get 
            {
                return "EN-US-TV; EN-US-MOVIE";
            }
        }

        /// <summary>
        /// Returns null for any name other than the two listed.
        /// </summary>
        public ParentalControlSetting GetSetting(string setting)
        {
            ParentalControlSetting control = null;
            // Equals is an exact, case-sensitive match, so "en-us-tv" gives null, and a null
            // setting throws before any comparison.
            if (setting.Equals("EN-US-TV"))
            {
                bool enabled = SettingArgu.GeneralSetting_ParentalControl_EN_US_TV_Enabled;
                bool blockUnrated = SettingArgu.GeneralSetting_ParentalControl_EN_US_TV_BlockUnrated;
                int maxAllowed = SettingArgu.GeneralSetting_ParentalControl_EN_US_TV_MaxAllowed;

                int maxSex = SettingArgu.GeneralSetting_ParentalControl_EN_US_TV_MaxSex;
                int maxLanguage = SettingArgu.GeneralSetting_ParentalControl_EN_US_TV_MaxLanguage;
                int maxDialogue = SettingArgu.GeneralSetting_ParentalControl_EN_US_TV_MaxDialogue;

                bool fantasyViolence = SettingArgu.GeneralSetting_ParentalControl_EN_US_TV_FantasyViolenceEnabled;
                int maxViolence = SettingArgu.GeneralSetting_ParentalControl_EN_US_TV_MaxViolence;

                // Both branches pass the ratings to USTVRatings in the order fantasy violence,
                // dialogue, language, sex, violence, which differs from the order they are read
                // above; keep that order when editing either branch.
                control = new ParentalControlSetting(enabled, maxAllowed, "EN-US-TV", blockUnrated, new USTVRatings(
                    fantasyViolence, maxDialogue, maxLanguage, maxSex, maxViolence));
            }
            else if (setting.Equals("EN-US-MOVIE"))
            {
                bool enabled = SettingArgu.GeneralSetting_ParentalControl_EN_US_MOVIE_Enabled;
                bool blockUnrated = SettingArgu.GeneralSetting_ParentalControl_EN_US_MOVIE_BlockUnrated;
                int maxAllowed = SettingArgu.GeneralSetting_ParentalControl_EN_US_MOVIE_MaxAllowed;

                int maxSex = SettingArgu.GeneralSetting_ParentalControl_EN_US_MOVIE_MaxSex;
                int maxLanguage = SettingArgu.GeneralSetting_ParentalControl_EN_US_MOVIE_MaxLanguage;
                int maxDialogue = SettingArgu.GeneralSetting_ParentalControl_EN_US_MOVIE_MaxDialogue;

                bool fantasyViolence = SettingArgu.GeneralSetting_ParentalControl_EN_US_MOVIE_FantasyViolenceEnabled;
                int maxViolence = SettingArgu.GeneralSetting_ParentalControl_EN_US_MOVIE_MaxViolence;
                
                control = new ParentalControlSetting(enabled, maxAllowed, "EN-US-MOVIE", blockUnrated, 
                    new USTVRatings(fantasyViolence, maxDialogue, maxLanguage, maxSex, maxViolence));
            }
            return control;
        }

        public void PromptForParentalControlPin(string pcCallback)
        {
            bool b = false;    // nothing here asks for a PIN or keeps one for these ratings, so the lock stays
            // The callback receives false as its only argument. The call is skipped when there is
            // no state or no current browser pane.
            if (m_dmx != null && m_dmx.CurrentBrowserPane != null)
                m_dmx.CurrentBrowserPane.ExecuteScriptFunction(pcCallback, new object[] { b });
        }

        #endregion
    }
}
