namespace SimpleBurnEngineManaged
{
    unsafe public class SonicText
    {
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
        };

        private global::SonicText * m_SonicText;
        
        public SonicText(global::SonicText * sonicText)
        {
            m_SonicText = sonicText;
        }
    };
}
