/*
 * Wraps a creatable COM class. GetCurrentMark takes an SMP_BDAV_MarkType and returns two results
 * through out parameters, a runtime-wrapped BDAVMark interface and a bool.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BelleNex
{
	[ClassInterface(ClassInterfaceType.None)]
	[TypeLibType(TypeLibTypeFlags.FCanCreate)]
	[Guid("E52B3772-6064-446A-A1D3-F2C58EEA3452")]
	[ComImport]
	public class BDAVPlaybackStatClass : IBDAVPlaybackStat,BDAVPlaybackStat
	{
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(12)]
		public virtual extern void GetCurrentMark([In] BelleNex.SMP_BDAV_MarkType type, [MarshalAs(UnmanagedType.Interface)] out BDAVMark mark, out bool isInMark);
	}

}
