// AVCMidLayerInterfacesLib: the middle layer's interface type library (declared nowhere in the code base), written in
// tlbimp's style from what 002 (Page1, DataSource, UIBind) calls. Its IID is not recoverable from the code base.
namespace AVCMidLayerInterfacesLib
{
	// Converter modes set by the gadget (FM_*) and reported back by OnFMLConvertModeChange (FMLM_*: simple / more = folder).
	public enum FML_MODE
	{
		FM_SIMPLE = 0,
		FM_FOLDER = 1,
		FM_DEVICE = 2,
		/// <summary>
		/// FMLM_SIMPLE and FMLM_MORE reuse the values of FM_SIMPLE (0) and FM_FOLDER (1) rather
		/// than taking new numbers, so each pair compares equal. Enum.ToString or Enum.GetName on 0
		/// or 1 may return either name, so code should compare values, not text. FM_DEVICE (2) has
		/// no FMLM_ alias.
		/// </summary>
		FMLM_SIMPLE = FM_SIMPLE,
		FMLM_MORE = FM_FOLDER
	}

	/// <summary>
	/// Sequential layout with Pack = 4 keeps the fields in declaration order and aligns each to at
	/// most 4 bytes, which is the layout the native side reads. Reordering or inserting a field
	/// would shift every later offset and misread the native struct.
	/// </summary>
	[global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 4)]
	public struct FML_DeviceDesc
	{
		/// <summary>
		/// Declared as int rather than bool, so it travels as a plain 4-byte integer and callers
		/// must test it against zero themselves.
		/// </summary>
		public int bConnected;
		/// <summary>
		/// Each of the four string fields is marshalled as a BSTR pointer. When the struct is
		/// passed by ref, the marshaller converts these strings in both directions.
		/// </summary>
		[global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] public string bszDeviceID;
		[global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] public string bszDeviceID2;
		[global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] public string bszFriendlyName;
		[global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] public string bszRootMoniker;
	}

	/// <summary>
	/// ComImport with this Guid binds the managed interface to the native one by IID, so the GUID
	/// must match the native definition for QueryInterface to succeed. Because the interface is
	/// dual, early-bound calls go through vtable slots in declaration order after the IDispatch
	/// methods, and late-bound callers use the DispIds.
	/// </summary>
	[global::System.Runtime.InteropServices.ComImport]
	[global::System.Runtime.InteropServices.Guid("5D0C1A4E-3B8F-4C52-9E61-7A2F0B9D4C31")]
	[global::System.Runtime.InteropServices.InterfaceType(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsDual)]
	[global::System.Runtime.InteropServices.TypeLibType(global::System.Runtime.InteropServices.TypeLibTypeFlags.FDual | global::System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
	public interface IFMiddleLayer
	{
		/// <summary>
		/// Methods must stay in this order, because early-bound calls use vtable slots. Moving or
		/// inserting one shifts every later slot even if the DispIds are unchanged. With no
		/// PreserveSig, a failing HRESULT surfaces as a COMException.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(1)]
		void AddConvertFile([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string bszFileName);

		[global::System.Runtime.InteropServices.DispId(2)]
		void StartTasks();

		/// <summary>
		/// The bool parameters carry no MarshalAs, so they use the COM interop default,
		/// VARIANT_BOOL, rather than a 4-byte BOOL.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(3)]
		void StopTasks(bool bDeleteFile, bool bDeleteSaveFile, bool bSelfOnFinish);

		[global::System.Runtime.InteropServices.DispId(4)]
		void StartTransferAV();

		[global::System.Runtime.InteropServices.DispId(5)]
		void LoadTasks();

		/// <summary>
		/// A ref string marked BStr is an in/out BSTR. The caller's string goes in, and whatever
		/// string the callee leaves replaces the caller's variable on return.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(6)]
		void GetTasksName([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] ref string pszTaskName);

		[global::System.Runtime.InteropServices.DispId(7)]
		void DeleteSave();

		[global::System.Runtime.InteropServices.DispId(8)]
		void CloseTasks();

		[global::System.Runtime.InteropServices.DispId(9)]
		void Destroy();

		[global::System.Runtime.InteropServices.DispId(10)]
		void SetMode(global::AVCMidLayerInterfacesLib.FML_MODE mode);

		/// <summary>
		/// The int result is the method's [out, retval] value; the marshaller takes it from the
		/// native out parameter after checking the HRESULT.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(11)]
		int DevicesCount();

		/// <summary>
		/// The struct is passed by reference, so the marshaller copies it in, lets the callee fill
		/// its int and BSTR fields, and copies it back into the caller's variable.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(12)]
		void GetDeviceDesc(int lIndex, ref global::AVCMidLayerInterfacesLib.FML_DeviceDesc pDesc);

		[global::System.Runtime.InteropServices.DispId(13)]
		void SetDestDevice([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string bszDeviceID);

		[global::System.Runtime.InteropServices.DispId(14)]
		void DeleteOfflineDevice([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrDeviceID);

		/// <summary>
		/// The getters and setters from here through SetTempPath move paths and IDs as BSTRs.
		/// Getters write through ref, and setters pass by value.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(15)]
		void GetTargetFolder([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] ref string pszPath);

		[global::System.Runtime.InteropServices.DispId(16)]
		void SetTargetFolder([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string bszPath);

		[global::System.Runtime.InteropServices.DispId(17)]
		void GetTargetFolderID([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] ref string pszPathID);

		[global::System.Runtime.InteropServices.DispId(18)]
		void SetTargetFolderID([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string bszPathID);

		[global::System.Runtime.InteropServices.DispId(19)]
		void GetAudioTargetFolder([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] ref string pszPath);

		[global::System.Runtime.InteropServices.DispId(20)]
		void SetAudioTargetFolder([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string bszPath);

		[global::System.Runtime.InteropServices.DispId(21)]
		void GetAudioTargetFolderID([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] ref string pszPathID);

		[global::System.Runtime.InteropServices.DispId(22)]
		void SetAudioTargetFolderID([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string bszPathID);

		[global::System.Runtime.InteropServices.DispId(23)]
		void GetTempFolder([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] ref string pszPath);

		[global::System.Runtime.InteropServices.DispId(24)]
		void SetTempFolder([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string bszPath);

		[global::System.Runtime.InteropServices.DispId(25)]
		void SetTempPath([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string bszTempPath);

		/// <summary>
		/// UnmanagedType.Struct on an object parameter marshals it as a VARIANT. On return, the
		/// caller receives whatever the VARIANT holds as a plain object and must check or cast its
		/// type itself.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(26)]
		void GetAllAudioFormat([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] ref object pVarFormatDesc);

		[global::System.Runtime.InteropServices.DispId(27)]
		void GetCurrentAudioFormat([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] ref string pszFormatDesc);

		/// <summary>
		/// The ID is passed through as a plain 4-byte integer with no further conversion on the
		/// managed side.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(28)]
		void SetAudioFormattoCurrentMode(int ID);

		[global::System.Runtime.InteropServices.DispId(29)]
		void GetAllVideoFormat([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] ref object pVarFormatDesc);

		[global::System.Runtime.InteropServices.DispId(30)]
		void GetCurrentVideoFormat([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] ref string pszFormatDesc);

		[global::System.Runtime.InteropServices.DispId(31)]
		void SetVideoFormattoCurrentMode(int ID);

		/// <summary>
		/// A string return marked BStr is copied into a managed string, and the native BSTR is
		/// freed by the marshaller after the copy.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(32)]
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
		string GetAudioProfileID();

		[global::System.Runtime.InteropServices.DispId(33)]
		void SetAudioProfileID([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrProfileID);

		[global::System.Runtime.InteropServices.DispId(34)]
		[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
		string GetVideoProfileID();

		[global::System.Runtime.InteropServices.DispId(35)]
		void SetVideoProfileID([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrProfileID);

		/// <summary>
		/// The bool return also uses the COM default VARIANT_BOOL, so any nonzero value the callee
		/// returns reads as true.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(36)]
		bool GetAudioIsFixed();

		[global::System.Runtime.InteropServices.DispId(37)]
		bool GetVideoIsFixed();

		/// <summary>
		/// Both ref ints are in/out, so the callee can overwrite the caller's values for the device
		/// type given in lDeviceType.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(38)]
		void GetVideoExtraSettings(int lDeviceType, ref int pScreenAdaptation, ref int pCompatibility);

		/// <summary>
		/// This is the by-value counterpart of GetVideoExtraSettings and takes the same three
		/// integers in the same order.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(39)]
		void SetVideoExtraSettings(int lDeviceType, int lScreenAdaptation, int lCompatibility);

		/// <summary>
		/// One call fills three separate VARIANTs, each read back as an object whose contents the
		/// caller must inspect before use.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(40)]
		void GetFinishedStatus([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] ref object pVarOKSrcFiles, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] ref object pVarOKDstFiles, [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)] ref object pVarFailedSrcFiles);
	}
}
