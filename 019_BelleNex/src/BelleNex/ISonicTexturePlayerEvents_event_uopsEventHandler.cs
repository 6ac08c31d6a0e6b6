/*
 * Callback signature receiving uops as a single int value.
 */
namespace BelleNex {
using System.Runtime.InteropServices;

[ComVisible(false)]
public delegate void ISonicTexturePlayerEvents_event_uopsEventHandler([In] int uops);

}
