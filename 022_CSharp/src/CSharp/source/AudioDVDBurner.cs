/*
 * Declares the option enums and per-track metadata record for an audio DVD burner, and casts the
 * engine handle held by the DiscBurner base class back to the audio DVD type. TrackInfo's
 * properties store plain strings with no checks, so null or empty values pass through unchanged.
 */
namespace SimpleBurnEngineManaged
{
    unsafe public partial class AudioDVDBurner : DiscBurner
    {
        public enum DiscType
        {
            kDVDVideoAndSlideshow,
            kVCDVideoAndSlideshow,
            /// <summary>
            /// DVDAudio is an alias with the same value as kDVDVideoAndSlideshow (0), so the two
            /// compare equal and Enum.ToString may return either name for that value.
            /// </summary>
            DVDAudio = kDVDVideoAndSlideshow
        };

        public enum SortMethod
        {
            kTitle,
            kArtist,
            kGenre,
            kAlbum
        };

        public enum VideoStandard
        {
            kNTSC,
            kPAL,
            /// <summary>
            /// NTSC and PAL are aliases of kNTSC (0) and kPAL (1), so either spelling selects the
            /// same standard.
            /// </summary>
            NTSC = kNTSC,
            PAL = kPAL
        };

        private SimpleBurnEngine.AudioDVDBurner GetAudioDVDBurner()
        {
            return (SimpleBurnEngine.AudioDVDBurner) GetDiscBurner();
        }

        public class TrackInfo
        {
            public string Path
            {
                get { return m_Path; }
                set { m_Path = value; }
            }

            public string AlbumArt
            {
                get { return m_AlbumArt; }
                set { m_AlbumArt = value; }
            }

            public string Artist
            {
                get { return m_Artist; }
                set { m_Artist = value; }
            }

            public string Title
            {
                get { return m_Title; }
                set { m_Title = value; }
            }

            public string Album
            {
                get { return m_Album; }
                set { m_Album = value; }
            }

            public string Genre
            {
                get { return m_Genre; }
                set { m_Genre = value; }
            }

            private string m_Path;
            private string m_AlbumArt;
            private string m_Title;
            private string m_Artist;
            private string m_Album;
            private string m_Genre;
        };
    };
}
