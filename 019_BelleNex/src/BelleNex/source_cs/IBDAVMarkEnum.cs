/*
 * Describes a dual COM collection interface that extends IEnumerable, so wrapped objects support
 * foreach and late-bound default indexing through Item.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BelleNex
{
	[ComImport]
	[DefaultMember("Item")]
	[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
	[Guid("437678EA-4128-4C4E-8D18-23DF25423D62")]
	public interface IBDAVMarkEnum : IEnumerable
	{
		/// <summary>
		/// The new modifier hides IEnumerable.GetEnumerator, so this declaration, with its DispId
		/// -4 and its IEnumVARIANT marshaler, is the one COM calls reach.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(-4)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalCookie="", MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		new IEnumerator GetEnumerator();
		/// <summary>
		/// Under DispId 0 this is the default member. Index and result are VARIANTs, so the
		/// returned object needs a cast.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(0)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object Item([In][MarshalAs(UnmanagedType.Struct)] object index);
	}
}
