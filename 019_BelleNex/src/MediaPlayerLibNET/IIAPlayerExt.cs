/*
 * An extension interface whose only member is SetCompatiblityMode at DispId 0xc9 (201), which
 * takes a COMPATIBILITY_MODE_TYPE value.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System;
namespace BelleNex
{
	[ComImport, TypeLibType(4288), Guid("33133093-50F4-4cd3-82E4-25396B5A1FB4")]
	public interface IIAPlayerExt
	{
		[DispId(0xc9), MethodImpl(MethodImplOptions.InternalCall)]
		void SetCompatiblityMode([In] COMPATIBILITY_MODE_TYPE compatibilityType);
	}
}
