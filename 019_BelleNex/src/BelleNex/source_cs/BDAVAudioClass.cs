/*
 * Wraps a creatable COM class identified by its GUID. The runtime forwards GetUniqueID to the
 * native object and hands back its uint result.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BelleNex
{
	[Guid("DDA97BC0-B5C2-479F-A544-1B086E7ACDE9")]
	[TypeLibType(TypeLibTypeFlags.FCanCreate)]
	[ComImport]
	[ClassInterface(ClassInterfaceType.None)]
	public partial class BDAVAudioClass : IBDAVAudio,BDAVAudio
	{
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[DispId(6)]
		public virtual extern uint GetUniqueID();
	}

}
