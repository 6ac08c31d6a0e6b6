/*
 * Managed callback signature matching OnComplete: a BSTR-marshaled path plus a raw image handle.
 */
namespace BelleNex {

using System;
using System.Runtime.InteropServices;

[ComVisible(false)]
public delegate void IVideoThumbEvents_OnCompleteEventHandler([In, MarshalAs(UnmanagedType.BStr)] string szPathName, [In] IntPtr hImage);

}
