/*
 * COM-created wrapper with two forwarding calls. OverlaySurface passes a surface value and a color
 * key as raw 32-bit unsigned numbers, plus a RECTF source rectangle and a float, and RemoveOverlay
 * takes no arguments.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BelleNex
{
	[TypeLibType(TypeLibTypeFlags.FCanCreate)]
	[Guid("0F022AB5-6489-41C3-9637-2F46F40E28BF")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComImport]
	public class WindowlessVideoControlClass : IWindowlessVideoControl, WindowlessVideoControl
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(2)]
		public virtual extern void OverlaySurface([In] uint lpSurface, [In] uint dwColorKey, [In] RECTF rSrc, [In] float fDiffuse);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(3)]
		public virtual extern void RemoveOverlay();
	}
}
