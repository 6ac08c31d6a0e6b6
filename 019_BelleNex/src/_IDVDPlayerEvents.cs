/*
 * Dispatch event interface carrying chapter changes, title changes and an error code. The error is
 * marshaled as UnmanagedType.Error, so handlers receive the native HRESULT as a plain int.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BelleNex
{
	[TypeLibType(TypeLibTypeFlags.FDispatchable)]
	[Guid("E2A8BE8F-EE2A-479B-AD70-D48330920110")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[ComImport]
	public interface _IDVDPlayerEvents
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1)]
		void event_chapter([In] uint chapter);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(2)]
		void event_title([In] uint title);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(3)]
		void event_RavisentError([In][MarshalAs(UnmanagedType.Error)] int error);
	}
}
