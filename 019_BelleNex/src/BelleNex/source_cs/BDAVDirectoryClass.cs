/*
 * Wraps a creatable COM class whose methods are all extern, so the runtime forwards each call to
 * the native object and no managed logic runs. Three calls pass an SMP_BDAV_PlayList_Type through
 * unchanged. Resume and Replay take no arguments.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BelleNex
{
    [ComImport]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [Guid("2BD78901-327A-412B-A6DB-07DA831585F1")]
    public partial class BDAVDirectoryClass : IBDAVDirectory, BDAVDirectory
	{
		/// <summary>
		/// Each DispId must equal the number the native type library gives the member, since
		/// late-bound callers dispatch by that number and not by name.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(10)]
		public virtual extern uint GetPlayListNumber([In] BelleNex.SMP_BDAV_PlayList_Type type);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(11)]
		public virtual extern uint GetDuration([In] BelleNex.SMP_BDAV_PlayList_Type type);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(12)]
		public virtual extern void Play([In] BelleNex.SMP_BDAV_PlayList_Type type);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(13)]
		public virtual extern void Resume();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(16)]
		public virtual extern void Replay();
	}
}
