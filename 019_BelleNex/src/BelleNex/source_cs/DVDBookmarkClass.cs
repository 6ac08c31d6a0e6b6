/*
 * Wraps a creatable COM class. Its single method, JumpTo, takes no arguments and is forwarded by
 * the runtime to the native object.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BelleNex
{
	[TypeLibType(TypeLibTypeFlags.FCanCreate)]
	[ClassInterface(ClassInterfaceType.None)]
	[ComImport]
	[Guid("24869457-68C7-4BF8-B5BF-CC8FD1BE5AD8")]
	public class DVDBookmarkClass : IDVDBookmark,DVDBookmark
	{
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(7)]
		public virtual extern void JumpTo();
	}

}
