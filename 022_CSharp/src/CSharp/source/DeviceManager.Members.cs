/*
 * Lists drives by asking the engine's shared device manager on every call. A null engine device
 * stays null; otherwise each call makes a new wrapper.
 */
namespace SimpleBurnEngineManaged
{
    public partial class DeviceManager
    {
        public uint DeviceCount
        {
            get { return SimpleBurnEngine.DeviceManager.GetDeviceManager().GetDeviceCount(); }
        }

        public BurnDevice GetDevice(uint index)
        {
            SimpleBurnEngine.BurnDevice device = SimpleBurnEngine.DeviceManager.GetDeviceManager().GetDevice(index);
            return device == null ? null : new BurnDevice(device);
        }
    };
}
