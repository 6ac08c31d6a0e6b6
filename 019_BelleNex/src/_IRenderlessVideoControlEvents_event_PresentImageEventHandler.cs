/*
 * Handler for PresentImage, taking the surface handle int by reference.
 */
using System.Runtime.InteropServices;

namespace BelleNex
{
	[ComVisible(false)]
	public delegate void _IRenderlessVideoControlEvents_event_PresentImageEventHandler([In][ComAliasName("stdole.OLE_HANDLE")] ref int lpSurface);
}
