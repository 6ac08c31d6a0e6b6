/*
 * Lists attached portable players, selects one, copies files to it and queries its music library.
 * Library queries run through Call, which converts engine exceptions into the managed
 * SonicException. GetTrackList and GetTrackInfo share GetTracks and differ only in how much of
 * each track they copy. Dispose cancels any transfer, then detaches the progress bridge and drops
 * the managed references.
 */
using System.Collections.Generic;

namespace SimpleBurnEngineManaged
{
    public partial class PortableAudioPlayerManager
    {
        public uint DeviceCount
        {
            get { return m_PortableAudioPlayerManager.GetPlayerCount(); }
        }

        public PortableAudioPlayer GetDevice(uint index)
        {
            SimpleBurnEngine.PortableAudioPlayer player = m_PortableAudioPlayerManager.GetPlayer(index);
            return player == null ? null : new PortableAudioPlayer(player);
        }

        public PortableAudioPlayer Device
        {
            get { return m_Device; }
            set
            {
                // The managed wrapper is kept so the getter returns the object that was set; null
                // deselects the player in the engine.
                m_Device = value;
                m_PortableAudioPlayerManager.SetPlayer(value == null ? null : value.GetDevice());
            }
        }

        public void SetReadProgressHandler(ProgressHandler handler)
        {
            m_ProgressHandler = handler == null ? null : new LocalProgressHandler(handler);
            m_PortableAudioPlayerManager.SetProgressHandler(m_ProgressHandler);
        }

        public void BeginWrite(string[] files)
        {
            try
            {
                // The array is copied into a new list for the engine. A null array makes the List
                // constructor throw ArgumentNullException, which the catch does not convert.
                m_PortableAudioPlayerManager.TransferFiles(new List<string>(files));
            }
            catch (global::SonicException e)
            {
                throw new SonicException(e);
            }
        }

        public void CancelWrite()
        {
            m_PortableAudioPlayerManager.Cancel();
        }

        public string[] GetTrackList(string filter, TrackType type)
        {
            List<SimpleBurnEngine.PortableAudioPlayerManager.TrackInfo> tracks = GetTracks(filter, type);
            string[] result = new string[tracks.Count];
            for (int i = 0; i < result.Length; i++)
            {
                // Only titles are kept; for example, two matching tracks give a two-element array
                // of their titles in engine order.
                result[i] = tracks[i].Title;
            }
            return result;
        }

        public PortableAudioPlayerTrackInfo[] GetTrackInfo(string filter, TrackType type)
        {
            List<SimpleBurnEngine.PortableAudioPlayerManager.TrackInfo> tracks = GetTracks(filter, type);
            PortableAudioPlayerTrackInfo[] result = new PortableAudioPlayerTrackInfo[tracks.Count];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = new PortableAudioPlayerTrackInfo();
                result[i].Title = tracks[i].Title;
                result[i].Artist = tracks[i].Artist;
                result[i].Album = tracks[i].Album;
                result[i].Genre = tracks[i].Genre;
            }
            return result;
        }

        public string[] ArtistList
        {
            get { return Call(delegate { return m_PortableAudioPlayerManager.GetArtists(); }).ToArray(); }
        }

        public string[] AlbumList
        {
            // Albums are requested with an empty filter and the kAll track type cast to the
            // engine's integer.
            get { return Call(delegate { return m_PortableAudioPlayerManager.GetAlbums("", (int)TrackType.kAll); }).ToArray(); }
        }

        public string[] GenreList
        {
            get { return Call(delegate { return m_PortableAudioPlayerManager.GetGenres(); }).ToArray(); }
        }

        public void Dispose()
        {
            m_PortableAudioPlayerManager.Cancel();
            m_PortableAudioPlayerManager.SetProgressHandler(null);
            m_ProgressHandler = null;
            m_Device = null;
        }

        private List<SimpleBurnEngine.PortableAudioPlayerManager.TrackInfo> GetTracks(string filter, TrackType type)
        {
            return Call(delegate { return m_PortableAudioPlayerManager.GetTracks(filter, (int)type); });
        }

        /// <summary>
        /// Lets each library query be passed to Call as a parameterless function returning the
        /// engine's result.
        /// </summary>
        private delegate T EngineCall<T>();

        /// <summary>
        /// Runs the query and returns its result unchanged; only the engine's SonicException is
        /// caught and rewrapped, and other exceptions pass through.
        /// </summary>
        static private T Call<T>(EngineCall<T> call)
        {
            try
            {
                return call();
            }
            catch (global::SonicException e)
            {
                throw new SonicException(e);
            }
        }
    };
}
