/*
 * The COM mark collection interface, which .NET sees as IEnumerable, with Item as its default
 * member.
 */
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System;
namespace BelleNex
{
	[ComImport, TypeLibType(4288), Guid("27F64BF8-61C0-4a3b-B04E-3054C764DD14"), System.Reflection.DefaultMember("Item")]
	public interface IBDAVMarks : IEnumerable
	{
		/// <summary>
		/// The new modifier hides the inherited IEnumerable method, so calls made through this
		/// interface use this DispId -4 member.
		/// </summary>
		[DispId(-4), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		new IEnumerator GetEnumerator();
		[DispId(0), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Struct)]
		object Item([In][MarshalAs(UnmanagedType.Struct)] object index);
	}
}
