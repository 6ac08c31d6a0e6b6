// Stand-in for Sonic's native burn engine (SimpleBurnEngine): portable MP3 players. A player is a folder under
// <device folder>\Players holding player.txt (name=, description=, manufacturer=, capacity=<bytes>); its music is the audio
// files in it (tags from ID3v1, else the file name). TransferFiles copies files into its Music\ folder on a worker thread.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace SimpleBurnEngine
{
    public class PortableAudioPlayer
    {
        public const int StateBusy = 0, StateReady = 1, StateUnknown = 2;

        readonly string m_Folder;
        Dictionary<string, string> m_Settings;
        internal volatile bool m_Busy;

        internal PortableAudioPlayer(string folder)
        {
            m_Folder = folder;
            m_Settings = Engine.ReadSettings(Path.Combine(folder, "player.txt"));
        }

        public string Folder { get { return m_Folder; } }
        public string GetName() { return Engine.Get(m_Settings, "name", Path.GetFileName(m_Folder)); }
        public string GetDescription() { return Engine.Get(m_Settings, "description", ""); }
        public string GetManufacturer() { return Engine.Get(m_Settings, "manufacturer", ""); }
        public string GetDrive() { return m_Folder; }
        public int GetState() { return m_Busy ? StateBusy : Directory.Exists(m_Folder) ? StateReady : StateUnknown; }

        public ulong GetTotalSpace()
        {
            ulong capacity;
            return ulong.TryParse(Engine.Get(m_Settings, "capacity", ""), out capacity) ? capacity : 0;
        }

        public ulong GetFreeSpace()
        {
            ulong used = 0;
            foreach (string file in Directory.GetFiles(m_Folder, "*", SearchOption.AllDirectories))
                if (Path.GetFileName(file) != "player.txt")
                    used += (ulong)new FileInfo(file).Length;
            ulong total = GetTotalSpace();
            return used >= total ? 0 : total - used;
        }
    }

    public class PortableAudioPlayerManager
    {
        public const int TrackAll = 0, TrackAlbum = 1, TrackArtist = 2, TrackGenre = 3;
        public const int CompletionSuccess = 0, CompletionCancelled = 1;

        static readonly string[] s_Genres = { "Blues", "Classic Rock", "Country", "Dance", "Disco", "Funk", "Grunge", "Hip-Hop", "Jazz",
            "Metal", "New Age", "Oldies", "Other", "Pop", "R&B", "Rap", "Reggae", "Rock", "Techno", "Industrial", "Alternative", "Ska",
            "Death Metal", "Pranks", "Soundtrack", "Euro-Techno", "Ambient", "Trip-Hop", "Vocal", "Jazz+Funk", "Fusion", "Trance", "Classical" };
        static readonly string[] s_AudioTypes = { ".mp3", ".wma", ".wav" };

        public abstract class ProgressHandler
        {
            public abstract void OnMessage(SonicText sonicText);
            public abstract void OnProgress(double progress);
            public abstract void OnComplete(int code);
            public abstract void OnError(SonicText sonicText);
        }

        public abstract class DeviceStatusHandler
        {
            public abstract void OnDeviceArrival(PortableAudioPlayer device);
            public abstract void OnDeviceRemoval(PortableAudioPlayer device);
            public abstract void OnMediaArrival(PortableAudioPlayer device);
            public abstract void OnMediaRemoval(PortableAudioPlayer device);
        }

        public class TrackInfo
        {
            public string Path, Title, Artist, Album, Genre;
        }

        readonly List<PortableAudioPlayer> m_Players = new List<PortableAudioPlayer>();
        readonly List<DeviceStatusHandler> m_Handlers = new List<DeviceStatusHandler>();
        PortableAudioPlayer m_Player;
        ProgressHandler m_Progress;
        volatile bool m_Cancel;
        Thread m_Thread;

        public PortableAudioPlayerManager()
        {
            Engine.InitializeEngine();
        }

        // The players connected now (one plugged in later is counted, as Windows reports it), in folder name order; the same
        // folder keeps its PortableAudioPlayer, as DeviceManager.GetDevices keeps the drives'.
        public List<PortableAudioPlayer> GetPlayers()
        {
            string root = Path.Combine(Engine.GetDeviceFolder(), "Players");
            string[] folders = Directory.Exists(root) ? Directory.GetDirectories(root) : new string[0];
            Array.Sort(folders, StringComparer.Ordinal);
            lock (m_Players)
            {
                List<PortableAudioPlayer> known = new List<PortableAudioPlayer>(m_Players);
                m_Players.Clear();
                foreach (string folder in folders)
                    if (File.Exists(Path.Combine(folder, "player.txt")))
                        m_Players.Add(known.Find(p => p.Folder == folder) ?? new PortableAudioPlayer(folder));
                return new List<PortableAudioPlayer>(m_Players);
            }
        }

        public uint GetPlayerCount() { return (uint)GetPlayers().Count; }
        public PortableAudioPlayer GetPlayer(uint index) { List<PortableAudioPlayer> players = GetPlayers(); return index < players.Count ? players[(int)index] : null; }
        public PortableAudioPlayer GetPlayer() { return m_Player; }
        public void SetPlayer(PortableAudioPlayer player) { m_Player = player; }
        public void SetProgressHandler(ProgressHandler handler) { m_Progress = handler; }
        public void AddStatusHandler(DeviceStatusHandler handler) { m_Handlers.Add(handler); }
        public void RemoveStatusHandler(DeviceStatusHandler handler) { m_Handlers.Remove(handler); }

        PortableAudioPlayer Player()
        {
            if (m_Player == null)
                throw DiscBurner.Error(30, "error.no.player", "No portable player is connected.");
            return m_Player;
        }

        public List<TrackInfo> GetTracks(string filter, int filterType)
        {
            List<TrackInfo> tracks = new List<TrackInfo>();
            string[] files = Directory.GetFiles(Player().Folder, "*", SearchOption.AllDirectories);
            Array.Sort(files, StringComparer.OrdinalIgnoreCase);
            foreach (string file in files)
            {
                if (Array.IndexOf(s_AudioTypes, Path.GetExtension(file).ToLowerInvariant()) < 0)
                    continue;
                string[] tag = MediaFile.ReadTag(file);
                int genre = tag == null ? 255 : int.Parse(tag[3]);
                TrackInfo track = new TrackInfo
                {
                    Path = file,
                    Title = tag != null && tag[0].Length > 0 ? tag[0] : Path.GetFileNameWithoutExtension(file),
                    Artist = tag == null ? "" : tag[1],
                    Album = tag == null ? "" : tag[2],
                    Genre = genre < s_Genres.Length ? s_Genres[genre] : ""
                };
                string key = filterType == TrackAlbum ? track.Album : filterType == TrackArtist ? track.Artist : filterType == TrackGenre ? track.Genre : null;
                if (key == null || string.IsNullOrEmpty(filter) || string.Equals(key, filter, StringComparison.OrdinalIgnoreCase))
                    tracks.Add(track);
            }
            return tracks;
        }

        List<string> Distinct(int filterType, string filter, int filterBy)
        {
            List<string> values = new List<string>();
            foreach (TrackInfo track in GetTracks(filter, filterBy))
            {
                string value = filterType == TrackAlbum ? track.Album : filterType == TrackArtist ? track.Artist : track.Genre;
                if (value.Length > 0 && !values.Contains(value))
                    values.Add(value);
            }
            values.Sort(StringComparer.OrdinalIgnoreCase);
            return values;
        }

        public List<string> GetArtists() { return Distinct(TrackArtist, null, TrackAll); }
        public List<string> GetAlbums(string filter, int filterType) { return Distinct(TrackAlbum, filter, filterType); }
        public List<string> GetGenres() { return Distinct(TrackGenre, null, TrackAll); }

        public List<string> GetPlaylists()
        {
            List<string> lists = new List<string>();
            foreach (string file in Directory.GetFiles(Player().Folder, "*.m3u", SearchOption.AllDirectories))
                lists.Add(Path.GetFileNameWithoutExtension(file));
            return lists;
        }

        public void RemoveFiles(List<string> files)
        {
            foreach (string file in files)
                if (file.StartsWith(Player().Folder, StringComparison.Ordinal) && File.Exists(file))
                    File.Delete(file);
        }

        public void TransferFiles(List<string> files)
        {
            PortableAudioPlayer player = Player();
            ulong size = 0;
            foreach (string file in files)
            {
                if (!File.Exists(file))
                    throw DiscBurner.Error(10, "error.file.missing", "File not found: " + file);
                size += (ulong)new FileInfo(file).Length;
            }
            if (size > player.GetFreeSpace())
                throw DiscBurner.Error(31, "error.player.full", "The files do not fit on " + player.GetName() + ".");
            m_Cancel = false;
            player.m_Busy = true;
            m_Thread = new Thread(delegate () { Transfer(player, files, size); });
            m_Thread.IsBackground = true;
            m_Thread.Start();
        }

        public void Cancel() { m_Cancel = true; }

        public void Wait()
        {
            Thread thread = m_Thread;
            if (thread != null)
                thread.Join();
        }

        void Transfer(PortableAudioPlayer player, List<string> files, ulong total)
        {
            ProgressHandler handler = m_Progress;
            try
            {
                string music = Path.Combine(player.Folder, "Music");
                Directory.CreateDirectory(music);
                ulong done = 0;
                foreach (string file in files)
                {
                    if (m_Cancel)
                        break;
                    if (handler != null)
                        handler.OnMessage(new SonicText("msg.transfer", Path.GetFileName(file)));
                    string target = Path.Combine(music, Path.GetFileName(file));
                    File.Copy(file, target, true);
                    done += (ulong)new FileInfo(file).Length;
                    if (handler != null)
                        handler.OnProgress(total == 0 ? 1.0 : (double)done / total);
                }
            }
            catch (Exception e)
            {
                player.m_Busy = false;
                if (handler != null)
                    handler.OnError(new SonicText("error.transfer", e.Message));
                return;
            }
            player.m_Busy = false;
            if (handler != null)
                handler.OnComplete(m_Cancel ? CompletionCancelled : CompletionSuccess);
        }
    }
}
