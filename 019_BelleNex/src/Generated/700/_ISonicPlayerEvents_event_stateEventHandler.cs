/*
 * Declares a callback that receives the new GRAPH_STATE value.
 */
namespace BelleNex
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void _ISonicPlayerEvents_event_stateEventHandler([In] GRAPH_STATE new_state);
}
