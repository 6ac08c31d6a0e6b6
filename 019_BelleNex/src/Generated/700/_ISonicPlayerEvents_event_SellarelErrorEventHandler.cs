/*
 * Declares an error callback, hidden from COM, whose argument is an HRESULT.
 */
namespace BelleNex
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void _ISonicPlayerEvents_event_SellarelErrorEventHandler(
        [In, MarshalAs(UnmanagedType.Error)] int error);
}
