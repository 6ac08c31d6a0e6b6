// Stand-in for Sonic's native burn engine (SimpleBurnEngine): the common disc burner. Burn() checks the drive and its disc
// (present, right kind, blank or rewritable, big enough), then on a worker thread writes the disc image the burner lays
// out into the drive's disc\ folder, reporting messages and progress through the BurnProgressHandler.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace SimpleBurnEngine
{
    public enum MediaKind { CD, DVD, Any }

    // One file of the disc image: copied from Source, or written from Content.
    public class DiscItem
    {
        public string DiscPath;
        public string Source;
        public byte[] Content;

        public ulong Size
        {
            get
            {
                if (Content != null)
                    return (ulong)Content.Length;
                return File.Exists(Source) ? (ulong)new FileInfo(Source).Length : 0;
            }
        }
    }

    public abstract class DiscBurner
    {
        public const int CompletionSuccess = 0, CompletionCancelled = 1;

        public abstract class BurnProgressHandler
        {
            public abstract void OnMessage(SonicText sonicText);
            public abstract void OnProgress(double progress);
            public abstract void OnComplete(int code);
            public abstract void OnError(SonicText sonicText);
            public abstract void OnInsertMedia();
            public abstract void OnCancelEnabled(bool bEnable);
        }

        BurnDevice m_Device;
        BurnProgressHandler m_Handler;
        DeviceManager.DeviceStatusHandler m_StatusHandler;
        string m_VolumeName = "";
        ulong m_SizeLimit;
        volatile bool m_Cancel;
        Thread m_Thread;

        public bool TestMode;

        protected abstract MediaKind Media { get; }
        public abstract void Clear();
        // The files of the disc, in burning order.
        public abstract List<DiscItem> GetDiscImage(bool forBurn);

        public virtual ulong GetEstimatedSize()
        {
            ulong size = 0;
            foreach (DiscItem item in GetDiscImage(false))
                size += item.Size;
            return size;
        }

        // Size assumed when the drive holds no usable disc.
        public virtual ulong GetDefaultMediaSize()
        {
            return Media == MediaKind.CD ? BurnDevice.CDCapacity : BurnDevice.DVDCapacity;
        }

        protected virtual bool Fits(BurnDevice device)
        {
            return GetEstimatedSize() <= device.GetCapacity();
        }

        public List<BurnDevice> GetDevices()
        {
            List<BurnDevice> writers = new List<BurnDevice>();
            foreach (BurnDevice device in DeviceManager.GetDeviceManager().GetDevices())
                if (device.CanWriteCD || device.CanWriteDVD)
                    writers.Add(device);
            return writers;
        }

        public uint GetDeviceCount() { return (uint)GetDevices().Count; }

        public BurnDevice GetDevice(uint index)
        {
            List<BurnDevice> devices = GetDevices();
            return index < devices.Count ? devices[(int)index] : null;
        }

        public BurnDevice GetDevice() { return m_Device; }
        public void SetDevice(BurnDevice device) { m_Device = device; }
        public string GetVolumeName() { return m_VolumeName; }
        public void SetVolumeName(string name) { m_VolumeName = name ?? ""; }
        public ulong GetSizeLimit() { return m_SizeLimit; }
        public void SetSizeLimit(ulong limit) { m_SizeLimit = limit; }
        public void SetStatusHandler(DeviceManager.DeviceStatusHandler handler) { m_StatusHandler = handler; }
        public void SetProgressHandler(BurnProgressHandler handler) { m_Handler = handler; }

        public static SonicException Error(int code, string id, string text)
        {
            return new SonicException(code, new SonicText(id, text));
        }

        public void Burn()
        {
            BurnDevice device = m_Device;
            if (device == null)
                throw Error(1, "error.no.device", "No recorder is selected.");
            if (m_Thread != null && m_Thread.IsAlive)
                throw Error(2, "error.busy", "A disc is being burned already.");
            device.CheckStatus();
            if (device.GetState() == BurnDevice.StateNoMedia)
                throw Error(3, "error.no.media", "Insert a blank disc into " + device.GetName() + ".");
            bool dvd = device.IsDVDMedia;
            if ((Media == MediaKind.CD && !device.IsCDMedia) || (Media == MediaKind.DVD && !dvd)
                || (dvd ? !device.CanWriteDVD : !device.CanWriteCD))
                throw Error(4, "error.wrong.media", "The disc in " + device.GetName() + " can't be used for this project.");
            if (!device.IsBlank && !device.IsWritable && !device.IsErasable)
                throw Error(5, "error.not.blank", "The disc in " + device.GetName() + " is not blank.");
            if (!Fits(device) || (m_SizeLimit != 0 && GetEstimatedSize() > m_SizeLimit))
                throw Error(6, "error.disc.full", "The project does not fit on the disc in " + device.GetName() + ".");
            List<DiscItem> image = GetDiscImage(true);
            if (image.Count == 0)
                throw Error(7, "error.empty.project", "There is nothing to burn.");

            m_Cancel = false;
            device.m_Busy = true;
            m_Thread = new Thread(delegate () { Write(device, image); });
            m_Thread.IsBackground = true;
            m_Thread.Start();
        }

        public void Cancel()
        {
            m_Cancel = true;
        }

        public void Wait()
        {
            Thread thread = m_Thread;
            if (thread != null)
                thread.Join();
        }

        void Write(BurnDevice device, List<DiscItem> image)
        {
            BurnProgressHandler handler = m_Handler;
            bool cancelled = false;
            try
            {
                if (handler != null)
                    handler.OnCancelEnabled(true);
                string disc = device.DiscFolder;
                if (Directory.Exists(disc))
                {
                    Message(handler, "msg.erasing", "Erasing the disc");
                    Directory.Delete(disc, true);
                }
                Directory.CreateDirectory(disc);
                if (m_VolumeName.Length > 0)
                    File.WriteAllText(Path.Combine(device.Folder, "volume.txt"), m_VolumeName);

                ulong total = 0, done = 0;
                foreach (DiscItem item in image)
                    total += item.Size;
                byte[] buffer = new byte[65536];
                foreach (DiscItem item in image)
                {
                    if (m_Cancel)
                        break;
                    Message(handler, "msg.writing", "Writing " + item.DiscPath);
                    string target = Path.Combine(disc, item.DiscPath.Replace('\\', Path.DirectorySeparatorChar));
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    using (Stream output = File.Create(target))
                    using (Stream input = item.Content != null ? (Stream)new MemoryStream(item.Content) : File.OpenRead(item.Source))
                    {
                        int read;
                        while (!m_Cancel && (read = input.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            output.Write(buffer, 0, read);
                            done += (ulong)read;
                            if (device.WriteSpeed > 0)
                                Thread.Sleep((int)(read * 1000L / device.WriteSpeed));
                            if (handler != null && total > 0)
                                handler.OnProgress((double)done / total);
                        }
                    }
                }
                cancelled = m_Cancel;
                if (cancelled)
                {
                    Directory.Delete(disc, true);
                    device.MarkWritten(false);
                }
                else
                {
                    device.MarkWritten(true);
                    if (handler != null)
                        handler.OnProgress(1.0);
                    Message(handler, "msg.complete", "The disc is complete.");
                }
            }
            catch (Exception e)
            {
                device.m_Busy = false;
                if (handler != null)
                    handler.OnError(new SonicText("error.write", e.Message));
                return;
            }
            device.m_Busy = false;
            if (handler != null)
            {
                handler.OnCancelEnabled(false);
                handler.OnComplete(cancelled ? CompletionCancelled : CompletionSuccess);
            }
        }

        static void Message(BurnProgressHandler handler, string id, string text)
        {
            if (handler != null)
                handler.OnMessage(new SonicText(id, text));
        }

        // A disc name from a source file: unique within the folder given.
        protected static string UniqueName(HashSet<string> used, string folder, string name)
        {
            string stem = Path.GetFileNameWithoutExtension(name), ext = Path.GetExtension(name);
            string candidate = folder + name;
            for (int i = 2; !used.Add(candidate.ToUpperInvariant()); i++)
                candidate = folder + stem + " (" + i + ")" + ext;
            return candidate;
        }
    }
}
