/*
 * Describes a dual COM interface with a single DispId 3 call. The runtime maps members to vtable
 * slots in declaration order.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BelleNex
{
	[Guid("1208E4BD-8E1D-44D2-9187-49E43CAC9BE9")]
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
	[ComImport]
	public interface IAudioObject
	{
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(3)]
        void GetRendererName([In] uint index);
	}
}
