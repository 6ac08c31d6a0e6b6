/*
 * Callback signature for a slide change: a BSTR-marshaled caption, then the slide number and the
 * slide total.
 */
namespace BelleNex {
using System.Runtime.InteropServices;

[ComVisible(false)]
public delegate void ISonicTexturePlayerEvents_event_slide_changedEventHandler([In, MarshalAs(UnmanagedType.BStr)] string caption, [In] int slideNum, [In] int slideTotal);

}
