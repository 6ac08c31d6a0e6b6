// Stand-in for Sonic's native burn engine (SimpleBurnEngine): the drives it finds (BurnDevice) and their manager.
// A drive is a folder under Engine.GetDeviceFolder() (folders under "Players" are portable players, not drives):
//   device.txt  name=E:  vendor=...  model=...  revision=...  writes=CD,DVD  (empty writes: a read-only drive)
//               speed=<bytes a second the drive writes> (absent: as fast as the disk takes it)
//   media.txt   the disc in the drive (absent: no disc): type=CD-R|CD-RW|CD-ROM|DVD-R|DVD-RW|DVD+R|DVD+RW|DVD-RAM|DVD-ROM
//               capacity=<bytes>  blank=1|0  writable=1|0  layers=1|2
//   disc\       the contents of the disc.
using System;
using System.Collections.Generic;
using System.IO;

namespace SimpleBurnEngine
{
    public class BurnDevice
    {
        // values of SimpleBurnEngineManaged.BurnDevice.Type and .State
        public const int TypeCDROM = 0, TypeCDR = 1, TypeCDRW = 2, TypeDVDROM = 3, TypeDVDRAM = 4, TypeDVDR = 5,
            TypeDVDRW = 6, TypeDVDPlusR = 7, TypeDVDPlusRW = 8, TypeUnknown = 9;
        public const int StateBusy = 0, StateInUse = 1, StateNoMedia = 2, StateReady = 3, StateUnknown = 4;

        static readonly string[] s_TypeNames = { "CD-ROM", "CD-R", "CD-RW", "DVD-ROM", "DVD-RAM", "DVD-R", "DVD-RW", "DVD+R", "DVD+RW" };
        public const ulong CDCapacity = 737280000;       // 80 minutes: 360000 sectors of 2048 bytes
        public const ulong DVDCapacity = 4700000000;
        public const ulong DVDDualLayerCapacity = 8500000000;

        readonly string m_Folder;
        Dictionary<string, string> m_Device;
        Dictionary<string, string> m_Media;
        internal volatile bool m_Busy;

        internal BurnDevice(string folder)
        {
            m_Folder = folder;
            CheckStatus();
        }

        public string Folder { get { return m_Folder; } }
        public string DiscFolder { get { return Path.Combine(m_Folder, "disc"); } }
        string MediaFile { get { return Path.Combine(m_Folder, "media.txt"); } }

        public void CheckStatus()
        {
            m_Device = Engine.ReadSettings(Path.Combine(m_Folder, "device.txt"));
            m_Media = Engine.ReadSettings(MediaFile);
        }

        public string GetName() { return Engine.Get(m_Device, "name", Path.GetFileName(m_Folder)); }
        public string GetVendor() { return Engine.Get(m_Device, "vendor", GetName()); }
        public string GetModel() { return Engine.Get(m_Device, "model", ""); }
        public string GetRevision() { return Engine.Get(m_Device, "revision", ""); }

        public bool CanWriteCD { get { return Writes("CD"); } }
        public long WriteSpeed { get { return long.Parse(Engine.Get(m_Device, "speed", "0")); } }
        public bool CanWriteDVD { get { return Writes("DVD"); } }

        bool Writes(string kind)
        {
            foreach (string part in Engine.Get(m_Device, "writes", "").Split(','))
                if (part.Trim().Equals(kind, StringComparison.OrdinalIgnoreCase))
                    return true;
            return false;
        }

        public int GetState()
        {
            if (m_Busy)
                return StateBusy;
            return m_Media == null ? StateNoMedia : StateReady;
        }

        public int GetMediaType()
        {
            if (m_Media == null)
                return TypeUnknown;
            int index = Array.IndexOf(s_TypeNames, Engine.Get(m_Media, "type", "").ToUpperInvariant());
            return index < 0 ? TypeUnknown : index;
        }

        public bool IsDVDMedia
        {
            get { int type = GetMediaType(); return type >= TypeDVDROM && type <= TypeDVDPlusRW; }
        }

        public bool IsCDMedia
        {
            get { int type = GetMediaType(); return type <= TypeCDRW; }
        }

        public bool IsDualLayer { get { return Engine.Get(m_Media, "layers", "1") == "2"; } }

        public bool IsBlank
        {
            get { return m_Media != null && Engine.Get(m_Media, "blank", "1") == "1" && !IsReadOnlyMedia; }
        }

        public bool IsErasable
        {
            get { int type = GetMediaType(); return type == TypeCDRW || type == TypeDVDRW || type == TypeDVDPlusRW || type == TypeDVDRAM; }
        }

        public bool IsWritable
        {
            get { return m_Media != null && !IsReadOnlyMedia && Engine.Get(m_Media, "writable", IsBlank ? "1" : "0") == "1"; }
        }

        bool IsReadOnlyMedia
        {
            get { int type = GetMediaType(); return type == TypeCDROM || type == TypeDVDROM || type == TypeUnknown; }
        }

        public ulong GetCapacity()
        {
            if (m_Media == null)
                return 0;
            ulong fallback = IsDVDMedia ? (IsDualLayer ? DVDDualLayerCapacity : DVDCapacity) : CDCapacity;
            ulong capacity;
            return ulong.TryParse(Engine.Get(m_Media, "capacity", ""), out capacity) ? capacity : fallback;
        }

        // Playing time of an audio CD in seconds: 75 sectors a second.
        public double GetTimeCapacity()
        {
            return GetCapacity() / 2048.0 / 75.0;
        }

        // The disc leaves the drive: media.txt becomes media.ejected.txt (rename it back to put the disc in again).
        public void Eject()
        {
            string ejected = Path.Combine(m_Folder, "media.ejected.txt");
            if (File.Exists(MediaFile))
            {
                if (File.Exists(ejected))
                    File.Delete(ejected);
                File.Move(MediaFile, ejected);
            }
            CheckStatus();
        }

        // After a burn: the disc holds data and is closed.
        internal void MarkWritten(bool written)
        {
            if (m_Media == null)
                return;
            m_Media["blank"] = written ? "0" : "1";
            m_Media["writable"] = written ? "0" : "1";
            Engine.WriteSettings(MediaFile, m_Media);
        }
    }

    public class DeviceManager
    {
        public abstract class DeviceStatusHandler
        {
            public abstract void OnNewMedia(BurnDevice device);
            public abstract void OnNoMedia(BurnDevice device);
            public abstract void OnDeviceChanged(BurnDevice device);
            public abstract void OnDriveNotAvailable(BurnDevice device);
        }

        static DeviceManager s_DeviceManager;
        readonly Dictionary<string, BurnDevice> m_Devices = new Dictionary<string, BurnDevice>(StringComparer.Ordinal);
        readonly List<DeviceStatusHandler> m_Handlers = new List<DeviceStatusHandler>();

        public static DeviceManager GetDeviceManager()
        {
            Engine.InitializeEngine();
            if (s_DeviceManager == null)
                s_DeviceManager = new DeviceManager();
            return s_DeviceManager;
        }

        // The drives now present, in folder name order; the same folder keeps its BurnDevice.
        public List<BurnDevice> GetDevices()
        {
            List<BurnDevice> devices = new List<BurnDevice>();
            string root = Engine.GetDeviceFolder();
            if (!Directory.Exists(root))
                return devices;
            string[] folders = Directory.GetDirectories(root);
            Array.Sort(folders, StringComparer.Ordinal);
            lock (m_Devices)
            {
                foreach (string folder in folders)
                {
                    if (!File.Exists(Path.Combine(folder, "device.txt")))
                        continue;
                    BurnDevice device;
                    if (!m_Devices.TryGetValue(folder, out device))
                        m_Devices[folder] = device = new BurnDevice(folder);
                    else
                        device.CheckStatus();
                    devices.Add(device);
                }
            }
            return devices;
        }

        public uint GetDeviceCount()
        {
            return (uint)GetDevices().Count;
        }

        public BurnDevice GetDevice(uint index)
        {
            List<BurnDevice> devices = GetDevices();
            return index < devices.Count ? devices[(int)index] : null;
        }

        public void AddStatusHandler(DeviceStatusHandler handler)
        {
            m_Handlers.Add(handler);
        }

        public void RemoveStatusHandler(DeviceStatusHandler handler)
        {
            m_Handlers.Remove(handler);
        }
    }
}
