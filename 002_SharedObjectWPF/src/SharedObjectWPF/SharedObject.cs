/*
 * Shared enums and a device record: a mode for simple, folder or device work, progress kinds for
 * converting and transferring, and a serializable device description.
 */
using System;

namespace AVC.SharedObject
{
    public enum Shared_MODE
	{
	    //1.0, 由于界面设计问题，将 Simple Mode 改为 item ＝1
		Shared_MODE_SIMPLE	= 1,
        //2.0
		Shared_MODE_FOLDER	= 2,
        //3.0
		Shared_MODE_DEVICE	= 3
	}


    public enum Shared_Progress_Mode
    {
        Shared_PROGRESS_MODE_CONVERT        = 0x1,
        Shared_PROGRESS_MODE_TRANSFER        = 0x2
    }


    /// <summary>
    /// Serializable so device descriptions can be copied by value; bConnected is an int, not a
    /// bool.
    /// </summary>
    [Serializable]
    public struct Shared_DeviceDesc
    {
        public int bConnected;
        public string bszDeviceID;
        public string bszDeviceID2;
        public string bszFriendlyName;
        public string bszRootMoniker;
    }
}
