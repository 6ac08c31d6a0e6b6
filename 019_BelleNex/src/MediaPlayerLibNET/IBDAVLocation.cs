/*
 * A dual COM interface for the location query. TypeLibType 4288 is 0x10C0, which combines the
 * dispatchable, dual and non-extensible flags.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System;
namespace BelleNex
{
	[ComImport, Guid("1562921E-E722-405d-8A81-A1E32AF811EE"), TypeLibType(4288)]
	public interface IBDAVLocation
	{
		[DispId(3), MethodImpl(MethodImplOptions.InternalCall)]
		void GetCurrentMark([In] SMP_BDAV_MarkType type, [MarshalAs(UnmanagedType.Interface)] out BDAVMark mark, out bool isInMark);
	}
}
