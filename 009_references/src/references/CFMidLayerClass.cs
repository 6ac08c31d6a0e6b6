/*
 * Binds the middle layer COM server to .NET as a class whose methods and events are all extern
 * stubs. The CLR supplies their bodies, so each call becomes a COM call on the server object that
 * the runtime wrapper holds, with no managed logic or state in between. Strings cross as BSTRs,
 * object parameters marked Struct as VARIANTs and bool as the COM boolean. A failing HRESULT from
 * the server surfaces as an exception, usually COMException, not as a return value. The methods
 * carry DispIds 1 through 40 in declaration order, and the events hand subscription to the
 * provider tied to the _IFMidLayerEvents source interface.
 */
namespace AVCMiddleLayer
{
	// CFMidLayer coclass (the middle layer COM server). Its CLSID is not recoverable from the code base.
	[global::System.Runtime.InteropServices.ComImport]
	[global::System.Runtime.InteropServices.Guid("8B6E2F10-6C4D-4E7A-A3B5-1F9D2C7E5A42")]
	[global::System.Runtime.InteropServices.ClassInterface(global::System.Runtime.InteropServices.ClassInterfaceType.None)]
	[global::System.Runtime.InteropServices.ComSourceInterfaces("AVCMiddleLayer._IFMidLayerEvents\0")]
	[global::System.Runtime.InteropServices.TypeLibType(global::System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
	public class CFMidLayerClass : global::AVCMidLayerInterfacesLib.IFMiddleLayer, CFMidLayer, _IFMidLayerEvents_Event
	{
		/// <summary>
		/// A .NET null is sent as a null BSTR. The stub validates nothing, so any check on the file
		/// name happens, if at all, in the server.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(1)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		public virtual extern void AddConvertFile([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string bszFileName);

		/// <summary>
		/// This call takes and returns nothing, so the run is observed only through the events. A
		/// handler attached after an event has been raised never receives that event, so
		/// subscribing before this call keeps early callbacks from being lost.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(2)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		public virtual extern void StartTasks();

		/// <summary>
		/// Each flag is marshalled as a VARIANT_BOOL, with true as -1 and false as 0; what each
		/// flag changes is decided entirely by the server.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(3)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		public virtual extern void StopTasks(bool bDeleteFile, bool bDeleteSaveFile, bool bSelfOnFinish);

		/// <summary>
		/// Like StartTasks this takes no parameters, and its only direct feedback is the exception
		/// thrown if the server returns a failing HRESULT.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(4)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		public virtual extern void StartTransferAV();

		/// <summary>
		/// It takes no file or name, so what it loads is chosen by the server alone.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(5)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		public virtual extern void LoadTasks();

		/// <summary>
		/// The value comes back through a ref BSTR. C# needs the variable assigned first, its
		/// current text is sent in, and the variable is then replaced with whatever BSTR the server
		/// leaves. Example: string name = null; GetTasksName(ref name); afterwards name holds the
		/// server's string, or null if the server left a null BSTR.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(6)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		public virtual extern void GetTasksName([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] ref string pszTaskName);

		[global::System.Runtime.InteropServices.DispId(7)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		public virtual extern void DeleteSave();

		[global::System.Runtime.InteropServices.DispId(8)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		public virtual extern void CloseTasks();

		/// <summary>
		/// This is only a call into the server. It does not release the runtime callable wrapper,
		/// whose COM reference stays held until the wrapper is collected or
		/// Marshal.ReleaseComObject or FinalReleaseComObject is called on it.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(9)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		public virtual extern void Destroy();

		/// <summary>
		/// The enum is passed as its underlying integer, so any number cast to FML_MODE reaches the
		/// server unchecked.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(10)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		public virtual extern void SetMode(global::AVCMidLayerInterfacesLib.FML_MODE mode);

		/// <summary>
		/// The count arrives as the method's return value. No copy is kept on the managed side, so
		/// every call asks the server again.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(11)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		public virtual extern int DevicesCount();

		/// <summary>
		/// pDesc is marshalled in and back out, so the server writes into the caller's variable.
		/// lIndex is not checked against DevicesCount on the managed side.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(12)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		public virtual extern void GetDeviceDesc(int lIndex, ref global::AVCMidLayerInterfacesLib.FML_DeviceDesc pDesc);

		/// <summary>
		/// The ID is sent as a BSTR and nothing comes back; DeleteOfflineDevice below takes the
		/// same kind of single string argument.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(13)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		public virtual extern void SetDestDevice([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string bszDeviceID);

		/// <summary>
		/// It returns nothing, so an unknown ID shows up only as whatever HRESULT the server
		/// returns.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(14)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		public virtual extern void DeleteOfflineDevice([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrDeviceID);

		/// <summary>
		/// Folder settings come in Get/Set pairs, DispIds 15 to 24. Each getter writes through a
		/// ref BSTR as GetTasksName does, and each setter takes a plain BSTR. The path and ID
		/// variants are separate server calls, and nothing here keeps a path and its ID consistent.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(15)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		public virtual extern void GetTargetFolder([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] ref string pszPath);

		/// <summary>
		/// A setter sends the string in only, so the caller's variable is never changed, unlike
		/// with the ref getters.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(16)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		public virtual extern void SetTargetFolder([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string bszPath);

		[global::System.Runtime.InteropServices.DispId(17)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		public virtual extern void GetTargetFolderID([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] ref string pszPathID);

		[global::System.Runtime.InteropServices.DispId(18)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		public virtual extern void SetTargetFolderID([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string bszPathID);

		/// <summary>
		/// Audio has its own path and ID pair, independent of the ones set through DispIds 16 and
		/// 18.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(19)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		public virtual extern void GetAudioTargetFolder([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] ref string pszPath);

		[global::System.Runtime.InteropServices.DispId(20)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		public virtual extern void SetAudioTargetFolder([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string bszPath);

		[global::System.Runtime.InteropServices.DispId(21)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		public virtual extern void GetAudioTargetFolderID([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] ref string pszPathID);

		[global::System.Runtime.InteropServices.DispId(22)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		public virtual extern void SetAudioTargetFolderID([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string bszPathID);

		[global::System.Runtime.InteropServices.DispId(23)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		public virtual extern void GetTempFolder([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] ref string pszPath);

		[global::System.Runtime.InteropServices.DispId(24)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		public virtual extern void SetTempFolder([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string bszPath);

		/// <summary>
		/// This is separate from SetTempFolder (DispId 24) and has no getter of its own, so a value
		/// set here cannot be read back through this class.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(25)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		public virtual extern void SetTempPath([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string bszTempPath);

		/// <summary>
		/// Struct on an object parameter makes it a VARIANT passed both ways. The server fills it,
		/// and the runtime converts the result to the .NET type that matches its content, so a
		/// SAFEARRAY becomes a .NET array. Callers must test or cast the object before use.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(26)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		public virtual extern void GetAllAudioFormat([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] ref object pVarFormatDesc);

		/// <summary>
		/// The current format comes back as a BSTR, while the setter below takes an int ID, so the
		/// two are not directly interchangeable.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(27)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		public virtual extern void GetCurrentAudioFormat([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] ref string pszFormatDesc);

		[global::System.Runtime.InteropServices.DispId(28)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		public virtual extern void SetAudioFormattoCurrentMode(int ID);

		/// <summary>
		/// The video trio (DispIds 29 to 31) mirrors the audio trio (26 to 28) in every parameter
		/// shape.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(29)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		public virtual extern void GetAllVideoFormat([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] ref object pVarFormatDesc);

		[global::System.Runtime.InteropServices.DispId(30)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		public virtual extern void GetCurrentVideoFormat([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] ref string pszFormatDesc);

		[global::System.Runtime.InteropServices.DispId(31)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		public virtual extern void SetVideoFormattoCurrentMode(int ID);

		/// <summary>
		/// Unlike the folder getters, this returns the BSTR as the method result. The runtime
		/// copies it into a .NET string and frees the BSTR, so the caller has nothing left to
		/// release.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(32)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
		public virtual extern string GetAudioProfileID();

		/// <summary>
		/// The ID is sent as a BSTR; reading it back with GetAudioProfileID is the only way this
		/// class offers to see what the server kept.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(33)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		public virtual extern void SetAudioProfileID([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrProfileID);

		[global::System.Runtime.InteropServices.DispId(34)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
		public virtual extern string GetVideoProfileID();

		[global::System.Runtime.InteropServices.DispId(35)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		public virtual extern void SetVideoProfileID([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrProfileID);

		/// <summary>
		/// The VARIANT_BOOL result becomes a .NET bool, and any nonzero value reads as true.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(36)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		public virtual extern bool GetAudioIsFixed();

		[global::System.Runtime.InteropServices.DispId(37)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		public virtual extern bool GetVideoIsFixed();

		/// <summary>
		/// Each ref int is marshalled both ways, so the caller's current values reach the server,
		/// and the values the server leaves come back in the same variables.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(38)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		public virtual extern void GetVideoExtraSettings(int lDeviceType, ref int pScreenAdaptation, ref int pCompatibility);

		/// <summary>
		/// This is the setter side of DispId 38. It takes the three values by value, so nothing
		/// comes back through them.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(39)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		public virtual extern void SetVideoExtraSettings(int lDeviceType, int lScreenAdaptation, int lCompatibility);

		/// <summary>
		/// Three VARIANTs are passed both ways, each converted as in GetAllAudioFormat, so each
		/// object needs its own test or cast.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(40)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType = global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
		public virtual extern void GetFinishedStatus([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] ref object pVarOKSrcFiles, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] ref object pVarOKDstFiles, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] ref object pVarFailedSrcFiles);

		/// <summary>
		/// For these extern events the runtime supplies add and remove, forwarding them through
		/// _IFMidLayerEvents_Event to its event provider. Using += and -= here therefore attaches
		/// callbacks to the server and detaches them from it.
		/// </summary>
		public virtual extern event _IFMidLayerEvents_OnFMLDeviceDisconnectEventHandler OnFMLDeviceDisconnect;
		public virtual extern event _IFMidLayerEvents_OnFMLDeviceConnectEventHandler OnFMLDeviceConnect;
		public virtual extern event _IFMidLayerEvents_OnFMLProgressEventHandler OnFMLProgress;
		public virtual extern event _IFMidLayerEvents_OnFMLFinishedEventHandler OnFMLFinished;
		public virtual extern event _IFMidLayerEvents_OnFMLErrorEventHandler OnFMLError;
		public virtual extern event _IFMidLayerEvents_OnFMLNotEnoughSpaceEventHandler OnFMLNotEnoughSpace;
		public virtual extern event _IFMidLayerEvents_OnFMLConvertModeChangeEventHandler OnFMLConvertModeChange;
		public virtual extern event _IFMidLayerEvents_OnFMLActiveDeviceChangeEventHandler OnFMLActiveDeviceChange;
		public virtual extern event _IFMidLayerEvents_OnFMLApmQuerySuspendEventHandler OnFMLApmQuerySuspend;
		public virtual extern event _IFMidLayerEvents_OnFMLQueryEndSessionEventHandler OnFMLQueryEndSession;
		public virtual extern event _IFMidLayerEvents_OnFMLExceed4GBEventHandler OnFMLExceed4GB;
	}
}
