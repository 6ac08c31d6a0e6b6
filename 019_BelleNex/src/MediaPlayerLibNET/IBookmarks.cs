/*
 * The bookmark collection interface: enumeration, a VARIANT-indexed Item, and AddNew, Delete,
 * Save, Clear and Load at DispIds 4 through 8.
 */
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System;
namespace BelleNex
{
	[ComImport, TypeLibType(4288), Guid("83B2E34B-A1FD-405d-977B-65A0DB4706F3"), System.Reflection.DefaultMember("Item")]
	public interface IBookmarks : IEnumerable
	{
		/// <summary>
		/// TypeLibFunc 1 restricts the enumerator in type libraries, but .NET foreach still uses
		/// it.
		/// </summary>
		[DispId(-4), MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short)1)][return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		new IEnumerator GetEnumerator();
		[DispId(0), MethodImpl(MethodImplOptions.InternalCall)][return: MarshalAs(UnmanagedType.Struct)]
		object Item([In][MarshalAs(UnmanagedType.Struct)] object index);
		/// <summary>
		/// The bookmark name crosses to COM as a BSTR.
		/// </summary>
		[DispId(4), MethodImpl(MethodImplOptions.InternalCall)]
		void AddNew([In][MarshalAs(UnmanagedType.BStr)] string bookmarkName);
		/// <summary>
		/// Delete's index is unsigned, so a negative value cannot be passed.
		/// </summary>
		[DispId(5), MethodImpl(MethodImplOptions.InternalCall)]
		void Delete([In] uint index);
		[DispId(6), MethodImpl(MethodImplOptions.InternalCall)]
		void Save();
		[DispId(7), MethodImpl(MethodImplOptions.InternalCall)]
		void Clear();
		[DispId(8), MethodImpl(MethodImplOptions.InternalCall)]
		void Load();
	}
}
