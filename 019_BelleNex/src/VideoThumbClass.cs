/*
 * COM-created wrapper whose single call sends a file path as a BSTR along with a requested width
 * and height. It returns the native result as an OLE_HANDLE-typed int.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BelleNex
{
	[TypeLibType(TypeLibTypeFlags.FCanCreate)]
	[Guid("01942A30-C9A7-4823-BE10-52265D5DC292")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComImport]
	public class VideoThumbClass : IVideoThumb, VideoThumb
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1)]
		[return: ComAliasName("stdole.OLE_HANDLE")]
		public virtual extern int GetThumbnail([In][MarshalAs(UnmanagedType.BStr)] string path, [In] int width, [In] int height);
	}
}
