/*
 * Handler for slide changes, receiving the slide number and the total count.
 */
using System.Runtime.InteropServices;

namespace BelleNex
{
	[ComVisible(false)]
	public delegate void _ISlideshowPlayerEvents_event_slide_changedEventHandler([In] uint slide, [In] uint total);
}
