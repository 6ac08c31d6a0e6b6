/*
 * Handler for CPRMError, receiving the CPRM_ERROR value from native code.
 */
using System.Runtime.InteropServices;

namespace BelleNex
{
	[ComVisible(false)]
	public delegate void _IDashVRPlayerEvents_event_CPRMErrorEventHandler([In] CPRM_ERROR error);
}
