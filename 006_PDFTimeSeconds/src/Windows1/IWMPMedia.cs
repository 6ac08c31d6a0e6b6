/*
 * Declares the dual COM interface of a single media item: its URL, name, picture size, markers,
 * duration and named attributes. Attributes are read and written by name through getItemInfo and
 * setItemInfo, or read by atom through getItemInfoByAtom.
 */
namespace AudioPlayerLib
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    // Windows Media Player's IWMPMedia as the AudioPlayerLib type library carries it (as IWMPPlaylist), written in tlbimp's style.
    [ComImport]
    [Guid("94D55E95-3FAC-11D3-B155-00C04F79FAA6")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface IWMPMedia
    {
        /// <summary>
        /// Early-bound calls use vtable slots in declaration order, and the DispIds here are not
        /// ascending. Keep each member where it is and its DispId with it.
        /// </summary>
        [DispId(763), MethodImpl(MethodImplOptions.InternalCall)]
        bool get_isIdentical([In, MarshalAs(UnmanagedType.Interface)] IWMPMedia pIWMPMedia);
        [DispId(761)]
        string sourceURL { [DispId(761), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        /// <summary>
        /// name is the only property with a setter; the put accessor sends the new value as a BSTR.
        /// </summary>
        [DispId(764)]
        string name { [DispId(764), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(764), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(757)]
        int imageSourceWidth { [DispId(757), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(758)]
        int imageSourceHeight { [DispId(758), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(759)]
        int markerCount { [DispId(759), MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// getMarkerTime and getMarkerName take the marker number, and markerCount gives how many
        /// markers the item has.
        /// </summary>
        [DispId(760), MethodImpl(MethodImplOptions.InternalCall)]
        double getMarkerTime([In] int MarkerNum);
        [DispId(756), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string getMarkerName([In] int MarkerNum);
        [DispId(762)]
        double duration { [DispId(762), MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(765)]
        string durationString { [DispId(765), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(767)]
        int attributeCount { [DispId(767), MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// getAttributeName pairs with attributeCount to list attribute names. Those names are what
        /// getItemInfo and setItemInfo take.
        /// </summary>
        [DispId(768), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string getAttributeName([In] int lIndex);
        [DispId(769), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string getItemInfo([In, MarshalAs(UnmanagedType.BStr)] string bstrItemName);
        [DispId(770), MethodImpl(MethodImplOptions.InternalCall)]
        void setItemInfo([In, MarshalAs(UnmanagedType.BStr)] string bstrItemName, [In, MarshalAs(UnmanagedType.BStr)] string bstrVal);
        [DispId(780), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string getItemInfoByAtom([In] int lAtom);
        [DispId(771), MethodImpl(MethodImplOptions.InternalCall)]
        bool isMemberOf([In, MarshalAs(UnmanagedType.Interface)] IWMPPlaylist pPlaylist);
        [DispId(772), MethodImpl(MethodImplOptions.InternalCall)]
        bool isReadOnlyItem([In, MarshalAs(UnmanagedType.BStr)] string bstrItemName);
    }
}
