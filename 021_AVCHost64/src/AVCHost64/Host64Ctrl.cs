/*
 * Declares the two dispatch interfaces through which COM clients use the control. IAVCHost64Events
 * is the outgoing event source named in the control's ComSourceInterfaces attribute.
 * IAVCHost64Incoming is the set of methods the control implements, which clients call through
 * IDispatch.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;


namespace AVCHost64
{
    [Guid("8E59AA44-775B-45f1-930F-7B2463A9E421"),
    InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IAVCHost64Events
    {
        /// <summary>
        /// Fixed DispIds 1 to 4 are the dispatch numbers sinks receive. The names must match the
        /// control's .NET events for those events to reach COM.
        /// </summary>
        [DispId(1)]
        void OnAvcModeChanged(Int64 nModeIDs);

        [DispId(2)]
        void OnAvcFlash();

        [DispId(3)]
        void OnCloseGadget();

        [DispId(4)]
        void OnAvcSettingEnabledChanged(bool bSettingEnabled);
    };
    /// <summary>
    /// Incoming Avc methods. This interface exposes all Avc methods and
    /// properties.
    /// </summary>
    [Guid("351B846E-74B2-4ed2-BDF7-EB837AE2394B"),
    InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IAVCHost64Incoming
    {
		void CreateAVCGadget();
		void DestroyAVCGadget();
		string LoadString(string ID);
		void OnDock();
		void OnUndock();
		string GetAllAudioFormat();
		string GetAudioFormat();
		/// <summary>
		/// Int64 is the same type as the control's long parameter, so both declarations match.
		/// </summary>
		void SetAudioFormat(Int64 lID);
		string GetAllVideoFormat();
		string GetVideoFormat();
		void SetVideoFormat(Int64 lID);
		string GetAudioProfileID();
		void SetAudioProfileID(string strProfileID);
		string GetVideoProfileID();
		void SetVideoProfileID(string strProfileID);
		string GetAudioTargetFolderID();
		void SetAudioTargetFolderID(string strFolderID);
		string GetAudioTargetFolder();
		void SetAudioTargetFolder(string strFolder);
        bool GetVideoIsFixed();
        bool GetAudioIsFixed();
		string GetTargetFolderID();
		void SetTargetFolderID(string strFolderID);
		string GetTargetFolder();
		void SetTargetFolder(string strFolder);
		string GetTempFolder();
		void SetTempFolder(string strFolder);
		/// <summary>
		/// The control always returns 0 here without contacting the host.
		/// </summary>
		Int64 AskForClose();
		Int64 GetActiveModeID();
		bool CheckHostLoaded();
		Int64 GetVideoScreenAdaptation(Int64 lDeviceType);
		Int64 GetVideoCompatibility(Int64 lDeviceType);
		void SetVideoExtraSettings(Int64 lDeviceType, Int64 lScrAdapt, Int64 lCompatibility);
		string GetActiveModeStrID();
		string GetActiveModeFriendlyName();
		bool CheckOneInstance();
		/// <summary>
		/// The control's implementation of Stop has no body.
		/// </summary>
		void Stop();
		void SetAVCFocus();
		void RefreshUI();
    };
}
