/*
 * Declares a callback that receives an HRESULT-typed error code as an int.
 */
namespace BelleNex
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void _ISonicPlayerEvents_event_errorEventHandler(
        [In, MarshalAs(UnmanagedType.Error)] int event_error);
}
