/*
 * Declares a callback given an HRESULT and a USER_ACTION that the handler may read and overwrite.
 */
namespace BelleNex
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void _ISonicPlayerEvents_event_user_actionEventHandler(
        [In, MarshalAs(UnmanagedType.Error)] int event_error,
        ref USER_ACTION pAction);
}
