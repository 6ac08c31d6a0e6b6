/*
 * Declares a key callback whose handler must assign the int flag bHandled before returning.
 */
namespace BelleNex
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public delegate void _ISonicPlayerEvents_event_keyEventHandler(
        [In] int keyValue,
        out int bHandled);
}
