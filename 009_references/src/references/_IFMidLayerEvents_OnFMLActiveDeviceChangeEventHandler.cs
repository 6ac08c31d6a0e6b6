/*
 * Delegate type a subscriber passes to add_OnFMLActiveDeviceChange; the sink helper calls it with
 * the device identifier string.
 */
namespace AVCMiddleLayer
{
	[global::System.Runtime.InteropServices.ComVisible(false)]
	public delegate void _IFMidLayerEvents_OnFMLActiveDeviceChangeEventHandler(
		[global::System.Runtime.InteropServices.In, global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string bszDeviceID);
}
