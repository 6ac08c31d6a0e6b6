/*
 * Gives a read-only view of one drive and the media in it. Each property forwards to the engine
 * device held in m_BurnDevice and nothing is cached, so every read asks the engine again.
 */
namespace SimpleBurnEngineManaged
{
    public partial class BurnDevice
    {
        public string Name
        {
            get { return m_BurnDevice.GetName(); }
        }

        public string Vendor
        {
            get { return m_BurnDevice.GetVendor(); }
        }

        public bool CanBurnCD
        {
            get { return m_BurnDevice.CanWriteCD; }
        }

        public bool CanBurnDVD
        {
            get { return m_BurnDevice.CanWriteDVD; }
        }

        public void CheckDeviceStatus()
        {
            m_BurnDevice.CheckStatus();
        }

        /// <summary>
        /// State and Type are cast from the engine's integer codes, so their numeric values must
        /// match the engine's.
        /// </summary>
        public State DeviceState
        {
            get { return (State)m_BurnDevice.GetState(); }
        }

        public Type MediaType
        {
            get { return (Type)m_BurnDevice.GetMediaType(); }
        }

        public bool MediaIsBlank
        {
            get { return m_BurnDevice.IsBlank; }
        }

        public bool MediaIsErasable
        {
            get { return m_BurnDevice.IsErasable; }
        }

        public bool MediaIsWritable
        {
            get { return m_BurnDevice.IsWritable; }
        }

        public bool MediaIsDualLayer
        {
            get { return m_BurnDevice.IsDualLayer; }
        }

        /// <summary>
        /// MediaCapacity and MediaTimeCapacity pass the engine's values through without any unit
        /// conversion.
        /// </summary>
        public ulong MediaCapacity
        {
            get { return m_BurnDevice.GetCapacity(); }
        }

        public double MediaTimeCapacity
        {
            get { return m_BurnDevice.GetTimeCapacity(); }
        }

        public void Eject()
        {
            m_BurnDevice.Eject();
        }
    };
}
