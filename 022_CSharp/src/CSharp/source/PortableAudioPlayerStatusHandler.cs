/*
 * Holds one PortableAudioPlayerStatusHandler reference from the constructor and returns it
 * unchanged from GetHandler, with no null check.
 */
namespace SimpleBurnEngineManaged
{
    unsafe internal class PortableAudioPlayerStatusHandlerContainer
    {
        private PortableAudioPlayerStatusHandler m_Handler;  

        public PortableAudioPlayerStatusHandlerContainer(PortableAudioPlayerStatusHandler handler)
        {
            m_Handler = handler;
        }

        public PortableAudioPlayerStatusHandler GetHandler()
        {
            return m_Handler;
        }
    };
}
