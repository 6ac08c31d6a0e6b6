/*
 * Handler for uops events, receiving a SonicPlayerUOPS interface from native code.
 */
using System.Runtime.InteropServices;

namespace BelleNex
{
	[ComVisible(false)]
	public delegate void _ISonicPlayerEvents_event_uopsEventHandler([In][MarshalAs(UnmanagedType.Interface)] SonicPlayerUOPS uops);
}
