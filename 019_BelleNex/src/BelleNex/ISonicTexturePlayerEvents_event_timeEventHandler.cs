/*
 * Callback signature reporting the current time and the total time as two 64-bit values.
 */
namespace BelleNex {
using System.Runtime.InteropServices;

[ComVisible(false)]
public delegate void ISonicTexturePlayerEvents_event_timeEventHandler([In] long time, [In] long totalTime);

}
