/*
 * Declares the format choice and the per-file metadata record for an MP3 CD burner, and casts the
 * engine handle held by DiscBurner back to the MP3 CD type.
 */
namespace SimpleBurnEngineManaged
{
    unsafe public partial class MP3CDBurner : DiscBurner
    {
        public enum FormatType
        {
            kFormatMixed,
            kFormatMP3Only,
            kFormatWMAOnly,
            /// <summary>
            /// kNone, kMP3 and kWMA are aliases: kNone equals kFormatMixed (0), kMP3 equals
            /// kFormatMP3Only (1) and kWMA equals kFormatWMAOnly (2). So kNone selects the mixed
            /// format, not a separate no-format value.
            /// </summary>
            kNone = kFormatMixed,
            kMP3 = kFormatMP3Only,
            kWMA = kFormatWMAOnly
        };

        public class MP3Info
        {
            public string Path
            {
                get { return m_Path; }
                set { m_Path = value; }
            }

            public string Title
            {
                get { return m_Title; }
                set { m_Title = value; }
            }

            public string Artist
            {
                get { return m_Artist; }
                set { m_Artist = value; }
            }

            public string Album
            {
                get { return m_Album; }
                set { m_Album = value; }
            }

            private string m_Path;
            private string m_Title;
            private string m_Artist;
            private string m_Album;
        };

        private SimpleBurnEngine.MP3CDBurner GetMP3CDBurner()
        {
            return (SimpleBurnEngine.MP3CDBurner) GetDiscBurner();
        }
    };
}
