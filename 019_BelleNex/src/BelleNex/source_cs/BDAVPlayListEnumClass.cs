/*
 * Wraps a creatable COM collection so managed code can enumerate its entries or fetch one by
 * index, with all work done by the native object.
 */
using System;
using System.Reflection;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BelleNex
{
	[TypeLibType(TypeLibTypeFlags.FCanCreate)]
	[Guid("D7BDDAB0-ED3A-43F6-9147-77C364371CC0")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComImport]
	[DefaultMember("Item")]
	public class BDAVPlayListEnumClass : IBDAVPlayListEnum, BDAVPlayListEnum, IEnumerable
	{
		/// <summary>
		/// DispId -4 marks the COM new-enum member. The custom marshaler adapts the native
		/// IEnumVARIANT into the IEnumerator that foreach uses.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalCookie="", MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		[DispId(-4)]
		public virtual extern IEnumerator GetEnumerator();
		/// <summary>
		/// This is the default member under DispId 0. The index goes in as a VARIANT and the entry
		/// comes back as a VARIANT-wrapped object that callers must cast.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Struct)]
		[DispId(0)]
		public virtual extern object Item([In][MarshalAs(UnmanagedType.Struct)] object index);
	}
}
