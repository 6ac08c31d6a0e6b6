/*
 * Dispatch event interface whose one event, matched by DispId 1, passes a surface handle as an
 * OLE_HANDLE-typed int by reference.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BelleNex
{
	[TypeLibType(TypeLibTypeFlags.FDispatchable)]
	[Guid("623E13A4-D402-4E50-AAAE-91B3C1270342")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[ComImport]
	public interface _IRenderlessVideoControlEvents
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1)]
		void event_PresentImage([In][ComAliasName("stdole.OLE_HANDLE")] ref int lpSurface);
	}
}
