namespace BelleNex
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public delegate void _ISonicPlayerEvents_event_drm_startEventHandler([In] bool __MIDL_0012);
}
