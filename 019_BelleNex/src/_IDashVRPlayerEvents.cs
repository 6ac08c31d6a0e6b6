/*
 * Dispatch event interface whose single event reports a CPRM_ERROR value and is matched to
 * handlers by DispId 1.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BelleNex
{
	[TypeLibType(TypeLibTypeFlags.FDispatchable)]
	[Guid("930B4897-19C6-4786-BF34-BC94FF5C4776")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[ComImport]
	public interface _IDashVRPlayerEvents
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1)]
		void event_CPRMError([In] CPRM_ERROR error);
	}
}
