/*
 * Wraps a creatable COM class. Its one method, Play, is forwarded by the runtime to the native
 * object under DispId 9.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BelleNex
{
	[ClassInterface(ClassInterfaceType.None)]
	[TypeLibType(TypeLibTypeFlags.FCanCreate)]
	[Guid("6B280583-63CA-41CB-A686-E575CB8F3BE2")]
	[ComImport]
	public class BDAVMarkClass : IBDAVMark,BDAVMark
	{
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(9)]
		public virtual extern void Play();
	}
}
