/*
 * Enumerations for a message box: AVCGButton values are distinct powers of two so buttons combine
 * with OR, plus description and icon kinds.
 */
using System;

namespace AVCGMsgBox
{
    [Flags]
    public enum AVCGButton : int
    {
        Ignore = 1,
        OK = 2,
        Cancel = 4,
        IgnoreAll = 8,
        Close = 16,
        Retry = 32,
        Abort = 64,
        Transfer_Now = 128,
        Cancel_Transfer = 256
    }
    public enum AVCGMsgDesc : int
    {
        DESC_STRING,
        DESC_LISTBOX,
        DESC_NULL
    }
    public enum AVCGMsgIcon : int
    {
        ICON_Exclamation,
        ICON_NULL
    }
}
