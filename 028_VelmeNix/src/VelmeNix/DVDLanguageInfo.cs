/*
 * Builds the audio and subtitle language choices for DVD settings as LanguageClass entries, each
 * pairing a localized name with a numeric ID. The constructor first adds special entries, then the
 * same languages to both lists from two parallel static arrays. The subtitle list alone starts
 * with a "no subtitle" entry, so it holds 19 entries to the audio list's 18. Each language
 * therefore sits one index later in the subtitle list.
 */
using System.Collections;

using CommonUIManaged.Engine;

namespace VelmeNix
{
    public class LanguageClass
    {
        public string languageStr;
        public int languageID;

        public LanguageClass()
        {
        }
    }

    /// <summary>
    /// Audio and subtitle languages offered in the DVD player settings.
    /// </summary>
    public class DVDLanguageInfo
    {
        /// <summary>
        /// Parallel to languageIDs: the key at index i is paired with the ID at index i, so both
        /// arrays must keep the same length and order.
        /// </summary>
        private static readonly string[] languageKeys = new string[]
        {
            "language.danish",
            "language.dutch",
            "language.english",
            "language.finnish",
            "language.french",
            "language.german",
            "language.italian",
            "language.japanese",
            "language.korean",
            "language.norwegian",
            "language.portuguese",
            "language.portuguese.Iberian",
            "language.simple.chinese",
            "language.spanish",
            "language.swedish",
            "language.traditional.chinese"
        };

        /// <summary>
        /// Paired by position with languageKeys, so index 2 pairs "language.english" with 1033.
        /// </summary>
        private static readonly int[] languageIDs = new int[]
        {
            1030, 1043, 1033, 1035, 1036, 1031, 1040, 1041,
            1042, 1044, 1046, 2070, 2052, 1034, 1053, 1028
        };

        public ArrayList AudioLanguages
        {
            get { return audioLanguages; }
        }

        public ArrayList SubtitleLanguages
        {
            get { return subtitleLanguages; }
        }

        private ArrayList audioLanguages = null;
        private ArrayList subtitleLanguages = null;

        public DVDLanguageInfo(int assembly)
        {
            audioLanguages = new ArrayList();
            subtitleLanguages = new ArrayList();

            ResourceManager resources = ResourceManager.theResourceManager;
            string windowLanguage = resources.GetString(assembly, "setting.dvdplayer.language.window");
            string noSubtitle = resources.GetString(assembly, "setting.dvdplayer.language.no.subtitle");
            string notSpecified = resources.GetString(assembly, "setting.dvdplayer.language.not.specified");

            // The subtitle list alone gets -1 for no subtitle. Both lists then get 0 for not
            // specified and 2048 for the window language, in that order.
            AddSubtitleLanguage(noSubtitle, -1);
            AddSubtitleLanguage(notSpecified, 0);
            AddAudioLanguage(notSpecified, 0);
            AddSubtitleLanguage(windowLanguage, 2048);
            AddAudioLanguage(windowLanguage, 2048);

            for (int index = 0; index < languageKeys.Length; ++index)
            {
                // Each name is fetched from the resources and paired with the ID at the same
                // index; a shorter ID array would throw here.
                AddSubtitleLanguage(resources.GetString(assembly, languageKeys[index]), languageIDs[index]);
                AddAudioLanguage(resources.GetString(assembly, languageKeys[index]), languageIDs[index]);
            }
        }

        /// <summary>
        /// Appends a new entry to the subtitle list; duplicates are not checked.
        /// </summary>
        private void AddSubtitleLanguage(string langStr, int langID)
        {
            LanguageClass language = new LanguageClass();
            language.languageID = langID;
            language.languageStr = langStr;
            subtitleLanguages.Add(language);
        }

        private void AddAudioLanguage(string langStr, int langID)
        {
            LanguageClass language = new LanguageClass();
            language.languageID = langID;
            language.languageStr = langStr;
            audioLanguages.Add(language);
        }
    }
}
