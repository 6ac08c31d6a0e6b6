/*
 * Wraps three COM controls from the AVCSettingsAtx library as Windows Forms AxHost controls so
 * forms can host and call them. Each wrapper keeps the control's interface in an ocx field set by
 * AttachInterfaces, and every wrapped method throws InvalidActiveXStateException while that field
 * is null, otherwise forwarding its arguments unchanged. For the two tree wrappers, events flow
 * the other way: CreateSink registers a multicaster sink with the control's connection point, the
 * control calls the sink, and the sink packs the arguments into an event object and calls the
 * wrapper's internal Raise method. DetachSink disconnects the cookie taken in CreateSink.
 */
namespace AxAVCSettingsAtx
{

    /// <summary>
    ///Wrapper class for the container control CShellFolderTree</br>
    ///GUID    : ca478ba4-7431-415b-ae7c-01ddd3d89df5</br>
    ///Contains : AVCSettingsAtx.IShellFolderTree</br>
    ///</summary>
    [System.ComponentModel.DefaultEventAttribute("Fire_SelectionChanged")]
    [System.Windows.Forms.AxHost.ClsidAttribute("{ca478ba4-7431-415b-ae7c-01ddd3d89df5}")]
    [System.ComponentModel.DesignTimeVisibleAttribute(true)]
    public class AxCShellFolderTree : System.Windows.Forms.AxHost
    {

        /// <summary>
        /// Interface of the running control, assigned only by AttachInterfaces; while it is null
        /// every wrapped method below throws instead of calling the control.
        /// </summary>
        private AVCSettingsAtx.IShellFolderTree ocx;

        /// <summary>
        /// Sink handed to the control's connection point in CreateSink; it turns each control event
        /// into a call on this wrapper's Raise methods.
        /// </summary>
        private AxCShellFolderTreeEventMulticaster eventMulticaster;

        /// <summary>
        /// Kept from CreateSink so that DetachSink can disconnect the same connection later.
        /// </summary>
        private System.Windows.Forms.AxHost.ConnectionPointCookie cookie;

        /// <summary>
        /// Each handler chain is null until a handler is added, which is why every Raise method
        /// checks for null before invoking.
        /// </summary>
        private _IShellFolderTreeEvents_Fire_SelectionChangedEventHandler onFire_SelectionChanged;

        private _IShellFolderTreeEvents_Fire_FolderExpandedEventHandler onFire_FolderExpanded;

        private _IShellFolderTreeEvents_Fire_FolderCollapsedEventHandler onFire_FolderCollapsed;

        private _IShellFolderTreeEvents_Fire_FolderUpdatedEventHandler onFire_FolderUpdated;

        /// <summary>
        /// AxHost uses this CLSID, the same one given in the ClsidAttribute above, to create the
        /// COM control that GetOcx later returns.
        /// </summary>
        public AxCShellFolderTree() : 
                base("ca478ba4-7431-415b-ae7c-01ddd3d89df5")
        {
        }
        public event _IShellFolderTreeEvents_Fire_SelectionChangedEventHandler Fire_SelectionChanged
        {
            // Synchronized makes add and remove lock on this instance, so two threads subscribing
            // at once cannot lose a handler while the delegate chain is being combined.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                this.onFire_SelectionChanged += value;
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                this.onFire_SelectionChanged -= value;
            }
        }

        /// <summary>
        /// Same pattern as Fire_SelectionChanged: handlers are stored in onFire_FolderExpanded and
        /// invoked when the sink's Fire_FolderExpanded runs.
        /// </summary>
        public event _IShellFolderTreeEvents_Fire_FolderExpandedEventHandler Fire_FolderExpanded
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                this.onFire_FolderExpanded += value;
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                this.onFire_FolderExpanded -= value;
            }
        }

        public event _IShellFolderTreeEvents_Fire_FolderCollapsedEventHandler Fire_FolderCollapsed
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                this.onFire_FolderCollapsed += value;
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                this.onFire_FolderCollapsed -= value;
            }
        }

        public event _IShellFolderTreeEvents_Fire_FolderUpdatedEventHandler Fire_FolderUpdated
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                this.onFire_FolderUpdated += value;
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                this.onFire_FolderUpdated -= value;
            }
        }

        /// <summary>
        /// Passes the three strings to the control exactly as given; no check or conversion happens
        /// here, only the ocx null check with the method name and MethodInvoke kind in the
        /// exception.
        /// </summary>
        public virtual void NewFolder(string bszNewFolder, string bszExisted, string bszReadOnly)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("NewFolder", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.NewFolder(bszNewFolder, bszExisted, bszReadOnly);
        }

        /// <summary>
        /// Returns the control's integer result as is; the wrapper gives its values no meaning.
        /// </summary>
        public virtual int IsBusying()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("IsBusying", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int returnValue = this.ocx.IsBusying();
            return returnValue;
        }

        /// <summary>
        /// Despite the name this returns nothing; the bool is passed straight to the control.
        /// </summary>
        public virtual void IsTempFolder(bool bTemp)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("IsTempFolder", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.IsTempFolder(bTemp);
        }

        /// <summary>
        /// The sink is built first and then connected for _IShellFolderTreeEvents; the connection
        /// uses ocx, so this depends on AttachInterfaces having set it. If either step throws, the
        /// exception is caught and dropped and no control events reach the Raise methods.
        /// </summary>
        protected override void CreateSink()
        {
            try
            {
                this.eventMulticaster = new AxCShellFolderTreeEventMulticaster(this);
                this.cookie = new System.Windows.Forms.AxHost.ConnectionPointCookie(this.ocx, this.eventMulticaster, typeof(AVCSettingsAtx._IShellFolderTreeEvents));
            }
            catch (System.Exception ex)
            {
            }
        }

        /// <summary>
        /// Ends the connection made in CreateSink so the control stops calling the sink; any
        /// exception from Disconnect is caught and dropped.
        /// </summary>
        protected override void DetachSink()
        {
            try
            {
                this.cookie.Disconnect();
            }
            catch (System.Exception ex)
            {
            }
        }

        /// <summary>
        /// Casts the object from GetOcx to the tree's interface; if the cast throws, the exception
        /// is dropped and ocx stays null, so later method calls throw InvalidActiveXStateException.
        /// </summary>
        protected override void AttachInterfaces()
        {
            try
            {
                this.ocx = ((AVCSettingsAtx.IShellFolderTree)(this.GetOcx()));
            }
            catch (System.Exception ex)
            {
            }
        }

        /// <summary>
        /// Called only by the sink, with this wrapper as sender; when no handler is subscribed the
        /// event is silently ignored.
        /// </summary>
        internal void RaiseOnFire_SelectionChanged(object sender, _IShellFolderTreeEvents_Fire_SelectionChangedEvent e)
        {
            if ((this.onFire_SelectionChanged != null))
            {
                this.onFire_SelectionChanged(sender, e);
            }
        }

        /// <summary>
        /// Same null check and pass-through as RaiseOnFire_SelectionChanged, for the
        /// expanded-folder event.
        /// </summary>
        internal void RaiseOnFire_FolderExpanded(object sender, _IShellFolderTreeEvents_Fire_FolderExpandedEvent e)
        {
            if ((this.onFire_FolderExpanded != null))
            {
                this.onFire_FolderExpanded(sender, e);
            }
        }

        internal void RaiseOnFire_FolderCollapsed(object sender, _IShellFolderTreeEvents_Fire_FolderCollapsedEvent e)
        {
            if ((this.onFire_FolderCollapsed != null))
            {
                this.onFire_FolderCollapsed(sender, e);
            }
        }

        /// <summary>
        /// The shell tree is the only wrapper with this fourth event; the device tree has no
        /// folder-updated counterpart.
        /// </summary>
        internal void RaiseOnFire_FolderUpdated(object sender, _IShellFolderTreeEvents_Fire_FolderUpdatedEvent e)
        {
            if ((this.onFire_FolderUpdated != null))
            {
                this.onFire_FolderUpdated(sender, e);
            }
        }
    }

    /// <summary>
    /// In every call made through these handler types, sender is the AxCShellFolderTree wrapper,
    /// because the multicaster passes its parent rather than the COM object.
    /// </summary>
    public delegate void _IShellFolderTreeEvents_Fire_SelectionChangedEventHandler(object sender, _IShellFolderTreeEvents_Fire_SelectionChangedEvent e);

    public delegate void _IShellFolderTreeEvents_Fire_FolderExpandedEventHandler(object sender, _IShellFolderTreeEvents_Fire_FolderExpandedEvent e);

    public delegate void _IShellFolderTreeEvents_Fire_FolderCollapsedEventHandler(object sender, _IShellFolderTreeEvents_Fire_FolderCollapsedEvent e);

    public delegate void _IShellFolderTreeEvents_Fire_FolderUpdatedEventHandler(object sender, _IShellFolderTreeEvents_Fire_FolderUpdatedEvent e);

    /// <summary>
    /// Holds the control's event value as an untyped object in a public field; neither the wrapper
    /// nor the sink inspects or converts it.
    /// </summary>
    public class _IShellFolderTreeEvents_Fire_SelectionChangedEvent
    {

        public object newSelection;

        public _IShellFolderTreeEvents_Fire_SelectionChangedEvent(object newSelection)
        {
            this.newSelection = newSelection;
        }
    }

    /// <summary>
    /// Same shape as the selection event, but the single value is stored in folder.
    /// </summary>
    public class _IShellFolderTreeEvents_Fire_FolderExpandedEvent
    {

        public object folder;

        public _IShellFolderTreeEvents_Fire_FolderExpandedEvent(object folder)
        {
            this.folder = folder;
        }
    }

    public class _IShellFolderTreeEvents_Fire_FolderCollapsedEvent
    {

        public object folder;

        public _IShellFolderTreeEvents_Fire_FolderCollapsedEvent(object folder)
        {
            this.folder = folder;
        }
    }

    public class _IShellFolderTreeEvents_Fire_FolderUpdatedEvent
    {

        public object folder;

        public _IShellFolderTreeEvents_Fire_FolderUpdatedEvent(object folder)
        {
            this.folder = folder;
        }
    }

    /// <summary>
    /// ClassInterfaceType.None keeps COM from seeing a generated class interface, so the control
    /// reaches this sink only through the implemented event interface. Each method wraps its
    /// arguments and calls the parent's matching Raise method.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class AxCShellFolderTreeEventMulticaster : AVCSettingsAtx._IShellFolderTreeEvents
    {

        /// <summary>
        /// Wrapper that owns this sink; set once in the constructor and also used as sender for
        /// every event.
        /// </summary>
        private AxCShellFolderTree parent;

        public AxCShellFolderTreeEventMulticaster(AxCShellFolderTree parent)
        {
            this.parent = parent;
        }

        /// <summary>
        /// Example: when the control calls this with a selection value v, each handler on
        /// parent.Fire_SelectionChanged receives (parent, e) with e.newSelection equal to v.
        /// </summary>
        public virtual void Fire_SelectionChanged(object newSelection)
        {
            _IShellFolderTreeEvents_Fire_SelectionChangedEvent e = new _IShellFolderTreeEvents_Fire_SelectionChangedEvent(newSelection);
            this.parent.RaiseOnFire_SelectionChanged(parent, e);
        }

        public virtual void Fire_FolderExpanded(object folder)
        {
            _IShellFolderTreeEvents_Fire_FolderExpandedEvent e = new _IShellFolderTreeEvents_Fire_FolderExpandedEvent(folder);
            this.parent.RaiseOnFire_FolderExpanded(parent, e);
        }

        public virtual void Fire_FolderCollapsed(object folder)
        {
            _IShellFolderTreeEvents_Fire_FolderCollapsedEvent e = new _IShellFolderTreeEvents_Fire_FolderCollapsedEvent(folder);
            this.parent.RaiseOnFire_FolderCollapsed(parent, e);
        }

        /// <summary>
        /// Forwards to RaiseOnFire_FolderUpdated, which exists only on the shell tree wrapper.
        /// </summary>
        public virtual void Fire_FolderUpdated(object folder)
        {
            _IShellFolderTreeEvents_Fire_FolderUpdatedEvent e = new _IShellFolderTreeEvents_Fire_FolderUpdatedEvent(folder);
            this.parent.RaiseOnFire_FolderUpdated(parent, e);
        }
    }

    /// <summary>
    ///Wrapper class for the container control CDeviceFolderTree</br>
    ///GUID    : fa6ff79c-d1f8-4ab5-b80f-76be0a4afd85</br>
    ///Contains : AVCSettingsAtx.IDeviceFolderTree</br>
    ///</summary>
    [System.ComponentModel.DefaultEventAttribute("Fire_SelectionChanged")]
    [System.ComponentModel.DesignTimeVisibleAttribute(true)]
    [System.Windows.Forms.AxHost.ClsidAttribute("{fa6ff79c-d1f8-4ab5-b80f-76be0a4afd85}")]
    public class AxCDeviceFolderTree : System.Windows.Forms.AxHost
    {

        /// <summary>
        /// Interface of the device tree control; same null rule as the shell tree's ocx, set in
        /// AttachInterfaces.
        /// </summary>
        private AVCSettingsAtx.IDeviceFolderTree ocx;

        private AxCDeviceFolderTreeEventMulticaster eventMulticaster;

        private System.Windows.Forms.AxHost.ConnectionPointCookie cookie;

        /// <summary>
        /// Only three handler chains here, matching the three events this wrapper declares.
        /// </summary>
        private _IDeviceFolderTreeEvents_Fire_SelectionChangedEventHandler onFire_SelectionChanged;

        private _IDeviceFolderTreeEvents_Fire_FolderExpandedEventHandler onFire_FolderExpanded;

        private _IDeviceFolderTreeEvents_Fire_FolderCollapsedEventHandler onFire_FolderCollapsed;

        /// <summary>
        /// AxHost creates the device tree control from this CLSID, which matches the ClsidAttribute
        /// on the class.
        /// </summary>
        public AxCDeviceFolderTree() : 
                base("fa6ff79c-d1f8-4ab5-b80f-76be0a4afd85")
        {
        }
        public event _IDeviceFolderTreeEvents_Fire_SelectionChangedEventHandler Fire_SelectionChanged
        {
            // Lock on this instance for add and remove, as in the shell tree wrapper.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                this.onFire_SelectionChanged += value;
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                this.onFire_SelectionChanged -= value;
            }
        }

        public event _IDeviceFolderTreeEvents_Fire_FolderExpandedEventHandler Fire_FolderExpanded
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                this.onFire_FolderExpanded += value;
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                this.onFire_FolderExpanded -= value;
            }
        }

        public event _IDeviceFolderTreeEvents_Fire_FolderCollapsedEventHandler Fire_FolderCollapsed
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                this.onFire_FolderCollapsed += value;
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                this.onFire_FolderCollapsed -= value;
            }
        }

        /// <summary>
        /// Passes the device identifier string to the control unchanged.
        /// </summary>
        public virtual void SetDeviceID(string bszDevID)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetDeviceID", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetDeviceID(bszDevID);
        }

        /// <summary>
        /// Takes no arguments and returns nothing; the wrapper enforces no order between this and
        /// SetDeviceID, leaving any such rule to the control.
        /// </summary>
        public virtual void InitTree()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("InitTree", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.InitTree();
        }

        /// <summary>
        /// Identical in shape to AxCShellFolderTree.NewFolder, but forwarded to the device tree's
        /// interface.
        /// </summary>
        public virtual void NewFolder(string bszNewFolder, string bszExisted, string bszReadOnly)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("NewFolder", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.NewFolder(bszNewFolder, bszExisted, bszReadOnly);
        }

        /// <summary>
        /// Integer result passed back from the control without interpretation.
        /// </summary>
        public virtual int IsBusying()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("IsBusying", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int returnValue = this.ocx.IsBusying();
            return returnValue;
        }

        /// <summary>
        /// Connects the sink for _IDeviceFolderTreeEvents; relies on ocx from AttachInterfaces, and
        /// any exception is caught and dropped.
        /// </summary>
        protected override void CreateSink()
        {
            try
            {
                this.eventMulticaster = new AxCDeviceFolderTreeEventMulticaster(this);
                this.cookie = new System.Windows.Forms.AxHost.ConnectionPointCookie(this.ocx, this.eventMulticaster, typeof(AVCSettingsAtx._IDeviceFolderTreeEvents));
            }
            catch (System.Exception ex)
            {
            }
        }

        /// <summary>
        /// Disconnects the connection taken in CreateSink; errors are caught and dropped.
        /// </summary>
        protected override void DetachSink()
        {
            try
            {
                this.cookie.Disconnect();
            }
            catch (System.Exception ex)
            {
            }
        }

        /// <summary>
        /// A failed cast is swallowed and leaves ocx null, so each wrapped method then throws
        /// InvalidActiveXStateException.
        /// </summary>
        protected override void AttachInterfaces()
        {
            try
            {
                this.ocx = ((AVCSettingsAtx.IDeviceFolderTree)(this.GetOcx()));
            }
            catch (System.Exception ex)
            {
            }
        }

        /// <summary>
        /// Receives the two-value selection event built by the sink; nothing happens when no
        /// handler is subscribed.
        /// </summary>
        internal void RaiseOnFire_SelectionChanged(object sender, _IDeviceFolderTreeEvents_Fire_SelectionChangedEvent e)
        {
            if ((this.onFire_SelectionChanged != null))
            {
                this.onFire_SelectionChanged(sender, e);
            }
        }

        internal void RaiseOnFire_FolderExpanded(object sender, _IDeviceFolderTreeEvents_Fire_FolderExpandedEvent e)
        {
            if ((this.onFire_FolderExpanded != null))
            {
                this.onFire_FolderExpanded(sender, e);
            }
        }

        internal void RaiseOnFire_FolderCollapsed(object sender, _IDeviceFolderTreeEvents_Fire_FolderCollapsedEvent e)
        {
            if ((this.onFire_FolderCollapsed != null))
            {
                this.onFire_FolderCollapsed(sender, e);
            }
        }
    }

    /// <summary>
    /// The sender seen through these handler types is the AxCDeviceFolderTree wrapper, passed as
    /// parent by its sink.
    /// </summary>
    public delegate void _IDeviceFolderTreeEvents_Fire_SelectionChangedEventHandler(object sender, _IDeviceFolderTreeEvents_Fire_SelectionChangedEvent e);

    public delegate void _IDeviceFolderTreeEvents_Fire_FolderExpandedEventHandler(object sender, _IDeviceFolderTreeEvents_Fire_FolderExpandedEvent e);

    public delegate void _IDeviceFolderTreeEvents_Fire_FolderCollapsedEventHandler(object sender, _IDeviceFolderTreeEvents_Fire_FolderCollapsedEvent e);

    /// <summary>
    /// Unlike the shell tree's selection event, this one carries two untyped values, newSelection
    /// and varID, stored in the order the control sends them.
    /// </summary>
    public class _IDeviceFolderTreeEvents_Fire_SelectionChangedEvent
    {

        public object newSelection;

        public object varID;

        public _IDeviceFolderTreeEvents_Fire_SelectionChangedEvent(object newSelection, object varID)
        {
            this.newSelection = newSelection;
            this.varID = varID;
        }
    }

    /// <summary>
    /// One untyped folder value, copied as given by the sink.
    /// </summary>
    public class _IDeviceFolderTreeEvents_Fire_FolderExpandedEvent
    {

        public object folder;

        public _IDeviceFolderTreeEvents_Fire_FolderExpandedEvent(object folder)
        {
            this.folder = folder;
        }
    }

    public class _IDeviceFolderTreeEvents_Fire_FolderCollapsedEvent
    {

        public object folder;

        public _IDeviceFolderTreeEvents_Fire_FolderCollapsedEvent(object folder)
        {
            this.folder = folder;
        }
    }

    /// <summary>
    /// Sink for the device tree's event interface; like the shell tree sink, it exposes no class
    /// interface to COM.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class AxCDeviceFolderTreeEventMulticaster : AVCSettingsAtx._IDeviceFolderTreeEvents
    {

        /// <summary>
        /// Owning wrapper, set in the constructor and used as sender.
        /// </summary>
        private AxCDeviceFolderTree parent;

        public AxCDeviceFolderTreeEventMulticaster(AxCDeviceFolderTree parent)
        {
            this.parent = parent;
        }

        /// <summary>
        /// The control supplies a second argument here; for example, a call with (s, id) reaches
        /// handlers as e.newSelection = s and e.varID = id.
        /// </summary>
        public virtual void Fire_SelectionChanged(object newSelection, object varID)
        {
            _IDeviceFolderTreeEvents_Fire_SelectionChangedEvent e = new _IDeviceFolderTreeEvents_Fire_SelectionChangedEvent(newSelection, varID);
            this.parent.RaiseOnFire_SelectionChanged(parent, e);
        }

        public virtual void Fire_FolderExpanded(object folder)
        {
            _IDeviceFolderTreeEvents_Fire_FolderExpandedEvent e = new _IDeviceFolderTreeEvents_Fire_FolderExpandedEvent(folder);
            this.parent.RaiseOnFire_FolderExpanded(parent, e);
        }

        /// <summary>
        /// Wraps the folder value and forwards it to RaiseOnFire_FolderCollapsed with the parent as
        /// sender.
        /// </summary>
        public virtual void Fire_FolderCollapsed(object folder)
        {
            _IDeviceFolderTreeEvents_Fire_FolderCollapsedEvent e = new _IDeviceFolderTreeEvents_Fire_FolderCollapsedEvent(folder);
            this.parent.RaiseOnFire_FolderCollapsed(parent, e);
        }
    }

    /// <summary>
    ///Wrapper class for the container control CSettingsActiveX</br>
    ///GUID    : 5306e339-af11-4022-913d-d188df2fd8cd</br>
    ///Contains : AVCSettingsAtx.ISettingsActiveX</br>
    ///</summary>
    [System.Windows.Forms.AxHost.ClsidAttribute("{5306e339-af11-4022-913d-d188df2fd8cd}")]
    [System.ComponentModel.DesignTimeVisibleAttribute(true)]
    public class AxCSettingsActiveX : System.Windows.Forms.AxHost
    {

        /// <summary>
        /// Interface of the settings control; same null rule as the tree wrappers, set in
        /// AttachInterfaces.
        /// </summary>
        private AVCSettingsAtx.ISettingsActiveX ocx;

        /// <summary>
        /// Sink connected in CreateSink; it declares no event methods of its own, so it forwards
        /// nothing to this wrapper.
        /// </summary>
        private AxCSettingsActiveXEventMulticaster eventMulticaster;

        private System.Windows.Forms.AxHost.ConnectionPointCookie cookie;

        /// <summary>
        /// AxHost creates the settings control from this CLSID, which matches the ClsidAttribute
        /// above.
        /// </summary>
        public AxCSettingsActiveX() : 
                base("5306e339-af11-4022-913d-d188df2fd8cd")
        {
        }
        /// <summary>
        /// The integer mode is forwarded unchanged; the wrapper defines no valid range for it.
        /// </summary>
        public virtual void SetMode(int lMode)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetMode", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetMode(lMode);
        }

        /// <summary>
        /// bIsOnline is an int passed through as is; the wrapper does not restrict it to any set of
        /// values.
        /// </summary>
        public virtual void SetDeviceInfo(string bszDevID, string bszDevName, int bIsOnline)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetDeviceInfo", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetDeviceInfo(bszDevID, bszDevName, bIsOnline);
        }

        /// <summary>
        /// Forwards the integer flag unchanged to the control.
        /// </summary>
        public virtual void SetTranscoding(int bTranscoding)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetTranscoding", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetTranscoding(bTranscoding);
        }

        /// <summary>
        /// All twelve arguments go to the control in the same order they are received, audio group
        /// first, then video, then the temporary target pair and the two trailing integers.
        /// </summary>
        public virtual void SetProfileInfo(string bszAudioProfileID, string bszAudioPath, string bszAudioPathID, int bAudioFixed, string bszVideoProfileID, string bszVideoPath, string bszVideoPathID, int bVideoFixed, string bszTemporTargetPath, string bszTemporTargetPathID, int lScreenAdaptation, int lCompatibility)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetProfileInfo", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetProfileInfo(bszAudioProfileID, bszAudioPath, bszAudioPathID, bAudioFixed, bszVideoProfileID, bszVideoPath, bszVideoPathID, bVideoFixed, bszTemporTargetPath, bszTemporTargetPathID, lScreenAdaptation, lCompatibility);
        }

        /// <summary>
        /// Returns ten values through out parameters, filled by the control; the two fixed flags
        /// taken by SetProfileInfo have no out counterpart here. If ocx is null the exception is
        /// thrown before any out parameter is assigned.
        /// </summary>
        public virtual void GetProfileInfo(out string bszAudioProfileID, out string bszAudioPath, out string bszAudioPathID, out string bszVideoProfileID, out string bszVideoPath, out string bszVideoPathID, out string bszTemporTargetPath, out string bszTemporTargetPathID, out int lScreenAdaptation, out int lCompatibility)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetProfileInfo", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.GetProfileInfo(out bszAudioProfileID, out bszAudioPath, out bszAudioPathID, out bszVideoProfileID, out bszVideoPath, out bszVideoPathID, out bszTemporTargetPath, out bszTemporTargetPathID, out lScreenAdaptation, out lCompatibility);
        }

        /// <summary>
        /// Takes no arguments and returns nothing; whatever it starts happens inside the control.
        /// </summary>
        public virtual void Run()
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Run", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.Run();
        }

        /// <summary>
        /// Despite the name this returns nothing; the integer is forwarded to the control.
        /// </summary>
        public virtual void IsCurrentDevOnline(int bOnline)
        {
            if ((this.ocx == null))
            {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("IsCurrentDevOnline", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.IsCurrentDevOnline(bOnline);
        }

        /// <summary>
        /// Connects the sink for _ISettingsActiveXEvents; as in the tree wrappers, it needs ocx
        /// from AttachInterfaces and any exception is caught and dropped.
        /// </summary>
        protected override void CreateSink()
        {
            try
            {
                this.eventMulticaster = new AxCSettingsActiveXEventMulticaster(this);
                this.cookie = new System.Windows.Forms.AxHost.ConnectionPointCookie(this.ocx, this.eventMulticaster, typeof(AVCSettingsAtx._ISettingsActiveXEvents));
            }
            catch (System.Exception ex)
            {
            }
        }

        /// <summary>
        /// Disconnects the settings control's event connection; errors are caught and dropped.
        /// </summary>
        protected override void DetachSink()
        {
            try
            {
                this.cookie.Disconnect();
            }
            catch (System.Exception ex)
            {
            }
        }

        /// <summary>
        /// Casts the object from GetOcx to the settings interface; on failure ocx stays null and
        /// wrapped methods throw.
        /// </summary>
        protected override void AttachInterfaces()
        {
            try
            {
                this.ocx = ((AVCSettingsAtx.ISettingsActiveX)(this.GetOcx()));
            }
            catch (System.Exception ex)
            {
            }
        }
    }

    /// <summary>
    /// Implements _ISettingsActiveXEvents with no methods of its own, and AxCSettingsActiveX
    /// declares no events, so nothing is raised through this sink.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class AxCSettingsActiveXEventMulticaster : AVCSettingsAtx._ISettingsActiveXEvents
    {

        /// <summary>
        /// Owning wrapper, set in the constructor; no member here reads it.
        /// </summary>
        private AxCSettingsActiveX parent;

        public AxCSettingsActiveXEventMulticaster(AxCSettingsActiveX parent)
        {
            this.parent = parent;
        }
    }
}
