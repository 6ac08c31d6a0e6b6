/*
 * Describes a dual, non-extensible COM interface that callers can reach by vtable or by DispId.
 * The runtime assigns vtable slots in declaration order, so inserting or reordering members
 * changes which native method each call reaches.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BelleNex
{
	[ComImport]
	[Guid("BAE7DE04-C7AB-49C2-ADF1-1395FB091C4A")]
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
	public interface IBDAVDirectory
	{
		/// <summary>
		/// These DispIds must stay equal to the class's DispIds, since late-bound calls are matched
		/// by number.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(10)]
		uint GetPlayListNumber([In] BelleNex.SMP_BDAV_PlayList_Type type);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(11)]
		uint GetDuration([In] BelleNex.SMP_BDAV_PlayList_Type type);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(12)]
		void Play([In] BelleNex.SMP_BDAV_PlayList_Type type);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(13)]
		void Resume();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(16)]
		void Replay();
	}

}
