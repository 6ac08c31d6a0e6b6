/*
 * Handler for time updates, receiving the current and total values as unsigned numbers.
 */
using System.Runtime.InteropServices;

namespace BelleNex
{
	[ComVisible(false)]
	public delegate void _ISonicPlayerEvents_event_timeEventHandler([In] uint current, [In] uint total);
}
