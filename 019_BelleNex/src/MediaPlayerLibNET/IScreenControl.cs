/*
 * A screen control interface for the video and output rectangles, aspect ratio, size and
 * alignment. OutputRect is the only write-only property; the other properties can be both read and
 * written.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System;
namespace BelleNex
{
	[ComImport, Guid("955D44D2-08A4-426F-B601-71B634D6A897"), TypeLibType(4288)]
	public interface IScreenControl
	{
		[DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
		void SetVideoRect([In] tagRECT lpRect);

		/// <summary>
		/// The rectangle comes back as the call's result; because PreserveSig is not set, a failing
		/// COM call surfaces as an exception.
		/// </summary>
		[DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
		tagRECT GetVideoRect();
		tagRECT OutputRect { [MethodImpl(MethodImplOptions.InternalCall)] set; }
		SMP_AspectRatio AspectRatio { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
		SMP_AspectRatioType AspectRatioType { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
		SMP_Size size { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
		SMP_Alignment Alignment { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
	}
}
