/*
 * Wraps an engine disc reader that the constructor creates itself, unlike the burner wrappers,
 * which receive theirs. It declares CDTrackInfo for title, artist and album strings, a
 * ReadProgressHandler with per-track, message, progress, completion, error and insert-media
 * callbacks, and an output Format enum.
 */
namespace SimpleBurnEngineManaged
{
    unsafe public partial class DiscReader
    {
        public class CDTrackInfo
        {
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

            private string m_Title;
            private string m_Artist;
            private string m_Album;
        };

        public abstract class ReadProgressHandler
        {
            public enum CompletionCode
            {
                Success,
                Cancelled,
            };

            public abstract void OnBeginTrack(int index);
            public abstract void OnMessage(SonicText sonicText);
            public abstract void OnProgress(double progress);
            public abstract void OnComplete(CompletionCode code);
            public abstract void OnError(SonicText sonicText);
            public abstract void OnInsertMedia();
        };

        public enum Format
        {
            kMP3,
            kWMA,
            kWAV,
            /// <summary>
            /// MP3 and WMA are aliases of kMP3 (0) and kWMA (1). kWAV (2) has no alias.
            /// </summary>
            MP3 = kMP3,
            WMA = kWMA
        };

        private SimpleBurnEngine.DiscReader m_DiscReader;
        private LocalReadProgressHandler m_ReadProgressHandler;
        private BurnDevice m_BurnDevice;

        public DiscReader()
        {
            // Each DiscReader owns a new engine reader. m_BurnDevice starts null, and
            // m_ReadProgressHandler keeps its default null.
            m_DiscReader = new SimpleBurnEngine.DiscReader();
            m_BurnDevice = null;
         }
    };
}
