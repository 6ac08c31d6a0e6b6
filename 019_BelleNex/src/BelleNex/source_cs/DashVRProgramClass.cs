/*
 * Wraps a creatable COM class with the same two calls as DashVRPlayListClass. Play takes nothing
 * and PlayEntryPoint takes a uint, and both run in the native object.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BelleNex
{
	[ComImport]
	[Guid("A081E798-9F6E-4761-8B55-8721E42CF193")]
	[TypeLibType(TypeLibTypeFlags.FCanCreate)]
	[ClassInterface(ClassInterfaceType.None)]
	public class DashVRProgramClass : IDashVRProgram, DashVRProgram
	{
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(3)]
		public virtual extern void Play();
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(4)]
		public virtual extern void PlayEntryPoint([In] uint entryPoint);
	}
}
