/*
 * IUnknown-based event interface without DispIds, so the native caller reaches the time and uops
 * events by vtable slot. This makes the order of the methods significant.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BelleNex
{
	[Guid("BC401879-8E31-4EBC-AAF9-990101674889")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[ComImport]
	public interface _ISonicPlayerEvents
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		void event_time([In] uint current, [In] uint total);

		[MethodImpl(MethodImplOptions.InternalCall)]
		void event_uops([In][MarshalAs(UnmanagedType.Interface)] SonicPlayerUOPS uops);
	}
}
