/*
 * Manages portable audio players through an engine manager that the constructor creates itself.
 * Callers subclass ProgressHandler for messages, progress, completion and errors, and
 * DeviceStatusHandler for device and media arrival and removal, each of which receives the
 * affected PortableAudioPlayer. PortableAudioPlayerTrackInfo carries unchecked string metadata,
 * and TrackType names a grouping by all, album, artist or genre.
 */
using System.Collections;

namespace SimpleBurnEngineManaged
{
    unsafe public partial class PortableAudioPlayerManager
    {
        public abstract class ProgressHandler
        {
            public enum CompletionCode
            {
                Success,
                Cancelled,
            };

            public abstract void OnMessage(SonicText sonicText);
            public abstract void OnProgress(double progress);
            public abstract void OnComplete(CompletionCode code);
            public abstract void OnError(SonicText sonicText);
        };

        public abstract class DeviceStatusHandler
        {
            public abstract void OnDeviceArrival(PortableAudioPlayer device);
            public abstract void OnDeviceRemoval(PortableAudioPlayer device);
            public abstract void OnMediaArrival(PortableAudioPlayer device);
            public abstract void OnMediaRemoval(PortableAudioPlayer device);
        };

        public class PortableAudioPlayerTrackInfo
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

            public string Genre
            {
                get { return m_Genre; }
                set { m_Genre = value; }
            }

            private string m_Title;
            private string m_Artist;
            private string m_Album;
            private string m_Genre;
        };

        public enum TrackType
        {
            kAll,
            kAlbum,
            kArtist,
            kGenre,
            /// <summary>
            /// All, Album, Artist and Genre are aliases of kAll through kGenre (0 to 3), so both
            /// spellings compare equal.
            /// </summary>
            All = kAll,
            Album = kAlbum,
            Artist = kArtist,
            Genre = kGenre
        };

        private SimpleBurnEngine.PortableAudioPlayerManager m_PortableAudioPlayerManager;
        private LocalProgressHandler m_ProgressHandler;
        private PortableAudioPlayer m_Device;
        /// <summary>
        /// An untyped ArrayList accepts any object, so entries must be cast back to their handler
        /// type when read.
        /// </summary>
        private ArrayList m_DeviceStatusHandlers;
        
        public PortableAudioPlayerManager()
        {
            m_PortableAudioPlayerManager = new SimpleBurnEngine.PortableAudioPlayerManager();
            // m_Device starts null, the handler list starts empty, and m_ProgressHandler keeps its
            // default null.
            m_Device = null;
            m_DeviceStatusHandlers = new ArrayList();
        }
    };
}
