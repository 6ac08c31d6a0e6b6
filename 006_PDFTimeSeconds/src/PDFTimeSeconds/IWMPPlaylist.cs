/*
 * Declares a COM dual interface for a playlist of media items, so managed code can read its count,
 * name and attributes, fetch items as IWMPMedia, and insert, append, move or remove them. The
 * runtime's COM interop implements every member and forwards each call to the underlying COM
 * object, with strings crossing as BSTRs.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace AudioPlayerLib
{
	/// <summary>
	/// As a ComImport interface, its member order fixes the vtable slots used by early-bound calls,
	/// so members must not be reordered, inserted between others or removed. The DispId values
	/// serve late-bound IDispatch callers.
	/// </summary>
	[ComImport]
	[TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
	[Guid("D5F0F4F1-130C-11D3-B14E-00C04F79FAA6")]
	public interface IWMPPlaylist
	{
		[DispId(201)]
		int Count
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(201)]
			get;
		}

		[DispId(202)]
		string name
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(202)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(202)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		[DispId(210)]
		int attributeCount
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(210)]
			get;
		}

		/// <summary>
		/// IndexerName exposes this indexer to COM as attributeName, so playlist[i] reads that
		/// property with index i.
		/// </summary>
		[IndexerName("attributeName")]
		[DispId(211)]
		string this[[In] int lIndex]
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(211)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(212)]
		[return: MarshalAs(UnmanagedType.Interface)]
		IWMPMedia get_Item(int lIndex);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(203)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string getItemInfo([In] [MarshalAs(UnmanagedType.BStr)] string bstrName);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(204)]
		void setItemInfo([In] [MarshalAs(UnmanagedType.BStr)] string bstrName, [In] [MarshalAs(UnmanagedType.BStr)] string bstrValue);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(213)]
		bool get_isIdentical([In] [MarshalAs(UnmanagedType.Interface)] IWMPPlaylist pIWMPPlaylist);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(205)]
		void Clear();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(206)]
		void insertItem([In] int lIndex, [In] [MarshalAs(UnmanagedType.Interface)] IWMPMedia pIWMPMedia);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(207)]
		void appendItem([In] [MarshalAs(UnmanagedType.Interface)] IWMPMedia pIWMPMedia);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(208)]
		void removeItem([In] [MarshalAs(UnmanagedType.Interface)] IWMPMedia pIWMPMedia);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(209)]
		void moveItem(int lIndexOld, int lIndexNew);
	}
}
