/*
 * Wraps an engine text object passed to the constructor and declares the Language enum used to
 * choose a language.
 */
namespace SimpleBurnEngineManaged
{
    unsafe public partial class SonicText
    {
        /// <summary>
        /// Members run from ChineseSimplified (0) to Default (17), so Total is 18, the count of
        /// entries before it; a new language must go before Total to keep that count right.
        /// </summary>
        public enum Language
        {
            ChineseSimplified,
            ChineseTraditional,
            Danish,
            Dutch,
            English,
            Finnish,
            French,
            German,
            Italian,
            Japanese,
            Korean,
            Norwegian,
            Portuguese,
            PortugueseBrazil,
            Spanish,
            Swedish,
            Thai,        
            Default,

            // This should always be the last
            Total,

            /// <summary>
            /// The upper-case names are aliases of the values above; for example, ENGLISH_US equals
            /// English (4). They add no new values and leave Total unchanged.
            /// </summary>
            CHINESE_SIMPLIFIED = ChineseSimplified,
            CHINESE_TRADITIONAL = ChineseTraditional,
            DANISH = Danish,
            DUTCH = Dutch,
            ENGLISH_US = English,
            FINNISH = Finnish,
            FRENCH = French,
            GERMAN = German,
            ITALIAN = Italian,
            JAPANESE = Japanese,
            KOREAN = Korean,
            NORWEGIAN = Norwegian,
            PORTUGUESE = Portuguese,
            BRAZILIAN_PORTUGUESE = PortugueseBrazil,
            SPANISH = Spanish,
            SWEDISH = Swedish,
            THAI = Thai,
            DEFAULT = Default,
        };

        private global::SonicText m_SonicText;
        
        public SonicText(global::SonicText sonicText)
        {
            m_SonicText = sonicText;
        }
    };
}
