/*
 * Holds the view model behind the gadget window. ModeList is an observable collection of rows
 * (titles, the simple and folder conversion modes, one row per device, or a no-device marker) that
 * also exposes bindable text, tooltip, progress, scale and button-state properties through
 * INotifyPropertyChanged. UpdateMode rebuilds the rows from the middle layer's device list and
 * reselects the previous mode; making a row active pushes its mode, and for device rows its device
 * id, to the middle layer. A queue of AVCMessage objects takes priority over the destination text,
 * so pending messages replace the path with a click-for-details prompt. The string loader and
 * middle layer passed to the constructor are used by most members and are not checked for null.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using AVCMessages;

namespace UIBind
{
    /// <summary>
    /// M_FLIP shares value 0 with M_SIMPLE, so the two cannot be told apart at run time; M_FOLDER
    /// is 1 and M_DEVICE is 2, which GetModeIconPath uses as indexes into _sIconPath.
    /// </summary>
    public enum eMode :int
    {
        M_SIMPLE,
        M_FLIP = M_SIMPLE,
        M_FOLDER,
        M_DEVICE,
        M_INVALID
    }
    public enum eModeState : int
    {
        MS_IDLE,
        MS_PROGRESSING,
        MS_USEDBYOTHER,
        MS_DISCONNECT,
        MS_INVALID
    }
    /// <summary>
    /// GetModeIconPath adds these values to 2 to pick the device icons, so their order must match
    /// the tail of _sIconPath.
    /// </summary>
    public enum eDeviceType : int
    {
        DT_DEVICE,
        DT_IPOD,
        DT_PSP,
        DT_INVALID
    }
    public enum eItemType : int
    {
        IT_MODE,
        IT_DEVICE,
        IT_TITLE,
        IT_NODEVICE,
        IT_INVALID
    }
    /// <summary>
    /// ShowMessage uses this to decide whether a message box opens at once or is queued behind the
    /// destination text.
    /// </summary>
    public enum eMessageShowWay :int
    {
        MSW_IMMEDIATE,
        MSW_ADDTOLIST,
        MSW_INVALID
    }

    /// <summary>
    /// Row layout after UpdateMode: index 0 is the mode title, 1 the simple mode, 2 the folder
    /// mode, 3 the device title, then device rows or a single no-device marker; RemoveMode and
    /// AddNoDeviceMarkItem rely on this order.
    /// </summary>
    public class ModeList : ObservableCollection<ModeData>, INotifyPropertyChanged
    {
        /// <summary>
        /// Row ids for the two built-in modes, compared by string equality in FindModeBystrID.
        /// </summary>
        private const string _SimpleModeID = "SMIPLE";
        private const string _FolderModeID = "FOLDER";
        /// <summary>
        /// Order matters: indexes 0 and 1 are the simple and folder icons by eMode value, and
        /// indexes 2 to 4 are the device icons at 2 plus the eDeviceType value.
        /// </summary>
        private static string[] _sIconPath = { "Assets\\bmp\\mode_quick.png", "Assets\\bmp\\mode_folder.png", "Assets\\bmp\\mode_device.png", "Assets\\bmp\\mode_ipod.png", "Assets\\bmp\\mode_psp.png" };
        private const string _DefaultHomeWeb = "www.valletra.com";
        /// <summary>
        /// Subkey under HKEY_LOCAL_MACHINE from which GetHomeWeb reads the HomeWeb value.
        /// </summary>
        private const string _RegeditAddress = "SOFTWARE\\valletra\\AVCGadget";
        private const string _HomeWebName = "HomeWeb";
        private double _DefaultDpi = 96.0;
        /// <summary>
        /// While non-empty, these pending messages override DestinationName and its tooltip.
        /// </summary>
        private AVCMessages.AVCMessageList _MessageList = new AVCMessages.AVCMessageList();// 消息列表
        private double _ScaleDimension = 1.0;

        public string SimpleModeID
        {
            get { return _SimpleModeID; }
        }
        public string FolderModeID
        {
            get { return _FolderModeID; }
        }
        /// <summary>
        /// Falls back to _DefaultHomeWeb when the subkey is missing or the value is absent or
        /// empty, so the result is never empty.
        /// </summary>
        private string GetHomeWeb()
        {
            string sHomeWeb = "";
            Microsoft.Win32.RegistryKey HomeWebRegKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(_RegeditAddress);
            if (HomeWebRegKey != null)
            {
                sHomeWeb = (string)HomeWebRegKey.GetValue(_HomeWebName);
            }
            if (sHomeWeb == null || sHomeWeb.Length == 0)
            {
                sHomeWeb = _DefaultHomeWeb;
            }
            return sHomeWeb;
        }
        /// <summary>
        /// Derives the effective DPI from the ratio of physical pixel width to WPF's
        /// device-independent width: with SM_CXSCREEN at 1920 and PrimaryScreenWidth at 1536, the
        /// result is 96 × 1920 / 1536 = 120.
        /// </summary>
        private double GetSystemDpi()
        {
            int nLogicalWidth = User32Space.User32.GetSystemMetrics((int)User32Space.User32.SystemMetrics.SM_CXSCREEN);
            double nPhysicalWidth = _DefaultDpi * nLogicalWidth / System.Windows.SystemParameters.PrimaryScreenWidth;
            return nPhysicalWidth;
        }
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        public AVCMidLayerInterfacesLib.IFMiddleLayer _IMiddlelayer;
        public AVCGadgetWPF.StringLoader m_stringloader;

        /// <summary>
        /// Idle, progressing and used-by-other all read as connected; disconnected, invalid and any
        /// other value read as disconnected.
        /// </summary>
        public string GetStringByModeState(eModeState ms)
        {
            switch (ms)
            {
                case eModeState.MS_IDLE: return m_stringloader.GetString("ConnectedState");
                case eModeState.MS_PROGRESSING: return m_stringloader.GetString("ConnectedState");
                case eModeState.MS_USEDBYOTHER: return m_stringloader.GetString("ConnectedState");
                case eModeState.MS_DISCONNECT: return m_stringloader.GetString("DisconnectedState");
                case eModeState.MS_INVALID: return m_stringloader.GetString("DisconnectedState");
                default: return m_stringloader.GetString("DisconnectedState");
            }
        }
        /// <summary>
        /// Cached lazily; because GetHomeWeb never returns an empty string, the registry is read
        /// only on the first access.
        /// </summary>
        public string sHomeWebAddress
        {
            get
            {
                if (_sHomeWebAddress == null || _sHomeWebAddress.Length == 0)
                {
                    _sHomeWebAddress = GetHomeWeb();
                }
                return _sHomeWebAddress;
            }
        }
        private string _sHomeWebAddress;
        public string LogButtonTooltip
        {
            get
            {
                return m_stringloader.GetString("LogoTips");
            }
        }
        public Visibility ProgressBarVisible
        {
            get { return _ProgressBarVisible; }
            set
            {
                _ProgressBarVisible = value;
                OnPropertyChanged("ProgressBarVisible");
            }
        }
        private Visibility _ProgressBarVisible;
        private bool InitScaleDimension = false;
        /// <summary>
        /// Computed once on first read as 96 divided by the system DPI (for example 96 / 120 = 0.8
        /// at 125% scaling) and never recomputed afterwards.
        /// </summary>
        public double ScaleDimension
        {
            get
            {
                if (InitScaleDimension == false)
                {
                    _ScaleDimension = _DefaultDpi / GetSystemDpi();
                    InitScaleDimension = true;
                }
                return _ScaleDimension;
            }
        }
        public string ModeTitle
        {
            get { return _ModeTitle; }
            set
            {
                _ModeTitle = value;
                OnPropertyChanged("ModeTitle");
            }
        }
        public string DropZoneTooltip
        {
            get { return _DropZoneTooltip; }
            set
            {
                _DropZoneTooltip = value;
                OnPropertyChanged("DropZoneTooltip");
            }
        }
        public string DragArea
        {
            get { return _DragArea; }
            set
            {
                _DragArea = value;
                OnPropertyChanged("DragArea");
            }
        }
        private string _ModeTitle;
        private string _DropZoneTooltip;
        private string _DragArea;
        public string TargetNameForegroundString
        {
            set
            {
                _TargetNameForegroundString = value;
                OnPropertyChanged("TargetNameForegroundString");
            }
            get
            {
                return _TargetNameForegroundString;
            }
        }
        /// <summary>
        /// The initial value equals the normal colour that DestinationName's getter restores on
        /// every read.
        /// </summary>
        private string _TargetNameForegroundString = "#FFE6E6E6";
        public string GadgetTitle
        {
            get { return _GadgetTitle; }
            set
            {
                _GadgetTitle = value;
                OnPropertyChanged("GadgetTitle");
            }
        }
        public double TitleScaleDimension
        {
            set
            {
                _TitleScaleDimension = value;
                OnPropertyChanged("TitleScaleDimension");
            }
            get
            {
                return _TitleScaleDimension;
            }
        }
        private double _TitleScaleDimension = 1.0;
        private string _GadgetTitle;
        public decimal ProgressPercent
        {
            get { return _ProgressPercent; }
            set
            {
                _ProgressPercent = value;
                OnPropertyChanged("ProgressPercent");
            }
        }
        private decimal _ProgressPercent;
        public string ProgressDetail
        {
            get { return _ProgressDetail; }
            set
            {
                _ProgressDetail = value;
                OnPropertyChanged("ProgressDetail");
            }
        }
        private string _ProgressDetail;
        public string ProgressFileCount
        {
            get { return _ProgressFileCount; }
            set
            {
                _ProgressFileCount = value;
                OnPropertyChanged("ProgressFileCount");
            }
        }
        private string _ProgressFileCount;
        //Time remaining: 01:01(min:sec)
        public string ProgressTimeLeft
        {
            get { return _ProgressTimeLeft; }
            set
            {
                _ProgressTimeLeft = value;
                OnPropertyChanged("ProgressTimeLeft");
            }
        }
        private string _ProgressTimeLeft;
        /// <summary>
        /// Write-only and raises no notification, so callers must raise the DestinationName
        /// notifications themselves for a new value to show.
        /// </summary>
        public bool IsDestinationNameBePath
        {
            set
            {
                _IsDestinationNameBePath = value;
            }
        }
        private bool _IsDestinationNameBePath = true;
        /// <summary>
        /// Chooses its text in priority order. Pending messages come first, so three queued
        /// messages give ClickForDetails followed by (3). Next, in path mode with an active mode,
        /// device rows show a transfer warning or the device name and other rows show the last
        /// segment of the target path. Otherwise the stored _DestinationName is returned.
        /// </summary>
        public string DestinationName
        {
            get
            {
                // Reading this property resets the foreground colour and raises its notification
                // as a side effect, so bindings to the text and its colour update together.
                TargetNameForegroundString = "#FFE6E6E6";//正常
                if (_MessageList.Count > 1)
                {
                    return m_stringloader.GetString("ClickForDetails") + "(" + System.Convert.ToString(_MessageList.Count) + ")";
                }
                else if (_MessageList.Count > 0)
                {
                    return m_stringloader.GetString("ClickForDetails");
                }
                if (_IsDestinationNameBePath && ActiveMode != null)
                {
                    if (ActiveMode.Mode == eMode.M_DEVICE)
                    {
                        // The bProcess and WorkState setters raise DestinationName notifications,
                        // so this branch is re-evaluated when a transfer starts or stops.
                        if (bProcess && WorkState == ModeList.eWorkState.WS_TRANSFER)
                        {
                            TargetNameForegroundString = "#FFE60000";//提示正在传输
                            return m_stringloader.GetString("str_DoNotDisconnect");
                        }
                        else
                        {
                            return ActiveMode.Name;
                        }
                    }
                    string sName = "";
                    // Shows only the final folder name: C:\Out\Music gives Music, a path with no
                    // backslash is shown whole, and a null or empty path shows the default
                    // DestinationName string.
                    if (ActiveMode.TargetPath != null && ActiveMode.TargetPath.Length > 0)
                    {
                        int iPos = ActiveMode.TargetPath.LastIndexOf('\\');
                        if (iPos >= 0)
                        {
                            sName = ActiveMode.TargetPath.Substring(iPos + 1);
                        }
                        else
                        {
                            sName = ActiveMode.TargetPath;
                        }
                    }
                    else
                    {
                        sName = m_stringloader.GetString("DestinationName");
                    }
                    return sName;
                }
                return _DestinationName;
            }
            set
            {
                // Trims one trailing backslash, so C:\Videos\ is stored as C:\Videos; value must
                // not be null because its Length is read first.
                if (value.Length > 0 && value.Substring(value.Length - 1, 1) == "\\")
                {
                    _DestinationName = value.Substring(0, value.Length - 1);
                }
                else
                {
                    _DestinationName = value;
                }

                // The tooltip is raised as well because its getter falls back to the same field.
                OnPropertyChanged("DestinationName");
                OnPropertyChanged("DestinationNameToolTip");
            }
        }
        private string _DestinationName;
        /// <summary>
        /// Uses the same priority as DestinationName, but non-device modes return the full
        /// TargetPath instead of its last segment; the device branch reads DestinationName, which
        /// also refreshes the foreground colour.
        /// </summary>
        public string DestinationNameToolTip
        {
            get
            {
                if (_MessageList.Count > 1)
                {
                    return m_stringloader.GetString("ClickForDetails") + "(" + System.Convert.ToString(_MessageList.Count) + ")";
                }
                else if (_MessageList.Count > 0)
                {
                    return m_stringloader.GetString("ClickForDetails");
                }
                if (_IsDestinationNameBePath && ActiveMode != null)
                {
                    if (ActiveMode.Mode == eMode.M_DEVICE)
                    {
                        if (bProcess && WorkState == ModeList.eWorkState.WS_TRANSFER)
                        {
                            return m_stringloader.GetString("str_DoNotDisconnect");
                        }
                        else
                        {
                            return DestinationName;
                        }
                    }
                    return ActiveMode.TargetPath;
                }
                return _DestinationName;
            }
        }
        public string sActiveIconPath
        {
            get
            {
                if (ActiveMode != null)
                {
                    return ActiveMode.sIconPath;
                }
                return null;
            }
        }
        public string sModeChangeButtonTooltip
        {
            get
            {
                return m_stringloader.GetString("SwitchMode");
            }
        }
        public string RemoveDeviceButtonTooltip
        {
            get { return _RemoveDeviceButtonTooltip; }
            set
            {
                _RemoveDeviceButtonTooltip = value;
                OnPropertyChanged("RemoveDeviceButtonTooltip");
            }
        }
        private string _RemoveDeviceButtonTooltip;

        public string StopConversionButtonTooltip
        {
            get { return _StopConversionButtonTooltip; }
            set
            {
                _StopConversionButtonTooltip = value;
                OnPropertyChanged("StopConversionButtonTooltip");
            }
        }
        private string _StopConversionButtonTooltip;
        public bool IsDetailTextBlockEnable
        {
            get { return _IsDetailTextBlockEnable; }
            set
            {
                _IsDetailTextBlockEnable = value;
                OnPropertyChanged("IsDetailTextBlockEnable");
            }
        }
        private bool _IsDetailTextBlockEnable;

        public bool IsModeSwitchButtonEnable
        {
            get { return _IsModeSwitchButtonEnable; }
            set
            {
                _IsModeSwitchButtonEnable = value;
                OnPropertyChanged("IsModeSwitchButtonEnable");
                // Disabling the switch button also closes the mode list so the list does not stay
                // open while its button cannot be used.
                if (value == false)
                {
                    IsModeListOpen = false;
                }
            }
        }
        private bool _IsModeSwitchButtonEnable = true;
        public bool IsModeListOpen
        {
            get { return _IsModeListOpen; }
            set
            {
                _IsModeListOpen = value;
                OnPropertyChanged("IsModeListOpen");
            }
        }
        private bool _IsModeListOpen;
        /// <summary>
        /// Raises DestinationName rather than its own name because the destination text depends on
        /// it; bindings to bProcess itself get no notification.
        /// </summary>
        public bool bProcess
        {
            get { return _bProcess; }
            set
            {
                _bProcess = value;
                OnPropertyChanged("DestinationName");
                OnPropertyChanged("DestinationNameToolTip");
            }
        }
        private bool _bProcess;
        public enum eWorkState : int
        {
            WS_IDLE,
            WS_CONVERT,
            WS_TRANSFER,
        }
        public eWorkState WorkState
        {
            get { return _WorkState; }
            set
            {
                _WorkState = value;
                OnPropertyChanged("DestinationName");
                OnPropertyChanged("DestinationNameToolTip");
            }
        }
        private eWorkState _WorkState;


        /// <summary>
        /// Shared by ActiveMode and UIActiveMode: the first also informs the middle layer, while
        /// the second only updates the UI.
        /// </summary>
        private ModeData _ActiveMode;
        /// <summary>
        /// The initial strings are resolved before UpdateMode, and both UpdateMode and the string
        /// setup need m_stringloader and _IMiddlelayer assigned first.
        /// </summary>
        public ModeList(AVCMidLayerInterfacesLib.IFMiddleLayer IMiddlelayer, AVCGadgetWPF.StringLoader stringloader)
        {
            m_stringloader = stringloader;
            _IMiddlelayer = IMiddlelayer;

            ModeTitle = m_stringloader.GetString("ModeTitle");
            DragArea = m_stringloader.GetString("DragArea");
            GadgetTitle = m_stringloader.GetString("GadgetTitle");
            IsDestinationNameBePath = true;
            // The getter shows this stored value only while no mode is active or path display is
            // off; once UpdateMode selects a mode, the path text takes over.
            DestinationName = m_stringloader.GetString("DestinationName");

            RemoveDeviceButtonTooltip = m_stringloader.GetString("RemoveDeviceButtonTooltip");
            StopConversionButtonTooltip = m_stringloader.GetString("StopConversionButtonTooltip");
            ProgressBarVisible = Visibility.Hidden;
            UpdateMode();
        }
        /// <summary>
        /// Rebuilds every row from scratch instead of patching. It saves the active mode's kind and
        /// id, clears the collection, re-adds the fixed rows and one row per device the middle
        /// layer reports, then reselects by the saved id.
        /// </summary>
        public void UpdateMode()
        {
            // With no active mode these defaults lead to the simple row being selected after the
            // rebuild.
            eMode ActiveMode = eMode.M_SIMPLE;
            string strActiveMode = "";
            //先保存状态
            if (this.ActiveMode != null)
            {
                ActiveMode = this.ActiveMode.Mode;
                strActiveMode = this.ActiveMode.ModeID;
            }

            // Clear drops all rows but leaves _ActiveMode pointing at the old object, so the
            // reselect below sees a new reference and pushes the mode to the middle layer again.
            this.Clear();

            ModeData Md = new ModeData();
            Md.Name = m_stringloader.GetString("ModeTitle");
            Md.ItemType = eItemType.IT_TITLE;
            AddMode(Md);

            //简单模式是一种特殊模式，mode为simple
            ConvertModeData SimpleMode = new ConvertModeData();
            SimpleMode.Mode = eMode.M_SIMPLE;
            SimpleMode.ModeState = eModeState.MS_IDLE;
            SimpleMode.ModeID = SimpleModeID;
            SimpleMode.Name = m_stringloader.GetString("SimpleConvert");
            AddMode(SimpleMode);
            if (ActiveMode == eMode.M_SIMPLE)
            {
                // Covers the case with no prior active mode, where the saved id is empty and would
                // otherwise match nothing.
                strActiveMode = SimpleModeID;
            }

            //文件夹模式
            ConvertModeData FolderMode = new ConvertModeData();
            FolderMode.Mode = eMode.M_FOLDER;
            FolderMode.ModeState = eModeState.MS_IDLE;
            FolderMode.ModeID = FolderModeID;
            FolderMode.Name = m_stringloader.GetString("FolderConvert");
            AddMode(FolderMode);
            if (ActiveMode == eMode.M_FOLDER)
            {
                strActiveMode = FolderModeID;
            }

            //所有设备的标头
            Md = new ModeData();
            Md.ItemType = eItemType.IT_TITLE;
            Md.Name = m_stringloader.GetString("DeviceBreak");
            AddMode(Md);

            //改变列表
            AVCMidLayerInterfacesLib.FML_DeviceDesc deviceDesc = new AVCMidLayerInterfacesLib.FML_DeviceDesc();
            // Devices with a null id are skipped, and a device id reported twice in one pass
            // updates the existing row instead of adding a second one.
            int deviceCount = _IMiddlelayer.DevicesCount();
            DeviceModeData deviceItem;
            for (int i = 0; i < deviceCount; i++)
            {
                _IMiddlelayer.GetDeviceDesc(i, ref deviceDesc);
                if (deviceDesc.bszDeviceID == null)
                {
                    continue;
                }
                deviceItem = (DeviceModeData)FindModeBystrID(deviceDesc.bszDeviceID, eMode.M_DEVICE, eDeviceType.DT_INVALID);
                if (deviceItem != null)
                {
                    deviceItem.Update(deviceDesc);
                }
                else
                {
                    deviceItem = new DeviceModeData(deviceDesc);
                    AddMode(deviceItem);
                }
            }
            //检查设备相关
            AddNoDeviceMarkItem();
            //恢复当前模式状态
            try
            {
                // Any exception raised while reselecting is swallowed so the rebuilt list is kept;
                // if the saved id is gone, FindModeBystrID returns null and SetActiveMode refuses
                // it.
                SetActiveMode(FindModeBystrID(strActiveMode, ActiveMode, eDeviceType.DT_INVALID));
            }
            catch { }
        }
        /// <summary>
        /// Adds the marker only when the list is empty or ends with a title row, meaning the device
        /// section has no devices; otherwise the list is left unchanged.
        /// </summary>
        private void AddNoDeviceMarkItem()
        {
            if (this.Count > 0 && this[this.Count - 1].ItemType != eItemType.IT_TITLE)
			{
				return;
			}
			ModeData Md = new ModeData();
			Md.Name = m_stringloader.GetString("NoDeviceConnectdMark");
			Md.ItemType = eItemType.IT_NODEVICE;
			AddMode(Md);
        }
        /// <summary>
        /// Removes the marker only if it is the last row, which is where AddNoDeviceMarkItem places
        /// it.
        /// </summary>
        private void RemoveNoDeviceMarkItem()
        {
            if (this.Count > 0 && this[this.Count - 1].ItemType == eItemType.IT_NODEVICE)
            {
                this.Remove(this[this.Count - 1]);
            }
        }
        /// <summary>
        /// Assigning the current row again does nothing. Otherwise it deactivates the old row,
        /// activates the new one, tells the middle layer the mode (plus the device id for device
        /// rows) and picks the drop-zone tooltip. Path display is then switched back on and the
        /// dependent bindings are refreshed, even when the new value is null.
        /// </summary>
        private ModeData ActiveMode
        {
            get
            {
                return _ActiveMode;
            }
            set
            {
                if (_ActiveMode == value)//无需改变
                {
                    return;
                }
                if (_ActiveMode != null)
                {
                    _ActiveMode.IsActive = false;
                }
                _ActiveMode = value;
                if (_ActiveMode != null)
                {
                    _ActiveMode.IsActive = true;
                    _IMiddlelayer.SetMode(eModeToFML_MODE(_ActiveMode.Mode));
                    if (_ActiveMode.Mode == eMode.M_DEVICE)
                    {
                        _IMiddlelayer.SetDestDevice(_ActiveMode.ModeID);
                    }
                    if (_ActiveMode.Mode == eMode.M_SIMPLE)
                    {
                        DropZoneTooltip = m_stringloader.GetString("DropZoneTooltip_Simple");
                    }
                    else
                    {
                        DropZoneTooltip = m_stringloader.GetString("DropZoneTooltip");
                    }
                }
                IsDestinationNameBePath = true;
                OnPropertyChanged("DestinationName");
                OnPropertyChanged("DestinationNameToolTip");
                OnPropertyChanged("sActiveIconPath");
                OnPropertyChanged("sModeChangeButtonTooltip");
            }
        }

        /// <summary>
        /// Changes only the highlighted row and the icon bindings; unlike ActiveMode it calls
        /// nothing on the middle layer and refreshes neither DestinationName nor the drop-zone
        /// tooltip.
        /// </summary>
        private ModeData UIActiveMode
        {
            get
            {
                return _ActiveMode;
            }
            set
            {
                if (_ActiveMode == value)//无需改变
                {
                    return;
                }
                if (_ActiveMode != null)
                {
                    _ActiveMode.IsActive = false;
                }
                _ActiveMode = value;
                if (_ActiveMode != null)
                {
                    _ActiveMode.IsActive = true;
                }
                OnPropertyChanged("sActiveIconPath");
                OnPropertyChanged("sModeChangeButtonTooltip");
            }
        }

        /// <summary>
        /// Any unmapped value, including M_INVALID, falls back to FM_SIMPLE.
        /// </summary>
        private AVCMidLayerInterfacesLib.FML_MODE eModeToFML_MODE(eMode mode)
        {
            switch (mode)
            {
                case eMode.M_SIMPLE: return AVCMidLayerInterfacesLib.FML_MODE.FM_SIMPLE;
                case eMode.M_FOLDER: return AVCMidLayerInterfacesLib.FML_MODE.FM_FOLDER;
                case eMode.M_DEVICE: return AVCMidLayerInterfacesLib.FML_MODE.FM_DEVICE;
                default: return AVCMidLayerInterfacesLib.FML_MODE.FM_SIMPLE;
            }
        }

        /// <summary>
        /// Rejects null and rows already in the list (compared by reference) by returning null. An
        /// accepted row is reset to inactive and linked back through ParentList, and a device row
        /// first removes a trailing no-device marker so it directly follows the device title.
        /// </summary>
        public ModeData AddMode(ModeData item)
        {
            if (item != null && FindModeIndex(item) < 0)
            {
                item.IsActive = false;
                item.ParentList = this;
                if (item.ItemType == eItemType.IT_DEVICE)
                {
                    RemoveNoDeviceMarkItem();
                }
                Add(item);
                return item;
            }
            return null;
        }
        /// <summary>
        /// Refuses index 0 (the top title) and rows not in the list by returning null, and switches
        /// to the simple row first if the active row is removed. Rows at index 2 or later also have
        /// their ModeID passed to DeleteOfflineDevice: index 5 gives 3 and deletes, while index 1
        /// gives -1 and skips.
        /// </summary>
        public ModeData RemoveMode(ModeData item)
        {
            int iIndex = FindModeIndex(item);
            if (item != null && iIndex > 0)
            {
                if (ActiveMode == item)
                {
                    ActiveMode = FindModeBystrID(SimpleModeID, eMode.M_SIMPLE, eDeviceType.DT_INVALID);
                }
                //设备模式需要从中间件中删除
                iIndex = iIndex - 2;
                if (iIndex >= 0)
                {
                    _IMiddlelayer.DeleteOfflineDevice(item.ModeID);
                }
                item.ParentList = null;
                Remove(item);
                // Puts the marker back if the removed row was the last device.
                AddNoDeviceMarkItem();
                return item;
            }
            return null;
        }
        public eModeState GetActiveModeState()
        {
            if (ActiveMode != null)
            {
                return ActiveMode.ModeState;
            }
            return eModeState.MS_INVALID;
        }
        /// <summary>
        /// Returns false and changes nothing when no mode is active.
        /// </summary>
        public bool SetActiveModeState(eModeState ms)
        {
            if (ActiveMode != null)
            {
                ActiveMode.ModeState = ms;
                return true;
            }
            return false;
        }
        public ModeData GetActiveMode()
        {
            return ActiveMode;
        }

        public bool SetSimpleMode()
        {
            return SetActiveModeByModeID(SimpleModeID, eMode.M_SIMPLE, eDeviceType.DT_INVALID);
        }
        public bool SetFolderMode()
        {
            return SetActiveModeByModeID(FolderModeID, eMode.M_FOLDER, eDeviceType.DT_INVALID);
        }
        /// <summary>
        /// Switches only when FindModeBystrID finds a match; on a miss the current mode is kept and
        /// false is returned.
        /// </summary>
        public bool SetActiveModeByModeID(string ModeID, eMode Mode, eDeviceType DeviceType)
        {
            ModeData Md = FindModeBystrID(ModeID, Mode, DeviceType);
            if (Md != null)
            {
                ActiveMode = Md;
                return true;
            }
            return false;
        }
        /// <summary>
        /// Uses the same lookup as SetActiveModeByModeID but changes only the highlighted row, not
        /// the middle layer's mode.
        /// </summary>
        public bool SetUIActiveModeByModeID(string ModeID, eMode Mode, eDeviceType DeviceType)
        {
            ModeData Md = FindModeBystrID(ModeID, Mode, DeviceType);
            if (Md != null)
            {
                UIActiveMode = Md;
                return true;
            }
            return false;
        }
        /// <summary>
        /// A null or foreign row fails FindModeIndex before IsEnable is read, and disabled rows are
        /// refused; both cases return false.
        /// </summary>
        public bool SetActiveMode(ModeData item)
        {
            if (FindModeIndex(item) >= 0 && item.IsEnable)
            {
                ActiveMode = item;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Forwards the path to the middle layer only; the TargetPath used for display is set
        /// separately through SetTargetPath.
        /// </summary>
        public bool SetActiveModeTargetFolder(string sPath)
        {
            if (ActiveMode != null)
            {
                _IMiddlelayer.SetTargetFolder(sPath);
                return true;
            }
            return false;
        }
        public bool SetActiveModeTempFolder(string sPath)
        {
            if (ActiveMode != null)
            {
                _IMiddlelayer.SetTempFolder(sPath);
                return true;
            }
            return false;
        }
        public bool SetActiveModeTempPath(string sPath)
        {
            if (ActiveMode != null)
            {
                _IMiddlelayer.SetTempPath(sPath);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Linear scan comparing by reference, not by ModeID; returns -1 for null, an empty list or
        /// a missing row.
        /// </summary>
        public int FindModeIndex(ModeData item)
        {
            if (item == null || Count == 0)
            {
                return -1;
            }
            for (int i = 0, iLoopLength = Count; i < iLoopLength; i++)
            {
                if (Items[i] == item)
                {
                    return i;
                }
            }
            return -1;
        }
        /// <summary>
        /// Returns the first row whose ModeID equals strID. M_INVALID accepts any kind, other modes
        /// must match exactly, and for device rows a type other than DT_INVALID must also equal the
        /// row's DeviceType; returns null when nothing matches.
        /// </summary>
        public ModeData FindModeBystrID(string strID, eMode mode, eDeviceType type)
        {
            ModeData Md;
            for (int i = 0, iLoopLength = Count; i < iLoopLength; i++)
            {
                Md = Items[i];
                if (Md.ModeID == strID)
                {
                    if (mode == eMode.M_INVALID)
                    {
                        return Md;
                    }
                    if (Md.Mode == mode)
                    {
                        if (mode != eMode.M_DEVICE || type == eDeviceType.DT_INVALID)
                        {
                            return Md;
                        }
                        else
                        {
                            DeviceModeData ddesc = (DeviceModeData)Md;
                            if (ddesc != null && type == ddesc.DeviceType)
                            {
                                return Md;
                            }
                        }
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// For example, M_FOLDER maps to index 1 (mode_folder.png) and a device of type DT_IPOD
        /// maps to 2 + 1 = 3 (mode_ipod.png); M_INVALID, or a device with DT_INVALID, gives null.
        /// </summary>
        public static string GetModeIconPath(eMode mode, eDeviceType dtype)
        {
            if (mode == eMode.M_INVALID)
            {
                return null;
            }
            if (mode != eMode.M_DEVICE)
            {
                return _sIconPath[(int)mode];
            }
            else
            {
                if (dtype == eDeviceType.DT_INVALID)
                {
                    return null;
                }
                return _sIconPath[2 + (int)dtype];
            }
        }
        /// <summary>
        /// A null message or box returns default(AVCGButton), which is 0 and matches no defined
        /// button. Immediate display returns the pressed button, while queuing always returns 0
        /// and, if the push succeeds, refreshes the destination text and enables the detail block.
        /// </summary>
        public AVCGMsgBox.AVCGButton ShowMessage(AVCMessage msg,eMessageShowWay way)
        {
            if (msg == null || msg.MsgBox == null)
            {
                return default(AVCGMsgBox.AVCGButton);
            }
            switch (way)
            {
                case eMessageShowWay.MSW_IMMEDIATE:
                    {
                        return msg.MsgBox.ShowMsgBox();
                    }
                case eMessageShowWay.MSW_ADDTOLIST:
                    {
                        if (_MessageList.PushMessage(msg) == true)
                        {
                            OnPropertyChanged("DestinationName");
                            OnPropertyChanged("DestinationNameToolTip");
                            IsDetailTextBlockEnable = true;
                        }
                    }
                    break;
            }
            return default(AVCGMsgBox.AVCGButton);
        }
        public AVCMessages.AVCMessage FindMsgByType(AVCMessages.eAVCMessage msgtype)
        {
            return _MessageList.FindMsgByType(msgtype);
        }
        /// <summary>
        /// Takes one message from the queue, disables the detail block if this empties the queue,
        /// and refreshes the destination text so its count or prompt changes.
        /// </summary>
        public AVCMessages.AVCMessage GetMessage()
        {
            AVCMessages.AVCMessage Msg = _MessageList.PopMessage();
            if (Msg != null)
            {
                if (_MessageList.Count <= 0)
                {
                    IsDetailTextBlockEnable = false;
                }
                OnPropertyChanged("DestinationName");
                OnPropertyChanged("DestinationNameToolTip");
            }
            return Msg;
        }
        public int GetMessageCount()
        {
            return _MessageList.Count;
        }
        /// <summary>
        /// The detail block is disabled even when the queue was already empty, but notifications
        /// are raised only if messages were removed.
        /// </summary>
        public void ClearMessage()
        {
            if (_MessageList.Count > 0)
            {
                _MessageList.Clear();
                OnPropertyChanged("DestinationName");
                OnPropertyChanged("DestinationNameToolTip");
            }
            IsDetailTextBlockEnable = false;
        }

        /// <summary>
        /// Stores the path on the active row for display only and returns false when no mode is
        /// active.
        /// </summary>
        public bool SetTargetPath(string sPath)
        {
            if (ActiveMode != null)
            {
                ActiveMode.TargetPath = sPath;
                OnPropertyChanged("DestinationName");
                OnPropertyChanged("DestinationNameToolTip");
                return true;
            }
            return false;
        }
        /// <summary>
        /// Queried from the middle layer on every read, with no caching and no change notification.
        /// </summary>
        public bool VideoIsFixed
        {
            get
            {
                return _IMiddlelayer.GetVideoIsFixed();
            }
        }
        public bool AudioIsFixed
        {
            get 
            {
                return _IMiddlelayer.GetAudioIsFixed();
            }
        }

        /// <summary>
        /// Takes the first row whose IsMode is true and compares it by reference with md; returns
        /// false for an empty list or a list with no mode rows.
        /// </summary>
        public bool IsFirstMode(ModeData md)
        {
            for (int i = 0, iLoopLength = Count; i < iLoopLength; i++)
            {
                ModeData m = Items[i];
                if (m.IsMode)
                {
                    if (m == md)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Mirrors IsFirstMode but scans from the end of the list.
        /// </summary>
        public bool IsLastMode(ModeData md)
        {
            for (int i = Count - 1; i >= 0; i--)
            {
                ModeData m = Items[i];
                if (m.IsMode)
                {
                    if (m == md)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return false;
        }
    }
}
