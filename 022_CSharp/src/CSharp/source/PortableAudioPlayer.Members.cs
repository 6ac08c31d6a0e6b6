/*
 * Reports a player's total and free space by asking the engine device each time.
 */
namespace SimpleBurnEngineManaged
{
    public partial class PortableAudioPlayer
    {
        public ulong TotalSpace
        {
            get { return m_Device.GetTotalSpace(); }
        }

        public ulong FreeSpace
        {
            get { return m_Device.GetFreeSpace(); }
        }
    };
}
