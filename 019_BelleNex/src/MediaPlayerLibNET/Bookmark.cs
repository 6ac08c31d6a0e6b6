/*
 * A COM-imported bookmark class whose only member, JumpTo at DispId 7, takes no arguments and is
 * forwarded to the COM object.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System;
namespace BelleNex
{
	[ComImport, TypeLibType(2), ClassInterface(ClassInterfaceType.None), Guid("B62F9097-94A2-4692-BB3F-3E148BE27500")]
	public partial class BookmarkClass : IBookmark, Bookmark
	{
		[DispId(7), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void JumpTo();
	}
}
