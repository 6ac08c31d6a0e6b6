/*
 * Declares a creatable COM class, found through its GUID as the class ID. The runtime forwards
 * each GetRendererName call to the native object, and no managed code runs.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BelleNex
{
	[Guid("FA0BDD3D-B459-406F-A988-3A15C6BD736B")]
	[TypeLibType(TypeLibTypeFlags.FCanCreate)]
	[ClassInterface(ClassInterfaceType.None)]
	[ComImport]
	public class AudioObjectClass : IAudioObject,AudioObject
	{
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(3)]
		public virtual extern void GetRendererName([In] uint index);
	}
}
