/*
 * Implements a COM-exposed WPF gadget surface that sends dropped files and settings to a
 * middle-layer conversion engine and shows the engine's progress, errors and device changes in
 * bound UI state. Engine callbacks arrive on the m_fMidLayer_OnFML* handlers, which queue a
 * UI-thread handler through the Dispatcher and then raise the matching public COM event on the
 * calling thread. The UI handlers write into m_DataBindObject.ModeListBind, a shared binding
 * object that also holds bProcess, the progress strings, queued messages and the active mode.
 * UpdateState turns progress-bar visibility, the alert flag and the drag flag into a portal
 * animation level and a gadget state, and a three-second timer alternates the progress detail
 * text. InitBindObject must have run, with m_ifMidLayer already set, before almost any other
 * member is used.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using WPFCustomControlLibrary;
using System.Windows.Interop;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using System.Windows.Threading;

using UIBind;
using AVCMessages;
using User32Space;
using System.Windows.Media.Effects;
using System.Windows.Media.Media3D;
using System.Diagnostics;

namespace AVCGadgetWPF
{
    /// <summary>
    /// Interaction logic for Page1.xaml
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces(typeof(IAVCGadgetWpfEvents))]
    public partial class Canvas1 : Canvas, IAVCGadgetWpfIncoming
    {
        #region Public Interface
        /// <summary>
        /// Signature for the deferred mouse-position check that MainWindow_MouseLeave queues on the
        /// popup toolbar's dispatcher.
        /// </summary>
        public delegate void Delegate_CheckMouse();
        public delegate void OnDeviceDisconnectHandler(string strDeviceID);
        public delegate void OnDeviceConnectHandler(string strDeviceID);
        /// <summary>
        /// Progress event signature: lMode is the engine mode (OnFMLProgress treats 1 as
        /// conversion), lPercent the overall percentage, nTotal and nCurrent the file counts, and
        /// lTimeLeftSecond the remaining time, all widened from the int values the engine supplies.
        /// </summary>
        public delegate void OnProgressHandler(long lMode, long lPercent, long nTotal, long nCurrent, long lTimeLeftSecond);
        public delegate void OnFinishedHandler(long lMode);
        /// <summary>
        /// An OnError subscriber's return value is narrowed to int and handed back to the engine by
        /// m_fMidLayer_OnFMLError; with no subscriber the engine gets 0.
        /// </summary>
        public delegate long OnErrorHandler(long lErrCode);
        public delegate void OnEventHandler(long nEvent, string strEvt, long ldata);
        public delegate void OnConvertModeChangedHandler(long nModeIDs);
        public delegate void OnSettingEnabledChangedHandler(bool bSettingEnabled);
        /// <summary>
        /// Overall gadget state, written only by UpdateState; OnTimer reads it to decide whether to
        /// rotate the progress detail text.
        /// </summary>
        private enum eGadgetState { GS_IDLE, GS_PROGRESS, GS_ALERT, GS_PROGRESSALERT };
        /// <summary>
        /// Portal opening levels. SetPortalState relies on the declaration order PS_0 &lt; PS_50
        /// &lt; PS_100 to tell opening from closing.
        /// </summary>
        private enum ePortalState { PS_0, PS_50, PS_100 };
        /// <summary>
        /// Limits the direction SetPortalState may move: PAP_TOOPEN ignores requests that would
        /// close, PAP_TOCLOSE ignores requests that would open, and PAP_NOPATH allows both.
        /// </summary>
        private enum ePortalAniPath { PAP_TOOPEN, PAP_TOCLOSE, PAP_NOPATH };
        /// <summary>
        /// Selects which detail text the progress bar shows. PBS_INVALID means no run is displayed
        /// yet, and the first progress update switches it to PBS_FILECOUNT.
        /// </summary>
        private enum eProgressBarString { PBS_FILECOUNT, PBS_TIMELEFT, PBS_INVALID };

        /// <summary>
        /// Concrete engine object; DestroyAVCGadget releases it through its IFMiddleLayer
        /// interface.
        /// </summary>
        AVCMiddleLayer.CFMidLayer m_fMidLayer;
        /// <summary>
        /// Every engine call goes through this interface. InitBindObject also hands it to ModeList,
        /// so it must be set before that call.
        /// </summary>
        AVCMidLayerInterfacesLib.IFMiddleLayer m_ifMidLayer;
        /// <summary>
        /// True while files are dragged over the gadget; when neither progress nor an alert takes
        /// priority, UpdateState keeps the portal half open while it is set.
        /// </summary>
        bool bDragEnter;
        /// <summary>
        /// Reused across drops: it is created on the first drop and cleared at the start of each
        /// later one.
        /// </summary>
        ObservableCollection<string> listDragFiles;
        bool bPortalOpen;
        /// <summary>
        /// Tracks whether the looping portal storyboard is running, so SetPortalState starts and
        /// stops it only once.
        /// </summary>
        bool bPortalAnimationPlaying;
        /// <summary>
        /// Mirrors whether the alert storyboard is running. Begin_alert and Stop_alert keep it in
        /// step, and UpdateState reads it to choose the alert states.
        /// </summary>
        bool bAlertAnimationPlaying;
        /// <summary>
        /// Current portal level, PS_0 by default; it changes only at the end of SetPortalState.
        /// </summary>
        ePortalState PortalState;
        eGadgetState GadgetState;
        /// <summary>
        /// Binding object taken from the CLRDataBindClass resource; its ModeListBind carries most
        /// of the shared UI state.
        /// </summary>
        UIBind.DataBindClass m_DataBindObject;
        StringLoader m_stringloader;
        bool m_bInit;

        public event OnDeviceDisconnectHandler OnDeviceDisconnect;
        public event OnDeviceConnectHandler OnDeviceConnect;
        public event OnProgressHandler OnProgress;
        public event OnFinishedHandler OnFinished;
        public event OnErrorHandler OnError;
        public event OnEventHandler OnEvent;
        public event OnConvertModeChangedHandler OnConvertModeChanged;
        public event OnSettingEnabledChangedHandler OnSettingEnabledChanged;

        /// <summary>
        /// Raises OnSettingEnabledChanged. UpdateState calls it only when IsModeSwitchButtonEnable
        /// actually flips, so listeners see each transition once.
        /// </summary>
        private void FireSettingEnabledChanged(bool bSettingEnabled)
        {
            if (OnSettingEnabledChanged != null)
            {
                OnSettingEnabledChanged(
                    bSettingEnabled);
            }
        }
        nint _HostHandle;
        /// <summary>
        /// Native handle of the hosting window, zero until SetHostHandle is called. CreateMsg uses
        /// it as the owner of message boxes, and GetMouseButtonMessageHandle starts its window
        /// search from its root ancestor.
        /// </summary>
        public nint HostHandle
        {
            get { return _HostHandle; }
        }
		// 
        // This function sets the handle to the host ID.  This
        // is used for positioning the gadget directly without
        // IE.  We need the handle to position the window with
        // respect to the host window.  This would be the IE
        // window handle.
        //
        public void SetHostHandle(nint handle)
        {
            _HostHandle = handle;
        }

        /// <summary>
        /// Starts as PBS_INVALID so the first progress update begins with the file count;
        /// ShowProgressBar(false) puts it back for the next run.
        /// </summary>
        eProgressBarString ProgressBarString = eProgressBarString.PBS_INVALID;
        //
        // Constructor
        //
        public Canvas1()
        {
            // The XAML tree is built before the timer starts, so the named elements OnTimer uses
            // already exist when the first three-second tick is dispatched.
            InitializeComponent();
            CreateTimer1();
        }

        private void Canvas1_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Saved unfinished tasks are offered for resumption before the forwarding window is
            // looked up. RestartTask may wait on the user's answer, so mouse forwarding is set up
            // only after it returns.
            RestartTask();

            GetMouseButtonMessageHandle();
        }

        //=========IFMLEvents Host side===========//
        int m_fMidLayer_OnFMLError(int lErrCode)
        {
            // The UI reaction is queued asynchronously, so the OnError subscribers run first, on
            // the engine's calling thread. Their result, or 0 without subscribers, goes back to
            // the engine.
            MainThreadOnFMLError(lErrCode);
            return (int)(OnError?.Invoke(lErrCode) ?? 0);
        }

        void m_fMidLayer_OnFMLProgress(int dwMode, int lPercent, int nTotal, int nCurrent, int lTimeLeftSecond, string bszSrcFile, string bszDstFile)
        {
            // Every engine callback in this group follows the same pattern: queue the UI update
            // with BeginInvoke, then raise the COM event synchronously. The source and destination
            // file names reach only the UI handler, not OnProgress.
            MainThreadOnFMLProgress(dwMode, lPercent,  nTotal,  nCurrent, lTimeLeftSecond,  bszSrcFile,  bszDstFile);      
            OnProgress?.Invoke(dwMode, lPercent, nTotal, nCurrent, lTimeLeftSecond);
        }

        void m_fMidLayer_OnFMLDeviceDisconnect(string bszDeviceID)
        {
            MainThreadOnFMLDeviceDisconnect(bszDeviceID);
            OnDeviceDisconnect?.Invoke(bszDeviceID);
        }

        void m_fMidLayer_OnFMLDeviceConnect(string bszDeviceID)
        {
            MainThreadOnFMLDeviceConnect(bszDeviceID);
            OnDeviceConnect?.Invoke(bszDeviceID);
        }

        /// <summary>
        /// Whether a conversion run is active. It lives in ModeListBind so bindings can see it.
        /// Drop and resume set it before StartTasks, Stop and OnFMLFinished clear it, and
        /// OnFMLProgress ignores progress while it is false.
        /// </summary>
        private bool bProcess
        {
            get { return m_DataBindObject.ModeListBind.bProcess; }
            set { m_DataBindObject.ModeListBind.bProcess = value; }

        }

        void m_fMidLayer_OnFMLFinished(int lMode)
        {
            MainThreadOnFMLFinished(lMode);
            OnFinished?.Invoke(lMode);
        }

        /// <summary>
        /// Convert-mode and active-device changes have no direct COM event here;
        /// OnConvertModeChanged is raised later from the UI handlers, and only when the active mode
        /// really changes.
        /// </summary>
        void m_fMidLayer_OnFMLConvertModeChange(int lConvertMode)
        {
            MainThreadOnFMLConvertModeChange(lConvertMode);
        }

        void m_fMidLayer_OnFMLActiveDeviceChange(string bszDeviceID)
        {
            MainThreadOnFMLActiveDeviceChange(bszDeviceID);
        }
        //=========End of IFMLEvents Host side===========//

        /// <summary>
        /// Canvas Drag and drop event handling
        /// <param name="bDragEnter">Set to true when files dragged into gadget</param>
        /// </summary>
        /// 
        private void OnCanvasDragEnter(object sender, DragEventArgs e)
        {
            // Copy is offered only for file-drop data and any other format gets None, but the
            // portal opens halfway in both cases.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effects = DragDropEffects.Copy;
            }
            else
            {
                e.Effects = DragDropEffects.None;
            }

            bDragEnter = true;
            // PAP_TOOPEN lets a drag only open the portal. If a running conversion has it fully
            // open, the request for 50 is ignored and the portal is not closed.
            SetPortalState(ePortalState.PS_50, ePortalAniPath.PAP_TOOPEN);

        }

        private void OnCanvasDragLeave(object sender, DragEventArgs e)
        {
            // The flag is cleared before UpdateState so the portal falls back to whatever the
            // progress and alert state require.
            bDragEnter = false;
            UpdateState();
        }

        /// <summary>
        /// Adds every file directly inside strFolder, then descends into each subfolder. The tree
        /// is flattened depth-first, with a folder's own files ahead of its subfolders' files. If a
        /// folder cannot be read, GetFiles or GetDirectories throws and the exception leaves the
        /// drop handler.
        /// </summary>
        private void GetFileListbyFolder(string strFolder, ObservableCollection<string> listFiles)
        {
            DirectoryInfo di = new DirectoryInfo(strFolder);
            foreach (FileInfo fi in di.GetFiles())
            {
                FileInfo fileinfo = new FileInfo(fi.FullName);
                if ((fileinfo.Attributes & FileAttributes.Directory) == FileAttributes.Directory)
                {
                    GetFileListbyFolder(fileinfo.FullName, listFiles);
                }
                else
                {
                    listFiles.Add(fileinfo.FullName);
                }
            }
            foreach (System.IO.DirectoryInfo dir in di.GetDirectories())
            {
                System.IO.DirectoryInfo diTemp = new DirectoryInfo(dir.FullName);
                if ((diTemp.Attributes & FileAttributes.Directory) == FileAttributes.Directory)
                {
                    GetFileListbyFolder(diTemp.FullName, listFiles);
                }
                else
                {
                    listFiles.Add(diTemp.FullName);
                }
            }
        }

        /// <summary>
        /// Expands the dropped paths in drop order. A path whose attributes mark a directory is
        /// replaced by every file beneath it, and any other path is added as given. A drop of
        /// C:\a.avi and folder C:\v, holding x.avi and sub\y.avi, yields C:\a.avi, C:\v\x.avi,
        /// C:\v\sub\y.avi.
        /// </summary>
        private void GetWholeFileList(System.Array arList, ObservableCollection<string> listFiles)
        {
            for (int i = 0; i < arList.Length; i++)
            {
                System.IO.FileInfo fileinfo = new FileInfo(arList.GetValue(i).ToString());
                if ((fileinfo.Attributes & FileAttributes.Directory) == FileAttributes.Directory)
                {
                    GetFileListbyFolder(arList.GetValue(i).ToString(), listFiles);
                }
                else
                {
                    listFiles.Add(arList.GetValue(i).ToString());
                }
            }
        }

        private void OnCanvasDragDrop(object sender, DragEventArgs e)
        {
            // The list survives between drops and is cleared each time, so it holds only the files
            // of the latest drop.
            if (listDragFiles == null)
                listDragFiles = new ObservableCollection<string>();

            listDragFiles.Clear();

            // The drag is over, so the final UpdateState closes the portal unless progress or an
            // alert holds it open.
            bDragEnter = false;

            Array sa = (Array)e.Data.GetData(DataFormats.FileDrop);

            // GetData returns the dropped paths as an array. Without file-drop data it is null,
            // and only the state refresh runs.
            if (sa != null)
            {
                int j = 0;
                
                GetWholeFileList(sa, listDragFiles);
                // j counts the files handed to the engine and ends equal to listDragFiles.Count.
                // An empty expansion, such as a drop of only empty folders, therefore starts
                // nothing.
                for (; j < listDragFiles.Count; j++)
                {
                    m_ifMidLayer.AddConvertFile(listDragFiles[j]);
                }

                if (m_ifMidLayer != null && j > 0)
                {
                    // bProcess is set before StartTasks so OnFMLProgress does not discard the
                    // progress callbacks handled afterwards.
                    bProcess = true;
                    m_ifMidLayer.StartTasks();
                }
            }
            UpdateState();
        }

        public void CreateAVCGadget()
        {

        }

        //
        // Destroy AVCGadget, aka. release all interface with FML.
        //
        public void DestroyAVCGadget()
        {            
            // Destroy is called only when m_fMidLayer implements IFMiddleLayer. A null field or
            // another type skips the call, and the field is cleared either way.
            AVCMidLayerInterfacesLib.IFMiddleLayer ml = m_fMidLayer as AVCMidLayerInterfacesLib.IFMiddleLayer;
            if (ml != null)
            {
                ml.Destroy();
            }
            m_fMidLayer = null;
        }

        /// <summary>
        /// 
        /// NCD Interface;
        /// 
        /// COM interface API;
        /// 
        /// Get string from String resource file based on ID.
        /// </summary>
        /// <param name="ID">ID in string resource file</param>
        /// <returns></returns>
        public string LoadString(string ID)
        {
            // Resolves a key through the string loader. Keys such as Alert, GB or TimeLeftFormat
            // are looked up this way throughout the class, so m_stringloader must exist first.
            return m_stringloader.GetString(ID);
        }

        public string GetAudioProfileID()
        {
            return m_ifMidLayer.GetAudioProfileID();
        }

        public void SetAudioProfileID(string strProfileID)
        {
            m_ifMidLayer.SetAudioProfileID(strProfileID);
        }

        public string GetVideoProfileID()
        {
            return m_ifMidLayer.GetVideoProfileID();
        }

        public void SetVideoProfileID( string strProfileID)
        {
            m_ifMidLayer.SetVideoProfileID(strProfileID);
        }

        public void GetAllAudioFormat(out string[] aAudioFormat)
        {
            object tempAudioFormat = new object();
            // The engine fills an object by reference. The as-cast yields null when the result is
            // not a string array, so callers can receive null.
            m_ifMidLayer.GetAllAudioFormat(ref tempAudioFormat);
            aAudioFormat = tempAudioFormat as string[];
        }

        public void GetAudioFormat(out string strFormat)
        {
            // The out value starts as null and ends as whatever the engine writes back by
            // reference, so if the engine writes nothing the caller gets null. The other Get
            // wrappers below follow the same pattern.
            strFormat = null;
            m_ifMidLayer.GetCurrentAudioFormat(ref strFormat);
        }

        public void SetAudioFormat(long lID)
        {
            // The long ID is narrowed to int. In the default unchecked context, a value beyond the
            // int range keeps only its low 32 bits.
            m_ifMidLayer.SetAudioFormattoCurrentMode((int)lID);
        }

        public void GetAllVideoFormat(out string[] aVideoFormat)
        {
            object tempVideoFormat= new object();
            m_ifMidLayer.GetAllVideoFormat(ref tempVideoFormat);
            aVideoFormat = tempVideoFormat as string[];
        }

        public void GetVideoFormat(out string strFormat)
        {
            strFormat = null;
            m_ifMidLayer.GetCurrentVideoFormat(ref strFormat);
        }

        public void SetVideoFormat(long lID)
        {
            m_ifMidLayer.SetVideoFormattoCurrentMode((int)lID);
        }

        public void GetTargetFolderID(out string strFolderID)
        {
            strFolderID = null;
            m_ifMidLayer.GetTargetFolderID(ref strFolderID);
        }

        public void SetTargetFolderID(string strFolderID)
        {
            m_ifMidLayer.SetTargetFolderID(strFolderID);
        }

        public void GetAudioTargetFolderID(out string strFolderID)
        {
            strFolderID = null;
            m_ifMidLayer.GetAudioTargetFolderID(ref strFolderID);
        }

        public void SetAudioTargetFolderID(string strFolderID)
        {
            m_ifMidLayer.SetAudioTargetFolderID(strFolderID);
        }

        public void GetTargetFolder(out string strFolder)
        {
            strFolder = null;
            m_ifMidLayer.GetTargetFolder(ref strFolder);
        }

        public void SetTargetFolder(string strFolder)
        {
            m_ifMidLayer.SetTargetFolder(strFolder);

            // The bound target path is mirrored only for folder and device modes. Simple mode
            // shows a fixed destination name instead (see OnFMLFinished), and nothing is mirrored
            // when no mode is active.
            UIBind.ModeData md = m_DataBindObject.ModeListBind.GetActiveMode();

            if( md != null && md.Mode  != UIBind.eMode.M_SIMPLE )
                m_DataBindObject.ModeListBind.SetTargetPath(strFolder);
        }

        public void GetAudioTargetFolder(out string strFolder)
        {
            strFolder = null;
            m_ifMidLayer.GetAudioTargetFolder(ref strFolder);
        }

        public void SetAudioTargetFolder(string strFolder)
        {
            m_ifMidLayer.SetAudioTargetFolder(strFolder);

            UIBind.ModeData md = m_DataBindObject.ModeListBind.GetActiveMode();

            // Only device modes carry an audio target path, so for simple or folder modes only the
            // engine setting changes.
            UIBind.DeviceModeData dmd = md as UIBind.DeviceModeData;
            if (dmd != null)
            {
                dmd.AudioTargetPath = strFolder;
            }
        }

        public void GetTempFolder(out string strFolder)
        {
            strFolder = null;
            m_ifMidLayer.GetTempFolder(ref strFolder);
        }

        public void SetTempFolder(string strFolder)
        {
            m_ifMidLayer.SetTempFolder(strFolder);
        }

        public long AskForClose()
        {
            // Returns 0 unconditionally, whatever the current work state.
            return (long)0;
        }

        public long GetActiveModeID()
        {
            long lModeID = (long)0;
            // Maps the active mode to the numeric IDs that OnConvertModeChanged carries: simple 0,
            // folder 1, device 2. Any other mode also yields 0. GetActiveMode is dereferenced
            // directly, so an active mode must exist.
            switch( m_DataBindObject.ModeListBind.GetActiveMode().Mode)
            {
                case UIBind.eMode.M_SIMPLE:
                    lModeID = (long)0;
                    break;
                case UIBind.eMode.M_FOLDER:
                    lModeID = (long)1;
                    break;
                case UIBind.eMode.M_DEVICE:
                    lModeID = (long)2;
                    break;
            }

            return lModeID;
        }

        public void GetVideoExtraSettings(long lDeviceType, out long lScrAdapt, out long lCompatibility)
        {
            int lAdapt = 0, lCompat = 0;
            // The engine works with ints. The results are widened to long for the COM caller, and
            // SetVideoExtraSettings narrows the other way.
            m_ifMidLayer.GetVideoExtraSettings( (int)lDeviceType, ref lAdapt, ref lCompat);
            lScrAdapt = (long)lAdapt;
            lCompatibility = (long)lCompat;
        }

        public void SetVideoExtraSettings(long lDeviceType, long lScrAdapt, long lCompatibility)
        {
            m_ifMidLayer.SetVideoExtraSettings((int)lDeviceType, (int)lScrAdapt, (int)lCompatibility);
        }

        public string GetActiveModeStrID()
        {
            // Yields the active mode's DeviceID, or an empty string when no mode is active;
            // GetActiveModeFriendlyName does the same with the name.
            UIBind.ModeData md = m_DataBindObject.ModeListBind.GetActiveMode();
            if (md != null)
            {
                return md.DeviceID;
            }

            return "";
        }

        public string GetActiveModeFriendlyName()
        {
            UIBind.ModeData md = m_DataBindObject.ModeListBind.GetActiveMode();
            if( md != null )
            {
                return md.Name;
            }

            return "";
        }

        public void AlertMultiInstance()
        {
            // When InitBindObject has not yet run, the loader is created without an XML provider,
            // so this alert can appear before the gadget is initialised.
            if( m_stringloader == null)
                m_stringloader = new StringLoader(null);

            AVCGMsgBox.CAVCGadgetMsg msg = new AVCGMsgBox.CAVCGadgetMsg(AVCGMsgBox.AVCGMsgDesc.DESC_STRING, m_stringloader);
            msg.ShowMsgBox(LoadString("Alert"), LoadString("OnlyOneGadget"), AVCGMsgBox.AVCGButton.OK, AVCGMsgBox.AVCGMsgIcon.ICON_Exclamation);
        }

        /// <summary>
        /// Moves the aperture to level ps. Going from PS_100 to PS_0 plays the full close
        /// storyboard, and going from PS_0 to PS_50 plays the first half of the opening. If the
        /// path vetoes the move or the level is unchanged, the method returns without touching the
        /// looping animation or PortalState.
        /// </summary>
        private void SetPortalState(ePortalState ps, ePortalAniPath path)
        {
            if (PortalState == ps)
                return;

            // Because the enum is ordered, PortalState > ps means the aperture is closing.
            if (PortalState > ps)
            {
                if (path == ePortalAniPath.PAP_TOOPEN)
                    return;

                // play close animations
                if (PortalState == ePortalState.PS_100 && ps == ePortalState.PS_50)
                    Begin_closeAperture_100to50();
                if (PortalState == ePortalState.PS_50 && ps == ePortalState.PS_0)
                    Begin_closeAperture_50to0();
                if (PortalState == ePortalState.PS_100 && ps == ePortalState.PS_0)
                    Begin_closeAperture();
            }
            else if (PortalState < ps)
            {
                if (path == ePortalAniPath.PAP_TOCLOSE)
                    return;

                // play open animations
                if (PortalState == ePortalState.PS_0 && ps == ePortalState.PS_50)
                    Begin_openAperture_0to50();
                if (PortalState == ePortalState.PS_50 && ps == ePortalState.PS_100)
                    Begin_openAperture_50to100();
                if (PortalState == ePortalState.PS_0 && ps == ePortalState.PS_100)
                    Begin_openAperture();
            }

             // play/stop portal animation
            if (ps == ePortalState.PS_0)
            {
                // The looping portal storyboard runs at every level except PS_0. The flag stops it
                // from restarting when the level moves between PS_50 and PS_100.
                if (bPortalAnimationPlaying)
                {                    
                    Stop_portalAnimation();
                    bPortalAnimationPlaying = false;
                }
            }
            else
            {
                if (!bPortalAnimationPlaying)
                {
                    Begin_portalAnimation();
                    bPortalAnimationPlaying = true;
                }
            }

            // Recorded only after the storyboards are chosen, since that choice compares the old
            // and new levels.
            PortalState = ps;
        }

        private void Canvas1_PreviewDragOver(object sender, DragEventArgs e)
        {
            // Every drag-over is handled and reports all effects as allowed, whatever data is
            // being dragged.
            e.Effects = System.Windows.DragDropEffects.All;
            e.Handled = true;
        }

        /// <summary>
        /// Formats a size given in KB with two decimals and a localized unit. Values above 1048576
        /// KB are shown in GB, values above 1024 KB in MB, and the rest in KB, so exactly 1024
        /// stays 1024.00KB. Example: 1536 KB gives f = 1.5, 1.5 + 0.005 prints as 1.505, and
        /// cutting two digits after the point leaves 1.50MB.
        /// </summary>
        string GetStringFromKB(int nKB)
        {
            string strKB = "";
            string strNegative = "";

            string strTemp = null;
            string strSize = null;

            // The sign is kept apart and re-attached at the end so the unit thresholds compare
            // magnitudes. For example, -2048 becomes -2.00MB.
            if (nKB < 0)
            {
                strNegative = "-";
                nKB = -nKB;
            }

            float f;

            if (nKB > 1024)
            {
                if (nKB > 1048576)
                {
                    f = nKB / (1024 * 1024.0f);
                    strSize = LoadString("GB");
                }
                else
                {
                    f = nKB / 1024.0f;
                    strSize = LoadString("MB");
                }
            }
            else
            {
                f = nKB;
                strSize = LoadString("KB");
            }

            // Adding 0.005 before truncating rounds to the nearest hundredth. For example, 1.996
            // becomes 2.001 and is cut to 2.00.
            strTemp = Convert.ToString(f + 0.005);

            //
            // Get first two digitals in f
            //
            int fIndex = strTemp.IndexOf('.');

            // if there is a pont
            if (fIndex >= 0)
            {
                // Keeps the point plus two digits. The cut happens only when the string contains a
                // period, and it is clamped to the string length so a short result is not overrun.
                fIndex = fIndex + 3;

                if (fIndex > strTemp.Length)
                {
                    fIndex = strTemp.Length;
                }

                strTemp = strTemp.Substring(0, fIndex);
            }
            
            strKB = strNegative + strTemp + strSize;

            return strKB;
        }

        // device diskDevice, int availableSpaceKB, int neededSpaceKB
        private void m_fMidLayer_OnFMLNotEnoughSpace(string bszDeviceName, int lAvailableSpaceKB, int lNeededSpaceKBKB)
        {
            // Shows the engine's space shortage at once. A negative size counts as unknown and is
            // shown with the localized Unknown text instead of a number.
            string strUnknownString = LoadString("Unknown");
            string strAvailSapce = strUnknownString;
            string strNeedSpace = strUnknownString;

            if (lAvailableSpaceKB >= 0)
                strAvailSapce = GetStringFromKB( lAvailableSpaceKB );

            if (lNeededSpaceKBKB >= 0)
                strNeedSpace = GetStringFromKB( lNeededSpaceKBKB );

            string strContent = LoadString("Message_NotEnoughSpace_0") + "\n"
                + LoadString("Message_NotEnoughSpace_1") + " " + bszDeviceName + "\n"
                + LoadString("Message_NotEnoughSpace_2") + " " + strAvailSapce + "\n"
                + LoadString("Message_NotEnoughSpace_3") + " " + strNeedSpace;

            ShowMsgBox("Alert",
                strContent,
                AVCGMsgBox.AVCGButton.OK, AVCGMsgBox.AVCGMsgIcon.ICON_Exclamation, eMessageShowWay.MSW_IMMEDIATE, AVCMessages.eAVCMessage.AVCM_NotEnoughSpace);
        }

        //
        // Stop convert and notify FML about it.
        //
        public void Stop(bool bDeleteFile, bool bDeleteSaveFile)
        {
            // Does nothing unless a run is active. Because bProcess is cleared before StopTasks,
            // the later OnFMLFinished skips the finished text and leaves the caller's cancel text
            // in place.
            if (bProcess == false)
                return;

            bProcess = false;

            m_ifMidLayer.StopTasks(bDeleteFile, bDeleteSaveFile, false);
        }

        public void SetFocus()
        {
            LayoutRoot.Focus();
        }

        public void MainFlash()
        {
            Begin_MainFlash();
        }

        public bool IsSettingEnabled()
        {
            return m_DataBindObject.ModeListBind.IsModeSwitchButtonEnable;
        }

        public bool GetAudioIsFixed()
        {
            return m_DataBindObject.ModeListBind.AudioIsFixed;
        }
        public bool GetVideoIsFixed()
        {
            return m_DataBindObject.ModeListBind.VideoIsFixed;
        }

        public void RefreshUI()
        {
            // This is ued only for WPF version.
            this.Visibility = Visibility.Hidden;
            // Both assignments happen within one call, so the visibility ends where it started.
            this.Visibility = Visibility.Visible;
        }
        #endregion

        #region Private Methods

        //--------------------------//
        //
        // Init part
        //
        private void InitBindObject()
        {
            // Strings come from the xmlLocalString XmlDataProvider resource. FindResource throws
            // if the key is missing, and the as-cast gives null if the resource has another type.
            m_stringloader = new StringLoader(FindResource("xmlLocalString") as XmlDataProvider);

            // The binding object is the instance the XAML ObjectDataProvider created, so UI
            // bindings and code share it. A new ModeList built on m_ifMidLayer replaces its
            // ModeListBind.
            m_DataBindObject = (UIBind.DataBindClass)(this.Resources["CLRDataBindClass"] as ObjectDataProvider).Data;
            m_DataBindObject.ModeListBind = new UIBind.ModeList(m_ifMidLayer, m_stringloader);
            
        }

        //===========FMLEvents handler=========//
        void MainThreadOnFMLError(int lErrCode)
        {
            // BeginInvoke at Send priority puts the handler ahead of other pending dispatcher
            // work, but it still returns before the handler runs. Each MainThread method uses this
            // to move an engine callback onto the UI thread.
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Send, new OnMainThreadOnFMLErrorDelegate(OnFMLError),
                            lErrCode);  
        }

        delegate void OnMainThreadOnFMLErrorDelegate(int lErrCode);
        void OnFMLError(int lErrCode)
        { 
            // The engine error code is read directly as an eAVCMessage value. Codes without a
            // case, including AVCM_Unknown_Null, show the generic unknown-error box.
            eAVCMessage type = (eAVCMessage)lErrCode;
            switch (type)
            {
                case eAVCMessage.AVCM_DeivceDisconnect:
                    Handle_AVCM_DeivceDisconnect();
                    break;
                case eAVCMessage.AVCM_CannotWriteDevice:
                    Handle_AVCM_CannotWriteDevice();
                    break;
                case eAVCMessage.AVCM_ConvertError:
                    Handle_AVCM_ConvertError();
                    break;
                case eAVCMessage.AVCM_NotSupportedFileList:
                    Handle_AVCM_NotSupportedFileList();
                    break;
                case eAVCMessage.AVCM_NotEnoughSpace:
                    Handle_AVCM_NotEnoughSpace();
                    break;
                case eAVCMessage.AVCM_OutOfSpace:
                    Handle_AVCM_OutOfSpace();
                    break;
                case eAVCMessage.AVCM_SpecialFileProcessFail:
                    Handle_AVCM_SpecialFileProcessFail();
                    break;
                case eAVCMessage.AVCM_TransferError:
                    Handle_AVCM_TransferError();
                    break;
                case eAVCMessage.AVCM_WaitForDeivceToTransfer:
                    Handle_AVCM_WaitForDeivceToTransfer();
                    break;
                case eAVCMessage.AVCM_CannotWriteTempFolder:
                    Handle_AVCM_CannotWriteTempFolder();
                    break;
                case eAVCMessage.AVCM_Unknown_Null:
                default:
                    Handle_AVCM_Unknown_Null();
                    break;
            };
        }
        void Handle_AVCM_DeivceDisconnect()
        {
            // The active mode's name fills the placeholder. Retry restarts the queued tasks, OK
            // stops them with all three StopTasks flags set, and any other result does nothing.
            AVCGMsgBox.AVCGButton button = ShowMsgBox("Alert",
                     String.Format(LoadString("Message_DeivceDisconnect"), m_DataBindObject.ModeListBind.GetActiveMode().Name),
                    AVCGMsgBox.AVCGButton.OK | AVCGMsgBox.AVCGButton.Retry,
                    AVCGMsgBox.AVCGMsgIcon.ICON_Exclamation, eMessageShowWay.MSW_IMMEDIATE, eAVCMessage.AVCM_DeivceDisconnect);

            switch (button)
            {
                case AVCGMsgBox.AVCGButton.Retry:
                    m_ifMidLayer.StartTasks();
                    break;
                case AVCGMsgBox.AVCGButton.OK:
                    m_ifMidLayer.StopTasks(true, true, true);
                    break;
            };
        }

        void Handle_AVCM_CannotWriteDevice()
        {
            string strTargetFolder;
            // The current engine target folder fills the message placeholder.
            GetTargetFolder(out strTargetFolder);

            ShowMsgBox("Alert",
                String.Format(LoadString("Message_CannotWriteDevice"), strTargetFolder),
                AVCGMsgBox.AVCGButton.OK, AVCGMsgBox.AVCGMsgIcon.ICON_Exclamation, eMessageShowWay.MSW_IMMEDIATE, eAVCMessage.AVCM_CannotWriteDevice);
        }

        void Handle_AVCM_ConvertError()
        {
            object sLastProcessedFile = null;
            object sTargetFileListWhichMayBeBroken = null;
            object sNotConvertYetInvalidFileList = null;

            // The engine reports three lists by reference; this handler uses only the third, the
            // files not yet converted that are invalid.
            m_ifMidLayer.GetFinishedStatus(ref sLastProcessedFile, ref sTargetFileListWhichMayBeBroken, ref sNotConvertYetInvalidFileList);

            Array strArray_sNotConvertYetInvalidFileList = sNotConvertYetInvalidFileList as Array;
            if (strArray_sNotConvertYetInvalidFileList != null)
            {
                // If an error of this type is already queued it is reused, so repeated reports
                // append their file names to one list-box message instead of creating a new one
                // each time.
                AVCMessage AVCM_ConvertError_msg = m_DataBindObject.ModeListBind.FindMsgByType(eAVCMessage.AVCM_ConvertError);
                if (AVCM_ConvertError_msg == null)
                {
                    AVCM_ConvertError_msg = CreateMsg(LoadString("Message_InvalidConvertFileList"), null,
                            AVCGMsgBox.AVCGButton.OK, AVCGMsgBox.AVCGMsgIcon.ICON_Exclamation, AVCGMsgBox.AVCGMsgDesc.DESC_LISTBOX, eAVCMessage.AVCM_ConvertError);
                }

                if (AVCM_ConvertError_msg != null && AVCM_ConvertError_msg.MsgBox != null)
                {
                    for (int i = 0; i < strArray_sNotConvertYetInvalidFileList.Length; i++)
                    {
                        // Only the file name is listed, without its folder. An element that is not
                        // a string would throw at the cast.
                        AVCM_ConvertError_msg.MsgBox.DescListbox.Items.Add(RemovePath((string)strArray_sNotConvertYetInvalidFileList.GetValue(i)));
                    }

                    // MSW_ADDTOLIST makes ShowMsgBox start the alert animation instead of showing
                    // the box at once.
                    ShowMsgBox(AVCM_ConvertError_msg, eMessageShowWay.MSW_ADDTOLIST);
                }
            }
        }

        void Handle_AVCM_NotSupportedFileList()
        {
            object sLastProcessedFile = null;
            object sTargetFileListWhichMayBeBroken = null;
            object sNotConvertYetInvalidFileList = null;

            // Same flow as Handle_AVCM_ConvertError but with its own message type and text, so
            // unsupported files and failed conversions collect in separate lists.
            m_ifMidLayer.GetFinishedStatus(ref sLastProcessedFile, ref sTargetFileListWhichMayBeBroken, ref sNotConvertYetInvalidFileList);

            Array strArray_sNotConvertYetInvalidFileList = sNotConvertYetInvalidFileList as Array;
            if (strArray_sNotConvertYetInvalidFileList != null)
            {
                AVCMessage AVCM_NotSupportedFileList_msg = m_DataBindObject.ModeListBind.FindMsgByType(eAVCMessage.AVCM_NotSupportedFileList);
                if (AVCM_NotSupportedFileList_msg == null)
                {
                    AVCM_NotSupportedFileList_msg = CreateMsg(LoadString("Message_InvalidFileList"), null,
                            AVCGMsgBox.AVCGButton.OK, AVCGMsgBox.AVCGMsgIcon.ICON_Exclamation, AVCGMsgBox.AVCGMsgDesc.DESC_LISTBOX, eAVCMessage.AVCM_NotSupportedFileList);
                }

                if (AVCM_NotSupportedFileList_msg != null && AVCM_NotSupportedFileList_msg.MsgBox != null)
                {
                    for (int i = 0; i < strArray_sNotConvertYetInvalidFileList.Length; i++)
                    {
                        AVCM_NotSupportedFileList_msg.MsgBox.DescListbox.Items.Add(RemovePath((string)strArray_sNotConvertYetInvalidFileList.GetValue(i)));
                    }

                    ShowMsgBox(AVCM_NotSupportedFileList_msg, eMessageShowWay.MSW_ADDTOLIST);
                }
            }
        }

        void Handle_AVCM_NotEnoughSpace()
        {
            // This path has no device name or size values, so the fixed labels DeviceName, Space
            // available and Space needed fill the lines; m_fMidLayer_OnFMLNotEnoughSpace is the
            // path that shows real values.
            ShowMsgBox("Alert",
                LoadString("Message_NotEnoughSpace_0") + "\n" + LoadString("Message_NotEnoughSpace_1") + "DeviceName\n" + LoadString("Message_NotEnoughSpace_2") + "Space available\n" + LoadString("Message_NotEnoughSpace_3") + "Space needed",
                AVCGMsgBox.AVCGButton.OK, AVCGMsgBox.AVCGMsgIcon.ICON_Exclamation, eMessageShowWay.MSW_IMMEDIATE, eAVCMessage.AVCM_NotEnoughSpace);  
        }

        void Handle_AVCM_OutOfSpace()
        {
            AVCGMsgBox.AVCGButton button = ShowMsgBox("Alert",
                LoadString("Message_OutOfSpace_0") + m_DataBindObject.ModeListBind.GetActiveMode().Name + LoadString("Message_OutOfSpace_1"),
                AVCGMsgBox.AVCGButton.Close | AVCGMsgBox.AVCGButton.Retry, AVCGMsgBox.AVCGMsgIcon.ICON_Exclamation, eMessageShowWay.MSW_IMMEDIATE, eAVCMessage.AVCM_OutOfSpace);

            // Retry asks the engine to run the transfer step again with StartTransferAV; Close
            // stops all tasks.
            switch (button)
            {
                case AVCGMsgBox.AVCGButton.Retry:
                    m_ifMidLayer.StartTransferAV();
                    break;
                case AVCGMsgBox.AVCGButton.Close:
                    m_ifMidLayer.StopTasks(true, true, true);
                    break;
            };
        }

        void Handle_AVCM_SpecialFileProcessFail()
        {
            AVCGMsgBox.AVCGButton button = ShowMsgBox("Alert",
                String.Format(LoadString("SpecialFileProcessFail"), "FileName"), AVCGMsgBox.AVCGButton.Ignore | AVCGMsgBox.AVCGButton.IgnoreAll | AVCGMsgBox.AVCGButton.Retry | AVCGMsgBox.AVCGButton.Abort, AVCGMsgBox.AVCGMsgIcon.ICON_Exclamation,
                      eMessageShowWay.MSW_IMMEDIATE, eAVCMessage.AVCM_SpecialFileProcessFail);

            switch (button)
            {
                case AVCGMsgBox.AVCGButton.Ignore:
                    break;
                case AVCGMsgBox.AVCGButton.IgnoreAll:
                    break;
                case AVCGMsgBox.AVCGButton.Retry:
                    break;
                case AVCGMsgBox.AVCGButton.Abort:
                    break;
            };
        }

        void Handle_AVCM_TransferError()
        {
            object sLastProcessedFile = null;
            object sTargetFileListWhichMayBeBroken = null;
            object sNotConvertYetInvalidFileList = null;
            m_ifMidLayer.GetFinishedStatus(ref sLastProcessedFile, ref sTargetFileListWhichMayBeBroken, ref sNotConvertYetInvalidFileList);

            // Transfer errors list the second array, the target files that may be broken, rather
            // than the list of files not converted.
            Array strArray_sTargetFileListWhichMayBeBroken = sTargetFileListWhichMayBeBroken as Array;
            if (strArray_sTargetFileListWhichMayBeBroken != null)
            {
                AVCMessage AVCM_TransferError_msg = m_DataBindObject.ModeListBind.FindMsgByType(eAVCMessage.AVCM_TransferError);
                if (AVCM_TransferError_msg == null)
                {
                    AVCM_TransferError_msg = CreateMsg(LoadString("Message_InvalidTransferFileList"), null,
                            AVCGMsgBox.AVCGButton.OK, AVCGMsgBox.AVCGMsgIcon.ICON_Exclamation, AVCGMsgBox.AVCGMsgDesc.DESC_LISTBOX, eAVCMessage.AVCM_TransferError);
                }

                if (AVCM_TransferError_msg != null && AVCM_TransferError_msg.MsgBox != null)
                {
                    for (int i = 0; i < strArray_sTargetFileListWhichMayBeBroken.Length; i++)
                    {
                        AVCM_TransferError_msg.MsgBox.DescListbox.Items.Add(RemovePath((string)strArray_sTargetFileListWhichMayBeBroken.GetValue(i)));
                    }

                    ShowMsgBox(AVCM_TransferError_msg, eMessageShowWay.MSW_ADDTOLIST);
                }
            }
        }

        void Handle_AVCM_WaitForDeivceToTransfer()
        {
            AVCGMsgBox.AVCGButton button = ShowMsgBox("Alert",
                String.Format(LoadString("Message_WaitForDeivceToTransfer"), m_DataBindObject.ModeListBind.GetActiveMode().Name), AVCGMsgBox.AVCGButton.Transfer_Now | AVCGMsgBox.AVCGButton.Cancel_Transfer,
                      AVCGMsgBox.AVCGMsgIcon.ICON_Exclamation, eMessageShowWay.MSW_IMMEDIATE, eAVCMessage.AVCM_WaitForDeivceToTransfer);

            // Transfer_Now restarts the tasks; Cancel_Transfer stops them with all three flags
            // set.
            switch (button)
            {
                case AVCGMsgBox.AVCGButton.Transfer_Now:
                    m_ifMidLayer.StartTasks();
                    break;
                case AVCGMsgBox.AVCGButton.Cancel_Transfer:
                    m_ifMidLayer.StopTasks(true, true, true);
                    break;
            };
        }

        void Handle_AVCM_CannotWriteTempFolder()
        {
            string strTargetFolder;
            // The temporary folder, not the target folder, fills the placeholder.
            GetTempFolder(out strTargetFolder);
            ShowMsgBox("Alert",
                String.Format(LoadString("Message_CannotWriteTempFolder"), strTargetFolder),
                AVCGMsgBox.AVCGButton.OK, AVCGMsgBox.AVCGMsgIcon.ICON_Exclamation, eMessageShowWay.MSW_IMMEDIATE, eAVCMessage.AVCM_CannotWriteTempFolder);
        }

        void Handle_AVCM_Unknown_Null()
        {
            ShowMsgBox("Alert",
                LoadString("Message_Unknown"),
                AVCGMsgBox.AVCGButton.OK, AVCGMsgBox.AVCGMsgIcon.ICON_Exclamation, eMessageShowWay.MSW_IMMEDIATE, eAVCMessage.AVCM_Unknown_Null);
        }

        void MainThreadOnFMLProgress(int dwMode, int lPercent, int nTotal, int nCurrent, int lTimeLeftSecond, string bszSrcFile, string bszDstFile)
        {
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Send, new OnMainThreadOnFMLProgressDelegate(OnFMLProgress),
                            dwMode, lPercent, nTotal, nCurrent, lTimeLeftSecond, bszSrcFile, bszDstFile);   
        }

        delegate void OnMainThreadOnFMLProgressDelegate(int dwMode, int lPercent, int nTotal, int nCurrent, int lTimeLeftSecond, string bszSrcFile, string bszDstFile);
        void OnFMLProgress(int dwMode, int lPercent, int nTotal, int nCurrent, int lTimeLeftSecond, string bszSrcFile, string bszDstFile)
        {
            // Mode 1 is treated as conversion, and every other mode value is shown as transfer.
            if (dwMode == 1 /* FMLM_CONVERT */)
            {
                m_DataBindObject.ModeListBind.WorkState = UIBind.ModeList.eWorkState.WS_CONVERT;
            }
            else
            {
                m_DataBindObject.ModeListBind.WorkState = UIBind.ModeList.eWorkState.WS_TRANSFER;
            }

            // The work state is updated even when no run is active, but the bar moves only while
            // bProcess is true.
            if (bProcess)
            {
                UpdateProgressBar(lPercent, nTotal, nCurrent, lTimeLeftSecond, bszSrcFile, bszDstFile);
            }
        }

        void MainThreadOnFMLFinished(int lMode)
        {
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Send, new OnMainThreadOnFMLFinishedDelegate(OnFMLFinished),
                            lMode); 
        }

        delegate void OnMainThreadOnFMLFinishedDelegate(int lMode);
        void OnFMLFinished(int lMode)
        {
            // After a run, simple mode's destination text goes back to the generic DestinationName
            // string.
            m_DataBindObject.ModeListBind.WorkState = UIBind.ModeList.eWorkState.WS_IDLE;
            UIBind.ModeData md = m_DataBindObject.ModeListBind.GetActiveMode();
            if (md != null && md.Mode == UIBind.eMode.M_SIMPLE)
                m_DataBindObject.ModeListBind.SetTargetPath(LoadString("DestinationName"));

            // A run stopped through Stop has already cleared bProcess, so the finished text is
            // shown only for a run that is still marked active when the engine reports completion.
            if (bProcess == true)
            {
                bProcess = false;
                m_DataBindObject.ModeListBind.IsDestinationNameBePath = false;
                m_DataBindObject.ModeListBind.DestinationName = LoadString("ConnvertFinish");
            }

            // Hiding the bar resets the detail rotation to PBS_INVALID. Through UpdateState it
            // also re-enables mode switching and lowers the portal.
            ShowProgressBar(false);
        }

        void MainThreadOnFMLDeviceDisconnect(string bszDeviceID)
        {
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Send, new OnMainThreadOnFMLDeviceDisconnectDelegate(OnFMLDeviceDisconnect),
                            bszDeviceID); 
        }

        delegate void OnMainThreadOnFMLDeviceDisconnectDelegate(string bszDeviceID);
        void OnFMLDeviceDisconnect(string bszDeviceID)
        {
            // Only a device-mode entry with this ID is marked disconnected; an unknown ID changes
            // nothing.
            UIBind.ModeData data = m_DataBindObject.ModeListBind.FindModeBystrID(bszDeviceID, eMode.M_DEVICE, eDeviceType.DT_INVALID);
            if (data != null)
            {
                data.ModeState = eModeState.MS_DISCONNECT;
            }
        }

        void MainThreadOnFMLDeviceConnect(string bszDeviceID)
        {
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Send, new OnMainThreadOnFMLDeviceConnectDelegate(OnFMLDeviceConnect),
                            bszDeviceID); 
        }

        delegate void OnMainThreadOnFMLDeviceConnectDelegate(string bszDeviceID);
        void OnFMLDeviceConnect(string bszDeviceID)
        {
            // A connection refreshes the whole mode list instead of updating one entry.
            m_DataBindObject.ModeListBind.UpdateMode();
        }

        delegate void OnMainThreadOnTimerDelegate();
        void MainThreadOnTimer()
        {
            // Called from the timer's worker thread; the rotation itself runs on the UI thread.
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Send, new OnMainThreadOnTimerDelegate(OnTimer));   
        }

        delegate void OnMainThreadOnFMLConvertModeChangeDelegate(int lConvertMode);
        void MainThreadOnFMLConvertModeChange(int lConvertMode)
        {
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Send, new OnMainThreadOnFMLConvertModeChangeDelegate(OnFMLConvertModeChange),
                            lConvertMode); 
        }

        void OnFMLConvertModeChange(int lConvertMode)
        {
            AVCMidLayerInterfacesLib.FML_MODE convertMode = (AVCMidLayerInterfacesLib.FML_MODE)lConvertMode;
            UIBind.ModeData pOldActiveData = m_DataBindObject.ModeListBind.GetActiveMode();
            bool bSwitchTo = false;

            // Only FMLM_SIMPLE and FMLM_MORE are mapped, to the simple and folder entries. Any
            // other value leaves bSwitchTo false, and nothing further happens.
            switch (convertMode)
            {
                case AVCMidLayerInterfacesLib.FML_MODE.FMLM_SIMPLE:
                    bSwitchTo = m_DataBindObject.ModeListBind.SetUIActiveModeByModeID(m_DataBindObject.ModeListBind.SimpleModeID, eMode.M_SIMPLE, eDeviceType.DT_INVALID);
                    break;
                case AVCMidLayerInterfacesLib.FML_MODE.FMLM_MORE:
                    bSwitchTo = m_DataBindObject.ModeListBind.SetUIActiveModeByModeID(m_DataBindObject.ModeListBind.FolderModeID, eMode.M_FOLDER, eDeviceType.DT_INVALID);
                    break;
            }

            UIBind.ModeData pNewActiveData = m_DataBindObject.ModeListBind.GetActiveMode();
            // Messages are cleared only when the active entry actually changes. The event also
            // requires a change of mode kind, so this path raises nothing when switching between
            // entries of the same kind.
            if (bSwitchTo && pNewActiveData != pOldActiveData )
            {
                ClearMsgBox();

                // fire event
                if (OnConvertModeChanged != null && pNewActiveData != null)
                    {
                        if (pOldActiveData == null || pNewActiveData.Mode != pOldActiveData.Mode)
                        {
                            OnConvertModeChanged(GetActiveModeID());
                        }
                    }
            }
        }

        void MainThreadOnFMLActiveDeviceChange(string bszDeviceID)
        {
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Send, new OnMainThreadOnFMLActiveDeviceChangeDelegate(OnFMLActiveDeviceChange),
                            bszDeviceID); 
        }

        delegate void OnMainThreadOnFMLActiveDeviceChangeDelegate(string bszDeviceID);
        void OnFMLActiveDeviceChange(string bszDeviceID)
        {
            UIBind.ModeData pOldActiveData = m_DataBindObject.ModeListBind.GetActiveMode();
            bool bSwitchTo = false;

            // The device ID selects the device-mode entry to activate.
            bSwitchTo = m_DataBindObject.ModeListBind.SetUIActiveModeByModeID(bszDeviceID, eMode.M_DEVICE, eDeviceType.DT_INVALID);

            UIBind.ModeData pNewActiveData = m_DataBindObject.ModeListBind.GetActiveMode();

            // fire event
            if (OnConvertModeChanged != null)
            {
                // Unlike the convert-mode path, this also fires for a switch between two entries
                // of the same kind when their ModeIDs differ, for example from one device to
                // another.
                if (bSwitchTo && pNewActiveData != pOldActiveData && (pNewActiveData != null))
                    if (pOldActiveData == null || pNewActiveData.Mode != pOldActiveData.Mode
                        || pNewActiveData.Mode == pOldActiveData.Mode && pNewActiveData.ModeID != pOldActiveData.ModeID)
                    {
                        OnConvertModeChanged(GetActiveModeID());
                    }
            }
        }
        //===========End of FMLEvents handler=========//

        

        //
        // Timmer event handler
        //
        void OnTimer()
        {
            // Runs every three seconds and does nothing outside the progress states. While
            // progress is shown it alternates the detail text: PBS_FILECOUNT switches to time
            // left, and any other value, including PBS_INVALID, switches to the file count.
            if (  GadgetState == eGadgetState.GS_PROGRESS
                || GadgetState == eGadgetState.GS_PROGRESSALERT)
            {
                if (ProgressBarString == eProgressBarString.PBS_FILECOUNT)
                {
                    m_DataBindObject.ModeListBind.ProgressDetail = m_DataBindObject.ModeListBind.ProgressTimeLeft;
                    progressBar.CountString = m_DataBindObject.ModeListBind.ProgressDetail;
                    ProgressBarString = eProgressBarString.PBS_TIMELEFT;
                }
                else
                {
                    ProgressBarString = eProgressBarString.PBS_FILECOUNT;
                    m_DataBindObject.ModeListBind.ProgressDetail = m_DataBindObject.ModeListBind.ProgressFileCount;
                    progressBar.CountString = m_DataBindObject.ModeListBind.ProgressDetail;
                }
            }
        }

        /// <summary>
        /// Picks the largest non-zero unit and shows its count plus one. For example, 3700 s holds
        /// 1 hour and shows 2 hours, 90 s shows 2 minutes, 45 s shows 46 seconds, and 0 s shows 1
        /// second. Negative input gives negative parts and falls through to the seconds branch.
        /// </summary>
        string SecondToString(int second)
        {
            string strRet;
            int hour = 0, minute = 0;
            int reminder = 0;

            reminder = second;
            hour = reminder / 3600;
            reminder = reminder - (hour * 3600);
            minute = reminder / 60; ;
            reminder = reminder - (minute * 60);

            if (hour > 0)
            {
                strRet = String.Format(LoadString("TimeLeftFormat"), hour + 1, LoadString("Hour"));
            }
            else if (minute > 0)
            {
                strRet = String.Format(LoadString("TimeLeftFormat"), minute + 1, LoadString("Minute"));
            }
            else
            {
                strRet = String.Format(LoadString("TimeLeftFormat"), reminder + 1, LoadString("Second"));
            }

            return strRet;
        }

        //
        // Update progress.  This is a delegate
        //
        void UpdateProgressBar(int lPercent, int nTotal, int nCurrent, int lTimeLeftSecond, string bszSrcFile, string bszDstFile)
        {
            // The first update of a run shows the bar and drops queued messages. For non-simple
            // modes it also shows the engine target folder as the destination path.
            UIBind.ModeData md = m_DataBindObject.ModeListBind.GetActiveMode();
            if (IsShowProgressBar() == false)
            {
                ShowProgressBar(true);
                ClearMsgBox();
                string strFolder = null;
                m_ifMidLayer.GetTargetFolder(ref strFolder);

                // Progressbar will display targetfolder in path if mode is equate to one of the Folder, Hidden and Device
                if( md == null || md.Mode != UIBind.eMode.M_SIMPLE )
                {
                    m_DataBindObject.ModeListBind.IsDestinationNameBePath = true;
                    m_DataBindObject.ModeListBind.SetTargetPath(strFolder);
                }  
            }

            // Progressbar will not display full path if mode is equate to Folder
            // Instead, it will display connvert folder and relative path following
            if (md != null && md.Mode == UIBind.eMode.M_SIMPLE && null != bszDstFile)
            {
                string strFolder = null;
                m_ifMidLayer.GetTargetFolder(ref strFolder);

                // In simple mode, every update shows the current destination file. Slashes become
                // backslashes, and a case-insensitive match of the target-folder prefix is
                // rewritten with the folder's own spelling, so folder C:\Out and destination
                // c:/out/a.wmv give C:\Out\a.wmv.
                bszDstFile = bszDstFile.Replace('/', '\\');
                // The prefix check requires the destination to be strictly longer than the folder;
                // an equal or shorter path is shown only normalized.
                if (strFolder.Length < bszDstFile.Length)
                {
                    string strHead = bszDstFile.Substring(0, strFolder.Length);
                    if (string.Compare(strFolder, strHead, true) == 0)
                    {
                        bszDstFile = strFolder + bszDstFile.Substring(strFolder.Length);
                    }
                }
                m_DataBindObject.ModeListBind.IsDestinationNameBePath = true;
                m_DataBindObject.ModeListBind.SetTargetPath(bszDstFile);
            }
            // Both detail strings are refreshed on every update, so the timer can swap between
            // them without waiting for the engine.
            m_DataBindObject.ModeListBind.ProgressTimeLeft = SecondToString(lTimeLeftSecond);
            m_DataBindObject.ModeListBind.ProgressFileCount = String.Format(LoadString("ProgressFileCountFormat"),nCurrent, nTotal);

            // The engine's integer percentage is stored as decimal for the bound ProgressPercent.
            m_DataBindObject.ModeListBind.ProgressPercent = (decimal)lPercent;

            {
                // The text currently selected by the timer is shown immediately, and the first
                // update of a run switches PBS_INVALID to the file count.
                switch( ProgressBarString )
                {
                    case eProgressBarString.PBS_INVALID:
                        ProgressBarString = eProgressBarString.PBS_FILECOUNT;
                        m_DataBindObject.ModeListBind.ProgressDetail = m_DataBindObject.ModeListBind.ProgressFileCount;
                        break;
                    
                    case eProgressBarString.PBS_FILECOUNT:
                        m_DataBindObject.ModeListBind.ProgressDetail = m_DataBindObject.ModeListBind.ProgressFileCount;
                       break;
                    
                    case eProgressBarString.PBS_TIMELEFT:
                        m_DataBindObject.ModeListBind.ProgressDetail = m_DataBindObject.ModeListBind.ProgressTimeLeft;
                       break;
                }

                 progressBar.CountString = m_DataBindObject.ModeListBind.ProgressDetail;
            }

            
            // If progressbar value is 100 or 0, 
            // Pattern: 0 to 100, timer has eventually changed CountString into TimeLeft  (Problem 1)
            // Pattern: 0 to 100, progressbar need detail string to display immediately. (Problem 2)
            // Solution: To be consistant, changing String diretly when  playing with 100 or 0 progressbar value
            if (ProgressBarString == eProgressBarString.PBS_INVALID)
            {
                ProgressBarString = eProgressBarString.PBS_FILECOUNT;
                m_DataBindObject.ModeListBind.ProgressDetail = m_DataBindObject.ModeListBind.ProgressFileCount;
                progressBar.CountString = m_DataBindObject.ModeListBind.ProgressDetail;
            }
        }

        //
        // Show or hide alert.
        //
        private void ShowAlert(bool bShow)
        {
            // Returns early when the animation already matches the request. Otherwise the
            // storyboard change is followed by UpdateState, so the portal and gadget state reflect
            // the alert.
            if (bAlertAnimationPlaying == bShow)
                return;

            if (bShow)
                Begin_alert();
            else
                Stop_alert();

            UpdateState();                
        }

        private bool IsShowProgressBar()
        {
            if (m_DataBindObject.ModeListBind.ProgressBarVisible == Visibility.Visible)
            {
                return true;
            }
            
            return false;
        }

        //
        // Show or hide progress bar
        //
        private void ShowProgressBar(bool bShow)
        {
            // Returns early when the visibility already matches, so UpdateState and the detail
            // reset run only on real changes.
            if (IsShowProgressBar() == bShow)
                return;

            if (bShow)
            {
                if (m_DataBindObject.ModeListBind.ProgressBarVisible != Visibility.Visible)
                {
                    m_DataBindObject.ModeListBind.ProgressBarVisible = Visibility.Visible;
                }
            }
            else
            {
                if (m_DataBindObject.ModeListBind.ProgressBarVisible == Visibility.Visible)
                {
                    // Hidden rather than Collapsed keeps the bar's layout space.
                    m_DataBindObject.ModeListBind.ProgressBarVisible = Visibility.Hidden;
                }

                // Resetting to PBS_INVALID makes the next run start its detail text with the file
                // count.
                ProgressBarString = eProgressBarString.PBS_INVALID;
              
            }

            UpdateState();
        }

        //
        // restart task.  This is done to check whether there are any
        // unfinished task left from the previous session.  It will
        // prompt for user for confirmation if there is any.
        //
        private void RestartTask()
        {
            // Resume loop: each pass reloads the saved tasks. OK resumes them and ends the loop;
            // Cancel deletes the save, closes the tasks and loops again, so any further saved set
            // is offered in turn. A null or empty task name ends the loop.
            string sTasksName = null;


            while (true)
            {
                m_ifMidLayer.LoadTasks();
                
                 m_ifMidLayer.GetTasksName(ref sTasksName);

                if (sTasksName != null && sTasksName.Length > 0)
                {
                    AVCGMsgBox.AVCGButton messagebox_old = ShowMsgBox("Message", LoadString("UnfinishedNotifyMsg"),
                                AVCGMsgBox.AVCGButton.OK | AVCGMsgBox.AVCGButton.Cancel, AVCGMsgBox.AVCGMsgIcon.ICON_Exclamation,
                                eMessageShowWay.MSW_IMMEDIATE, eAVCMessage.AVCM_Other);

                    if (messagebox_old == AVCGMsgBox.AVCGButton.OK)
                    {
                         // bProcess is set before StartTasks so progress from the resumed run is
                         // displayed.
                         bProcess = true;
                         m_ifMidLayer.StartTasks(); 
                        break;
                    }
                    else
                    {
                        m_ifMidLayer.DeleteSave();
                        m_ifMidLayer.CloseTasks();
                    }
                }
                else
                {
                    break;
                }
            }
        }
        #endregion

        #region Mouse event
        public event OnMouseEventHandler OnMouseMove;
        public event OnMouseEventHandler OnMouseLeftButtonDown;
        public event OnMouseEventHandler OnMouseLeftButtonUp;
        public event OnMouseEventHandler OnMouseEnter;
        public event OnMouseEventHandler OnMouseLeave;
        /// <summary>
        /// Mouse events report coordinates relative to LayoutRoot, in WPF device-independent units.
        /// </summary>
        public delegate void OnMouseEventHandler(double x, double y);
        private void LayoutRoot_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            System.Windows.Point point = e.GetPosition(LayoutRoot);
            if (OnMouseLeftButtonDown != null)
            {
                OnMouseLeftButtonDown(point.X, point.Y);
            }

        }
        private void LayoutRoot_MouseMove(object sender, MouseEventArgs e)
        {
            System.Windows.Point point = e.GetPosition(LayoutRoot);

            if (OnMouseMove != null)
            {
                OnMouseMove(point.X, point.Y);
            }
        }
        private void LayoutRoot_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            System.Windows.Point point = e.GetPosition(LayoutRoot);

            if (OnMouseLeftButtonUp != null)
            {
                OnMouseLeftButtonUp(point.X, point.Y);
            }
        }
        #endregion

        #region Close button behavior
        public event OnButtonClickHandler OnClickMinBtn;
        public event OnButtonClickHandler OnClickCloseBtn;
        public event OnButtonClickHandler OnClickSettingBtn;
        /// <summary>
        /// Button events are raised to the COM host without arguments; if no handler is attached,
        /// nothing happens.
        /// </summary>
        public delegate void OnButtonClickHandler();

        private void MinBtn_Click(object sender, RoutedEventArgs e)
        {
            if (OnClickMinBtn != null)
            {
                OnClickMinBtn();
            }
        }
        
        private void CloseBtn_Click(object sender, RoutedEventArgs e)
        {
            if (OnClickCloseBtn != null)
            {
                OnClickCloseBtn();
            }
        }
        
        private void SettingBtn_Click(object sender, RoutedEventArgs e)
        {
            if (OnClickSettingBtn != null)
            {
                OnClickSettingBtn();
            }
        }

        public void dropZoneMouseEnter(object sender, MouseEventArgs e)
        {
        }


        public void dropZoneMouseLeave(object sender, MouseEventArgs e)
        {
        }

        private void LayoutRoot_MouseEnter(object sender, MouseEventArgs e)
        {
            System.Windows.Point point = e.GetPosition(LayoutRoot);
            if (OnMouseEnter != null)
            {
                OnMouseEnter(point.X, point.Y);
            }
        }

        private void LayoutRoot_MouseLeave(object sender, MouseEventArgs e)
        {
            System.Windows.Point point = e.GetPosition(LayoutRoot);
            if (OnMouseLeave != null)
            {
                OnMouseLeave(point.X, point.Y);
            }
        }
        #endregion

        #region Mode UI method
        private void modeArrow_Click(object sender, RoutedEventArgs e)
        {
            // Ignored while the popup is open, so a second click does not restart the show
            // storyboard.
            if (ModeListPopup.IsOpen)
                return;

            Begin_ShowModeList();
        }

        private void ModeListPopup_Opened(object sender, EventArgs e)
        {
                // Moving focus into the item list lets
                // ModeItemsControl_IsKeyboardFocusWithinChanged close the list once focus goes
                // elsewhere.
                Keyboard.Focus(ModeItemsControl);
        }

        private void ModeItemsControl_IsKeyboardFocusWithinChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ItemsControl itemsControl = sender as ItemsControl;
            if (itemsControl != null)
            {
                // The list hides when keyboard focus leaves it and all of its buttons, so a click
                // outside or a Tab away closes the popup.
                if (!itemsControl.IsKeyboardFocusWithin)
                {
                    Begin_HideModeList();
                }
            }
        }

        /// <summary>
        /// Used by the mode-list buttons. Messages are cleared when the selection changes, and
        /// OnConvertModeChanged fires when the mode kind changes or, within one kind, the ModeID
        /// differs.
        /// </summary>
        private void SetActiveMode(UIBind.ModeData md)
        {
            UIBind.ModeData pOldActiveData = m_DataBindObject.ModeListBind.GetActiveMode();
            bool bSwitchTo = false;
            bSwitchTo = m_DataBindObject.ModeListBind.SetActiveMode(md);
            if (bSwitchTo && md != pOldActiveData)
            {
                ClearMsgBox();

                // fire event
                if (OnConvertModeChanged != null && md != null)
                {
                    if (pOldActiveData == null || md.Mode != pOldActiveData.Mode
                        || md.Mode == pOldActiveData.Mode && md.ModeID != pOldActiveData.ModeID)
                    {
                        OnConvertModeChanged(GetActiveModeID());
                    }
                }
            }
        }

        private void RemoveMode_Click(object sender, RoutedEventArgs e)
        {
            FrameworkElement fe = sender as FrameworkElement;
            // The entry to remove comes from the clicked element's DataContext.
            UIBind.ModeData mode = fe.DataContext as UIBind.ModeData;

            UIBind.ModeData pOldActiveData = m_DataBindObject.ModeListBind.GetActiveMode();
            m_DataBindObject.ModeListBind.RemoveMode(mode);
            // Only removing the active entry reports a change, and the reported ID is whichever
            // entry RemoveMode leaves active.
            if (pOldActiveData == mode && OnConvertModeChanged != null)
            {
                ClearMsgBox();

                // fire event
                if (OnConvertModeChanged != null)
                    {
                        OnConvertModeChanged(GetActiveModeID());                        
                    }
            }
        }
         #endregion

        #region Toolbox method

        #region Storyboard: showTools
        /// <summary>
        /// Each storyboard property looks up its resource once and caches it. FindResource throws
        /// when the key is absent, so a missing resource shows up on first use.
        /// </summary>
        private Storyboard _Storyboard_showTools = null;
        private Storyboard Storyboard_showTools
        {
            get
            {
                if (null == _Storyboard_showTools)
                {
                    _Storyboard_showTools = (Storyboard)this.FindResource("showTools");
                    
                }
                return _Storyboard_showTools;
            }
        }
        #endregion

        private void MainWindow_MouseEnter(object sender, MouseEventArgs e)
        {
            // Showing the tools on hover applies only when the host has set RunningOnXP.
            if (m_bIsRunningOnXP)
            {
                Storyboard_showTools.Begin(this);
            }
        }
        private void MainWindow_MouseLeave(object sender, MouseEventArgs e)
        {
            if (m_bIsRunningOnXP)
            {
                // The check is queued at SystemIdle priority so the popup's MouseEnter, which sets
                // m_bMouseOverPopup, can run first. The toolbar is hidden only if the pointer did
                // not move onto it.
                PopupToolbar.Dispatcher.BeginInvoke(DispatcherPriority.SystemIdle, new Delegate_CheckMouse(CheckMousePosition));
            }
        }

        private void PopupToolbar_MouseEnter(object sender, MouseEventArgs e)
        {
            m_bMouseOverPopup = true;
        }

        #region Storyboard: hideTools
        private Storyboard _Storyboard_hideTools = null;
        private Storyboard Storyboard_hideTools
        {
            get
            {
                if (null == _Storyboard_hideTools)
                {
                    _Storyboard_hideTools = (Storyboard)this.FindResource("hideTools");
                    
                }
                return _Storyboard_hideTools;
            }
        }
        #endregion

        private void PopupToolbar_MouseLeave(object sender, MouseEventArgs e)
        {
            m_bMouseOverPopup = false;
            // Leaving the popup always hides the tools, whatever the main window's hover state.
            Storyboard_hideTools.Begin(this);
        }

        private void detailsButton_Click(object sender, RoutedEventArgs e)
        {
            // Shows the newest queued message; see the parameterless ShowMsgBox.
            ShowMsgBox();
        }

        #region Storyboard: portalAnimation
        private Storyboard _Storyboard_portalAnimation = null;
        private Storyboard Storyboard_portalAnimation
        {
            get
            {
                if (null == _Storyboard_portalAnimation)
                {
                    _Storyboard_portalAnimation = (Storyboard)this.FindResource("portalAnimation");
                    
                }
                return _Storyboard_portalAnimation;
            }
        }
        #endregion

        #region Play/Stop method: portalAnimation
        private void Begin_portalAnimation()
        {
             // Started as controllable so Stop_portalAnimation can stop it later; Storyboard.Stop
             // affects only storyboards begun as controllable.
             Storyboard_portalAnimation.Begin( this, /* isControllable */ true );
        }

        
        private void Stop_portalAnimation()
        {
             Storyboard_portalAnimation.Stop(this);
        }
        #endregion

        #region Storyboard: openAperture
        private Storyboard _Storyboard_openAperture = null;
        private Storyboard Storyboard_openAperture
        {
            get
            {
                if (null == _Storyboard_openAperture)
                {
                    _Storyboard_openAperture = (Storyboard)this.FindResource("openAperture");
                    
                }
                return _Storyboard_openAperture;
            }
        }
        #endregion

        #region Play/Stop method: openAperture
        private void Begin_openAperture()
        {
             Storyboard_openAperture.Begin(this);
        }

        
        private void Stop_openAperture()
        {
             Storyboard_openAperture.Stop(this);
        }

        
        private void SkipToFill_openAperture()
        {
             Storyboard_openAperture.SkipToFill(this);
        }
        #endregion

        #region Storyboard: openAperture_0to50
        private Storyboard _Storyboard_openAperture_0to50 = null;
        private Storyboard Storyboard_openAperture_0to50
        {
            get
            {
                if (null == _Storyboard_openAperture_0to50)
                {
                    _Storyboard_openAperture_0to50 = (Storyboard)this.FindResource("openAperture_0to50");
                    
                }
                return _Storyboard_openAperture_0to50;
            }
        }
        #endregion

        #region Play/Stop method: openAperture_0to50
        private void Begin_openAperture_0to50()
        {
             Storyboard_openAperture_0to50.Begin(this);
        }


        #endregion

        #region Storyboard: openAperture_50to100
        private Storyboard _Storyboard_openAperture_50to100 = null;
        private Storyboard Storyboard_openAperture_50to100
        {
            get
            {
                if (null == _Storyboard_openAperture_50to100)
                {
                    _Storyboard_openAperture_50to100 = (Storyboard)this.FindResource("openAperture_50to100");
                    
                }
                return _Storyboard_openAperture_50to100;
            }
        }
        #endregion

        #region Play/Stop method: openAperture_50to100
        private void Begin_openAperture_50to100()
        {
             Storyboard_openAperture_50to100.Begin(this);
        }


        #endregion

        #region Storyboard: closeAperture
        private Storyboard _Storyboard_closeAperture = null;
        private Storyboard Storyboard_closeAperture
        {
            get
            {
                if (null == _Storyboard_closeAperture)
                {
                    _Storyboard_closeAperture = (Storyboard)this.FindResource("closeAperture");
                    
                }
                return _Storyboard_closeAperture;
            }
        }
        #endregion

        #region Play/Stop method: closeAperture
        private void Begin_closeAperture()
        {
             Storyboard_closeAperture.Begin(this);
        }

        
        private void Stop_closeAperture()
        {
             Storyboard_closeAperture.Stop(this);
        }
        #endregion

        #region Storyboard: closeAperture_100to50
        private Storyboard _Storyboard_closeAperture_100to50 = null;
        private Storyboard Storyboard_closeAperture_100to50
        {
            get
            {
                if (null == _Storyboard_closeAperture_100to50)
                {
                    _Storyboard_closeAperture_100to50 = (Storyboard)this.FindResource("closeAperture_100to50");
                    
                }
                return _Storyboard_closeAperture_100to50;
            }
        }
        #endregion

        #region Play/Stop method: closeAperture_100to50
        private void Begin_closeAperture_100to50()
        {
             Storyboard_closeAperture_100to50.Begin(this);
        }


        #endregion

        #region Storyboard: closeAperture_50to0
        private Storyboard _Storyboard_closeAperture_50to0 = null;
        private Storyboard Storyboard_closeAperture_50to0
        {
            get
            {
                if (null == _Storyboard_closeAperture_50to0)
                {
                    _Storyboard_closeAperture_50to0 = (Storyboard)this.FindResource("closeAperture_50to0");
                    
                }
                return _Storyboard_closeAperture_50to0;
            }
        }
        #endregion

        #region Play/Stop method: closeAperture_50to0
        private void Begin_closeAperture_50to0()
        {
             Storyboard_closeAperture_50to0.Begin(this);
        }


        #endregion

        #region Storyboard: portal_wmv
        private Storyboard _Storyboard_portal_wmv = null;
        private Storyboard Storyboard_portal_wmv
        {
            get
            {
                if (null == _Storyboard_portal_wmv)
                {
                    _Storyboard_portal_wmv = (Storyboard)this.FindResource("portal_wmv");
                    
                }
                return _Storyboard_portal_wmv;
            }
        }
        #endregion

        #region Play/Stop method: portal_wmv
        private void Begin_portal_wmv()
        {
             Storyboard_portal_wmv.Begin( this, /* isControllable */ true );
        }

        
        private void Stop_portal_wmv()
        {
             Storyboard_portal_wmv.Stop(this);
        }
        #endregion

        #region Storyboard: ShowModeList
        private Storyboard _Storyboard_ShowModeList = null;
        private Storyboard Storyboard_ShowModeList
        {
            get
            {
                if (null == _Storyboard_ShowModeList)
                {
                    _Storyboard_ShowModeList = (Storyboard)this.FindResource("ShowModeList");
                    
                }
                return _Storyboard_ShowModeList;
            }
        }
        #endregion

        #region Play/Stop method: ShowModeList
        private void Begin_ShowModeList()
        {
             Storyboard_ShowModeList.Begin(this);
        }

        
        #endregion

        #region Storyboard: HideModeList
        private Storyboard _Storyboard_HideModeList = null;
        private Storyboard Storyboard_HideModeList
        {
            get
            {
                if (null == _Storyboard_HideModeList)
                {
                    _Storyboard_HideModeList = (Storyboard)this.FindResource("HideModeList");
                    
                }
                return _Storyboard_HideModeList;
            }
        }
        #endregion

        #region Play/Stop method: HideModeList
        private void Begin_HideModeList()
        {
            // Making the list focusable again lets the next ModeListPopup_Opened move keyboard
            // focus into it; convertButton_GotKeyboardFocus turns this off once a button has
            // focus.
            ModeItemsControl.Focusable = true;
             Storyboard_HideModeList.Begin(this);
        }

        
        #endregion

        #region Storyboard: alert
        private Storyboard _Storyboard_alert = null;
        private Storyboard Storyboard_alert
        {
            get
            {
                if (null == _Storyboard_alert)
                {
                    _Storyboard_alert = (Storyboard)this.FindResource("alert");
                    
                }
                return _Storyboard_alert;
            }
        }
        #endregion

        #region Play/Stop method: alert
        private void Begin_alert()
        {
            // Shows the alert element and starts the looping storyboard as controllable so
            // Stop_alert can stop it; the flag makes repeated calls harmless.
            if (bAlertAnimationPlaying == false)
            {
                alert.Visibility = Visibility.Visible;
                Storyboard_alert.Begin(this, true);
                bAlertAnimationPlaying = true;
            }
        }

        
        private void Stop_alert()
        {
            if (bAlertAnimationPlaying == true)
            {
                // The storyboard is stopped and the element hidden only while it is visible, but
                // the flag is cleared in every case.
                if (alert.Visibility == Visibility.Visible)
                {
                    Storyboard_alert.Stop(this);
                    alert.Visibility = Visibility.Hidden;
                }
 
                bAlertAnimationPlaying = false;
            }
            
        }

        
        private void SkipToFill_alert()
        {
             Storyboard_alert.SkipToFill(this);
        }
        #endregion

        #region Storyboard: MainFlash
        private Storyboard _Storyboard_MainFlash = null;
        private Storyboard Storyboard_MainFlash
        {
            get
            {
                if (null == _Storyboard_MainFlash)
                {
                    _Storyboard_MainFlash = (Storyboard)this.FindResource("MainFlash");
                    
                }
                return _Storyboard_MainFlash;
            }
        }
        #endregion

        #region Play/Stop method: MainFlash
        private void Begin_MainFlash()
        {
             Storyboard_MainFlash.Begin(this);
        }

        
        #endregion

        private bool m_bMouseOverPopup;
        private bool m_bIsRunningOnXP;
        public bool RunningOnXP
        {
            set { m_bIsRunningOnXP = value; }
        }
        /// <summary>
        /// Queued from MainWindow_MouseLeave; it hides the tools unless the pointer is over the
        /// popup toolbar by the time it runs.
        /// </summary>
        private void CheckMousePosition()
        {
            if (!m_bMouseOverPopup)
            {
                Storyboard_hideTools.Begin(this);
            }

        }
        #endregion

        #region AVCGadget UI method
		//
        // This method is invoked when progress bar is clicked
		//
        private void progressCancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Asks for confirmation. On OK the run stops with both delete flags set, and the
            // destination line shows the cancel text instead of a path.
            AVCGMsgBox.AVCGButton button = this.ShowMsgBox(LoadString("Message"),
                   LoadString("StopMessage"),
                    AVCGMsgBox.AVCGButton.OK | AVCGMsgBox.AVCGButton.Cancel,
                    AVCGMsgBox.AVCGMsgIcon.ICON_Exclamation, eMessageShowWay.MSW_IMMEDIATE, eAVCMessage.AVCM_Other);

            if (button == AVCGMsgBox.AVCGButton.OK)
            {
                Stop(true, true);
                m_DataBindObject.ModeListBind.IsDestinationNameBePath = false;
                m_DataBindObject.ModeListBind.DestinationName = LoadString("ConnvertCancel");
            }
        }

        /// <summary>
        /// Shortcut for a plain-text message that builds it with DESC_STRING and shows it in the
        /// given way. It returns the button reported by ModeListBind.ShowMessage, which the
        /// handlers compare against the buttons they offered.
        /// </summary>
        private AVCGMsgBox.AVCGButton ShowMsgBox(string strContent, string strDesc, AVCGMsgBox.AVCGButton MsgBtn, AVCGMsgBox.AVCGMsgIcon MsgIcon, eMessageShowWay way, eAVCMessage msgtype)
        {
            AVCMessage msg = CreateMsg(strContent, strDesc, MsgBtn, MsgIcon, AVCGMsgBox.AVCGMsgDesc.DESC_STRING, msgtype);

            return ShowMsgBox(msg, way);
        }

        /// <summary>
        /// Wraps a gadget message box in an AVCMessage tagged with msgtype, which FindMsgByType
        /// later uses to find a queued message of the same kind. The host window handle becomes the
        /// box's owner.
        /// </summary>
        private AVCMessage CreateMsg(string strContent, string strDesc, AVCGMsgBox.AVCGButton MsgBtn, AVCGMsgBox.AVCGMsgIcon MsgIcon, AVCGMsgBox.AVCGMsgDesc desc, eAVCMessage msgtype)
        {
            AVCGMsgBox.CAVCGadgetMsg msg = new AVCGMsgBox.CAVCGadgetMsg(desc, m_stringloader);
            msg.ResourceHost = this;
            msg.MsgContent = strContent;
            msg.MsgDesc = strDesc;
            msg.AVCGMsgBtn = MsgBtn;
            msg.AVCGMsgIcon = MsgIcon;
            msg.OwnerParent = HostHandle;

            AVCMessage avcmsg = new AVCMessage(msg, msgtype);
            return avcmsg;
        }

        private AVCGMsgBox.AVCGButton ShowMsgBox(AVCMessage msg, eMessageShowWay way)
        {
            // Queued messages start the alert animation; immediate ones do not.
            if (way == eMessageShowWay.MSW_ADDTOLIST)
            {
                ShowAlert(true);
            }

            return m_DataBindObject.ModeListBind.ShowMessage(msg, way);
        }

        // No parameter, show the newest message
        private AVCGMsgBox.AVCGButton ShowMsgBox()
        {
            AVCMessage msg = m_DataBindObject.ModeListBind.GetMessage();
            // When ModeListBind reports no remaining messages, the alert animation is stopped
            // before the message is shown.
            if (m_DataBindObject.ModeListBind.GetMessageCount() <= 0)
            {
                ShowAlert(false);
            }


            return m_DataBindObject.ModeListBind.ShowMessage(msg, eMessageShowWay.MSW_IMMEDIATE);
        }

        private void ClearMsgBox()
        {
            // Acts only when messages are queued, so ShowAlert(false) and its UpdateState run only
            // when there is something to clear.
            if (m_DataBindObject.ModeListBind.GetMessageCount() > 0)
            {
                m_DataBindObject.ModeListBind.ClearMessage();
                ShowAlert(false);
            }
        }
        
		//
        // Update each state.
		//
        private void UpdateState()
        {
            // Priority order: a visible progress bar wins and opens the portal fully. Otherwise an
            // alert holds it at half, an active drag also holds it at half, and an idle gadget
            // closes it. PAP_NOPATH lets each case move the portal in either direction.
            if (IsShowProgressBar())
            {
                SetPortalState(ePortalState.PS_100, ePortalAniPath.PAP_NOPATH);
                if (m_DataBindObject.ModeListBind.IsModeSwitchButtonEnable)
                {
                    // Mode switching is locked during a run, and the event is raised only on the
                    // change.
                    m_DataBindObject.ModeListBind.IsModeSwitchButtonEnable = false;

                    FireSettingEnabledChanged(false);
                }

                if (bAlertAnimationPlaying)
                {
                    GadgetState = eGadgetState.GS_PROGRESSALERT;
                }
                else
                {
                    GadgetState = eGadgetState.GS_PROGRESS;
                }
            }
            else
            {
               if (m_DataBindObject.ModeListBind.IsModeSwitchButtonEnable == false)
               {
                    m_DataBindObject.ModeListBind.IsModeSwitchButtonEnable = true;

                    FireSettingEnabledChanged(true);
                }
                if (bAlertAnimationPlaying)
                {
                    SetPortalState(ePortalState.PS_50, ePortalAniPath.PAP_NOPATH);
                    GadgetState = eGadgetState.GS_ALERT;
                }
                else
                {
                    GadgetState = eGadgetState.GS_IDLE;
                    if (bDragEnter)
                    {
                        SetPortalState(ePortalState.PS_50, ePortalAniPath.PAP_NOPATH);
                    }
                    else
                    {
                        SetPortalState(ePortalState.PS_0, ePortalAniPath.PAP_NOPATH);
                    }
                }
            }
        }

        /// Timer for selected mode to display its info like totaltime
        ///
        /// <returns>none</returns>
        void Timer1_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // System.Timers.Timer raises Elapsed on a thread-pool thread, so the work is passed to
            // the dispatcher.
            MainThreadOnTimer();
        }

        void CreateTimer1()
        {
            // Fires every 3000 ms from construction, whether or not a run is active; OnTimer
            // ignores ticks outside the progress states.
            System.Timers.Timer aTimer = new System.Timers.Timer();
            aTimer.Enabled = true;
            aTimer.Interval = 3000d; //three sec
            aTimer.Elapsed += new System.Timers.ElapsedEventHandler(Timer1_Elapsed);
        }

        void CheckTitleLength()
        {
            // Measures the title with unlimited space to get its natural width. A title wider than
            // TitleMaxWidth gets scale TitleMaxWidth divided by width, so a width of 150 gives
            // 0.8; a narrower title leaves the scale as it was.
            title.Measure(new System.Windows.Size(Double.PositiveInfinity, Double.PositiveInfinity));
            System.Windows.Size size = title.DesiredSize;
            if (size.Width > TitleMaxWidth)
            {
                m_DataBindObject.ModeListBind.TitleScaleDimension = TitleMaxWidth / size.Width;
            }
        }

        /// <summary>
        /// Width, in device-independent units, above which the title is scaled down.
        /// </summary>
        double TitleMaxWidth = 120d;

        private void convertButton_Click(object sender, RoutedEventArgs e)
        {
            FrameworkElement fe = sender as FrameworkElement;
            // The clicked button's DataContext is the mode entry, and the list hides before the
            // switch.
            UIBind.ModeData mode = fe.DataContext as UIBind.ModeData;
            Begin_HideModeList();
            SetActiveMode(mode);
        }

        private void convertButton_MouseMove(object sender, MouseEventArgs e)
        {
            FrameworkElement fe = sender as FrameworkElement;
            // Moving the mouse over a mode button gives it keyboard focus, so mouse hover and
            // arrow keys share one highlighted item.
            if (fe.Focusable)
            {
                Keyboard.Focus(fe);
            }
        }

        private void convertButton_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Once a button holds focus the container stops being focusable, which keeps arrow-key
            // focus among the buttons.
            if( ModeItemsControl.Focusable )
                ModeItemsControl.Focusable = false;            
        }

        private void convertButton_KeyDown(object sender, KeyEventArgs e)
        {
            // Left and Right are swallowed. Up on the first entry and Down on the last are marked
            // handled, so focus cannot leave the list at its ends.
            if (e.Key == Key.Left || e.Key == Key.Right)
            {
                e.Handled = true;
            }
            else if (e.Key == Key.Up || e.Key == Key.Down)
            {
                FrameworkElement fe = sender as FrameworkElement;
                UIBind.ModeData mode = fe.DataContext as UIBind.ModeData;

                if (e.Key == Key.Up)
                    e.Handled = m_DataBindObject.ModeListBind.IsFirstMode(mode);
                else
                    e.Handled = m_DataBindObject.ModeListBind.IsLastMode(mode);
            }
        }

        private void mytt_Opened(object sender, RoutedEventArgs e)
        {
            // The tooltip shows only when the mouse is over the mode arrow.
            if (modeArrow.IsMouseOver)
            {
                mytt.Visibility = Visibility.Visible;
            }
            else
            {
                mytt.Visibility = Visibility.Hidden;
            }
        }

        private void ModeItemsControl_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape closes the mode list; other keys pass through.
            switch (e.Key)
            {
                default:
                    break;
                case Key.Escape:
                    Begin_HideModeList();
                    break;
            }
        }

        private void logo_button_Click(object sender, RoutedEventArgs e)
        {
            // Any failure to start the external process is swallowed, so the click then has no
            // visible effect.
            try
            {
                Process.Start("iexplore.exe", m_DataBindObject.ModeListBind.sHomeWebAddress);
            }
            catch (Exception)
            {
            }

        }
        #endregion

        #region Name parse method

        /// <summary>
        /// Returns the part after the last slash or backslash, so C:/v/a.wmv gives a.wmv. A name
        /// without a separator is returned as is, and null stays null.
        /// </summary>
        private string RemovePath(string sFullName)
        {
            string sSrcName = sFullName;
            if (sSrcName != null)
            {
                sSrcName = sSrcName.Replace('/', '\\');
                int index = sSrcName.LastIndexOf('\\');
                if (index >= 0)
                {
                    sSrcName = sSrcName.Substring(index + 1);
                }
            }
            return sSrcName;
        }
        #endregion

        #region Process mouse message

        /// <summary>
        /// EnumChildWindows callback that records the first child handle it sees. On the first call
        /// lParam is zero, so it stores hWnd and continues; the next call finds it set and returns
        /// false to end the enumeration. The reference must start at zero for anything to be
        /// recorded.
        /// </summary>
        public static bool EumWinChiPro(nint hWnd, ref nint lParam)
        {
            if (IntPtr.Zero != lParam)
            {
                return false;
            }

            lParam = hWnd;

            return true;
        }

        void GetMouseButtonMessageHandle()
        {
            // GA_ROOT gives the root window above the host, and its first enumerated child window
            // becomes the target of the forwarded mouse messages.
            nint hParent = User32.GetAncestor(HostHandle, 2u /* GA_ROOT */);

            User32.EnumChildWindowsProc proc = new User32.EnumChildWindowsProc(EumWinChiPro);
            try
            {
                // _IEHandle is filled by reference through EumWinChiPro. An exception during
                // enumeration is shown in a message box with its stack trace instead of
                // propagating.
                User32.EnumChildWindows(hParent, proc, ref _IEHandle);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message + "\r\n" + e.Source + "\r\n\r\n" + e.StackTrace.ToString());
            }
        }

        nint _IEHandle = IntPtr.Zero;
        nint IEHandle
        {
            get { return _IEHandle; }
        }

        private void gadgetBody_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Clicks over the mode popup are left to the popup. Other presses are forwarded to
            // IEHandle, and the mode list is hidden.
            if( ModeListPopup.IsMouseOver )
                return;

            System.Windows.Point pt = e.GetPosition(LayoutRoot);
            // PostMessage queues the message without waiting; wParam is 0, so no key or
            // button-state flags are passed.
            User32.PostMessage(IEHandle, WM_RBUTTONDOWN, (nint)0, Point2IntPtr(pt));

            Begin_HideModeList();
        }

        private void gadgetBody_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (ModeListPopup.IsMouseOver)
                return;

            System.Windows.Point pt = e.GetPosition(LayoutRoot);
            User32.PostMessage(IEHandle, WM_RBUTTONUP, (nint)0, Point2IntPtr(pt));
        }

        private void gadgetBody_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (ModeListPopup.IsMouseOver)
                return;

            // Capturing the mouse makes the matching button-up arrive here even if the pointer
            // leaves the gadget.
            gadgetBody.CaptureMouse();

            System.Windows.Point pt = e.GetPosition(LayoutRoot);
            User32.PostMessage(IEHandle, WM_LBUTTONDOWN, (nint)0, Point2IntPtr(pt));

            Begin_HideModeList();
        }

        private void gadgetBody_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // giveup mouse capture.
            if (Mouse.Captured == gadgetBody)
                gadgetBody.ReleaseMouseCapture();

            // Capture is released before the popup check, so it is given up in every case.
            if (ModeListPopup.IsMouseOver)
                return;

            // pass the left button up message
            System.Windows.Point pt = e.GetPosition(LayoutRoot);
            User32.PostMessage(IEHandle, WM_LBUTTONUP, (nint)0, Point2IntPtr(pt));
        }

        private void gadgetBody_MouseMove(object sender, MouseEventArgs e)
        {
            if (ModeListPopup.IsMouseOver)
                return;

            System.Windows.Point pt = e.GetPosition(LayoutRoot);
            // Mouse moves use SendMessage, which waits for the target window to process each one,
            // while button messages are posted.
            User32.SendMessage(IEHandle, WM_MOUSEMOVE, (nint)0, Point2IntPtr(pt));
        }

        /// <summary>
        /// Standard Win32 mouse message IDs forwarded to the found window.
        /// </summary>
        const int WM_MOUSEMOVE = 0x0200;
        const int WM_LBUTTONDOWN = 0x0201;
        const int WM_LBUTTONUP = 0x0202;
        const int WM_RBUTTONDOWN = 0x0204;
        const int WM_RBUTTONUP = 0x0205;

        /// <summary>
        /// Convert a Point to an nint value where
        /// the X and Y coordinates are each stored
        /// in a 16 bit integer. The X coordinate is
        /// in the low 16 bits and the Y coordinate
        /// is in the upper bits.  This works similar
        /// to the LPARAM passed in some Win32 api
        /// messages and works in WPF event
        /// arguments as well.
        /// </summary>
        /// <param name="pt">the point to convert</param>
        /// <returns></returns>
        nint Point2IntPtr(System.Windows.Point pt)
        {
            nint ret = IntPtr.Zero;

            // Casting truncates toward zero, so 10.7 becomes 10. Example: (10, 20) gives 20 << 16
            // = 1310720, plus 10 is 1310730, that is 0x0014000A.
            int x = (int)pt.X;
            int y = (int)pt.Y;

            // shift the y coordinate up 16 bits
            y <<= 16;

            // put the x coordinate down in the lower 16 bits
            ret = (IntPtr)(y + x);

            return ret;
        }
        #endregion

        private void ModeListPopup_Closed(object sender, EventArgs e)
        {
            // Closing the mode popup releases whichever of the gadget body or the mode arrow still
            // holds mouse capture.
            if( Mouse.Captured == gadgetBody )
            {
                gadgetBody.ReleaseMouseCapture();
            }
            else if( Mouse.Captured == modeArrow )
            {
                modeArrow.ReleaseMouseCapture();
            }
        }
    }
}
