using System.Runtime.InteropServices;

namespace BelleNex
{
	[ComVisible(false)]
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	public delegate void _ISonicPlayerEvents_event_uopsEventHandler([In][MarshalAs(UnmanagedType.Interface)] SonicPlayerUOPS uops);
}
