/*
 * Declares an IUnknown-based COM callback that signals completion for a path and supplies a native
 * image handle.
 */
namespace BelleNex {

using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[ComImport, ComConversionLoss, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("BF1E8DBF-2ADE-4E0F-B436-CF00E5CFB7CD")]
public interface IVideoThumbEvents {
    /// <summary>
    /// hImage arrives as a raw IntPtr, so the marshaler neither owns nor frees the image it refers
    /// to.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
    void OnComplete([In, MarshalAs(UnmanagedType.BStr)] string szPathName, [In] IntPtr hImage);
}

}
