/*
 * Wraps a COM playlist collection for .NET. Foreach walks it through the DispId -4 enumerator, and
 * Item, the default member at DispId 0, fetches one entry.
 */
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace BelleNex
{
	[ComImport, Guid("D7BDDAB0-ED3A-43f6-9147-77C364371CC0"), TypeLibType(2), ClassInterface(ClassInterfaceType.None), System.Reflection.DefaultMember("Item")]
	public class BDAVPlayListsClass : IBDAVPlayLists, BDAVPlayLists, IEnumerable
	{
		[DispId(-4), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		public virtual extern IEnumerator GetEnumerator();
		/// <summary>
		/// Both the index argument and the returned entry are passed as VARIANTs, so the caller
		/// casts the object it receives.
		/// </summary>
		[DispId(0), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern object Item([In][MarshalAs(UnmanagedType.Struct)] object index);
	}
}
