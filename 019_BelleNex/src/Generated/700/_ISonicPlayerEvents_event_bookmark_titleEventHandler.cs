/*
 * Declares a callback whose handler must assign a USER_ACTION before returning.
 */
namespace BelleNex
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void _ISonicPlayerEvents_event_bookmark_titleEventHandler(out USER_ACTION pAction);
}
