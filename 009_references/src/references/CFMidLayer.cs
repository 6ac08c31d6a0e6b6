/*
 * Gives .NET code one typed handle on the middle layer COM server: CFMidLayer joins the server's
 * method interface with a set of .NET events, and its CoClass attribute makes new CFMidLayer()
 * create a CFMidLayerClass object. The events are bound by ComEventInterface, which passes each
 * handler added or removed to the event provider. The server's callbacks then reach the handler
 * delegates declared below.
 */
namespace AVCMiddleLayer
{
	// CFMidLayer: the coclass interface (default interface IFMiddleLayer plus the event interface), tlbimp's style.
	[global::System.Runtime.InteropServices.ComImport]
	[global::System.Runtime.InteropServices.Guid("5D0C1A4E-3B8F-4C52-9E61-7A2F0B9D4C31")]
	[global::System.Runtime.InteropServices.CoClass(typeof(CFMidLayerClass))]
	public interface CFMidLayer : global::AVCMidLayerInterfacesLib.IFMiddleLayer, _IFMidLayerEvents_Event
	{
	}

	// _IFMidLayerEvents_Event: the .NET events of the connection point _IFMidLayerEvents (served by _IFMidLayerEvents_EventProvider).
	[global::System.Runtime.InteropServices.ComEventInterface(typeof(_IFMidLayerEvents), typeof(_IFMidLayerEvents_EventProvider))]
	[global::System.Runtime.InteropServices.TypeLibType(global::System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
	[global::System.Runtime.InteropServices.ComVisible(false)]
	public interface _IFMidLayerEvents_Event
	{
		/// <summary>
		/// Each event's delegate type fixes the callback's parameter list, which has to agree with
		/// the server's source method for the arguments to arrive intact.
		/// </summary>
		event _IFMidLayerEvents_OnFMLDeviceDisconnectEventHandler OnFMLDeviceDisconnect;
		event _IFMidLayerEvents_OnFMLDeviceConnectEventHandler OnFMLDeviceConnect;
		event _IFMidLayerEvents_OnFMLProgressEventHandler OnFMLProgress;
		event _IFMidLayerEvents_OnFMLFinishedEventHandler OnFMLFinished;
		event _IFMidLayerEvents_OnFMLErrorEventHandler OnFMLError;
		event _IFMidLayerEvents_OnFMLNotEnoughSpaceEventHandler OnFMLNotEnoughSpace;
		event _IFMidLayerEvents_OnFMLConvertModeChangeEventHandler OnFMLConvertModeChange;
		event _IFMidLayerEvents_OnFMLActiveDeviceChangeEventHandler OnFMLActiveDeviceChange;
		event _IFMidLayerEvents_OnFMLApmQuerySuspendEventHandler OnFMLApmQuerySuspend;
		event _IFMidLayerEvents_OnFMLQueryEndSessionEventHandler OnFMLQueryEndSession;
		event _IFMidLayerEvents_OnFMLExceed4GBEventHandler OnFMLExceed4GB;
	}

	/// <summary>
	/// ComVisible(false) keeps these handler delegates out of what COM sees; only .NET subscribers
	/// use them.
	/// </summary>
	[global::System.Runtime.InteropServices.ComVisible(false)]
	public delegate void _IFMidLayerEvents_OnFMLDeviceDisconnectEventHandler([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string bszDeviceID);

	[global::System.Runtime.InteropServices.ComVisible(false)]
	public delegate void _IFMidLayerEvents_OnFMLDeviceConnectEventHandler([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string bszDevID);

	/// <summary>
	/// The two file names arrive as .NET strings converted from BSTRs, and a null BSTR becomes
	/// null; the five ints are passed as plain 32-bit values.
	/// </summary>
	[global::System.Runtime.InteropServices.ComVisible(false)]
	public delegate void _IFMidLayerEvents_OnFMLProgressEventHandler(int dwMode, int lPercent, int nTotal, int nCurrent, int lTimeLeftSecond, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string bszSrcFile, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string bszDstFile);

	[global::System.Runtime.InteropServices.ComVisible(false)]
	public delegate void _IFMidLayerEvents_OnFMLFinishedEventHandler(int lMode);

	/// <summary>
	/// The out int obliges every C# handler to assign plRet before it returns; the value assigned
	/// goes back to the server as the callback's out parameter.
	/// </summary>
	[global::System.Runtime.InteropServices.ComVisible(false)]
	public delegate void _IFMidLayerEvents_OnFMLErrorEventHandler(int lErrCode, out int plRet);

	[global::System.Runtime.InteropServices.ComVisible(false)]
	public delegate void _IFMidLayerEvents_OnFMLNotEnoughSpaceEventHandler([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string bszDeviceName, int lAvailableSpaceKB, int lNeededSpaceKBKB);

	[global::System.Runtime.InteropServices.ComVisible(false)]
	public delegate void _IFMidLayerEvents_OnFMLConvertModeChangeEventHandler(int lConvertMode);

	/// <summary>
	/// The callback has no arguments, so a handler learns only that it was made.
	/// </summary>
	[global::System.Runtime.InteropServices.ComVisible(false)]
	public delegate void _IFMidLayerEvents_OnFMLApmQuerySuspendEventHandler();

	[global::System.Runtime.InteropServices.ComVisible(false)]
	public delegate void _IFMidLayerEvents_OnFMLQueryEndSessionEventHandler();

	/// <summary>
	/// As with OnFMLError, a handler must assign plRet, and here it gets the file name as a string
	/// alongside it.
	/// </summary>
	[global::System.Runtime.InteropServices.ComVisible(false)]
	public delegate void _IFMidLayerEvents_OnFMLExceed4GBEventHandler([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string bszFileName, out int plRet);
}
