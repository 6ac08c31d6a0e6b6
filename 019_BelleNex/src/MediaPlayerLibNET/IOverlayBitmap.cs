/*
 * An overlay bitmap interface: it sets a bitmap handle and a position, reads or writes ColorKey,
 * and writes the set-only Display.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System;
namespace BelleNex
{
	[ComImport, TypeLibType(4288), Guid("4EFECDE0-6DA5-4e3a-89DC-1FBFD3118AEB")]
	public interface IOverlayBitmap
	{
		/// <summary>
		/// The OLE_HANDLE alias carries the bitmap handle as a 32-bit int.
		/// </summary>
		[DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
		void SetBitmap([In][ComAliasNameAttribute("stdole.OLE_HANDLE")] int hBitmap);
		[DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
		void SetPosition([In] int nTop, [In] int nLeft);
		uint ColorKey { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
		bool Display { [MethodImpl(MethodImplOptions.InternalCall)] set; }
	}
}
