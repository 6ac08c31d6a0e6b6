/*
 * A bookmark interface with a single call, JumpTo, dispatched as DispId 7.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System;
namespace BelleNex
{
	[ComImport, TypeLibType(4288), Guid("E20B9C17-45a5-4202-BEA1-9CC97D1F5F29")]
	public interface IBookmark
	{
		[DispId(7), MethodImpl(MethodImplOptions.InternalCall)]
		void JumpTo();
	}
}
