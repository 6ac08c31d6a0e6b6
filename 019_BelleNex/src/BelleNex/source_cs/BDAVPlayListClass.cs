/*
 * Wraps a creatable COM class whose methods are all extern, so the runtime marshals each call to
 * the native object and back. Some calls return further runtime-wrapped COM objects, namely a
 * BDAVMarkEnum, a BDAVAudio or a BDAVVideo, and the caller keeps working through those wrappers.
 * The uint arguments pass through by value.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BelleNex
{
	[TypeLibType(TypeLibTypeFlags.FCanCreate)]
	[Guid("3B918570-3F5B-4152-BA1A-20A96F38DFD5")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComImport]
	public partial class BDAVPlayListClass : IBDAVPlayList,BDAVPlayList
	{
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(12)]
		public virtual extern uint GetPlayItemDuration([In] uint playitem);
		/// <summary>
		/// The returned interface pointer is wrapped by the runtime. The resulting collection can
		/// then be walked with foreach or indexed through Item.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		[DispId(23)]
		public virtual extern BDAVMarkEnum GetMarks([In] BelleNex.SMP_BDAV_MarkType type);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(26)]
		public virtual extern void Play();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(27)]
		public virtual extern void Resume();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(28)]
		public virtual extern void StartPlayItem([In] uint playitem);
		/// <summary>
		/// GetAudio and GetVideo omit [In] on the index, which changes nothing for a uint passed by
		/// value.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		[DispId(34)]
		public virtual extern BDAVAudio GetAudio(uint index);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		[DispId(37)]
		public virtual extern BDAVVideo GetVideo(uint index);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(39)]
		public virtual extern void SelectGroup(uint group);
	}
}
