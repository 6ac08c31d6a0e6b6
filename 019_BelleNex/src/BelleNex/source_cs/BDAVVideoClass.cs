/*
 * Wraps a creatable COM class. The runtime forwards GetUniqueID to the native object under DispId
 * 9 and returns its uint.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BelleNex
{
	[ClassInterface(ClassInterfaceType.None)]
	[TypeLibType(TypeLibTypeFlags.FCanCreate)]
	[Guid("A5241F6E-5B91-4E27-8462-1983F6AAFE5F")]
	[ComImport]
	public class BDAVVideoClass : IBDAVVideo,BDAVVideo
	{
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(9)]
		public virtual extern uint GetUniqueID();
	}
}
