/*
 * WPF binding view models for a list of modes and devices. DataBindClass exposes a ModeList to
 * bind against. ModeData is one row of that list: its read-only display properties (visibility,
 * font style, tab stop, enable, remove) are computed on each read from ItemType, ModeState and
 * IsActive, and the setters raise PropertyChanged for the dependents they list so bound controls
 * re-query them. ConvertModeData and DeviceModeData fix the row type; DeviceModeData is filled
 * from a middle-layer device descriptor and shows audio and video folders as one text. ParentList
 * has to be assigned before TargetPath, RemoveDeviceButtonTooltip or the device display name are
 * read.
 */
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.ComponentModel;


namespace UIBind
{
    /*************************************************************/
    public class DataBindClass : INotifyPropertyChanged
    {
        /// <summary>
        /// Raises PropertyChanged with the given name, and does nothing when no handler is
        /// attached. WPF matches the name against bound property names as plain text, so a
        /// misspelled name leaves the binding stale.
        /// </summary>
        protected void OnPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        public event PropertyChangedEventHandler PropertyChanged; //實現介面的事件  

        private ModeList _ModeListBind;
        /// <summary>
        /// Only replacing the whole list reference is announced here; changes made inside the list
        /// raise nothing from this class.
        /// </summary>
        public ModeList ModeListBind
        {
            get
            {
                return _ModeListBind;
            }
            set
            {
                _ModeListBind = value;
                OnPropertyChanged("ModeListBind");  //觸發該屬性的事件  
            }
        }

    };

    /*************************************************************/
    public class ModeData : INotifyPropertyChanged
    {
        protected void OnPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        public event PropertyChangedEventHandler PropertyChanged; //實現介面的事件  

        #region UI Binding
        private eItemType _ItemType = eItemType.IT_INVALID;
        public eItemType ItemType
        {
            get
            {
                return _ItemType;
            }
            set
            {
                // ItemType feeds several computed properties, so each of the names listed below is
                // announced so that its bindings re-read the value.
                _ItemType = value;
                OnPropertyChanged("ItemType");
                OnPropertyChanged("IsMode");
                OnPropertyChanged("SelectMarkVisibility");
                OnPropertyChanged("IconVisibility");
                OnPropertyChanged("bTabStop");
                OnPropertyChanged("FontStyleString");
            }
        }
        /*************************************************************/
        public string FontStyleString
        {
            get
            {
                // The no-device placeholder row is drawn in italics. The returned text is the name
                // of a WPF FontStyle value, for a binding that converts it.
                if (ItemType == eItemType.IT_NODEVICE)
                {
                    return "Italic";
                }
                else
                {
                    return "Normal";
                }
            }
        }
        /*************************************************************/
        public bool bTabStop
        {
            get
            {
                // Only the no-device placeholder is skipped when tabbing; title, mode, device and
                // invalid rows keep their tab stop.
                return (ItemType != eItemType.IT_NODEVICE);
            }
        }
        /*************************************************************/
        private bool _IsEnable = true;
        public bool IsEnable
        {
            get
            {
                // The stored flag alone is not enough. Mode rows need only the flag; device rows
                // also need a known state, so a device still at MS_INVALID is disabled even with
                // the flag true. Title, placeholder and invalid rows always report false.
                return (_IsEnable
                    && ((ItemType == eItemType.IT_MODE)
                        || ((ItemType == eItemType.IT_DEVICE)
                            && (_ModeState != eModeState.MS_INVALID))));
            }
            set
            {
                _IsEnable = value;
                OnPropertyChanged("IsEnable");  //觸發該屬性的事件  
            }
        }
        /*************************************************************/
        private eMode _Mode = eMode.M_INVALID;
        public eMode Mode
        {
            get { return _Mode; }
            set
            {
                _Mode = value;
                // The icon depends on the mode, so sIconPath is announced; Mode itself is not
                // announced.
                OnPropertyChanged("sIconPath");
            }
        }
        /*************************************************************/
        private eModeState _ModeState = eModeState.MS_INVALID;
        public bool CanRemove
        {
            get
            {
                // Only a device row whose state is MS_DISCONNECT can be removed; mode rows never
                // can.
                return ((ItemType == eItemType.IT_DEVICE)
                        && (ModeState == eModeState.MS_DISCONNECT));
            }
        }
        /*************************************************************/
        public bool IsMode
        {
            get
            {
                return ((ItemType == eItemType.IT_MODE)
                        || (ItemType == eItemType.IT_DEVICE));
            }
        }
        /*************************************************************/
        public virtual eModeState ModeState
        {
            get { return _ModeState; }
            set
            {
                // ModeState drives the remove button, the device name suffix and the enable state,
                // so each of these is announced along with the state.
                _ModeState = value;
                OnPropertyChanged("ModeState");
                OnPropertyChanged("CanRemove");
                OnPropertyChanged("DisplayName");
                OnPropertyChanged("IsEnable");
            }
        }
        /*************************************************************/
        private bool _IsActive = false;
        public bool IsActive
        {
            get { return _IsActive; }
            set
            {
                _IsActive = value;
                OnPropertyChanged("IsActive");
                OnPropertyChanged("SelectMarkVisibility");
            }
        }
        /*************************************************************/
        public virtual string TargetPath
        {
            get
            {
                // Lazy fill: while the path is null or empty and the row is active, it is fetched
                // once. Flip mode uses the localized "DestinationName" string, and other modes ask
                // the middle layer for the target folder. The result goes through the setter,
                // which trims it and raises TargetPath from inside this getter. An inactive row
                // returns the null or empty value unchanged.
                if ((_TargetPath == null) || (_TargetPath.Length == 0))
                {
                    if (_IsActive)
                    {
                        string str = "";
                        if (Mode == eMode.M_FLIP)
                        {
                            str = ParentList.m_stringloader.GetString("DestinationName");
                        }
                        else
                        {
                            ParentList._IMiddlelayer.GetTargetFolder(ref str);
                        }
                        TargetPath = str;
                    }
                }
                return _TargetPath;
            }
            set
            {
                // Strips one trailing backslash: "D:\Out\" becomes "D:\Out" and "C:\" becomes
                // "C:". An empty string is stored as is. The value must not be null, because
                // value.Length is read first.
                if ((value.Length > 0) &&
                    (value.Substring((value.Length - 1)) == "\\"))
                {
                    _TargetPath = value.Substring(0, (value.Length - 1));
                }
                else
                {
                    _TargetPath = value;
                }
                OnPropertyChanged("TargetPath");
            }
        }
        /*************************************************************/
        public System.Windows.Visibility SelectMarkVisibility
        {
            get
            {
                // Mode and device rows show the mark only while active; otherwise it is Hidden,
                // which keeps its layout space. Titles collapse it, placeholders hide it, and any
                // other type, IT_INVALID included, falls through to Collapsed.
                switch (ItemType)
                {
                    case eItemType.IT_MODE:
                    case eItemType.IT_DEVICE:
                        if (IsActive)
                        {
                            return System.Windows.Visibility.Visible;
                        }
                        else
                        {
                            return System.Windows.Visibility.Hidden;
                        }
                    case eItemType.IT_TITLE:
                        return System.Windows.Visibility.Collapsed;
                    case eItemType.IT_NODEVICE:
                        return System.Windows.Visibility.Hidden;

                }
                return System.Windows.Visibility.Collapsed;
            }
        }
        /*************************************************************/
        public System.Windows.Visibility IconVisibility
        {
            get
            {
                // Same layout rules as the selection mark, except that mode and device rows always
                // show their icon.
                switch (ItemType)
                {
                    case eItemType.IT_MODE:
                    case eItemType.IT_DEVICE:
                        return System.Windows.Visibility.Visible;
                    case eItemType.IT_TITLE:
                        return System.Windows.Visibility.Collapsed;
                    case eItemType.IT_NODEVICE:
                        return System.Windows.Visibility.Hidden;

                }
                return System.Windows.Visibility.Collapsed;
            }
        }
        /*************************************************************/
        private string _ModeID = "";
        public virtual string ModeID
        {
            get
            {
                return _ModeID;
            }
            set
            {
                _ModeID = value;
                OnPropertyChanged("ModeID");
            }
        }
        /*************************************************************/
        private string _strDeviceID = "";
        public virtual string DeviceID
        {
            get
            {
                return _strDeviceID;
            }
            set
            {
                _strDeviceID = value;
                OnPropertyChanged("DeviceID");
            }
        }
        /*************************************************************/
        private string _Name = "";
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                _Name = value;
                OnPropertyChanged("Name");
                OnPropertyChanged("DisplayName");
            }
        }
        /// <summary>
        /// The base row shows only its name; DeviceModeData appends a state suffix.
        /// </summary>
        public virtual string DisplayName
        {
            get
            {
                return _Name;
            }
        }
        /*************************************************************/
        private string _TargetPath = null;
        public virtual string sIconPath
        {
            get
            {
                // A mode row has no device type, so DT_INVALID is passed and the icon is chosen by
                // mode alone.
                return ModeList.GetModeIconPath(_Mode, eDeviceType.DT_INVALID);
            }
        }
        /*************************************************************/
        public string RemoveDeviceButtonTooltip
        {
            get
            {
                // Throws if ParentList has not been assigned.
                return ParentList.RemoveDeviceButtonTooltip;
            }
        }
        #endregion
        public ModeData()
        {
        }
        /*************************************************************/
        ModeList _ParentList;
        /// <summary>
        /// Assigning a parent raises no change notice, so bindings to properties that read
        /// ParentList do not refresh when it is set later.
        /// </summary>
        public ModeList ParentList
        {
            get
            {
                return _ParentList;
            }
            set
            {
                _ParentList = value;
            }
        }
    };

    /*************************************************************/
    public class ConvertModeData : ModeData
    {
        public ConvertModeData()
            : base()
        {
            // Setting ItemType in the constructor runs the notifications before any handler can be
            // attached, so those calls do nothing here.
            ItemType = eItemType.IT_MODE;
        }
    };

    /*************************************************************/
    public class DeviceModeData : ModeData
    {
        private eDeviceType _DeviceType;
        public eDeviceType DeviceType
        {
            get { return _DeviceType; }
            set
            {
                _DeviceType = value;
                OnPropertyChanged("DeviceType");
                OnPropertyChanged("sIconPath");
            }
        }
        #region UI Binding
        /*************************************************************/
        public DeviceModeData(AVCMidLayerInterfacesLib.FML_DeviceDesc data)
            : base()
        {
            // Type and mode are set before Update, so Update sees an IT_DEVICE row and the icon
            // path is already computed from M_DEVICE.
            ItemType = eItemType.IT_DEVICE;
            Mode = eMode.M_DEVICE;
            Update(data);
        }
        public void Update(AVCMidLayerInterfacesLib.FML_DeviceDesc data)
        {
            // A bConnected of 0 marks the device disconnected. A value of 1 moves it to idle only
            // from disconnected or invalid, so a repeated connect report does not overwrite any
            // other current state. Other values leave the state untouched.
            switch (data.bConnected)
            {
                case 0:
                    ModeState = eModeState.MS_DISCONNECT;
                    break;
                case 1:
                    if ((ModeState == eModeState.MS_DISCONNECT)
                      || (ModeState == eModeState.MS_INVALID))
                    {
                        ModeState = eModeState.MS_IDLE;
                    }
                    break;
                default:
                    break;
            }
            // The descriptor's two id fields feed different properties: bszDeviceID goes to ModeID
            // and bszDeviceID2 goes to DeviceID.
            ModeID = data.bszDeviceID;
            Name = data.bszFriendlyName;
            DeviceID = data.bszDeviceID2;
        }
        /*************************************************************/
        public override string DisplayName
        {
            get
            {
                // The name plus a suffix that ParentList picks for the current state; this is null
                // when no parent is assigned. The ModeState and Name setters both announce
                // DisplayName, so the text follows either change.
                if (ParentList != null)
                {
                    return Name + ParentList.GetStringByModeState(ModeState);
                }
                return null;
            }
        }
        /*************************************************************/
        public override string sIconPath
        {
            get
            {
                // Device icons depend on both mode and device type; the DeviceType setter
                // announces sIconPath so this is read again.
                return ModeList.GetModeIconPath(Mode, _DeviceType);
            }
        }
        #endregion

        /*************************************************************/
        private string _VideoTargetPath;
        public string VideoTargetPath
        {
            get { return _VideoTargetPath; }
            set
            {
                // Trims a trailing backslash like the base setter. TargetPath is also announced
                // because the combined text includes this path.
                if ((value.Length > 0) &&
                    (value.Substring((value.Length - 1)) == "\\"))
                {
                    _VideoTargetPath = value.Substring(0, (value.Length - 1));
                }
                else
                {
                    _VideoTargetPath = value;
                }
                OnPropertyChanged("VideoTargetPath");
                OnPropertyChanged("TargetPath");
            }
        }
        /*************************************************************/
        private string _AudioTargetPath;
        public string AudioTargetPath
        {
            get { return _AudioTargetPath; }
            set
            {
                // Same trimming and null rule as VideoTargetPath, and TargetPath is announced for
                // the same reason.
                if ((value.Length > 0) &&
                    (value.Substring((value.Length - 1)) == "\\"))
                {
                    _AudioTargetPath = value.Substring(0, (value.Length - 1));
                }
                else
                {
                    _AudioTargetPath = value;
                }
                OnPropertyChanged("AudioTargetPath");
                OnPropertyChanged("TargetPath");
            }
        }
        /*************************************************************/
        public override string TargetPath
        {
            get
            {
                // If either path is missing and the row is active, both are fetched again, even
                // one that was already set.
                if ((_AudioTargetPath == null) ||
                    (_AudioTargetPath.Length == 0) ||
                    (_VideoTargetPath == null) ||
                    (_VideoTargetPath.Length == 0))
                {
                    if (IsActive)
                    {
                        string str = "";
                        ParentList._IMiddlelayer.GetTargetFolder(ref str);
                        VideoTargetPath = str;
                        // The same str is passed by ref again, so it goes in holding the video
                        // folder just stored.
                        ParentList._IMiddlelayer.GetAudioTargetFolder(ref str);
                        AudioTargetPath = str;
                    }
                }

                // Audio first, then video, joined by a line break: "D:\A" and "D:\V" give
                // "D:\A\nD:\V". When both are null on an inactive row, C# concatenation yields
                // just "\n".
                return AudioTargetPath + "\n" + VideoTargetPath;
            }
            set
            {
                // Assigning TargetPath sets only the video path and leaves the audio path as it
                // was. The VideoTargetPath setter has already raised TargetPath, so it is raised
                // twice.
                VideoTargetPath = value;
                OnPropertyChanged("TargetPath");
            }
        }
    };
}
