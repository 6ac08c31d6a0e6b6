/*
 * Wraps a creatable COM collection. It can be enumerated and indexed, and it can also be changed:
 * AddNew, Delete and Clear forward additions, removals by index and a full clear to the native
 * object.
 */
using System;
using System.Reflection;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BelleNex
{
	[ClassInterface(ClassInterfaceType.None)]
	[TypeLibType(TypeLibTypeFlags.FCanCreate)]
	[Guid("21AB8CAC-3C5E-4DAC-8ADE-63CBBA2B2159")]
	[DefaultMember("Item")]
	[ComImport]
	public class DVDBookmarkEnumClass : IDVDBookmarkEnum, DVDBookmarkEnum, IEnumerable
	{
		/// <summary>
		/// FRestricted flags the enumerator as hidden from script-level callers. Managed foreach
		/// still reaches it through IEnumerable and the IEnumVARIANT marshaler.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalCookie="", MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		[DispId(-4)]
		[TypeLibFunc(TypeLibFuncFlags.FRestricted)]
		public virtual extern IEnumerator GetEnumerator();
		/// <summary>
		/// DispId 0 makes Item the default member. The index and the returned entry travel as
		/// VARIANTs, so the caller casts the result.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Struct)]
		[DispId(0)]
		public virtual extern object Item([In][MarshalAs(UnmanagedType.Struct)] object index);
		/// <summary>
		/// The name is marshaled as a BSTR. Delete takes a uint, so a negative index cannot be
		/// passed from managed code.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(4)]
		public virtual extern void AddNew([In][MarshalAs(UnmanagedType.BStr)] string bookmarkName);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(5)]
		public virtual extern void Delete([In] uint index);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(7)]
		public virtual extern void Clear();
	}

}
