/*
 * Base wrapper around an engine disc burner. The constructor stores the engine handle and nulls
 * the handler and device fields, and derived burners read the handle through GetDiscBurner and
 * cast it to their own engine type. BurnProgressHandler declares the callbacks a caller implements
 * for burn messages, progress, completion, errors, media requests and cancel enabling.
 */
using System.Runtime.InteropServices;

namespace SimpleBurnEngineManaged
{
    unsafe public partial class DiscBurner
    {
        public abstract class BurnProgressHandler
        {
            public enum CompletionCode
            {
                Success,
                Cancelled,
            };

            public abstract void OnMessage(SonicText sonicText);
            public abstract void OnProgress(double progress);
            public abstract void OnComplete(CompletionCode code);
            public abstract void OnError(SonicText sonicText);
            public abstract void OnInsertMedia();
            /// <summary>
            /// When marshalled, bEnable is passed as a one-byte unsigned value (UnmanagedType.U1).
            /// </summary>
            public abstract void OnCancelEnabled([MarshalAs(UnmanagedType.U1)]bool bEnable);
        };

        private SimpleBurnEngine.DiscBurner m_DiscBurner;
        private LocalDeviceStatusHandler m_DeviceStatusHandler;
        private LocalBurnProgressHandler m_BurnProgressHandler;
        private BurnDevice m_BurnDevice;

        public DiscBurner(SimpleBurnEngine.DiscBurner discBurner)
        {
            m_DiscBurner = discBurner;
            m_DeviceStatusHandler = null;
            m_BurnProgressHandler = null;
            m_BurnDevice = null;
        }

        protected SimpleBurnEngine.DiscBurner GetDiscBurner()
        {
            return m_DiscBurner;
        }

        public void Erase()
        { }
    };
}
