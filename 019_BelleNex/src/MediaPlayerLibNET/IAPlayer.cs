/*
 * A COM-imported player class that implements the extension interface; SetCompatiblityMode is
 * dispatched as DispId 0xc9, which is 201.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System;
namespace BelleNex
{
	[ComImport, Guid("6B549C48-6A3C-4eab-8340-11B698238B6A"), TypeLibType(2), ClassInterface(ClassInterfaceType.None)]
	public partial class IAPlayerClass : IIAPlayerExt, IAPlayer
	{
		[DispId(0xc9), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void SetCompatiblityMode([In] COMPATIBILITY_MODE_TYPE compatibilityType);
	}
}
