/*
 * Handler for chapter events, receiving the chapter number as a uint.
 */
using System.Runtime.InteropServices;

namespace BelleNex
{
	[ComVisible(false)]
	public delegate void _IDVDPlayerEvents_event_chapterEventHandler([In] uint chapter);
}
