/*
 * Callback signature for when the render mode is settled, passing one RENDER_MODE value.
 */
namespace BelleNex {
using System.Runtime.InteropServices;

[ComVisible(false)]
public delegate void ISonicTexturePlayerEvents_event_render_mode_determinedEventHandler([In, ComAliasName("BelleNex.RENDER_MODE")] RENDER_MODE renderMode);

}
