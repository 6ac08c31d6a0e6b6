/*
 * The COM playlist collection interface, enumerable from .NET, with Item at DispId 0 as its
 * default member.
 */
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System;
namespace BelleNex
{
	[ComImport, Guid("43DE61A9-E595-43e6-B847-555DFB062F5B"), TypeLibType(4288), System.Reflection.DefaultMember("Item")]
	public interface IBDAVPlayLists : IEnumerable
	{
		[DispId(-4), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		new IEnumerator GetEnumerator();
		/// <summary>
		/// Item takes and returns VARIANTs, so both the index and the result are typed as object.
		/// </summary>
		[DispId(0), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Struct)]
		object Item([In][MarshalAs(UnmanagedType.Struct)] object index);
	}
}
