/*
 * Declares the two dispatch-only COM contracts of the gadget control. IAVCGadgetWpfEvents is the
 * outgoing event set a host receives for device connect and disconnect, conversion progress,
 * completion, errors, mouse input and clicks on the minimize and close buttons.
 * IAVCGadgetWpfIncoming lists the commands the host calls: creating and destroying the gadget,
 * reading and changing formats, profiles, folders and video extra settings, stopping work, and
 * querying mode and lock state. Both are IDispatch interfaces identified by their GUIDs, so
 * clients bind late rather than through a vtable.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Threading;
using System.Windows.Media.Animation;
using System.Runtime.InteropServices;
using System.Runtime;
using System.Resources;
using AVCMessages;

namespace AVCGadgetWPF
{
    /// <summary>
    /// Each event carries an explicit DispId from 1 to 15. Late-bound sinks dispatch on these
    /// numbers, so renumbering or reusing one breaks existing hosts even if the names stay the
    /// same.
    /// </summary>
    [GuidAttribute("49458F57-D5AB-4b59-891C-85B03CD8D25B"), InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IAVCGadgetWpfEvents
    {
        [System.Runtime.InteropServices.DispId(1)]
        void OnDeviceDisconnect(string strDeviceID);
        [System.Runtime.InteropServices.DispId(2)]
        void OnDeviceConnect(string strDeviceID);
        [System.Runtime.InteropServices.DispId(3)]
        void OnProgress(Int64 lMode, Int64 lPercent, Int64 nTotal, Int64 nCurrent, Int64 lTimeLeftSecond);
        [System.Runtime.InteropServices.DispId(4)]
        void OnFinished(Int64 lMode);
        /// <summary>
        /// OnError is the only event that returns a value to the code that raised it.
        /// </summary>
        [System.Runtime.InteropServices.DispId(5)]
        Int64 OnError(Int64 lErrCode);
        [System.Runtime.InteropServices.DispId(6)]
        void OnEvent(Int64 nEvent, string strEvt, Int64 ldata);
        [System.Runtime.InteropServices.DispId(7)]
        void OnMouseMove(double x, double y);
        [System.Runtime.InteropServices.DispId(8)]
        void OnMouseLeftButtonDown(double x, double y);
        [System.Runtime.InteropServices.DispId(9)]
        void OnMouseLeftButtonUp(double x, double y);
        [System.Runtime.InteropServices.DispId(10)]
        void OnClickMinBtn();
        [System.Runtime.InteropServices.DispId(11)]
        void OnClickCloseBtn();
        [System.Runtime.InteropServices.DispId(12)]
        void OnMouseEnter(double x, double y);
        [System.Runtime.InteropServices.DispId(13)]
        void OnMouseLeave(double x, double y);
        [System.Runtime.InteropServices.DispId(14)]
        void OnConvertModeChanged(Int64 nModeIDs);
        [System.Runtime.InteropServices.DispId(15)]
        void OnSettingEnabledChanged(bool bSettingEnabled);
    };
    /// <summary>
    /// These members have no DispId attributes, so their dispatch ids are generated by interop from
    /// the declarations rather than fixed; adding or reordering members can change them.
    /// </summary>
    [GuidAttribute("1E846C77-743D-4898-80FC-4BB32892DEE2"), InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IAVCGadgetWpfIncoming
    {
        void CreateAVCGadget();
        void DestroyAVCGadget();
        string LoadString(string ID);
        /// <summary>
        /// Getters here return through out parameters, so late-bound callers must pass by-reference
        /// arguments to receive the values.
        /// </summary>
        void GetAllAudioFormat(out string[] aAudioFormat);
        void GetAudioFormat(out string strFormat);
        /// <summary>
        /// The format is chosen by a numeric id, while GetAudioFormat reports the current one as a
        /// string.
        /// </summary>
        void SetAudioFormat(Int64 lID);
        void GetAllVideoFormat(out string[] aVideoFormat);
        void GetVideoFormat(out string strFormat);
        void SetVideoFormat(Int64 lID);

        string GetAudioProfileID();
        void SetAudioProfileID(string strProfileID);
        string GetVideoProfileID();
        void SetVideoProfileID(string strProfileID);

        void GetTargetFolderID(out string strFolderID);
        void SetTargetFolderID(string strFolderID);

        void GetAudioTargetFolderID(out string strFolderID);
        void SetAudioTargetFolderID(string strFolderID);
        void GetTargetFolder(out string strFolder);
        void SetTargetFolder(string strFolder);

        void GetAudioTargetFolder(out string strFolder);
        void SetAudioTargetFolder(string strFolder);

        void GetTempFolder(out string strFolder);
        void SetTempFolder(string strFolder);
        Int64 AskForClose();
        Int64 GetActiveModeID();
        // Video Adapt时需要额外选择的选项
        void GetVideoExtraSettings(Int64 lDeviceType,
                                            out Int64 lScrAdapt,
                                            out Int64 lCompatibility);
        /// <summary>
        /// Takes the same device-type key as GetVideoExtraSettings, with the two options passed by
        /// value instead of out.
        /// </summary>
        void SetVideoExtraSettings(Int64 lDeviceType,
                                            Int64 lScrAdapt,
                                            Int64 lCompatibility);

        string GetActiveModeStrID();
        string GetActiveModeFriendlyName();
        void AlertMultiInstance();
        void Init();
        void Stop(bool bDeleteFile, bool bDeleteSaveFile);
        void SetFocus();
        void MainFlash();
        bool IsSettingEnabled();
        bool GetAudioIsFixed();
        bool GetVideoIsFixed();
        void RefreshUI();
    }
}
