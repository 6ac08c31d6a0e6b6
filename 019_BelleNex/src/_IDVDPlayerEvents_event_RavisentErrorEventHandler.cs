using System.Runtime.InteropServices;

namespace BelleNex
{
	[ComVisible(false)]
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	public delegate void _IDVDPlayerEvents_event_RavisentErrorEventHandler([In][MarshalAs(UnmanagedType.Error)] int error);
}
