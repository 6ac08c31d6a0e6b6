/*
 * Declares a callback with a single bool argument named __MIDL_0012.
 */
namespace BelleNex
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void _ISonicPlayerEvents_event_drm_startEventHandler([In] bool __MIDL_0012);
}
