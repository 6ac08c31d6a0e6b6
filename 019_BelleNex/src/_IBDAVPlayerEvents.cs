/*
 * IDispatch event interface that the native player calls back on. Because it is dispatch-based,
 * the DispId on each method, not its position, decides which handler an event reaches.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BelleNex
{
	[TypeLibType(TypeLibTypeFlags.FDispatchable)]
	[Guid("DE9822B5-63B5-4781-B1FA-3E5D0329609A")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[ComImport]
	public interface _IBDAVPlayerEvents
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1)]
		void event_PlayListStart([In] uint playlist);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(2)]
		void event_PlayItemStart([In] uint playlist);
	}
}
