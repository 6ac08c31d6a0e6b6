using System.Runtime.InteropServices;

namespace BelleNex
{
	[ComVisible(false)]
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	public delegate void _ISonicPlayerEvents_event_timeEventHandler([In] uint current, [In] uint total);
}
