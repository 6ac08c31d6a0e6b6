/*
 * Handler signature for PlayListStart, receiving the raw playlist number.
 */
using System.Runtime.InteropServices;

namespace BelleNex
{
	[ComVisible(false)]
	public delegate void _IBDAVPlayerEvents_event_PlayListStartEventHandler([In] uint playlist);
}
