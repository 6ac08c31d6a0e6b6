/*
 * Builds the fixed lists of languages offered for DVD audio and subtitles. Each entry pairs a
 * display string loaded from the resources with an integer id. Both lists are filled once in the
 * constructor, and the properties return the lists themselves. The subtitle list starts with one
 * extra "no subtitle" entry (id -1), so the same language sits one position later in the subtitle
 * list than in the audio list. For example, English is audio index 4 but subtitle index 5. Code
 * that stores combo indices has to keep this offset in mind.
 */
using System;
using System.Security.Permissions;
using System.Collections;

using CommonUIManaged;
using CommonUIManaged.UIObjects;
using CommonUIManaged.Utility;
using CommonUIManaged.Engine;

namespace DVDPlayback
{
    /// <summary>
    /// Pairs one display string with its numeric language id. It has no behaviour of its own.
    /// </summary>
    public class LanguageClass
    {
        public String languageStr;
        public int languageID;

        public LanguageClass()
        {
        }
    }

    public class DVDLanguageInfo
    {
        /// <summary>
        /// Returns the internal list itself rather than a copy, so combos filled from it index in
        /// the same order as the list.
        /// </summary>
        public ArrayList AudioLanguages
        {
            get
            {
                return audioLanguages;
            }
        }

        public ArrayList SubtitleLanguages
        {
            get
            {
                return subtitleLanguages;
            }
        }

        ArrayList audioLanguages = null;
        ArrayList subtitleLanguages = null;

        /// <summary>
        /// The order of the Add calls fixes every index. Inserting or reordering an entry shifts
        /// all later indices, and with them any selection stored as an index.
        /// </summary>
        public DVDLanguageInfo(int assembly)
        {
            audioLanguages = new ArrayList();
            subtitleLanguages = new ArrayList();

            string langStr = ResourceManager.theResourceManager.GetString(assembly, "setting.dvdplayer.language.window");
            string langStr2 = ResourceManager.theResourceManager.GetString(assembly, "setting.dvdplayer.language.no.subtitle");
            string langStr3 = ResourceManager.theResourceManager.GetString(assembly, "setting.dvdplayer.language.not.specified");
            //add None, Not Specified, Display Menu On Window
            AddSubtitleLanguage(langStr2, -1);
            // The "not specified" entry has id 0 and is index 0 for audio but index 1 for
            // subtitles.
            AddSubtitleLanguage(langStr3, 0);
            AddAudioLanguage(langStr3, 0);
            // The window menu entry uses id 2048 in both lists.
            AddSubtitleLanguage(langStr, 2048);
            AddAudioLanguage(langStr, 2048);

            // From here each language is added to both lists with the same id, so each list keeps
            // the same order of languages.
            AddSubtitleLanguage(ResourceManager.theResourceManager.GetString(assembly, "language.danish"), 1030);
            AddAudioLanguage(ResourceManager.theResourceManager.GetString(assembly, "language.danish"), 1030);

            AddSubtitleLanguage(ResourceManager.theResourceManager.GetString(assembly, "language.dutch"), 1043);
            AddAudioLanguage(ResourceManager.theResourceManager.GetString(assembly, "language.dutch"), 1043);

            AddSubtitleLanguage(ResourceManager.theResourceManager.GetString(assembly, "language.english"), 1033);
            AddAudioLanguage(ResourceManager.theResourceManager.GetString(assembly, "language.english"), 1033);

            AddSubtitleLanguage(ResourceManager.theResourceManager.GetString(assembly, "language.finnish"), 1035);
            AddAudioLanguage(ResourceManager.theResourceManager.GetString(assembly, "language.finnish"), 1035);

            AddSubtitleLanguage(ResourceManager.theResourceManager.GetString(assembly, "language.french"), 1036);
            AddAudioLanguage(ResourceManager.theResourceManager.GetString(assembly, "language.french"), 1036);

            AddSubtitleLanguage(ResourceManager.theResourceManager.GetString(assembly, "language.german"), 1031);
            AddAudioLanguage(ResourceManager.theResourceManager.GetString(assembly, "language.german"), 1031);

            AddSubtitleLanguage(ResourceManager.theResourceManager.GetString(assembly, "language.italian"), 1040);
            AddAudioLanguage(ResourceManager.theResourceManager.GetString(assembly, "language.italian"), 1040);

            AddSubtitleLanguage(ResourceManager.theResourceManager.GetString(assembly, "language.japanese"), 1041);
            AddAudioLanguage(ResourceManager.theResourceManager.GetString(assembly, "language.japanese"), 1041);

            AddSubtitleLanguage(ResourceManager.theResourceManager.GetString(assembly, "language.korean"), 1042);
            AddAudioLanguage(ResourceManager.theResourceManager.GetString(assembly, "language.korean"), 1042);

            AddSubtitleLanguage(ResourceManager.theResourceManager.GetString(assembly, "language.norwegian"), 1044);
            AddAudioLanguage(ResourceManager.theResourceManager.GetString(assembly, "language.norwegian"), 1044);

            AddSubtitleLanguage(ResourceManager.theResourceManager.GetString(assembly, "language.portuguese"), 1046);
            AddAudioLanguage(ResourceManager.theResourceManager.GetString(assembly, "language.portuguese"), 1046);

            AddSubtitleLanguage(ResourceManager.theResourceManager.GetString(assembly, "language.portuguese.Iberian"), 2070);
            AddAudioLanguage(ResourceManager.theResourceManager.GetString(assembly, "language.portuguese.Iberian"), 2070);

            AddSubtitleLanguage(ResourceManager.theResourceManager.GetString(assembly, "language.simple.chinese"), 2052);
            AddAudioLanguage(ResourceManager.theResourceManager.GetString(assembly, "language.simple.chinese"), 2052);

            AddSubtitleLanguage(ResourceManager.theResourceManager.GetString(assembly, "language.spanish"), 1034);
            AddAudioLanguage(ResourceManager.theResourceManager.GetString(assembly, "language.spanish"), 1034);

            AddSubtitleLanguage(ResourceManager.theResourceManager.GetString(assembly, "language.swedish"), 1053);
            AddAudioLanguage(ResourceManager.theResourceManager.GetString(assembly, "language.swedish"), 1053);

            AddSubtitleLanguage(ResourceManager.theResourceManager.GetString(assembly, "language.traditional.chinese"), 1028);
            AddAudioLanguage(ResourceManager.theResourceManager.GetString(assembly, "language.traditional.chinese"), 1028);
        }

        /// <summary>
        /// Builds a new entry for each call, so every list item is its own object even where the
        /// audio list has the same text and id.
        /// </summary>
        private void AddSubtitleLanguage(String langStr, int langID)
        {
            LanguageClass lang = new LanguageClass();
            lang.languageID = langID;
            lang.languageStr = langStr;
            subtitleLanguages.Add(lang);
        }

        private void AddAudioLanguage(String langStr, int langID)
        {
            LanguageClass lang = new LanguageClass();
            lang.languageID = langID;
            lang.languageStr = langStr;
            audioLanguages.Add(lang);
        }
    }
}
