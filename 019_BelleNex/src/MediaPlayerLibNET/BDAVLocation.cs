/*
 * A COM-imported class whose only method, DispId 3, returns the current mark of a requested type,
 * plus an in-mark flag, through out parameters.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System;
namespace BelleNex
{
	[ComImport, Guid("E52B3772-6064-446a-A1D3-F2C58EEA3452"), TypeLibType(2), ClassInterface(ClassInterfaceType.None)]
	public class BDAVLocationClass : IBDAVLocation, BDAVLocation
	{
		[DispId(3), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void GetCurrentMark([In] SMP_BDAV_MarkType type, [MarshalAs(UnmanagedType.Interface)] out BDAVMark mark, out bool isInMark);
	}
}
