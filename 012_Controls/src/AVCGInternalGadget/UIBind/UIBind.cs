/*
 * Backs a WPF gadget's mode selector and status area: an observable list of ModeData entries
 * (modes, titles and a "no device" placeholder) with one active entry, plus bindable localized
 * strings, progress fields and a queue of pending messages. Callers add and remove entries, pick
 * the active one by reference or by ID, set its target path and push or pop messages.
 * DestinationName and DestinationNameToolTip are worked out on each read from the message queue,
 * the active entry, bProcess and WorkState. For that reason, every setter or method that changes
 * one of those inputs raises PropertyChanged for both names. All display text comes from the
 * StringLoader passed to the constructor, and the shared state is _ActiveMode and _MessageList.
 */
using System;
using System.Linq;
using System.Text;
using System.ComponentModel;
using System.Collections.ObjectModel;
using Microsoft.Win32;
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Media;
using System.Runtime.InteropServices;

namespace UIBind
{
    /// <summary>
    /// Inherits collection-change notification from ObservableCollection and adds its own
    /// PropertyChanged event for the scalar properties that the UI binds to.
    /// </summary>
    public class ModeList : ObservableCollection<ModeData>, INotifyPropertyChanged
    {
        #region Static Properties
        /// <summary>
        /// P/Invoke into the Win32 shell; with CharSet.Auto it binds to the Unicode entry point on
        /// Unicode Windows. ShowFinishedFolder ignores its integer result.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("shell32.dll",
            EntryPoint = "ShellExecute",
            CharSet=CharSet.Auto)]
        public static extern int ShellExecute(
            IntPtr hwnd,
            string lpOperation,
            string lpFile,
            string lpParameters,
            string lpDirectory,
            int nShowCmd);
        #endregion
        #region Constants
        /// <summary>
        /// Fixed IDs that SetSimpleMode, SetFolderMode and RemoveMode pass to FindModeBystrID. The
        /// entries with these IDs must already be in the list for those calls to find anything.
        /// </summary>
        private const string _SimpleModeID = "SIMPLE";
        private const string _FolderModeID = "FOLDER";
        public string SimpleModeID { get { return _SimpleModeID; } }
        public string FolderModeID { get { return _FolderModeID; } }

        /// <summary>
        /// Fallback home address, used when the registry value below is missing or empty.
        /// </summary>
        private const string _DefaultHomeWeb = "www.valletra.com";
        private const string _RegeditAddress = "SOFTWARE\\valletra\\AVCGadget";
        private const string _HomeWebName = "HomeWeb";

        /// <summary>
        /// Baseline DPI, used both as the registry default and as the numerator of ScaleDimension.
        /// </summary>
        private Double _DefaultDpi = 96;

        /// <summary>
        /// Reads the home address from a string value under HKEY_LOCAL_MACHINE. It returns the
        /// default constant when the key is absent or the value is null or empty, so the result is
        /// never empty.
        /// </summary>
        private string GetHomeWeb()
        {
            string sHomeWeb = "";
            RegistryKey owner = Registry.LocalMachine.OpenSubKey(_RegeditAddress);
            if (owner != null)
            {
                sHomeWeb = (string)owner.GetValue(_HomeWebName);
            }
            if (sHomeWeb == null || sHomeWeb.Length == 0)
            {
                sHomeWeb = _DefaultHomeWeb;
            }
            return sHomeWeb;
        }
        /// <summary>
        /// Returns the system's LogPixels setting from the current hardware profile, or 96 when the
        /// key or the value is absent.
        /// </summary>
        private Double GetSystemDpi()
        {
            Double lDpi = _DefaultDpi;

            RegistryKey owner = Registry.CurrentConfig.OpenSubKey("Software\\Fonts");
            if (owner != null)
            {
                lDpi = Convert.ToDouble(owner.GetValue("LogPixels", _DefaultDpi));
            }

            return lDpi;
        }
        #endregion

        #region IPropertyChanged Function
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged only when there are subscribers. Several computed properties have
        /// no setter, so methods call this with their names to make bindings re-read them.
        /// </summary>
        protected void OnPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        #endregion

        #region Constructed

        /// <summary>
        /// Source of every localized string. The constructor dereferences it immediately, so it
        /// must be non-null.
        /// </summary>
        public AVCStringLoader.StringLoader m_stringloader;

        /// <summary>
        /// Queue of deferred messages. Its count decides whether DestinationName shows a "click for
        /// details" prompt instead of the target.
        /// </summary>
        private AVCMessages.AVCMessageList _MessageList = new AVCMessages.AVCMessageList();

        /// <summary>
        /// Loads the initial localized labels. Setting DestinationName to "" raises its
        /// notifications once, and because IsDestinationNameBePath is true, later reads show the
        /// active entry's target instead of this stored value.
        /// </summary>
        public ModeList(AVCStringLoader.StringLoader stringloader)
        {
            m_stringloader = stringloader;

            ModeTitle = m_stringloader.GetString("ModeTitle");
            DragArea = m_stringloader.GetString("DragArea");
            GadgetTitle = m_stringloader.GetString("GadgetTitle");

            IsDestinationNameBePath = true;
            DestinationName = "";
            RemoveDeviceButtonTooltip = m_stringloader.GetString("RemoveDeviceButtonTooltip");
            StopConversionButtonTooltip = m_stringloader.GetString("StopConversionButtonTooltip");

            ProgressBarVisible = System.Windows.Visibility.Hidden;
        }
        #endregion //Constructed

        #region NoDeviceStringItem

        /// <summary>
        /// Reduces a mode state to one of two localized labels. Idle, progressing and used-by-other
        /// count as connected; disconnected, invalid and any other value give the disconnected
        /// label.
        /// </summary>
        public string GetStringByModeState(eModeState ms)
        {
            switch (ms)
            {
                    // These states are all interpreted as meaning there's an active device
                case eModeState.MS_IDLE:
                case eModeState.MS_PROGRESSING:
                case eModeState.MS_USEDBYOTHER:
                    return m_stringloader.GetString("ConnectedState");

                case eModeState.MS_DISCONNECT:
                case eModeState.MS_INVALID:
                    return m_stringloader.GetString("DisconnectedState");

                default:
                    return m_stringloader.GetString("DisconnectedState");
            }
        }

        /// <summary>
        /// Appends the placeholder only when the list is empty or its last entry is a title. It
        /// therefore never stacks a second placeholder or lands after a device entry. It goes
        /// through AddMode, so ParentList is set as for any other entry.
        /// </summary>
        public void AddNoDeviceMarkItem()
        {
            if (Count > 0 && this[Count - 1].ItemType != eItemType.IT_TITLE)
            {
                return;
            }

            ModeData md = new ModeData();
            md.Name = m_stringloader.GetString("NoDeviceConnectdMark");
            md.ItemType = eItemType.IT_NODEVICE;

            AddMode(md);
        }
        /// <summary>
        /// Removes the placeholder only when it is the last entry. AddMode relies on this when a
        /// device entry is about to be appended.
        /// </summary>
        private void RemoveNoDeviceMarkItem()
        {
            if (Count > 0 && this[Count - 1].ItemType == eItemType.IT_NODEVICE)
            {
                Remove(this[Count - 1]);
            }
        }
        #endregion //NoDeviceStringItem

        # region Property

        /// <summary>
        /// Reads the registry on first access and caches the result. Since GetHomeWeb never returns
        /// empty, the lookup happens at most once.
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

        /// <summary>
        /// Starts as Hidden, set in the constructor.
        /// </summary>
        public System.Windows.Visibility ProgressBarVisible
        {
            get
            {
                return _ProgressBarVisible;
            }
            set
            {
                _ProgressBarVisible = value;
                OnPropertyChanged("ProgressBarVisible");
            }
        }
        private System.Windows.Visibility _ProgressBarVisible;

        /// <summary>
        /// Computed once and then cached. It is the ratio of 96 to the system DPI, for example 96 /
        /// 120 = 0.8 at 120 DPI, or 1.0 at 96 DPI.
        /// </summary>
        public Double ScaleDimension
        {
            get
            {
                if (!InitScaleDimension)
                {
                    _ScaleDimension = _DefaultDpi / GetSystemDpi();
                    InitScaleDimension = true;
                }
                return _ScaleDimension;
            }
        }
        private Double _ScaleDimension = 1.0;
        /// <summary>
        /// Guards the lazy calculation above, so a later DPI change is not picked up.
        /// </summary>
        private bool InitScaleDimension = false;

        public string ModeTitle
        {
            get
            {
                return _ModeTitle;
            }
            set
            {
                _ModeTitle = value;
                OnPropertyChanged("ModeTitle");
            }
        }
        private string _ModeTitle;

        public string DropZoneTooltip
        {
            get
            {
                return _DropZoneTooltip;
            }
            set
            {
                _DropZoneTooltip = value;
                OnPropertyChanged("DropZoneTooltip");
            }
        }
        private string _DropZoneTooltip;

        public string DragArea
        {
            get
            {
                return _DragArea;
            }
            set
            {
                _DragArea = value;
                OnPropertyChanged("DragArea");
            }
        }
        private string _DragArea;

        /// <summary>
        /// A color string in XAML hex form that the view binds to. The DestinationName getter
        /// rewrites it on each read.
        /// </summary>
        public string TargetNameForegroundString
        {
            get
            {
                return _TargetNameForegroundString;
            }
            set
            {
                _TargetNameForegroundString = value;
                OnPropertyChanged("TargetNameForegroundString");
            }
        }
        /// <summary>
        /// Normal color, restored at the start of every DestinationName read.
        /// </summary>
        private string _TargetNameForegroundString = "#FFE6E6E6";

        public string GadgetTitle
        {
            get
            {
                return _GadgetTitle;
            }
            set
            {
                _GadgetTitle = value;
                OnPropertyChanged("GadgetTitle");
            }
        }
        private string _GadgetTitle;

        public Double TitleScaleDimension
        {
            get
            {
                return _TitleScaleDimension;
            }
            set
            {
                _TitleScaleDimension = value;
                OnPropertyChanged("TitleScaleDimension");
            }
        }
        private Double _TitleScaleDimension = 1.0;

        public decimal ProgressPercent
        {
            get
            {
                return _ProgressPercent;
            }
            set
            {
                _ProgressPercent = value;
                OnPropertyChanged("ProgressPercent");
            }
        }
        private decimal _ProgressPercent;

        public string ProgressDetail
        {
            get
            {
                return _ProgressDetail;
            }
            set
            {
                _ProgressDetail = value;
                OnPropertyChanged("ProgressDetail");
            }
        }
        private string _ProgressDetail;

        public string ProgressFileCount
        {
            get
            {
                return _ProgressFileCount;
            }
            set
            {
                _ProgressFileCount = value;
                OnPropertyChanged("ProgressFileCount");
            }
        }
        private string _ProgressFileCount;

        public string ProgressTimeLeft
        {
            get
            {
                return _ProgressTimeLeft;
            }
            set
            {
                _ProgressTimeLeft = value;
                OnPropertyChanged("ProgressTimeLeft");
            }
        }
        private string _ProgressTimeLeft;

        private bool _IsDestinationNameBePath = true;
        /// <summary>
        /// Write-only and raises no notification. The ActiveMode setter forces it back to true, and
        /// the constructor also sets it to true.
        /// </summary>
        public bool IsDestinationNameBePath
        {
            set
            {
                _IsDestinationNameBePath = value;
            }
        }
        /// <summary>
        /// Chooses its text by priority. With two or more queued messages it returns "click for
        /// details" followed by the count, for example 3 messages gives "...(3)". With one message
        /// it returns the prompt alone. Otherwise, with an active entry, it returns either the
        /// transfer warning or the device name for device modes, or the last path segment for other
        /// modes. Only when no entry is active, or the flag is off, does it return the stored
        /// value.
        /// </summary>
        public string DestinationName
        {
            get
            {
                // The getter resets the foreground color first, so the warning color set below
                // lasts only while the transfer condition holds. Each read may raise
                // TargetNameForegroundString's change notification.
                TargetNameForegroundString = "#FFE6E6E6";

                if (_MessageList.Count > 1)
                {
                    return m_stringloader.GetString("ClickForDetails") + "(" + Convert.ToString(_MessageList.Count) + ")";
                }
                else if (_MessageList.Count > 0)
                {
                    return m_stringloader.GetString("ClickForDetails");
                }
                else if (_IsDestinationNameBePath && ActiveMode != null)
                {
                    if (ActiveMode.Mode == eMode.M_DEVICE)
                    {
                        // Both conditions are needed: bProcess must be true and the work state
                        // must be transfer. Converting alone keeps the device name.
                        if (bProcess && WorkState == eWorkState.WS_TRANSFER)
                        {
                            TargetNameForegroundString = "#FFE60000";
                            return m_stringloader.GetString("str_DoNotDisconnect");
                        }
                        else
                        {
                            return ActiveMode.Name;
                        }
                    }
                    else
                    {
                        string sTargetName = "";
                        if (ActiveMode.TargetPath != null && ActiveMode.TargetPath.Length > 0)
                        {
                            // Takes the text after the last backslash, for example "C:\Videos\Out"
                            // gives "Out". A path with no backslash is returned whole.
                            int i = ActiveMode.TargetPath.LastIndexOf('\\');
                            if (i >= 0)
                            {
                                sTargetName = ActiveMode.TargetPath.Substring(i + 1);
                            }
                            else
                            {
                                sTargetName = ActiveMode.TargetPath;
                            }
                        }
                        else
                        {
                            sTargetName = "";
                        }
                        return sTargetName;
                    }
                }
                else
                {
                    return _DestinationName;
                }
            }
            set
            {
                // Strips one trailing backslash, for example "D:\Out\" is stored as "D:\Out". The
                // value must be non-null because Length is read.
                if (value.Length > 0 && value.Substring(value.Length - 1, 1) == "\\")
                {
                    _DestinationName = value.Substring(0, value.Length - 1);
                }
                else
                {
                    _DestinationName = value; 
                }
                OnPropertyChanged("DestinationName");
                // The tooltip uses the same inputs, so both bindings are refreshed together.
                OnPropertyChanged("DestinationNameToolTip");
            }
        }
        private string _DestinationName;

        /// <summary>
        /// Follows the same priority as DestinationName, but shows the full TargetPath for
        /// non-device modes. In the non-transfer device case it defers to the DestinationName
        /// getter, which also resets the foreground color.
        /// </summary>
        public string DestinationNameToolTip
        {
            get
            {
                if (_MessageList.Count > 1)
                {
                    return m_stringloader.GetString("ClickForDetails") + "(" + Convert.ToString(_MessageList.Count) + ")";
                }
                else if (_MessageList.Count > 0)
                {
                    return m_stringloader.GetString("ClickForDetails");
                }
                else if (_IsDestinationNameBePath && ActiveMode != null)
                {
                    if (ActiveMode.Mode == eMode.M_DEVICE)
                    {
                        if (bProcess && WorkState == eWorkState.WS_TRANSFER)
                        {
                           return m_stringloader.GetString("str_DoNotDisconnect");
                        }
                        else
                        {
                            return DestinationName;
                        }
                    }
                    else
                    {
                        return ActiveMode.TargetPath;
                    }
                }
                else
                {
                    return _DestinationName;
                } 
            }
        }

        /// <summary>
        /// Null when no entry is active, so a bound image shows nothing.
        /// </summary>
        public string sActiveIconPath 
        {
            get
            {
                if (ActiveMode != null)
                {
                    return ActiveMode.sIconPath;
                }
                else
                {
                    return null;
                }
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
            get
            {
                return _RemoveDeviceButtonTooltip;
            }
            set
            {
                _RemoveDeviceButtonTooltip = value;
                OnPropertyChanged("RemoveDeviceButtonTooltip");
            }
        }
        private string _RemoveDeviceButtonTooltip;

        public string StopConversionButtonTooltip 
        {
            get
            {
                return _StopConversionButtonTooltip;
            }
            set
            {
                _StopConversionButtonTooltip = value;
                OnPropertyChanged("StopConversionButtonTooltip");
            }
        }
        private string _StopConversionButtonTooltip;

        /// <summary>
        /// True while there is a queued message or a folder waiting to be opened. Changes to either
        /// source raise this name explicitly.
        /// </summary>
        public bool IsDetailTextBlockEnable
        {
            get
            {
                if (_MessageList.Count > 0 || (FinishedFolder != null && FinishedFolder.Length > 0))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// When user click some function in the lower area, we should disable the mode switch button
        /// call IsModeSwitchButtonEnable = false;
        /// </summary>
        public bool IsModeSwitchButtonEnable
        {
            // Disabling the switch button also closes the mode list, while enabling it leaves the
            // list as it is.
            get
            {
                return _IsModeSwitchButtonEnable;
            }
            set
            {
                _IsModeSwitchButtonEnable = value;
                OnPropertyChanged("IsModeSwitchButtonEnable");
                if (!value)
                {
                    IsModeListOpen = false;
                }
            }
        }
        private bool _IsModeSwitchButtonEnable = true;

        public bool IsModeListOpen
        {
            get 
            {
                return _IsModeListOpen;
            }
            set
            {
                _IsModeListOpen = value;
                OnPropertyChanged("IsModeListOpen");
            }
        }
        private bool _IsModeListOpen = false;

        /// <summary>
        /// The destination text depends on this flag through the transfer warning, so the setter
        /// refreshes those bindings and not its own name.
        /// </summary>
        public bool bProcess
        {
            get
            {
                return _bProcess;
            }
            set
            {
                _bProcess = value;
                OnPropertyChanged("DestinationName");
                OnPropertyChanged("DestinationNameToolTip");
            }
        }
        private bool _bProcess = false;

        /// <summary>
        /// Raises the destination notifications for the same reason as bProcess: the warning
        /// appears only in the transfer state.
        /// </summary>
        public eWorkState WorkState
        {
            get
            {
                return _WorkState;
            }
            set
            {
                _WorkState = value;
                OnPropertyChanged("DestinationName");
                OnPropertyChanged("DestinationNameToolTip");
            }
        }
        private eWorkState _WorkState = eWorkState.WS_IDLE;
        #endregion //Property

        #region ActiveMode

        /// <summary>
        /// Subscribers receive both the previous and the new entry, and either may be null.
        /// </summary>
        public delegate void OnActiveModeChangeHandler(object sender, ModeData OldeActiveMode, ModeData CurActiveMode);
        public event OnActiveModeChangeHandler OnActiveModeChange;

        private ModeData _ActiveMode = null;
        /// <summary>
        /// Private: outside code goes through SetActiveMode, SetActiveModeByModeID and similar
        /// methods. The setter does nothing when the same entry is assigned again.
        /// </summary>
        private ModeData ActiveMode
        {
            get
            {
                return _ActiveMode;
            }
            set
            {
                if (_ActiveMode != value)
                {
                    // The old entry is captured before the swap so the change event can report it.
                    ModeData oldeact = _ActiveMode;
                    // if have active mode，disable it.
                    if (_ActiveMode != null)
                    {
                        _ActiveMode.IsActive = false;
                    }

                    // set new active mode
                    _ActiveMode = value;
                    if (_ActiveMode != null)
                    {
                        _ActiveMode.IsActive = true;
                        // The drop-zone tooltip text depends on whether the new entry is the
                        // simple mode. It is left unchanged when the new value is null.
                        if (_ActiveMode.Mode == eMode.M_SIMPLE)
                        {
                            DropZoneTooltip = m_stringloader.GetString("DropZoneTooltip_Simple");
                        }
                        else
                        {
                            DropZoneTooltip = m_stringloader.GetString("DropZoneTooltip");
                        }
                    }

                    // feedback
                    if (OnActiveModeChange != null)
                    {
                        // The event fires after IsActive flags and the tooltip are updated but
                        // before the bindings are refreshed, so handlers see the new state in
                        // place.
                        OnActiveModeChange(this, oldeact, _ActiveMode);
                    }

                    IsDestinationNameBePath = true;
                    OnPropertyChanged("DestinationName");
                    OnPropertyChanged("DestinationNameToolTip");
                    OnPropertyChanged("sActiveIconPath");
                    OnPropertyChanged("sModeChangeButtonTooltip");
                    OnPropertyChanged("ActiveMode");
                }
            }
        }

        /// <summary>
        /// Moves only the IsActive highlight and icon bindings. Unlike ActiveMode, it fires no
        /// OnActiveModeChange, leaves the drop-zone tooltip alone and does not refresh the
        /// destination text. Both properties share the _ActiveMode field, so whichever was set last
        /// decides the active entry.
        /// </summary>
        private ModeData UIActiveMode
        {
            get
            {
                return _ActiveMode;
            }
            set
            {
                if (_ActiveMode != value)
                {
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
        }

        private string _FinishedFolder;
        /// <summary>
        /// Use this property to change the work prompt string's content
        /// </summary>
        public string FinishedFolder
        {
            get
            {
                return _FinishedFolder;
            }
            // Only the availability binding is refreshed. The folder itself is opened later by
            // ShowFinishedFolder.
            set
            {
                _FinishedFolder = value;
                OnPropertyChanged("IsDetailTextBlockEnable");
            }
        }

        /// <summary>
        /// Opens the stored folder with the shell "explore" verb, then clears it so the next call
        /// returns false. It returns true whenever a folder was stored, even if the shell call
        /// fails, because exceptions are swallowed.
        /// </summary>
        public bool ShowFinishedFolder()
        {
            if (FinishedFolder != null && FinishedFolder.Length > 0)
            {
                try
                {
                    ShellExecute(IntPtr.Zero, "explore", FinishedFolder, "", "", 5);
                }
                catch (System.Exception ex)
                {
                    ex.ToString();
                }
                FinishedFolder = null;
                return true;
            }
            else
            {
                return false;
            }
        }

        #endregion //ActiveMode

        #region ModeOperator
        /// <summary>
        // Add a mode in the item
        /// </summary>
        /// <param name="item"></param>
        public ModeData AddMode(ModeData item)
        {
            // Entries are compared by reference, so the same instance is never added twice, while
            // an equal but distinct instance is. Returns the added item, or null when it was
            // rejected.
            if (item != null && FindModeIndex(item) < 0)
            {
                // New entries always start inactive and point back to this list.
                item.IsActive = false;
                item.ParentList = this;

                // Adding a device first drops a trailing "no device" placeholder, which keeps the
                // placeholder only where no device follows a title.
                if (item.ItemType == eItemType.IT_DEVICE)
                {
                    RemoveNoDeviceMarkItem();
                }

                Add(item);
                return item;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Remove a mode in the modelist.
        /// </summary>
        /// <param name="item"></param>
        public ModeData RemoveMode(ModeData item)
        {
            // Removal goes ahead only when the item sits at a position after the first.
            int index = FindModeIndex(item);
            if (item != null && index > 0)
            {
                if (ActiveMode == item)
                {
                    // When the removed entry was active, activation falls back to the simple mode
                    // entry, which raises OnActiveModeChange. The result is null if that entry is
                    // not in the list.
                    ActiveMode = FindModeBystrID(SimpleModeID, eMode.M_SIMPLE, eDeviceType.DT_INVALID); // escape to default mode.
                }
                item.ParentList = null;
                Remove(item);

                // Puts the placeholder back if the removal left a title as the last entry.
                AddNoDeviceMarkItem();
                return item;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Returns MS_INVALID when nothing is active.
        /// </summary>
        public eModeState GetActiveModeState()
        {
            if (ActiveMode != null)
            {
               return ActiveMode.ModeState;
            }

            return eModeState.MS_INVALID;
        }

        /// <summary>
        /// Returns false, changing nothing, when no entry is active.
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
        /// Uses the matching rules of FindModeBystrID and sets the first match active. Unlike
        /// SetActiveMode, it does not check IsEnable.
        /// </summary>
        public bool SetActiveModeByModeID(string ModeID, eMode Mode, eDeviceType DeviceType)
        {
            ModeData item = FindModeBystrID(ModeID, Mode, DeviceType);
            if (item != null)
            {
                ActiveMode = item;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Same lookup, but it only moves the UI highlight through UIActiveMode, with no change
        /// event.
        /// </summary>
        public bool SetUIActiveModeByModeID(string ModeID, eMode Mode, eDeviceType DeviceType)
        {
            ModeData item = FindModeBystrID(ModeID, Mode, DeviceType);
            if (item != null)
            {
                UIActiveMode = item;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Set an mode to active
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public bool SetActiveMode(ModeData item)
        {
            // FindModeIndex returns -1 for null, so IsEnable is read only for an item that is in
            // the list.
            if (FindModeIndex(item) >= 0 && item.IsEnable)
            {
                ActiveMode = item;
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Find the index of the given mode
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public int FindModeIndex(ModeData item)
        {
            // Searches by reference equality from the front and returns the first position, or -1.
            if (item == null || Count == 0)
            {
                return -1;
            }

            for (int i = 0; i < Count; i++)
            {
                if (Items[i] == item)
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// find a mode according to the id.
        /// </summary>
        /// <param name="strID"></param>
        /// <returns></returns>
        public ModeData FindModeBystrID(string strID,eMode mode,eDeviceType type)
        {
            // Returns the first entry whose ModeID matches exactly. M_INVALID matches any mode.
            // Otherwise the mode must be equal, and for device modes DT_INVALID matches any
            // device, while another device type requires a DeviceModeData with that DeviceType.
            for (int i = 0; i < Count; i++)
            {
                ModeData md = Items[i];
                if (md.ModeID == strID)
                {
                    if (mode == eMode.M_INVALID ||
                        (md.Mode == mode && (mode != eMode.M_DEVICE || type == eDeviceType.DT_INVALID || (md is DeviceModeData && type == ((DeviceModeData)md).DeviceType))))
                    {
                        return md;
                    }
                }
            }

            return null;
        }


        /// <summary>
        /// Icon table indexed by enum value: non-device modes use their own integer value, and
        /// device types are placed after the first two slots.
        /// </summary>
        private static string[] _sIconPath =
        {
            "Assets\\bmp\\mode_quick.png",
            "Assets\\bmp\\mode_folder.png",
            "Assets\\bmp\\mode_device.png",
            "Assets\\bmp\\mode_ipod.png",
            "Assets\\bmp\\mode_psp.png"
        };

        /// <summary>
        /// Returns null for M_INVALID, or for a device mode with no device type. For example, a
        /// device type whose integer value is 1 maps to slot 2 + 1 = 3.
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


        #region Message Function

        /// <summary>
        /// With MSW_IMMEDIATE it shows the box and returns the clicked button. With MSW_ADDTOLIST
        /// it queues the message and returns Cancel. A null message or a message with no box also
        /// gives Cancel without doing anything.
        /// </summary>
        public AVCGMsgBox.AVCGButton ShowMessage(AVCMessages.AVCMessage msg, eMessageShowWay way)
        {
            if (msg == null || msg.MsgBox == null)
            {
                return AVCGMsgBox.AVCGButton.AVCGButton_Cancel;
            }

            switch (way)
            {
                    // show message box now.
                case eMessageShowWay.MSW_IMMEDIATE:
                    return msg.MsgBox.ShowMsgBox();

                    // add message to list.
                case eMessageShowWay.MSW_ADDTOLIST:
                    // Bindings are refreshed only when the queue accepted the message.
                    if (_MessageList.PushMessage(msg))
                    {
                        OnPropertyChanged("DestinationName");
                        OnPropertyChanged("DestinationNameToolTip");
                        OnPropertyChanged("IsDetailTextBlockEnable");
                    }
                    break;

            }

            return AVCGMsgBox.AVCGButton.AVCGButton_Cancel;
        }

        public AVCMessages.AVCMessage FindMsgByType(AVCMessages.eAVCMessage msgtype)
        {
            return _MessageList.FindMsgByType(msgtype);
        }

        /// <summary>
        /// Takes the next message off the queue and refreshes the dependent bindings only if one
        /// was returned, so an empty queue raises nothing.
        /// </summary>
        public AVCMessages.AVCMessage GetMessage()
        {
            AVCMessages.AVCMessage msg = _MessageList.PopMessage();
            if (msg != null)
            {
                OnPropertyChanged("IsDetailTextBlockEnable");
                OnPropertyChanged("DestinationName");
                OnPropertyChanged("DestinationNameToolTip");
            }
            return msg;
        }

        public int GetMessageCount()
        {
            return _MessageList.Count;
        }

        /// <summary>
        /// The destination text is refreshed only when something was cleared, but the detail
        /// availability is raised every time, because it also depends on FinishedFolder.
        /// </summary>
        public void ClearMessage()
        {
            if (_MessageList.Count > 0)
            {
                _MessageList.Clear();

                OnPropertyChanged("DestinationName");
                OnPropertyChanged("DestinationNameToolTip");
            }

            OnPropertyChanged("IsDetailTextBlockEnable");
        }

        #endregion //Message Function

        #region Target Path Control
        /// <summary>
        /// Writes the path onto the active entry itself, so it stays with that mode across
        /// switches. Returns false when nothing is active.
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

        #endregion //Target Path Control

        #region UI Service
        /// <summary>
        /// Skips entries whose IsMode is false, such as titles or placeholders, and compares only
        /// the first mode entry with md. Returns false when the list has no mode entries.
        /// </summary>
        public bool IsFirstMode(ModeData md)
        {
            foreach (ModeData item in Items)
			{
                if (item.IsMode)
                { 
                    if(item == md)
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
        /// Mirror of IsFirstMode, scanning from the end so that only the last mode entry is
        /// compared with md.
        /// </summary>
        public bool IsLastMode(ModeData md)
        {
            for (int i = Count - 1; i >= 0; i--)
            {
                ModeData item = Items[i];
                if (item.IsMode)
                {
                    if (item == md)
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
        #endregion //UI Service

        /// <summary>
        /// Work phases read by the destination properties. Only WS_TRANSFER, together with
        /// bProcess, switches device modes to the warning text.
        /// </summary>
        public enum eWorkState
        {
            WS_IDLE,
            WS_CONVERT,
            WS_TRANSFER
        }
        #endregion //ModeOperator
    }

}
