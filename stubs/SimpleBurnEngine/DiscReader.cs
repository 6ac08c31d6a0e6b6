// Stand-in for Sonic's native burn engine (SimpleBurnEngine): the CD reader (ripper). The audio CD in a drive folder is its
// disc\Track* files (as the audio CD burner writes them, titles in disc\toc.txt); Read() copies the chosen tracks (1-based
// numbers) into the output folder on a worker thread, one OnBeginTrack/progress run a track. The stand-in has no encoder:
// the track's bytes are copied and named Track NN.<mp3|wma|wav> after the chosen format.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace SimpleBurnEngine
{
    public class DiscReader
    {
        public const int FormatMP3 = 0, FormatWMA = 1, FormatWAV = 2;
        public const int CompletionSuccess = 0, CompletionCancelled = 1;

        public abstract class ReadProgressHandler
        {
            public abstract void OnBeginTrack(int index);
            public abstract void OnMessage(SonicText sonicText);
            public abstract void OnProgress(double progress);
            public abstract void OnComplete(int code);
            public abstract void OnError(SonicText sonicText);
            public abstract void OnInsertMedia();
        }

        public class TrackInfo
        {
            public string Title, Artist, Album, Path;
        }

        BurnDevice m_Device;
        ReadProgressHandler m_Handler;
        int[] m_Selected = new int[0];
        readonly List<string> m_OutputFiles = new List<string>();
        volatile bool m_Cancel;
        Thread m_Thread;

        public int Format = FormatMP3;
        public uint BitRate = 128 * 1024;
        public bool Vbr;
        public string OutputFolder = "";

        public List<BurnDevice> GetDevices() { return DeviceManager.GetDeviceManager().GetDevices(); }
        public BurnDevice GetDevice() { return m_Device; }
        public void SetDevice(BurnDevice device) { m_Device = device; }
        public void SetProgressHandler(ReadProgressHandler handler) { m_Handler = handler; }
        public void SetSelectedTracks(int[] tracks) { m_Selected = tracks ?? new int[0]; }
        public string[] GetFormatNames() { return new string[] { "MP3", "WMA", "WAV" }; }
        public List<string> GetOutputFiles() { lock (m_OutputFiles) return new List<string>(m_OutputFiles); }

        public List<TrackInfo> GetTracks()
        {
            List<TrackInfo> tracks = new List<TrackInfo>();
            if (m_Device == null || !Directory.Exists(m_Device.DiscFolder))
                return tracks;
            Dictionary<string, string> titles = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            string toc = Path.Combine(m_Device.DiscFolder, "toc.txt");
            if (File.Exists(toc))
                foreach (string line in File.ReadAllLines(toc))
                {
                    string[] parts = line.Split('|');
                    if (parts.Length > 1)
                        titles[parts[0]] = parts[1];
                }
            string[] files = Directory.GetFiles(m_Device.DiscFolder, "Track*");
            Array.Sort(files, StringComparer.OrdinalIgnoreCase);
            foreach (string file in files)
            {
                string title;
                titles.TryGetValue(Path.GetFileName(file), out title);
                tracks.Add(new TrackInfo { Path = file, Title = title ?? Path.GetFileNameWithoutExtension(file), Artist = "", Album = "" });
            }
            return tracks;
        }

        public void Read()
        {
            if (m_Device == null)
                throw DiscBurner.Error(1, "error.no.device", "No drive is selected.");
            m_Device.CheckStatus();
            if (m_Device.GetState() != BurnDevice.StateReady)
                throw DiscBurner.Error(3, "error.no.media", "Insert an audio CD into " + m_Device.GetName() + ".");
            List<TrackInfo> tracks = GetTracks();
            foreach (int number in m_Selected)
                if (number < 1 || number > tracks.Count)
                    throw DiscBurner.Error(12, "error.no.track", "The CD has no track " + number + ".");
            Directory.CreateDirectory(OutputFolder);
            lock (m_OutputFiles)
                m_OutputFiles.Clear();
            m_Cancel = false;
            int[] selected = (int[])m_Selected.Clone();
            m_Thread = new Thread(delegate () { Copy(tracks, selected); });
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

        void Copy(List<TrackInfo> tracks, int[] selected)
        {
            ReadProgressHandler handler = m_Handler;
            string ext = Format == FormatWMA ? ".wma" : Format == FormatWAV ? ".wav" : ".mp3";
            try
            {
                byte[] buffer = new byte[65536];
                for (int i = 0; i < selected.Length && !m_Cancel; i++)
                {
                    TrackInfo track = tracks[selected[i] - 1];
                    string target = Path.Combine(OutputFolder, string.Format("Track {0:00}{1}", selected[i], ext));
                    if (handler != null)
                    {
                        handler.OnBeginTrack(i);
                        handler.OnMessage(new SonicText("msg.reading", "Copying " + track.Title));
                    }
                    using (Stream input = File.OpenRead(track.Path))
                    using (Stream output = File.Create(target))
                    {
                        long done = 0;
                        int read;
                        while (!m_Cancel && (read = input.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            output.Write(buffer, 0, read);
                            done += read;
                            if (handler != null)
                                handler.OnProgress(input.Length == 0 ? 1.0 : (double)done / input.Length);
                        }
                    }
                    if (m_Cancel)
                        File.Delete(target);
                    else
                        lock (m_OutputFiles)
                            m_OutputFiles.Add(target);
                }
            }
            catch (Exception e)
            {
                if (handler != null)
                    handler.OnError(new SonicText("error.read", e.Message));
                return;
            }
            if (handler != null)
                handler.OnComplete(m_Cancel ? CompletionCancelled : CompletionSuccess);
        }
    }
}
