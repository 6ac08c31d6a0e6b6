using System.Runtime.InteropServices;

namespace BelleNex
{
	[ComVisible(false)]
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	public delegate void _IRenderlessVideoControlEvents_event_PresentImageEventHandler([In][ComAliasName("stdole.OLE_HANDLE")] ref int lpSurface);
}
