namespace BelleNex
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public delegate void _ISonicPlayerEvents_event_stateEventHandler([In] GRAPH_STATE new_state);
}
