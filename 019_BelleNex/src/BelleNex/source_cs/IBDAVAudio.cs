/*
 * Dual COM interface with one call, GetUniqueID, under DispId 6, returning a uint from the native
 * object.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BelleNex
{
	[ComImport]
	[Guid("682C37E2-1227-4BD3-9BB8-1962D61B8A18")]
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
	public interface IBDAVAudio
	{
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(6)]
		uint GetUniqueID();
	}

}
