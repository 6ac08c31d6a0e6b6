/*
 * Bindable view-model items for a list of modes and devices. ModeData stores an item type, mode,
 * state, name, ids and a target path, and computes visibility, tab stop, font style, enabled and
 * removable flags from those values. Because the computed values have no backing field, each
 * setter raises PropertyChanged for every dependent name as well as its own. ConvertModeData fixes
 * the item type to a mode row. DeviceModeData is filled from a UIBind_DeviceDesc, keeps separate
 * audio and video target paths, and builds its display name with a state suffix taken from its
 * ParentList.
 */
using System.Windows;

namespace UIBind
{
    public class DataBindClass : System.ComponentModel.INotifyPropertyChanged
    {
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Does nothing when no binding has subscribed, so the setters can be called before the
        /// item is bound.
        /// </summary>
        protected void OnPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(info));
            }
        }

        private ModeList _ModeListBind;
        public ModeList ModeListBind
        {
            get { return _ModeListBind; }
            set { _ModeListBind = value; OnPropertyChanged("ModeListBind"); }
        }
    }

    public class ModeData : System.ComponentModel.INotifyPropertyChanged
    {
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(info));
            }
        }

        //basic
        private eItemType _ItemType = eItemType.IT_INVALID;
        /// <summary>
        /// When another property is derived from ItemType, its name has to be added to the
        /// notifications below, or bound views keep showing the old value.
        /// </summary>
        public eItemType ItemType
        {
            get { return _ItemType; }
            set
            {
                _ItemType = value;
                OnPropertyChanged("ItemType");
                OnPropertyChanged("IsMode");
                OnPropertyChanged("SelectMarkVisibility");
                OnPropertyChanged("IconVisibility");
                OnPropertyChanged("bTabStop");
                OnPropertyChanged("FontStyleString");
            }
        }

        /// <summary>
        /// Returns a FontStyle name as a string for XAML to convert, so placeholder rows of type
        /// IT_NODEVICE are drawn in italics.
        /// </summary>
        public string FontStyleString
        {
            get
            {
                if (this.ItemType == eItemType.IT_NODEVICE)
                {
                    return "Italic";
                }
                return "Normal";
            }
        }

        public bool bTabStop
        {
            get
            {
                return (this.ItemType == eItemType.IT_NODEVICE) ? false : true;
            }
        }

        private bool _IsEnable = true;
        /// <summary>
        /// The stored flag is only one part of the result. Mode rows depend on the flag alone,
        /// device rows also need a ModeState other than MS_INVALID, and every other item type is
        /// disabled. Example: a device with the flag true but ModeState MS_INVALID returns false.
        /// </summary>
        public bool IsEnable
        {
            get
            {
                return _IsEnable && ((this.ItemType == eItemType.IT_MODE) ||
                                    ((this.ItemType == eItemType.IT_DEVICE) && (this._ModeState != eModeState.MS_INVALID)));
            }
            set { _IsEnable = value; OnPropertyChanged("IsEnable"); }
        }


        private eMode _Mode = eMode.M_INVALID;
        /// <summary>
        /// Only sIconPath depends on Mode, so that is the only notification raised.
        /// </summary>
        public eMode Mode
        {
            get { return _Mode; }
            set
            {
                _Mode = value; OnPropertyChanged("sIconPath");
            }
        }

        /// <summary>
        /// Only a device row whose state is MS_DISCONNECT can be removed.
        /// </summary>
        public bool CanRemove
        {
            get
            {
                return ((this.ItemType == eItemType.IT_DEVICE) && (this.ModeState == eModeState.MS_DISCONNECT));
            }
        }

        public bool IsMode
        {
            get
            {
                return ((this.ItemType == eItemType.IT_MODE) || (this.ItemType == eItemType.IT_DEVICE));
            }
        }

        private eModeState _ModeState = eModeState.MS_INVALID;
        /// <summary>
        /// DisplayName is listed here because DeviceModeData appends text that depends on the
        /// state.
        /// </summary>
        public virtual eModeState ModeState
        {
            get { return _ModeState; }
            set
            {
                _ModeState = value;
                OnPropertyChanged("ModeState");
                OnPropertyChanged("CanRemove");
                OnPropertyChanged("DisplayName");
                OnPropertyChanged("IsEnable");
            }
        }

        //for select visible and analyze resource
        private bool _IsActive = false;
        /// <summary>
        /// SelectMarkVisibility reads IsActive, so it is notified together with it.
        /// </summary>
        public bool IsActive
        {
            get
            {
                return _IsActive;
            }
            set
            {
                _IsActive = value;
                OnPropertyChanged("IsActive");
                OnPropertyChanged("SelectMarkVisibility");
            }
        }

        //for targetpath
        private string _TargetPath;
        /// <summary>
        /// When the path is null or empty and the item is active, the getter writes an empty string
        /// through the setter. This stores "" instead of null and raises PropertyChanged.
        /// </summary>
        public virtual string TargetPath
        {
            get
            {
                if (null == _TargetPath || _TargetPath.Length == 0)
                {
                    if (_IsActive)
                    {
                        string tmpTargetPath = "";
                        if (eMode.M_CONVERT == this.Mode)
                        {
                            tmpTargetPath = "";
                        }

                        TargetPath = tmpTargetPath;
                    }
                }

                return _TargetPath;
            }
            set
            {
                // Removes one trailing backslash, so "X:\Out\" is stored as "X:\Out". The value
                // must not be null, because Length is read first.
                if (value.Length > 0 && (value.Substring(value.Length - 1, 1) == "\\"))
                {
                    this._TargetPath = value.Substring(0, value.Length - 1);
                }
                else
                {
                    this._TargetPath = value;
                }

                OnPropertyChanged("TargetPath");
            }
        }

        //for display
        public Visibility SelectMarkVisibility
        {
            get
            {

                switch (this.ItemType)
                {
                    case eItemType.IT_MODE:
                    case eItemType.IT_DEVICE:
                        if (this.IsActive)
                        {
                            return Visibility.Visible;
                        }
                        else
                        {
                            return Visibility.Hidden;
                        }
                    case eItemType.IT_TITLE:
                        return Visibility.Collapsed;
                    case eItemType.IT_NODEVICE:
                        return Visibility.Hidden;
                    default:
                        return Visibility.Collapsed;

                }
            }
        }

        /// <summary>
        /// Follows the same layout rule as SelectMarkVisibility, except that mode and device rows
        /// always show the icon.
        /// </summary>
        public System.Windows.Visibility IconVisibility
        {
            get
            {
                switch (this.ItemType)
                {
                    case eItemType.IT_MODE:
                    case eItemType.IT_DEVICE:
                        return Visibility.Visible;
                    case eItemType.IT_TITLE:
                        return Visibility.Collapsed;
                    case eItemType.IT_NODEVICE:
                        return Visibility.Hidden;
                    default:
                        return Visibility.Collapsed;

                }
            }
        }

        private string _ModeID;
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

        private string _strDeviceID;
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

        //name
        private string _Name;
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

        public virtual string DisplayName
        {
            get
            {
                return _Name;
            }
        }

        /// <summary>
        /// The base item asks for a mode-only icon with DT_INVALID; DeviceModeData overrides this
        /// to pass its own device type.
        /// </summary>
        public virtual string sIconPath
        {
            get
            {
                return ModeList.GetModeIconPath(_Mode, eDeviceType.DT_INVALID);
            }
        }

        // bind the parent list button tooltip
        public string RemoveDeviceButtonTooltip
        {
            get
            {
                // Reads through ParentList, so ParentList has to be set before a binding evaluates
                // this property.
                return ParentList.RemoveDeviceButtonTooltip;
            }
        }

        private ModeList _ParentList;
        /// <summary>
        /// Raises no change notification, so DeviceModeData.DisplayName shows the suffix only once
        /// a later notification makes bindings read it again.
        /// </summary>
        public ModeList ParentList
        {
            set
            {
                _ParentList = value;
            }
            get
            {
                return _ParentList;
            }
        }


    }

    public class ConvertModeData : ModeData
    {
        public ConvertModeData()
        {
            this.ItemType = eItemType.IT_MODE;
        }
    }

    public class DeviceModeData : ModeData
    {
        /// <summary>
        /// ItemType and Mode are set first, then Update fills the state, ids and name from the
        /// descriptor.
        /// </summary>
        public DeviceModeData(UIBind_DeviceDesc data)
        {
            this.ItemType = eItemType.IT_DEVICE;
            this.Mode = eMode.M_DEVICE;
            Update(data);
        }

        public void Update(UIBind_DeviceDesc data)
        {
            // A bConnected of 0 forces MS_DISCONNECT. A value of 1 moves only MS_DISCONNECT or
            // MS_INVALID to MS_IDLE, so any other current state survives a refresh. Any other
            // value leaves the state unchanged.
            switch (data.bConnected)
            {
                case 0: this.ModeState = eModeState.MS_DISCONNECT; break;
                case 1:
                    if (eModeState.MS_DISCONNECT == this.ModeState
                        || eModeState.MS_INVALID == this.ModeState)
                    {
                        this.ModeState = eModeState.MS_IDLE;
                    }
                    break;
            }

            // ModeID comes from bszDeviceID and DeviceID from bszDeviceID2.
            this.ModeID = data.bszDeviceID;
            this.Name = data.bszFriendlyName;
            this.DeviceID = data.bszDeviceID2;
        }

        private eDeviceType _DeviceType;
        /// <summary>
        /// The device icon depends on the device type, so sIconPath is notified as well.
        /// </summary>
        public eDeviceType DeviceType
        {
            get
            {
                return _DeviceType;
            }
            set
            {
                _DeviceType = value;
                OnPropertyChanged("DeviceType");
                OnPropertyChanged("sIconPath");
            }
        }

        public override string DisplayName
        {
            get
            {

                // Appends a state-dependent string from the parent list to Name, and returns null
                // while the item has no parent list.
                if (ParentList != null)
                {
                    return Name + ParentList.GetStringByModeState(this.ModeState);
                }
                else
                {
                    return null;
                }
            }
        }

        public override string sIconPath
        {
            get
            {
                return ModeList.GetModeIconPath(this.Mode, this._DeviceType);
            }
        }

        private string _VideoTargetPath;
        public string VideoTargetPath
        {
            get
            {
                return _VideoTargetPath;
            }
            // Trims one trailing backslash like the base setter. TargetPath is notified too
            // because it is built from this value.
            set
            {
                if (value.Length > 0 && (value.Substring(value.Length - 1, 1) == "\\"))
                {
                    this._VideoTargetPath = value.Substring(0, value.Length - 1);
                }
                else
                {
                    this._VideoTargetPath = value;
                }
                OnPropertyChanged("VideoTargetPath");
                OnPropertyChanged("TargetPath");
            }
        }

        private string _AudioTargetPath;
        public string AudioTargetPath
        {
            get
            {
                return _AudioTargetPath;
            }
            set
            {
                if (value.Length > 0 && (value.Substring(value.Length - 1, 1) == "\\"))
                {
                    this._AudioTargetPath = value.Substring(0, value.Length - 1);
                }
                else
                {
                    this._AudioTargetPath = value;
                }
                OnPropertyChanged("AudioTargetPath");
                OnPropertyChanged("TargetPath");
            }
        }

        /// <summary>
        /// The getter joins both paths with a newline: audio "X:\A" and video "X:\V" give
        /// "X:\A\nX:\V". The setter writes only the video path and never touches the base field.
        /// </summary>
        public override string TargetPath
        {
            get
            {
                return AudioTargetPath + "\n" + VideoTargetPath;
            }
            set
            {
                this.VideoTargetPath = value;
                OnPropertyChanged("TargetPath");
            }
        }
    }
}
