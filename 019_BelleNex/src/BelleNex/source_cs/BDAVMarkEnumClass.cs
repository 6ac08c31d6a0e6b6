/*
 * Wraps a creatable COM collection so managed code can walk it with foreach or fetch one entry by
 * index through the native object.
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
	[Guid("B409C007-A17F-41C6-8F9E-ECEE570E1A04")]
	[DefaultMember("Item")]
	[ComImport]
	public class BDAVMarkEnumClass : IBDAVMarkEnum, BDAVMarkEnum, IEnumerable
	{
		/// <summary>
		/// DispId -4 is the COM new-enum ID. The custom marshaler turns the native IEnumVARIANT
		/// into an IEnumerator, which is what makes foreach work.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalCookie="", MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		[DispId(-4)]
		public virtual extern IEnumerator GetEnumerator();
		/// <summary>
		/// DispId 0 and DefaultMember make Item the default member. The index and the result cross
		/// as VARIANTs, so callers must cast the returned object.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Struct)]
		[DispId(0)]
		public virtual extern object Item([In][MarshalAs(UnmanagedType.Struct)] object index);
	}
}
