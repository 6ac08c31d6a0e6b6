/*
 * Dispatch event interface reporting slide changes as the current slide number together with the
 * total count.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BelleNex
{
	[TypeLibType(TypeLibTypeFlags.FDispatchable)]
	[Guid("073F8A51-F3C0-4EBD-94D8-5D5D3C07F205")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[ComImport]
	public interface _ISlideshowPlayerEvents
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1)]
		void event_slide_changed([In] uint slide, [In] uint total);
	}
}
