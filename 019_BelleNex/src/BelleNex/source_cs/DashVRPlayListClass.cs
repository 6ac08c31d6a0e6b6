/*
 * Wraps a creatable COM class. Play starts with no argument, while PlayEntryPoint passes a uint
 * entry point by value, and the runtime forwards both calls to the native object.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BelleNex
{
	
	[ComImport]
	[ClassInterface(ClassInterfaceType.None)]
	[TypeLibType(TypeLibTypeFlags.FCanCreate)]
	[Guid("4B0A5BAC-907B-439F-A52F-1E16A494F704")]
	public class DashVRPlayListClass : IDashVRPlayList,DashVRPlayList
	{
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(3)]
		public virtual extern void Play();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(4)]
		public virtual extern void PlayEntryPoint([In] uint entryPoint);
	}
}
