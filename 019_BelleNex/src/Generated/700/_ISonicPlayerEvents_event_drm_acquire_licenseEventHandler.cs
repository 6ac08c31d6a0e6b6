/*
 * Declares a callback with two BSTR strings and postData marshaled as a by-reference VARIANT, so
 * the handler may replace it.
 */
namespace BelleNex
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void _ISonicPlayerEvents_event_drm_acquire_licenseEventHandler(
        [In, MarshalAs(UnmanagedType.BStr)] string url,
        [In, MarshalAs(UnmanagedType.Struct)] ref object postData,
        [In, MarshalAs(UnmanagedType.BStr)] string header);
}
