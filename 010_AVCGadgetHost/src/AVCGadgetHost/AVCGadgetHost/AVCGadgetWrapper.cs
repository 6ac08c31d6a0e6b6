/*
 * Declares two IDispatch-based COM interfaces with fixed GUIDs. The first lists the notifications
 * the host raises to a client: device connect and disconnect, progress, finish, errors, mouse and
 * button input, and mode and setting changes. The second lists the calls a client makes into the
 * host to create and destroy the gadget, read and change audio and video formats, profiles and
 * folders, and query host state. Late-bound callers depend on these GUIDs and dispatch
 * identifiers, so they must stay stable.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;


namespace AVCGadgetHost
{
    /// <summary>
    /// Dispatch identifiers here are explicit, so a client binds to the number rather than to
    /// declaration order; 21 and 22 sit between 16 and 17, and renumbering or reusing any of them
    /// would send existing calls to the wrong handler.
    /// </summary>
    [GuidAttribute("CC34AD03-E5A3-4b37-BB25-D891E9202BF6")]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IAVCGadgetHostEvents
    {
        //event to call when we have a device disconnect event
        [DispId(1)]
        void OnAvcDeviceDisconnect(string strDeviceID);

        //event to call when we have a device connect event
        [DispId(2)]
        void OnAvcDeviceConnect(string strDeviceID);

        /// <summary>
        /// Every numeric parameter in this interface is a C# long, which is 64-bit, so COM clients
        /// see 64-bit integers.
        /// </summary>
        [DispId(3)]
        void OnAvcProgress(long lMode, long lPercent, long nTotal, long nCurrent, long lTimeLeftSecond);

        [DispId(4)]
        void OnAvcFinished(long lMode);

        /// <summary>
        /// Unlike every other event here, OnAvcError returns a value to the host.
        /// </summary>
        [DispId(5)]
        long OnAvcError(long lErrCode);

        [DispId(6)]
        void OnAvcEvent(long nEvent, string strEvt, long ldata);

        [DispId(7)]
        void OnAvcMouseMove(Double x, Double y);

        [DispId(8)]
        void OnAvcMouseLeftButtonDown(Double x, Double y);

        [DispId(9)]
        void OnAvcMouseLeftButtonUp(Double x, Double y);

        [DispId(10)]
        void OnAvcClickMinBtn();

        [DispId(11)]
        void OnAvcClickCloseBtn();

        [DispId(12)]
        void OnAvcMouseEnter(Double x, Double y);

        [DispId(13)]
        void OnAvcMouseLeave(Double x, Double y);

        /// <summary>
        /// These handlers take a Windows Forms sender and event-args object rather than the Double
        /// coordinates used by the events above.
        /// </summary>
        [DispId(14)]
        void OnAvcMouseMoveUC(object sender, MouseEventArgs e);

        [DispId(15)]
        void OnAvcMouseDownUC(object sender, MouseEventArgs e);

        [DispId(16)]
        void OnAvcMouseUpUC(object sender, MouseEventArgs e);

        [DispId(21)]
        void OnAvcMouseEnterUC(object sender, EventArgs e);

        [DispId(22)]
        void OnAvcMouseLeaveUC(object sender, EventArgs e);

        [DispId(17)]
        void OnAvcModeChanged(long nModeIDs);

        [DispId(18)]
        void OnAvcFlash();

        [DispId(19)]
        void OnCloseGadget();

        [DispId(20)]
        void OnAvcSettingEnabledChanged(bool bSettingEnabled);
    };

    /// <summary>
    /// No member of this interface carries a DispId attribute, so its dispatch identifiers are not
    /// fixed by this code.
    /// </summary>
    [GuidAttribute("96BBD031-2CA0-4dcd-BC3F-C52C22D51C80")]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IAVCGadgetHostIncoming
    {
        void CreateAVCGadget();
        void DestroyAVCGadget();

        string LoadString(string ID);

        void OnDock();
        void OnUndock();

        string GetAllAudioFormat();
        string GetAudioFormat();
        /// <summary>
        /// Formats are read back as strings but set by a numeric ID.
        /// </summary>
        void SetAudioFormat(long lID);

        string GetAllVideoFormat();
        string GetVideoFormat();
        void SetVideoFormat(long lID);

        //settings
        string GetAudioProfileID();
        void SetAudioProfileID(string strProfileID);
        string GetVideoProfileID();
        void SetVideoProfileID(string strProfileID);

        string GetTargetFolderID();
        void SetTargetFolderID(string strFolderID);
        string GetAudioTargetFolderID();
        void SetAudioTargetFolderID(string strFolderID);

        string GetTargetFolder();
        void SetTargetFolder(string strFolder);
        string GetAudioTargetFolder();
        void SetAudioTargetFolder(string strFolder);

        string GetTempFolder();
        void SetTempFolder(string strFolder);

        long AskForClose();

        long GetActiveModeID();

        bool CheckHostLoaded();

        long GetVideoScreenAdaptation(long lDeviceType);
        long GetVideoCompatibility(long lDeviceType);
        void SetVideoExtraSettings(long lDeviceType, long lScrAdapt, long lCompatibility);

        string GetActiveModeStrID();

        string GetActiveModeFriendlyName();

        bool CheckOneInstance();

        void Stop();

        void SetAVCFocus();

        bool IsSettingEnabled();
        bool GetVideoIsFixed();
        bool GetAudioIsFixed();
        void RefreshUI();
    };

}
