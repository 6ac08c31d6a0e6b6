/*
 * Provides a single, lazily created DeviceManager that holds a list for device status handlers,
 * plus a static Initialize that runs module setup. Handlers subclass DeviceStatusHandler, which
 * declares four callbacks that each receive the affected BurnDevice.
 */
using System.Collections;

namespace SimpleBurnEngineManaged
{
    unsafe public partial class DeviceManager
    {
        public abstract class DeviceStatusHandler
        {
            public abstract void OnNewMedia(BurnDevice device);
            public abstract void OnNoMedia(BurnDevice device);
            public abstract void OnDeviceChanged(BurnDevice device);
            public abstract void OnDriveNotAvailable(BurnDevice device);
        };

        static public void Initialize()
        {
            Module.InitializeModule();
        }

        static public DeviceManager GetDeviceManager()
        {
            // The first call creates the instance, and later calls return the same object.
            if (m_DeviceManager == null)
            {
                m_DeviceManager = new DeviceManager();
            }

            return m_DeviceManager;
        }

        private DeviceManager()
        {
            // Because the constructor is private, GetDeviceManager is the only way to get an
            // instance; the handler list starts empty.
            m_DeviceStatusHandlers = new ArrayList();
        }

        private ArrayList m_DeviceStatusHandlers;
        static private DeviceManager m_DeviceManager;
    };
};
