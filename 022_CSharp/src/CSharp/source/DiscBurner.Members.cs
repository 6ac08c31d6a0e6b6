/*
 * Holds what every burner kind shares: device choice, progress reporting, volume name, size
 * estimates and the burn itself, all routed to the engine object from GetDiscBurner. Set a device
 * and a handler, add assets through a subclass, call BeginBurn, then call Dispose to detach the
 * engine from the managed objects.
 */
using System;

namespace SimpleBurnEngineManaged
{
    public partial class DiscBurner : IDisposable
    {
        public uint DeviceCount
        {
            get { return GetDiscBurner().GetDeviceCount(); }
        }

        public BurnDevice GetDevice(uint index)
        {
            SimpleBurnEngine.BurnDevice device = GetDiscBurner().GetDevice(index);
            return device == null ? null : new BurnDevice(device);
        }

        public BurnDevice BurnDevice
        {
            get { return m_BurnDevice; }
            set
            {
                // The managed wrapper is stored beside the engine device so the getter returns the
                // same object that was set; null clears both.
                m_BurnDevice = value;
                GetDiscBurner().SetDevice(value == null ? null : value.GetBurnDevice());
            }
        }

        public void SetBurnProgressHandler(BurnProgressHandler handler)
        {
            // The field keeps the bridge object referenced from this wrapper while the engine may
            // call it; a null handler installs no bridge.
            m_BurnProgressHandler = handler == null ? null : new LocalBurnProgressHandler(handler);
            GetDiscBurner().SetProgressHandler(m_BurnProgressHandler);
        }

        public void BeginBurn()
        {
            try
            {
                GetDiscBurner().Burn();
            }
            catch (global::SonicException e)
            {
                throw new SonicException(e);
            }
        }

        public void CancelBurn()
        {
            GetDiscBurner().Cancel();
        }

        public string DiscName
        {
            get { return GetDiscBurner().GetVolumeName(); }
            set { GetDiscBurner().SetVolumeName(value); }
        }

        public ulong EstimatedByteSize
        {
            get { return GetDiscBurner().GetEstimatedSize(); }
        }

        public ulong DefaultMediaSize
        {
            get { return GetDiscBurner().GetDefaultMediaSize(); }
        }

        public void RemoveAllAssets()
        {
            GetDiscBurner().Clear();
        }

        public void Dispose()
        {
            // Handler and device are detached from the engine before the managed references are
            // dropped.
            GetDiscBurner().SetProgressHandler(null);
            GetDiscBurner().SetDevice(null);
            m_BurnProgressHandler = null;
            m_BurnDevice = null;
        }
    };
}
