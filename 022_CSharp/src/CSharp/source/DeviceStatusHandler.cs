/*
 * Holds one LocalDeviceStatusHandler reference given at construction and returns it unchanged from
 * GetHandler.
 */
namespace SimpleBurnEngineManaged
{
    unsafe internal class LocalDeviceStatusHandlerContainer
    {
        private LocalDeviceStatusHandler m_Handler;

        public LocalDeviceStatusHandlerContainer(LocalDeviceStatusHandler handler)
        {
            m_Handler = handler;
        }

        public LocalDeviceStatusHandler GetHandler()
        {
            return m_Handler;
        }
    };
};
