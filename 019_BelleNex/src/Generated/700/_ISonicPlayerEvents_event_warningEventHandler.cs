/*
 * Declares a callback that receives an HRESULT-typed warning code as an int.
 */
namespace BelleNex
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void _ISonicPlayerEvents_event_warningEventHandler(
        [In, MarshalAs(UnmanagedType.Error)] int event_warning);
}
