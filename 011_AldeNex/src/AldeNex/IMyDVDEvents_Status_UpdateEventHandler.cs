/*
 * Delegate type for Status_Update handlers, carrying the int status; ComVisible(false) keeps it
 * out of COM.
 */
namespace AldeNex
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void IMyDVDEvents_Status_UpdateEventHandler([In] int nStatus);
}
