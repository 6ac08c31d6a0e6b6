using System.Runtime.InteropServices;

namespace BelleNex
{
	[ComVisible(false)]
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	public delegate void _ISlideshowPlayerEvents_event_slide_changedEventHandler([In] uint slide, [In] uint total);
}
