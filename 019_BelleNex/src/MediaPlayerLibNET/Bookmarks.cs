/*
 * Wraps a COM bookmark collection that can be enumerated or indexed. It also exposes AddNew,
 * Delete, Save, Clear and Load, and the runtime forwards each one to the COM object under its
 * DispId.
 */
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System;
namespace BelleNex
{
	[ComImport, Guid("41AD5CBA-DFE0-4cd1-AEBC-CE44A691105E"), TypeLibType(2), ClassInterface(ClassInterfaceType.None), System.Reflection.DefaultMember("Item")]
	public partial class BookmarksClass : IBookmarks, Bookmarks, IEnumerable
	{
		/// <summary>
		/// TypeLibFunc 1 marks the enumerator as restricted, which hides it from type-library
		/// browsers; foreach still reaches it.
		/// </summary>
		[DispId(-4), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short)1)][return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		public virtual extern IEnumerator GetEnumerator();
		[DispId(0), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern object Item([In][MarshalAs(UnmanagedType.Struct)] object index);
		[DispId(4), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void AddNew([In][MarshalAs(UnmanagedType.BStr)] string bookmarkName);
		/// <summary>
		/// Delete takes an unsigned index, unlike Item, which accepts any VARIANT.
		/// </summary>
		[DispId(5), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Delete([In] uint index);
		/// <summary>
		/// Save, Clear and Load take no arguments and return nothing, so their effect shows only
		/// through Item or enumeration.
		/// </summary>
		[DispId(6), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Save();
		[DispId(7), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Clear();
		[DispId(8), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void Load();
	}
}
