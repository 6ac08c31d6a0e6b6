/*
 * Wraps an engine burn device handle passed in at construction and returns it unchanged from
 * GetBurnDevice, alongside enums for the drive type and its state.
 */
using System;

namespace SimpleBurnEngineManaged
{
    unsafe public partial class BurnDevice
    {
        /// <summary>
        /// Set only by the constructor, so it is null if null was passed.
        /// </summary>
        private SimpleBurnEngine.BurnDevice m_BurnDevice;

        public enum Type
        {
            kTypeCDROM          = 0,
            kTypeCDMinusR       = 1,
            kTypeCDMinusRW      = 2,
            kTypeDVDROM         = 3,
            kTypeDVDRAM         = 4,
            kTypeDVDMinusR      = 5,
            kTypeDVDMinusRW     = 6,
            kTypeDVDPlusR       = 7,
            kTypeDVDPlusRW      = 8,

            kTypeUnknown        = 9,

            /// <summary>
            /// The short R and RW names add no values: kTypeCDR equals kTypeCDMinusR (1), and
            /// kTypeDVDRW equals kTypeDVDMinusRW (6).
            /// </summary>
            kTypeCDR            = kTypeCDMinusR,
            kTypeCDRW           = kTypeCDMinusRW,
            kTypeDVDR           = kTypeDVDMinusR,
            kTypeDVDRW          = kTypeDVDMinusRW,
        };

        public enum State
        {
           kStateBusy              = 0,
           kStateInUse             = 1,
           kStateNoMedia           = 2,
           kStateReady             = 3,

           kStateUnknown           = 4,

           /// <summary>
           /// kStateInUseByOthers shares value 1 with kStateInUse, and kStateNoReady shares 2 with
           /// kStateNoMedia, so a switch cannot tell these pairs apart.
           /// </summary>
           kStateInUseByOthers     = kStateInUse,
           kStateNoReady           = kStateNoMedia,
        };

        public BurnDevice(SimpleBurnEngine.BurnDevice burnDevice)
        {
            m_BurnDevice = burnDevice;
        }

        public SimpleBurnEngine.BurnDevice GetBurnDevice()
        {
            return m_BurnDevice;
        }
    };
}
