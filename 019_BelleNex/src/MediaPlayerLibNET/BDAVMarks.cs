/*
 * Wraps a COM mark collection so .NET code can walk it with foreach or fetch entries through the
 * default Item member.
 */
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace BelleNex
{
	[ComImport, TypeLibType(2), System.Reflection.DefaultMember("Item"), Guid("B409C007-A17F-41c6-8F9E-ECEE570E1A04"), ClassInterface(ClassInterfaceType.None)]
	public partial class BDAVMarksClass : IBDAVMarks, BDAVMarks, IEnumerable
	{
		/// <summary>
		/// DispId -4 is COM's enumeration slot, and the custom marshaler turns the returned COM
		/// enumerator into an IEnumerator.
		/// </summary>
		[DispId(-4), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		public virtual extern IEnumerator GetEnumerator();
		/// <summary>
		/// The index and the result both cross as VARIANTs, so callers must cast the object they
		/// get back.
		/// </summary>
		[DispId(0), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern object Item([In][MarshalAs(UnmanagedType.Struct)] object index);
	}
}
