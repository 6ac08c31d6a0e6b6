/*
 * Wraps an engine portable audio player handle given at construction, returns it unchanged from
 * GetDevice, and declares a three-value state enum.
 */
namespace SimpleBurnEngineManaged
{
    unsafe public partial class PortableAudioPlayer
    {
        public enum State
        {
           kStateBusy              = 0,
           kStateReady             = 1,
           kStateUnknown           = 2,
        };

        private SimpleBurnEngine.PortableAudioPlayer m_Device;

        public PortableAudioPlayer(SimpleBurnEngine.PortableAudioPlayer PortableAudioPlayer)
        {
            m_Device = PortableAudioPlayer;
        }

        public SimpleBurnEngine.PortableAudioPlayer GetDevice()
        {
            return m_Device;
        }
    };
}
