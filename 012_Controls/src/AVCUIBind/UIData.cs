/*
 * Enumerations and a struct that describe UI modes, mode states, item kinds, device kinds and
 * message display ways, plus one device description. Each enumeration ends with an `*_INVALID`
 * member that follows the real values.
 */
using System;


namespace UIBind
{
    #region Media Center Protocol

    // UI Mode
    public enum eMode
    {
        M_SIMPLE = 0,
        /// <summary>
        /// M_CONVERT is an alias with the same value 0 as M_SIMPLE, so M_FOLDER is 1 and M_DEVICE
        /// is 2.
        /// </summary>
        M_CONVERT = M_SIMPLE,
        M_FOLDER,
        M_DEVICE,

        M_INVALID,
    }


    // Mode State
    public enum eModeState
    {
        MS_IDLE = 0,
        MS_PROGRESSING,
        MS_USEDBYOTHER,
        MS_DISCONNECT,
        MS_INVALID
    }

    // Item Type
    public enum eItemType
    {
        IT_MODE = 0,
        IT_DEVICE,
        IT_TITLE,
        IT_NODEVICE,

        IT_INVALID,
    }


    // Device Type
    public enum eDeviceType
    {
        DT_DEVICE = 0,
        DT_IPOD,
        DT_PSP,

        DT_INVALID,
    }


    public struct UIBind_DeviceDesc
    {
        /// <summary>
        /// Connection state is held as an int, not a bool.
        /// </summary>
        public int bConnected;
        public string bszDeviceID;
        public string bszDeviceID2;
        public string bszFriendlyName;
        public string bszRootMoniker;
    }
    #endregion

    public enum eMessageShowWay
    {
        MSW_IMMEDIATE = 0,
        MSW_ADDTOLIST,

        MSW_INVALID,
    };
}
