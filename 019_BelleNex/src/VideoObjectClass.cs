/*
 * COM-created wrapper whose only declared member forwards a PICTURE_CONTROL_FLAG to the native
 * object and returns that object's bool answer.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BelleNex
{
	[TypeLibType(TypeLibTypeFlags.FCanCreate)]
	[Guid("8CC434D5-8A07-4521-BA37-00276BE4A18E")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComImport]
	public class VideoObjectClass : IVideoObject, VideoObject
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(3)]
		public virtual extern bool PictureControlFlag([In] PICTURE_CONTROL_FLAG flag);
	}
}
