/*
 * Wraps a COM ActiveX audio player control so Windows Forms code can host it and use it as an
 * ordinary .NET control. The AxHost base creates the COM object from the class id, and
 * AttachInterfaces then casts it to ISonicAudioPlayer and stores it in ocx. Every property and
 * method checks that ocx is set and then forwards to it. CreateSink connects an event multicaster
 * to the control's ISonicAudioPlayerEvents connection point, and DetachSink disconnects it. Each
 * public event keeps its handlers in a private delegate field, changed under a lock on this
 * instance, and a matching internal RaiseOn method invokes that field when it holds handlers.
 */
namespace AxAudioPlayerLib {


    /// <summary>
    /// DesignTimeVisible(true) lets the Windows Forms designer show this component on a design
    /// surface. ClsidAttribute records the COM class id of the ActiveX control this wrapper hosts,
    /// and its value is the same string the constructor passes to the base class.
    /// </summary>
    [System.ComponentModel.DesignTimeVisibleAttribute(true)]
    [System.Windows.Forms.AxHost.ClsidAttribute("{14e86bcc-f492-4fed-b108-597e0d22189b}")]
    public class AxSonicAudioPlayer : System.Windows.Forms.AxHost {
        
        /// <summary>
        /// Typed view of the hosted COM object, assigned only in AttachInterfaces. While it is
        /// null, every property, method and forwarding call below throws
        /// InvalidActiveXStateException instead of calling into the control. The wrapper is
        /// therefore usable only after the base class has created and attached the object.
        /// </summary>
        private AudioPlayerLib.ISonicAudioPlayer ocx;
        
        /// <summary>
        /// Sink object handed to the connection point in CreateSink, built with a reference to this
        /// control. It stays reachable from this control for as long as the field holds it.
        /// </summary>
        private AxSonicAudioPlayerEventMulticaster eventMulticaster;
        
        /// <summary>
        /// Handle for the connection between the control's ISonicAudioPlayerEvents source and the
        /// multicaster. DetachSink calls Disconnect on it. It is never assigned if CreateSink never
        /// ran or if the cookie constructor threw.
        /// </summary>
        private System.Windows.Forms.AxHost.ConnectionPointCookie cookie;
        
        /// <summary>
        /// Backing store for the TimeEvent event, and the pattern for every field down to
        /// OpenStateChangeEvent. It is null when no handler is attached; otherwise it is a
        /// multicast delegate combining all attached handlers in the order they were added. The
        /// event accessors replace it with a newly combined delegate rather than changing the
        /// existing one.
        /// </summary>
        private ISonicAudioPlayerEvents_TimeEventEventHandler TimeEventEvent;
        
        private ISonicAudioPlayerEvents_MouseUpEventHandler MouseUpEventEvent;
        
        private ISonicAudioPlayerEvents_MouseMoveEventHandler MouseMoveEventEvent;
        
        private ISonicAudioPlayerEvents_MouseDownEventHandler MouseDownEventEvent;
        
        private ISonicAudioPlayerEvents_KeyUpEventHandler KeyUpEventEvent;
        
        private ISonicAudioPlayerEvents_KeyPressEventHandler KeyPressEventEvent;
        
        private ISonicAudioPlayerEvents_KeyDownEventHandler KeyDownEventEvent;
        
        private ISonicAudioPlayerEvents_DoubleClickEventHandler DoubleClickEventEvent;
        
        private ISonicAudioPlayerEvents_ClickEventHandler ClickEventEvent;
        
        /// <summary>
        /// Several fields from here use plain System.EventHandler. Those events carry only
        /// System.EventArgs, and their RaiseOn methods take EventArgs, so no event-specific data
        /// reaches their handlers.
        /// </summary>
        private System.EventHandler PlayerReconnectEvent;
        
        private System.EventHandler PlayerDockedStateChangeEvent;
        
        private System.EventHandler SwitchedToControlEvent;
        
        private System.EventHandler SwitchedToPlayerApplicationEvent;
        
        private ISonicAudioPlayerEvents_DomainChangeEventHandler DomainChangeEvent;
        
        private ISonicAudioPlayerEvents_OpenPlaylistSwitchEventHandler OpenPlaylistSwitchEvent;
        
        private ISonicAudioPlayerEvents_MediaErrorEventHandler MediaErrorEvent;
        
        private ISonicAudioPlayerEvents_ModeChangeEventHandler ModeChangeEvent;
        
        private ISonicAudioPlayerEvents_PlaylistCollectionPlaylistSetAsDeletedEventHandler PlaylistCollectionPlaylistSetAsDeletedEvent;
        
        private ISonicAudioPlayerEvents_PlaylistCollectionPlaylistRemovedEventHandler PlaylistCollectionPlaylistRemovedEvent;
        
        private ISonicAudioPlayerEvents_PlaylistCollectionPlaylistAddedEventHandler PlaylistCollectionPlaylistAddedEvent;
        
        private System.EventHandler PlaylistCollectionChangeEvent;
        
        private ISonicAudioPlayerEvents_MediaCollectionAttributeStringChangedEventHandler MediaCollectionAttributeStringChangedEvent;
        
        private ISonicAudioPlayerEvents_MediaCollectionAttributeStringRemovedEventHandler MediaCollectionAttributeStringRemovedEvent;
        
        private ISonicAudioPlayerEvents_MediaCollectionAttributeStringAddedEventHandler MediaCollectionAttributeStringAddedEvent;
        
        private System.EventHandler MediaCollectionChangeEvent;
        
        private ISonicAudioPlayerEvents_CurrentItemChangeEventHandler CurrentItemChangeEvent;
        
        private ISonicAudioPlayerEvents_CurrentMediaItemAvailableEventHandler CurrentMediaItemAvailableEvent;
        
        private ISonicAudioPlayerEvents_MediaChangeEventHandler MediaChangeEvent;
        
        private ISonicAudioPlayerEvents_CurrentPlaylistItemAvailableEventHandler CurrentPlaylistItemAvailableEvent;
        
        private ISonicAudioPlayerEvents_CurrentPlaylistChangeEventHandler CurrentPlaylistChangeEvent;
        
        private ISonicAudioPlayerEvents_PlaylistChangeEventHandler PlaylistChangeEvent;
        
        private ISonicAudioPlayerEvents_CdromMediaChangeEventHandler CdromMediaChangeEvent;
        
        private ISonicAudioPlayerEvents_DurationUnitChangeEventHandler DurationUnitChangeEvent;
        
        private ISonicAudioPlayerEvents_MarkerHitEventHandler MarkerHitEvent;
        
        private ISonicAudioPlayerEvents_PositionChangeEventHandler PositionChangeEvent;
        
        private ISonicAudioPlayerEvents_EndOfStreamEventHandler EndOfStreamEvent;
        
        private ISonicAudioPlayerEvents_WarningEventHandler WarningEvent;
        
        /// <summary>
        /// Error is one of the plain System.EventHandler events, so its handlers learn only that it
        /// was raised. Unlike MediaError and Warning, no typed argument object is passed through
        /// RaiseOnError.
        /// </summary>
        private System.EventHandler ErrorEvent;
        
        private ISonicAudioPlayerEvents_BufferingEventHandler BufferingEvent;
        
        private ISonicAudioPlayerEvents_DisconnectEventHandler DisconnectEvent;
        
        private System.EventHandler NewStreamEvent;
        
        private ISonicAudioPlayerEvents_ScriptCommandEventHandler ScriptCommandEvent;
        
        private System.EventHandler StatusChangeEvent;
        
        private ISonicAudioPlayerEvents_AudioLanguageChangeEventHandler AudioLanguageChangeEvent;
        
        private ISonicAudioPlayerEvents_PlayStateChangeEventHandler PlayStateChangeEvent;
        
        private ISonicAudioPlayerEvents_OpenStateChangeEventHandler OpenStateChangeEvent;
        
        /// <summary>
        /// Passes the class id string to AxHost, which creates the COM object from it. Nothing else
        /// happens here, so ocx is still null right after construction. Every forwarding member
        /// throws until the base class has called AttachInterfaces.
        /// </summary>
        public AxSonicAudioPlayer() : 
                base("14e86bcc-f492-4fed-b108-597e0d22189b") {
        }

        /// <summary>
        /// Hidden serialization keeps the Windows Forms designer from writing this property into
        /// generated initialization code, so that code never assigns it while ocx may still be
        /// null. DispId(16) gives the property's dispatch identifier on the control's interface.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.Runtime.InteropServices.DispIdAttribute(16)]
        public virtual int ShuffleMode {
            get {
                // The null test is the only guard. Once ocx is set, the value read from the
                // control is returned as is, and any exception the control's call raises reaches
                // the caller uncaught.
                if ((this.ocx == null)) {
                    // The exception carries the member name and whether the access was a get, a
                    // set or a method call, so callers can tell which access came before the
                    // control was attached.
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ShuffleMode", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.ShuffleMode;
            }
            // The setter forwards the value unchanged. This wrapper does no range check, so the
            // control alone decides which integers are valid for ShuffleMode.
            set {
                if ((this.ocx == null)) {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ShuffleMode", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.ShuffleMode = value;
            }
        }
        
        /// <summary>
        /// RepeatMode follows the same pattern as ShuffleMode, with DispId 17. Both guards throw
        /// with their own member name and ActiveXInvokeKind, and any int value passes straight
        /// through to the control.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(17)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual int RepeatMode {
            get {
                if ((this.ocx == null)) {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("RepeatMode", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.RepeatMode;
            }
            set {
                if ((this.ocx == null)) {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("RepeatMode", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.RepeatMode = value;
            }
        }
        
        /// <summary>
        /// Volume is an int with no clamping here, so a value such as -5 or 1000 goes to the
        /// control as given. The getter reads the control again, so it reports whatever the control
        /// holds after the set.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(18)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual int Volume {
            get {
                if ((this.ocx == null)) {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Volume", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.Volume;
            }
            set {
                if ((this.ocx == null)) {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Volume", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.Volume = value;
            }
        }
        
        /// <summary>
        /// Drive is a string forwarded without checks, so null or empty strings reach the control
        /// unchanged. The control, not this class, decides what values it accepts.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.Runtime.InteropServices.DispIdAttribute(22)]
        public virtual string Drive {
            get {
                if ((this.ocx == null)) {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Drive", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.Drive;
            }
            set {
                if ((this.ocx == null)) {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Drive", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.Drive = value;
            }
        }
        
        /// <summary>
        /// Browsable(false) hides CurrentTrack from the property grid, in addition to hiding it
        /// from designer serialization. The getter returns the IWMPMedia reference the control
        /// gives back, and the setter hands the caller's object to the control.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(23)]
        [System.ComponentModel.BrowsableAttribute(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual AudioPlayerLib.IWMPMedia CurrentTrack {
            get {
                if ((this.ocx == null)) {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("CurrentTrack", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.CurrentTrack;
            }
            set {
                if ((this.ocx == null)) {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("CurrentTrack", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.CurrentTrack = value;
            }
        }
        
        /// <summary>
        /// Read-only: with no setter, assigning CurrentPositionString does not compile. The string
        /// is whatever the control returns at the moment of the read.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(24)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual string CurrentPositionString {
            get {
                if ((this.ocx == null)) {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("CurrentPositionString", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.CurrentPositionString;
            }
        }
        
        /// <summary>
        /// CurrentEffect and CurrentEffectPreset below are separate string properties with dispatch
        /// ids 30 and 31. The wrapper does not keep them consistent with each other; each is read
        /// and written directly on the control.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.Runtime.InteropServices.DispIdAttribute(30)]
        public virtual string CurrentEffect {
            get {
                if ((this.ocx == null)) {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("CurrentEffect", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.CurrentEffect;
            }
            set {
                if ((this.ocx == null)) {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("CurrentEffect", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.CurrentEffect = value;
            }
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(31)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual string CurrentEffectPreset {
            get {
                if ((this.ocx == null)) {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("CurrentEffectPreset", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.CurrentEffectPreset;
            }
            set {
                if ((this.ocx == null)) {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("CurrentEffectPreset", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.CurrentEffectPreset = value;
            }
        }
        
        /// <summary>
        /// MediaPosition is read from and written to the control on every access. Nothing is cached
        /// here, so each read asks the control again.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(32)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual int MediaPosition {
            get {
                if ((this.ocx == null)) {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("MediaPosition", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.MediaPosition;
            }
            set {
                if ((this.ocx == null)) {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("MediaPosition", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.MediaPosition = value;
            }
        }
        
        /// <summary>
        /// Read-only count taken from the control on each read; with no setter, it cannot be
        /// changed through this property.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(33)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public virtual int CurrentPlayListCount {
            get {
                if ((this.ocx == null)) {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("CurrentPlayListCount", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.CurrentPlayListCount;
            }
        }
        
        /// <summary>
        /// Mute is typed int, not bool, so callers pass and receive integers. The wrapper does no
        /// mapping between values.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        [System.Runtime.InteropServices.DispIdAttribute(34)]
        public virtual int Mute {
            get {
                if ((this.ocx == null)) {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Mute", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.Mute;
            }
            set {
                if ((this.ocx == null)) {
                    throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Mute", System.Windows.Forms.AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.Mute = value;
            }
        }
        
        /// <summary>
        /// TimeEvent and every event after it use explicit add and remove accessors over the
        /// private fields above, rather than field-like events. The handler lists therefore live in
        /// those named fields, where the RaiseOn methods read them.
        /// </summary>
        public event ISonicAudioPlayerEvents_TimeEventEventHandler TimeEvent {
            // Synchronized locks this control instance for the duration of the accessor. Every add
            // and remove in the class carries the same attribute, so all subscriptions and
            // unsubscriptions across all events are serialized on one lock. The RaiseOn methods do
            // not take it.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                // Delegate.Combine treats a null field as empty, so with no handlers yet the
                // result is just value. Adding the same handler twice stores it twice, so it runs
                // twice per raise. Adding null leaves the list unchanged.
                this.TimeEventEvent = ((ISonicAudioPlayerEvents_TimeEventEventHandler)(System.Delegate.Combine(this.TimeEventEvent, value)));
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                // Delegate.Remove drops the last occurrence of value. Removing a handler that was
                // never added returns the list unchanged. Removing the only handler returns null,
                // which the RaiseOn methods treat as no subscribers.
                this.TimeEventEvent = ((ISonicAudioPlayerEvents_TimeEventEventHandler)(System.Delegate.Remove(this.TimeEventEvent, value)));
            }
        }
        
        /// <summary>
        /// The mouse and key events that follow carry typed argument classes such as
        /// ISonicAudioPlayerEvents_MouseUpEvent. This file only passes those objects along and
        /// never reads their contents.
        /// </summary>
        public event ISonicAudioPlayerEvents_MouseUpEventHandler MouseUpEvent {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.MouseUpEventEvent = ((ISonicAudioPlayerEvents_MouseUpEventHandler)(System.Delegate.Combine(this.MouseUpEventEvent, value)));
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.MouseUpEventEvent = ((ISonicAudioPlayerEvents_MouseUpEventHandler)(System.Delegate.Remove(this.MouseUpEventEvent, value)));
            }
        }
        
        public event ISonicAudioPlayerEvents_MouseMoveEventHandler MouseMoveEvent {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.MouseMoveEventEvent = ((ISonicAudioPlayerEvents_MouseMoveEventHandler)(System.Delegate.Combine(this.MouseMoveEventEvent, value)));
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.MouseMoveEventEvent = ((ISonicAudioPlayerEvents_MouseMoveEventHandler)(System.Delegate.Remove(this.MouseMoveEventEvent, value)));
            }
        }
        
        public event ISonicAudioPlayerEvents_MouseDownEventHandler MouseDownEvent {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.MouseDownEventEvent = ((ISonicAudioPlayerEvents_MouseDownEventHandler)(System.Delegate.Combine(this.MouseDownEventEvent, value)));
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.MouseDownEventEvent = ((ISonicAudioPlayerEvents_MouseDownEventHandler)(System.Delegate.Remove(this.MouseDownEventEvent, value)));
            }
        }
        
        public event ISonicAudioPlayerEvents_KeyUpEventHandler KeyUpEvent {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.KeyUpEventEvent = ((ISonicAudioPlayerEvents_KeyUpEventHandler)(System.Delegate.Combine(this.KeyUpEventEvent, value)));
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.KeyUpEventEvent = ((ISonicAudioPlayerEvents_KeyUpEventHandler)(System.Delegate.Remove(this.KeyUpEventEvent, value)));
            }
        }
        
        public event ISonicAudioPlayerEvents_KeyPressEventHandler KeyPressEvent {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.KeyPressEventEvent = ((ISonicAudioPlayerEvents_KeyPressEventHandler)(System.Delegate.Combine(this.KeyPressEventEvent, value)));
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.KeyPressEventEvent = ((ISonicAudioPlayerEvents_KeyPressEventHandler)(System.Delegate.Remove(this.KeyPressEventEvent, value)));
            }
        }
        
        public event ISonicAudioPlayerEvents_KeyDownEventHandler KeyDownEvent {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.KeyDownEventEvent = ((ISonicAudioPlayerEvents_KeyDownEventHandler)(System.Delegate.Combine(this.KeyDownEventEvent, value)));
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.KeyDownEventEvent = ((ISonicAudioPlayerEvents_KeyDownEventHandler)(System.Delegate.Remove(this.KeyDownEventEvent, value)));
            }
        }
        
        public event ISonicAudioPlayerEvents_DoubleClickEventHandler DoubleClickEvent {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.DoubleClickEventEvent = ((ISonicAudioPlayerEvents_DoubleClickEventHandler)(System.Delegate.Combine(this.DoubleClickEventEvent, value)));
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.DoubleClickEventEvent = ((ISonicAudioPlayerEvents_DoubleClickEventHandler)(System.Delegate.Remove(this.DoubleClickEventEvent, value)));
            }
        }
        
        public event ISonicAudioPlayerEvents_ClickEventHandler ClickEvent {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.ClickEventEvent = ((ISonicAudioPlayerEvents_ClickEventHandler)(System.Delegate.Combine(this.ClickEventEvent, value)));
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.ClickEventEvent = ((ISonicAudioPlayerEvents_ClickEventHandler)(System.Delegate.Remove(this.ClickEventEvent, value)));
            }
        }
        
        /// <summary>
        /// PlayerReconnect and the three events after it use System.EventHandler. Their handlers
        /// receive whatever EventArgs the caller of the matching RaiseOn method supplies.
        /// </summary>
        public event System.EventHandler PlayerReconnect {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.PlayerReconnectEvent = ((System.EventHandler)(System.Delegate.Combine(this.PlayerReconnectEvent, value)));
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.PlayerReconnectEvent = ((System.EventHandler)(System.Delegate.Remove(this.PlayerReconnectEvent, value)));
            }
        }
        
        public event System.EventHandler PlayerDockedStateChange {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.PlayerDockedStateChangeEvent = ((System.EventHandler)(System.Delegate.Combine(this.PlayerDockedStateChangeEvent, value)));
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.PlayerDockedStateChangeEvent = ((System.EventHandler)(System.Delegate.Remove(this.PlayerDockedStateChangeEvent, value)));
            }
        }
        
        public event System.EventHandler SwitchedToControl {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.SwitchedToControlEvent = ((System.EventHandler)(System.Delegate.Combine(this.SwitchedToControlEvent, value)));
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.SwitchedToControlEvent = ((System.EventHandler)(System.Delegate.Remove(this.SwitchedToControlEvent, value)));
            }
        }
        
        public event System.EventHandler SwitchedToPlayerApplication {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.SwitchedToPlayerApplicationEvent = ((System.EventHandler)(System.Delegate.Combine(this.SwitchedToPlayerApplicationEvent, value)));
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.SwitchedToPlayerApplicationEvent = ((System.EventHandler)(System.Delegate.Remove(this.SwitchedToPlayerApplicationEvent, value)));
            }
        }
        
        public event ISonicAudioPlayerEvents_DomainChangeEventHandler DomainChange {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.DomainChangeEvent = ((ISonicAudioPlayerEvents_DomainChangeEventHandler)(System.Delegate.Combine(this.DomainChangeEvent, value)));
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.DomainChangeEvent = ((ISonicAudioPlayerEvents_DomainChangeEventHandler)(System.Delegate.Remove(this.DomainChangeEvent, value)));
            }
        }
        
        public event ISonicAudioPlayerEvents_OpenPlaylistSwitchEventHandler OpenPlaylistSwitch {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.OpenPlaylistSwitchEvent = ((ISonicAudioPlayerEvents_OpenPlaylistSwitchEventHandler)(System.Delegate.Combine(this.OpenPlaylistSwitchEvent, value)));
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.OpenPlaylistSwitchEvent = ((ISonicAudioPlayerEvents_OpenPlaylistSwitchEventHandler)(System.Delegate.Remove(this.OpenPlaylistSwitchEvent, value)));
            }
        }
        
        /// <summary>
        /// MediaError, like most events here, has its own delegate type. A handler written for one
        /// event cannot be attached to another, even when the argument types look alike.
        /// </summary>
        public event ISonicAudioPlayerEvents_MediaErrorEventHandler MediaError {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.MediaErrorEvent = ((ISonicAudioPlayerEvents_MediaErrorEventHandler)(System.Delegate.Combine(this.MediaErrorEvent, value)));
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.MediaErrorEvent = ((ISonicAudioPlayerEvents_MediaErrorEventHandler)(System.Delegate.Remove(this.MediaErrorEvent, value)));
            }
        }
        
        public event ISonicAudioPlayerEvents_ModeChangeEventHandler ModeChange {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.ModeChangeEvent = ((ISonicAudioPlayerEvents_ModeChangeEventHandler)(System.Delegate.Combine(this.ModeChangeEvent, value)));
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.ModeChangeEvent = ((ISonicAudioPlayerEvents_ModeChangeEventHandler)(System.Delegate.Remove(this.ModeChangeEvent, value)));
            }
        }
        
        public event ISonicAudioPlayerEvents_PlaylistCollectionPlaylistSetAsDeletedEventHandler PlaylistCollectionPlaylistSetAsDeleted {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.PlaylistCollectionPlaylistSetAsDeletedEvent = ((ISonicAudioPlayerEvents_PlaylistCollectionPlaylistSetAsDeletedEventHandler)(System.Delegate.Combine(this.PlaylistCollectionPlaylistSetAsDeletedEvent, value)));
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.PlaylistCollectionPlaylistSetAsDeletedEvent = ((ISonicAudioPlayerEvents_PlaylistCollectionPlaylistSetAsDeletedEventHandler)(System.Delegate.Remove(this.PlaylistCollectionPlaylistSetAsDeletedEvent, value)));
            }
        }
        
        public event ISonicAudioPlayerEvents_PlaylistCollectionPlaylistRemovedEventHandler PlaylistCollectionPlaylistRemoved {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.PlaylistCollectionPlaylistRemovedEvent = ((ISonicAudioPlayerEvents_PlaylistCollectionPlaylistRemovedEventHandler)(System.Delegate.Combine(this.PlaylistCollectionPlaylistRemovedEvent, value)));
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.PlaylistCollectionPlaylistRemovedEvent = ((ISonicAudioPlayerEvents_PlaylistCollectionPlaylistRemovedEventHandler)(System.Delegate.Remove(this.PlaylistCollectionPlaylistRemovedEvent, value)));
            }
        }
        
        public event ISonicAudioPlayerEvents_PlaylistCollectionPlaylistAddedEventHandler PlaylistCollectionPlaylistAdded {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.PlaylistCollectionPlaylistAddedEvent = ((ISonicAudioPlayerEvents_PlaylistCollectionPlaylistAddedEventHandler)(System.Delegate.Combine(this.PlaylistCollectionPlaylistAddedEvent, value)));
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.PlaylistCollectionPlaylistAddedEvent = ((ISonicAudioPlayerEvents_PlaylistCollectionPlaylistAddedEventHandler)(System.Delegate.Remove(this.PlaylistCollectionPlaylistAddedEvent, value)));
            }
        }
        
        public event System.EventHandler PlaylistCollectionChange {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.PlaylistCollectionChangeEvent = ((System.EventHandler)(System.Delegate.Combine(this.PlaylistCollectionChangeEvent, value)));
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.PlaylistCollectionChangeEvent = ((System.EventHandler)(System.Delegate.Remove(this.PlaylistCollectionChangeEvent, value)));
            }
        }
        
        public event ISonicAudioPlayerEvents_MediaCollectionAttributeStringChangedEventHandler MediaCollectionAttributeStringChanged {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.MediaCollectionAttributeStringChangedEvent = ((ISonicAudioPlayerEvents_MediaCollectionAttributeStringChangedEventHandler)(System.Delegate.Combine(this.MediaCollectionAttributeStringChangedEvent, value)));
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.MediaCollectionAttributeStringChangedEvent = ((ISonicAudioPlayerEvents_MediaCollectionAttributeStringChangedEventHandler)(System.Delegate.Remove(this.MediaCollectionAttributeStringChangedEvent, value)));
            }
        }
        
        public event ISonicAudioPlayerEvents_MediaCollectionAttributeStringRemovedEventHandler MediaCollectionAttributeStringRemoved {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.MediaCollectionAttributeStringRemovedEvent = ((ISonicAudioPlayerEvents_MediaCollectionAttributeStringRemovedEventHandler)(System.Delegate.Combine(this.MediaCollectionAttributeStringRemovedEvent, value)));
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.MediaCollectionAttributeStringRemovedEvent = ((ISonicAudioPlayerEvents_MediaCollectionAttributeStringRemovedEventHandler)(System.Delegate.Remove(this.MediaCollectionAttributeStringRemovedEvent, value)));
            }
        }
        
        public event ISonicAudioPlayerEvents_MediaCollectionAttributeStringAddedEventHandler MediaCollectionAttributeStringAdded {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.MediaCollectionAttributeStringAddedEvent = ((ISonicAudioPlayerEvents_MediaCollectionAttributeStringAddedEventHandler)(System.Delegate.Combine(this.MediaCollectionAttributeStringAddedEvent, value)));
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.MediaCollectionAttributeStringAddedEvent = ((ISonicAudioPlayerEvents_MediaCollectionAttributeStringAddedEventHandler)(System.Delegate.Remove(this.MediaCollectionAttributeStringAddedEvent, value)));
            }
        }
        
        public event System.EventHandler MediaCollectionChange {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.MediaCollectionChangeEvent = ((System.EventHandler)(System.Delegate.Combine(this.MediaCollectionChangeEvent, value)));
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.MediaCollectionChangeEvent = ((System.EventHandler)(System.Delegate.Remove(this.MediaCollectionChangeEvent, value)));
            }
        }
        
        public event ISonicAudioPlayerEvents_CurrentItemChangeEventHandler CurrentItemChange {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.CurrentItemChangeEvent = ((ISonicAudioPlayerEvents_CurrentItemChangeEventHandler)(System.Delegate.Combine(this.CurrentItemChangeEvent, value)));
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.CurrentItemChangeEvent = ((ISonicAudioPlayerEvents_CurrentItemChangeEventHandler)(System.Delegate.Remove(this.CurrentItemChangeEvent, value)));
            }
        }
        
        public event ISonicAudioPlayerEvents_CurrentMediaItemAvailableEventHandler CurrentMediaItemAvailable {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.CurrentMediaItemAvailableEvent = ((ISonicAudioPlayerEvents_CurrentMediaItemAvailableEventHandler)(System.Delegate.Combine(this.CurrentMediaItemAvailableEvent, value)));
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.CurrentMediaItemAvailableEvent = ((ISonicAudioPlayerEvents_CurrentMediaItemAvailableEventHandler)(System.Delegate.Remove(this.CurrentMediaItemAvailableEvent, value)));
            }
        }
        
        public event ISonicAudioPlayerEvents_MediaChangeEventHandler MediaChange {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.MediaChangeEvent = ((ISonicAudioPlayerEvents_MediaChangeEventHandler)(System.Delegate.Combine(this.MediaChangeEvent, value)));
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.MediaChangeEvent = ((ISonicAudioPlayerEvents_MediaChangeEventHandler)(System.Delegate.Remove(this.MediaChangeEvent, value)));
            }
        }
        
        public event ISonicAudioPlayerEvents_CurrentPlaylistItemAvailableEventHandler CurrentPlaylistItemAvailable {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.CurrentPlaylistItemAvailableEvent = ((ISonicAudioPlayerEvents_CurrentPlaylistItemAvailableEventHandler)(System.Delegate.Combine(this.CurrentPlaylistItemAvailableEvent, value)));
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.CurrentPlaylistItemAvailableEvent = ((ISonicAudioPlayerEvents_CurrentPlaylistItemAvailableEventHandler)(System.Delegate.Remove(this.CurrentPlaylistItemAvailableEvent, value)));
            }
        }
        
        public event ISonicAudioPlayerEvents_CurrentPlaylistChangeEventHandler CurrentPlaylistChange {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.CurrentPlaylistChangeEvent = ((ISonicAudioPlayerEvents_CurrentPlaylistChangeEventHandler)(System.Delegate.Combine(this.CurrentPlaylistChangeEvent, value)));
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.CurrentPlaylistChangeEvent = ((ISonicAudioPlayerEvents_CurrentPlaylistChangeEventHandler)(System.Delegate.Remove(this.CurrentPlaylistChangeEvent, value)));
            }
        }
        
        public event ISonicAudioPlayerEvents_PlaylistChangeEventHandler PlaylistChange {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.PlaylistChangeEvent = ((ISonicAudioPlayerEvents_PlaylistChangeEventHandler)(System.Delegate.Combine(this.PlaylistChangeEvent, value)));
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.PlaylistChangeEvent = ((ISonicAudioPlayerEvents_PlaylistChangeEventHandler)(System.Delegate.Remove(this.PlaylistChangeEvent, value)));
            }
        }
        
        public event ISonicAudioPlayerEvents_CdromMediaChangeEventHandler CdromMediaChange {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.CdromMediaChangeEvent = ((ISonicAudioPlayerEvents_CdromMediaChangeEventHandler)(System.Delegate.Combine(this.CdromMediaChangeEvent, value)));
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.CdromMediaChangeEvent = ((ISonicAudioPlayerEvents_CdromMediaChangeEventHandler)(System.Delegate.Remove(this.CdromMediaChangeEvent, value)));
            }
        }
        
        public event ISonicAudioPlayerEvents_DurationUnitChangeEventHandler DurationUnitChange {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.DurationUnitChangeEvent = ((ISonicAudioPlayerEvents_DurationUnitChangeEventHandler)(System.Delegate.Combine(this.DurationUnitChangeEvent, value)));
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.DurationUnitChangeEvent = ((ISonicAudioPlayerEvents_DurationUnitChangeEventHandler)(System.Delegate.Remove(this.DurationUnitChangeEvent, value)));
            }
        }
        
        public event ISonicAudioPlayerEvents_MarkerHitEventHandler MarkerHit {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.MarkerHitEvent = ((ISonicAudioPlayerEvents_MarkerHitEventHandler)(System.Delegate.Combine(this.MarkerHitEvent, value)));
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.MarkerHitEvent = ((ISonicAudioPlayerEvents_MarkerHitEventHandler)(System.Delegate.Remove(this.MarkerHitEvent, value)));
            }
        }
        
        public event ISonicAudioPlayerEvents_PositionChangeEventHandler PositionChange {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.PositionChangeEvent = ((ISonicAudioPlayerEvents_PositionChangeEventHandler)(System.Delegate.Combine(this.PositionChangeEvent, value)));
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.PositionChangeEvent = ((ISonicAudioPlayerEvents_PositionChangeEventHandler)(System.Delegate.Remove(this.PositionChangeEvent, value)));
            }
        }
        
        public event ISonicAudioPlayerEvents_EndOfStreamEventHandler EndOfStream {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.EndOfStreamEvent = ((ISonicAudioPlayerEvents_EndOfStreamEventHandler)(System.Delegate.Combine(this.EndOfStreamEvent, value)));
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.EndOfStreamEvent = ((ISonicAudioPlayerEvents_EndOfStreamEventHandler)(System.Delegate.Remove(this.EndOfStreamEvent, value)));
            }
        }
        
        public event ISonicAudioPlayerEvents_WarningEventHandler Warning {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.WarningEvent = ((ISonicAudioPlayerEvents_WarningEventHandler)(System.Delegate.Combine(this.WarningEvent, value)));
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.WarningEvent = ((ISonicAudioPlayerEvents_WarningEventHandler)(System.Delegate.Remove(this.WarningEvent, value)));
            }
        }
        
        public event System.EventHandler Error {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.ErrorEvent = ((System.EventHandler)(System.Delegate.Combine(this.ErrorEvent, value)));
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.ErrorEvent = ((System.EventHandler)(System.Delegate.Remove(this.ErrorEvent, value)));
            }
        }
        
        public event ISonicAudioPlayerEvents_BufferingEventHandler Buffering {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.BufferingEvent = ((ISonicAudioPlayerEvents_BufferingEventHandler)(System.Delegate.Combine(this.BufferingEvent, value)));
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.BufferingEvent = ((ISonicAudioPlayerEvents_BufferingEventHandler)(System.Delegate.Remove(this.BufferingEvent, value)));
            }
        }
        
        public event ISonicAudioPlayerEvents_DisconnectEventHandler Disconnect {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.DisconnectEvent = ((ISonicAudioPlayerEvents_DisconnectEventHandler)(System.Delegate.Combine(this.DisconnectEvent, value)));
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.DisconnectEvent = ((ISonicAudioPlayerEvents_DisconnectEventHandler)(System.Delegate.Remove(this.DisconnectEvent, value)));
            }
        }
        
        public event System.EventHandler NewStream {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.NewStreamEvent = ((System.EventHandler)(System.Delegate.Combine(this.NewStreamEvent, value)));
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.NewStreamEvent = ((System.EventHandler)(System.Delegate.Remove(this.NewStreamEvent, value)));
            }
        }
        
        public event ISonicAudioPlayerEvents_ScriptCommandEventHandler ScriptCommand {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.ScriptCommandEvent = ((ISonicAudioPlayerEvents_ScriptCommandEventHandler)(System.Delegate.Combine(this.ScriptCommandEvent, value)));
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.ScriptCommandEvent = ((ISonicAudioPlayerEvents_ScriptCommandEventHandler)(System.Delegate.Remove(this.ScriptCommandEvent, value)));
            }
        }
        
        public event System.EventHandler StatusChange {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.StatusChangeEvent = ((System.EventHandler)(System.Delegate.Combine(this.StatusChangeEvent, value)));
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.StatusChangeEvent = ((System.EventHandler)(System.Delegate.Remove(this.StatusChangeEvent, value)));
            }
        }
        
        public event ISonicAudioPlayerEvents_AudioLanguageChangeEventHandler AudioLanguageChange {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.AudioLanguageChangeEvent = ((ISonicAudioPlayerEvents_AudioLanguageChangeEventHandler)(System.Delegate.Combine(this.AudioLanguageChangeEvent, value)));
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.AudioLanguageChangeEvent = ((ISonicAudioPlayerEvents_AudioLanguageChangeEventHandler)(System.Delegate.Remove(this.AudioLanguageChangeEvent, value)));
            }
        }
        
        public event ISonicAudioPlayerEvents_PlayStateChangeEventHandler PlayStateChange {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.PlayStateChangeEvent = ((ISonicAudioPlayerEvents_PlayStateChangeEventHandler)(System.Delegate.Combine(this.PlayStateChangeEvent, value)));
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.PlayStateChangeEvent = ((ISonicAudioPlayerEvents_PlayStateChangeEventHandler)(System.Delegate.Remove(this.PlayStateChangeEvent, value)));
            }
        }
        
        /// <summary>
        /// OpenStateChange is the last event, and its accessor pair has the same shape as
        /// TimeEvent's. A new event needs a private field, an add/remove pair with Synchronized on
        /// both accessors, and a RaiseOn method that reads that field.
        /// </summary>
        public event ISonicAudioPlayerEvents_OpenStateChangeEventHandler OpenStateChange {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                this.OpenStateChangeEvent = ((ISonicAudioPlayerEvents_OpenStateChangeEventHandler)(System.Delegate.Combine(this.OpenStateChangeEvent, value)));
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                this.OpenStateChangeEvent = ((ISonicAudioPlayerEvents_OpenStateChangeEventHandler)(System.Delegate.Remove(this.OpenStateChangeEvent, value)));
            }
        }
        
        /// <summary>
        /// The methods from here on follow the same guard-then-forward pattern, using
        /// ActiveXInvokeKind.MethodInvoke. NewMedia passes the file name through unchanged and
        /// returns the IWMPMedia the control produces; a null or missing path is left for the
        /// control to handle.
        /// </summary>
        public virtual AudioPlayerLib.IWMPMedia NewMedia(string szFileName) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("NewMedia", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.NewMedia(szFileName);
        }
        
        /// <summary>
        /// The media object passed in goes to the control as is. Nothing here checks that it is
        /// non-null or that it came from this control.
        /// </summary>
        public virtual void RemoveTrackFromMediaLibrary(AudioPlayerLib.IWMPMedia spMedia) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("RemoveTrackFromMediaLibrary", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.RemoveTrackFromMediaLibrary(spMedia);
        }
        
        /// <summary>
        /// Takes the playlist name first and the media second. AppendTrackToPlayList below uses the
        /// same parameter order, so the two calls differ only in which operation the control is
        /// asked to perform.
        /// </summary>
        public virtual void RemoveTrackFromPlayList(string szName, AudioPlayerLib.IWMPMedia lpMedia) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("RemoveTrackFromPlayList", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.RemoveTrackFromPlayList(szName, lpMedia);
        }
        
        public virtual void AppendTrackToPlayList(string szName, AudioPlayerLib.IWMPMedia lpMedia) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AppendTrackToPlayList", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.AppendTrackToPlayList(szName, lpMedia);
        }
        
        /// <summary>
        /// Returns the IWMPMedia the control yields for the added file. That object has the type
        /// the playlist methods above accept, so it can be passed to them directly.
        /// </summary>
        public virtual AudioPlayerLib.IWMPMedia AddFileToMediaLibrary(string szFileName) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AddFileToMediaLibrary", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.AddFileToMediaLibrary(szFileName);
        }
        
        /// <summary>
        /// Takes a MediaList, the type get_CDCollection returns, so a list read from that method
        /// can be passed straight back here.
        /// </summary>
        public virtual void PlayCDCollection(AudioPlayerLib.MediaList pMedia) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PlayCDCollection", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PlayCDCollection(pMedia);
        }
        
        /// <summary>
        /// Takes no arguments and returns nothing; once ocx is set, the call is forwarded with no
        /// other work.
        /// </summary>
        public virtual void FlashDirectories() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("FlashDirectories", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.FlashDirectories();
        }
        
        /// <summary>
        /// Takes a name and a PlayList, the type get_AudioCollection returns, so a collection read
        /// there can be passed here.
        /// </summary>
        public virtual void NewPlaylist(string szName, AudioPlayerLib.PlayList pColl) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("NewPlaylist", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.NewPlaylist(szName, pColl);
        }
        
        /// <summary>
        /// Takes an IWMPMedia, the type that NewMedia and AddFileToMediaLibrary return.
        /// </summary>
        public virtual void PlayCDFrom(AudioPlayerLib.IWMPMedia szMedia) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PlayCDFrom", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PlayCDFrom(szMedia);
        }
        
        /// <summary>
        /// The URL string is forwarded unchanged; no parsing or validation happens on the .NET side
        /// before the control sees it.
        /// </summary>
        public virtual void PlayURL(string szUrl) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PlayURL", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PlayURL(szUrl);
        }
        
        /// <summary>
        /// Both strings go to the control in the order given, category first and playlist name
        /// second. get_Media below takes its two strings in the same category-then-collection
        /// order.
        /// </summary>
        public virtual void SetPlaylist(string szCategory, string szPlaylistName) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetPlaylist", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetPlaylist(szCategory, szPlaylistName);
        }
        
        /// <summary>
        /// SetMedia and the CurrentTrack setter both hand an IWMPMedia to the control, through
        /// different dispatch members. This wrapper does not link the two.
        /// </summary>
        public virtual void SetMedia(AudioPlayerLib.IWMPMedia lpMedia) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetMedia", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetMedia(lpMedia);
        }
        
        /// <summary>
        /// Although named like a property getter, this is a plain method here, so callers invoke it
        /// with parentheses. When ocx is null, the guard reports the name get_CDCollection.
        /// </summary>
        public virtual AudioPlayerLib.MediaList get_CDCollection() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("get_CDCollection", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.get_CDCollection();
        }
        
        /// <summary>
        /// Returns the MediaList the control builds for the given category and collection names;
        /// both strings pass through unchanged.
        /// </summary>
        public virtual AudioPlayerLib.MediaList get_Media(string pCategory, string pColl) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("get_Media", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.get_Media(pCategory, pColl);
        }
        
        /// <summary>
        /// Returns a PlayList for the given collection name; that object can then be passed to
        /// NewPlaylist.
        /// </summary>
        public virtual AudioPlayerLib.PlayList get_AudioCollection(string szColName) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("get_AudioCollection", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.get_AudioCollection(szColName);
        }
        
        /// <summary>
        /// The transport methods from Rew through Play take no arguments and return nothing. Each
        /// one only checks ocx and forwards one call, so any change in playback comes from the
        /// control. This class keeps no play state of its own.
        /// </summary>
        public virtual void Rew() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Rew", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.Rew();
        }
        
        public virtual void FF() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("FF", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.FF();
        }
        
        public virtual void Stop() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Stop", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.Stop();
        }
        
        /// <summary>
        /// PrevTrack and NextTrack each forward one call. The control decides what happens before
        /// the first or after the last track, since this wrapper holds no track index.
        /// </summary>
        public virtual void PrevTrack() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PrevTrack", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PrevTrack();
        }
        
        public virtual void NextTrack() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("NextTrack", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.NextTrack();
        }
        
        public virtual void Pause() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Pause", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.Pause();
        }
        
        public virtual void Play() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Play", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.Play();
        }
        
        /// <summary>
        /// pMediaPlayer is passed by ref. The caller's variable goes to the control, and whatever
        /// the control writes back replaces it when the call returns.
        /// </summary>
        public virtual void MediaPlayer(ref object pMediaPlayer) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("MediaPlayer", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.MediaPlayer(ref pMediaPlayer);
        }
        
        /// <summary>
        /// Called by AxHost when the control should start receiving events. It builds the
        /// multicaster around this control and connects it to the ISonicAudioPlayerEvents
        /// connection point of ocx, so it depends on AttachInterfaces having set ocx first.
        /// </summary>
        protected override void CreateSink() {
            try {
                // The multicaster is created before the cookie so it exists when the connection
                // point starts calling it. It receives this control in its constructor.
                this.eventMulticaster = new AxSonicAudioPlayerEventMulticaster(this);
                // ConnectionPointCookie finds the connection point for ISonicAudioPlayerEvents on
                // ocx and registers the multicaster with it. If that fails, the empty catch below
                // swallows the error and cookie is not assigned. No control events then reach the
                // multicaster through this connection.
                this.cookie = new System.Windows.Forms.AxHost.ConnectionPointCookie(this.ocx, this.eventMulticaster, typeof(AudioPlayerLib.ISonicAudioPlayerEvents));
            }
            catch (System.Exception ) {
            }
        }
        
        /// <summary>
        /// Called by AxHost when the event connection must be torn down. Disconnect releases the
        /// registration made in CreateSink.
        /// </summary>
        protected override void DetachSink() {
            try {
                // Any exception here is swallowed by the empty catch, including the one raised
                // when cookie was never assigned because CreateSink failed. Teardown of the host
                // therefore continues regardless.
                this.cookie.Disconnect();
            }
            catch (System.Exception ) {
            }
        }
        
        /// <summary>
        /// Called by AxHost once the COM object exists; this is the only place ocx is assigned.
        /// </summary>
        protected override void AttachInterfaces() {
            try {
                // GetOcx returns the underlying COM object, and the cast asks it for
                // ISonicAudioPlayer. If the object does not support that interface, the cast
                // throws and the catch swallows it. ocx then keeps its previous value, and if that
                // was null, every forwarding member throws InvalidActiveXStateException.
                this.ocx = ((AudioPlayerLib.ISonicAudioPlayer)(this.GetOcx()));
            }
            catch (System.Exception ) {
            }
        }
        
        /// <summary>
        /// The RaiseOn methods are internal, so only code in this assembly can call them; nothing
        /// in this file calls them. Each one invokes the matching field's handlers in order,
        /// passing the sender and argument object it was given unchanged.
        /// </summary>
        internal void RaiseOnTimeEvent(object sender, ISonicAudioPlayerEvents_TimeEventEvent e) {
            // A null field means no handler is attached, and the raise does nothing. An exception
            // from any handler propagates to the caller of this method, and the handlers after it
            // do not run.
            if ((this.TimeEventEvent != null)) {
                this.TimeEventEvent(sender, e);
            }
        }
        
        internal void RaiseOnMouseUpEvent(object sender, ISonicAudioPlayerEvents_MouseUpEvent e) {
            if ((this.MouseUpEventEvent != null)) {
                this.MouseUpEventEvent(sender, e);
            }
        }
        
        internal void RaiseOnMouseMoveEvent(object sender, ISonicAudioPlayerEvents_MouseMoveEvent e) {
            if ((this.MouseMoveEventEvent != null)) {
                this.MouseMoveEventEvent(sender, e);
            }
        }
        
        internal void RaiseOnMouseDownEvent(object sender, ISonicAudioPlayerEvents_MouseDownEvent e) {
            if ((this.MouseDownEventEvent != null)) {
                this.MouseDownEventEvent(sender, e);
            }
        }
        
        internal void RaiseOnKeyUpEvent(object sender, ISonicAudioPlayerEvents_KeyUpEvent e) {
            if ((this.KeyUpEventEvent != null)) {
                this.KeyUpEventEvent(sender, e);
            }
        }
        
        internal void RaiseOnKeyPressEvent(object sender, ISonicAudioPlayerEvents_KeyPressEvent e) {
            if ((this.KeyPressEventEvent != null)) {
                this.KeyPressEventEvent(sender, e);
            }
        }
        
        internal void RaiseOnKeyDownEvent(object sender, ISonicAudioPlayerEvents_KeyDownEvent e) {
            if ((this.KeyDownEventEvent != null)) {
                this.KeyDownEventEvent(sender, e);
            }
        }
        
        internal void RaiseOnDoubleClickEvent(object sender, ISonicAudioPlayerEvents_DoubleClickEvent e) {
            if ((this.DoubleClickEventEvent != null)) {
                this.DoubleClickEventEvent(sender, e);
            }
        }
        
        internal void RaiseOnClickEvent(object sender, ISonicAudioPlayerEvents_ClickEvent e) {
            if ((this.ClickEventEvent != null)) {
                this.ClickEventEvent(sender, e);
            }
        }
        
        /// <summary>
        /// PlayerReconnect and the other EventHandler-typed events pass on the EventArgs object
        /// supplied by the caller. This method does not replace a null argument with
        /// EventArgs.Empty.
        /// </summary>
        internal void RaiseOnPlayerReconnect(object sender, System.EventArgs e) {
            if ((this.PlayerReconnectEvent != null)) {
                this.PlayerReconnectEvent(sender, e);
            }
        }
        
        internal void RaiseOnPlayerDockedStateChange(object sender, System.EventArgs e) {
            if ((this.PlayerDockedStateChangeEvent != null)) {
                this.PlayerDockedStateChangeEvent(sender, e);
            }
        }
        
        internal void RaiseOnSwitchedToControl(object sender, System.EventArgs e) {
            if ((this.SwitchedToControlEvent != null)) {
                this.SwitchedToControlEvent(sender, e);
            }
        }
        
        internal void RaiseOnSwitchedToPlayerApplication(object sender, System.EventArgs e) {
            if ((this.SwitchedToPlayerApplicationEvent != null)) {
                this.SwitchedToPlayerApplicationEvent(sender, e);
            }
        }
        
        internal void RaiseOnDomainChange(object sender, ISonicAudioPlayerEvents_DomainChangeEvent e) {
            if ((this.DomainChangeEvent != null)) {
                this.DomainChangeEvent(sender, e);
            }
        }
        
        internal void RaiseOnOpenPlaylistSwitch(object sender, ISonicAudioPlayerEvents_OpenPlaylistSwitchEvent e) {
            if ((this.OpenPlaylistSwitchEvent != null)) {
                this.OpenPlaylistSwitchEvent(sender, e);
            }
        }
        
        /// <summary>
        /// MediaError handlers receive the typed argument object exactly as passed in. The wrapper
        /// adds no data of its own and does not inspect it.
        /// </summary>
        internal void RaiseOnMediaError(object sender, ISonicAudioPlayerEvents_MediaErrorEvent e) {
            if ((this.MediaErrorEvent != null)) {
                this.MediaErrorEvent(sender, e);
            }
        }
        
        internal void RaiseOnModeChange(object sender, ISonicAudioPlayerEvents_ModeChangeEvent e) {
            if ((this.ModeChangeEvent != null)) {
                this.ModeChangeEvent(sender, e);
            }
        }
        
        /// <summary>
        /// The three playlist collection events (set as deleted, removed and added) each have a
        /// separate field and delegate type, so subscribing to one does not deliver the others.
        /// PlaylistCollectionChange is a fourth event, with plain EventArgs.
        /// </summary>
        internal void RaiseOnPlaylistCollectionPlaylistSetAsDeleted(object sender, ISonicAudioPlayerEvents_PlaylistCollectionPlaylistSetAsDeletedEvent e) {
            if ((this.PlaylistCollectionPlaylistSetAsDeletedEvent != null)) {
                this.PlaylistCollectionPlaylistSetAsDeletedEvent(sender, e);
            }
        }
        
        internal void RaiseOnPlaylistCollectionPlaylistRemoved(object sender, ISonicAudioPlayerEvents_PlaylistCollectionPlaylistRemovedEvent e) {
            if ((this.PlaylistCollectionPlaylistRemovedEvent != null)) {
                this.PlaylistCollectionPlaylistRemovedEvent(sender, e);
            }
        }
        
        internal void RaiseOnPlaylistCollectionPlaylistAdded(object sender, ISonicAudioPlayerEvents_PlaylistCollectionPlaylistAddedEvent e) {
            if ((this.PlaylistCollectionPlaylistAddedEvent != null)) {
                this.PlaylistCollectionPlaylistAddedEvent(sender, e);
            }
        }
        
        internal void RaiseOnPlaylistCollectionChange(object sender, System.EventArgs e) {
            if ((this.PlaylistCollectionChangeEvent != null)) {
                this.PlaylistCollectionChangeEvent(sender, e);
            }
        }
        
        internal void RaiseOnMediaCollectionAttributeStringChanged(object sender, ISonicAudioPlayerEvents_MediaCollectionAttributeStringChangedEvent e) {
            if ((this.MediaCollectionAttributeStringChangedEvent != null)) {
                this.MediaCollectionAttributeStringChangedEvent(sender, e);
            }
        }
        
        internal void RaiseOnMediaCollectionAttributeStringRemoved(object sender, ISonicAudioPlayerEvents_MediaCollectionAttributeStringRemovedEvent e) {
            if ((this.MediaCollectionAttributeStringRemovedEvent != null)) {
                this.MediaCollectionAttributeStringRemovedEvent(sender, e);
            }
        }
        
        internal void RaiseOnMediaCollectionAttributeStringAdded(object sender, ISonicAudioPlayerEvents_MediaCollectionAttributeStringAddedEvent e) {
            if ((this.MediaCollectionAttributeStringAddedEvent != null)) {
                this.MediaCollectionAttributeStringAddedEvent(sender, e);
            }
        }
        
        internal void RaiseOnMediaCollectionChange(object sender, System.EventArgs e) {
            if ((this.MediaCollectionChangeEvent != null)) {
                this.MediaCollectionChangeEvent(sender, e);
            }
        }
        
        internal void RaiseOnCurrentItemChange(object sender, ISonicAudioPlayerEvents_CurrentItemChangeEvent e) {
            if ((this.CurrentItemChangeEvent != null)) {
                this.CurrentItemChangeEvent(sender, e);
            }
        }
        
        internal void RaiseOnCurrentMediaItemAvailable(object sender, ISonicAudioPlayerEvents_CurrentMediaItemAvailableEvent e) {
            if ((this.CurrentMediaItemAvailableEvent != null)) {
                this.CurrentMediaItemAvailableEvent(sender, e);
            }
        }
        
        internal void RaiseOnMediaChange(object sender, ISonicAudioPlayerEvents_MediaChangeEvent e) {
            if ((this.MediaChangeEvent != null)) {
                this.MediaChangeEvent(sender, e);
            }
        }
        
        internal void RaiseOnCurrentPlaylistItemAvailable(object sender, ISonicAudioPlayerEvents_CurrentPlaylistItemAvailableEvent e) {
            if ((this.CurrentPlaylistItemAvailableEvent != null)) {
                this.CurrentPlaylistItemAvailableEvent(sender, e);
            }
        }
        
        internal void RaiseOnCurrentPlaylistChange(object sender, ISonicAudioPlayerEvents_CurrentPlaylistChangeEvent e) {
            if ((this.CurrentPlaylistChangeEvent != null)) {
                this.CurrentPlaylistChangeEvent(sender, e);
            }
        }
        
        internal void RaiseOnPlaylistChange(object sender, ISonicAudioPlayerEvents_PlaylistChangeEvent e) {
            if ((this.PlaylistChangeEvent != null)) {
                this.PlaylistChangeEvent(sender, e);
            }
        }
        
        internal void RaiseOnCdromMediaChange(object sender, ISonicAudioPlayerEvents_CdromMediaChangeEvent e) {
            if ((this.CdromMediaChangeEvent != null)) {
                this.CdromMediaChangeEvent(sender, e);
            }
        }
        
        internal void RaiseOnDurationUnitChange(object sender, ISonicAudioPlayerEvents_DurationUnitChangeEvent e) {
            if ((this.DurationUnitChangeEvent != null)) {
                this.DurationUnitChangeEvent(sender, e);
            }
        }
        
        internal void RaiseOnMarkerHit(object sender, ISonicAudioPlayerEvents_MarkerHitEvent e) {
            if ((this.MarkerHitEvent != null)) {
                this.MarkerHitEvent(sender, e);
            }
        }
        
        /// <summary>
        /// PositionChange handlers run synchronously on the thread that calls this method, before
        /// it returns, so a slow handler delays that caller.
        /// </summary>
        internal void RaiseOnPositionChange(object sender, ISonicAudioPlayerEvents_PositionChangeEvent e) {
            if ((this.PositionChangeEvent != null)) {
                this.PositionChangeEvent(sender, e);
            }
        }
        
        internal void RaiseOnEndOfStream(object sender, ISonicAudioPlayerEvents_EndOfStreamEvent e) {
            if ((this.EndOfStreamEvent != null)) {
                this.EndOfStreamEvent(sender, e);
            }
        }
        
        internal void RaiseOnWarning(object sender, ISonicAudioPlayerEvents_WarningEvent e) {
            if ((this.WarningEvent != null)) {
                this.WarningEvent(sender, e);
            }
        }
        
        internal void RaiseOnError(object sender, System.EventArgs e) {
            if ((this.ErrorEvent != null)) {
                this.ErrorEvent(sender, e);
            }
        }
        
        internal void RaiseOnBuffering(object sender, ISonicAudioPlayerEvents_BufferingEvent e) {
            if ((this.BufferingEvent != null)) {
                this.BufferingEvent(sender, e);
            }
        }
        
        /// <summary>
        /// This Disconnect is the control's event, with its own argument type. It is separate from
        /// the cookie's Disconnect call in DetachSink, which ends the event connection.
        /// </summary>
        internal void RaiseOnDisconnect(object sender, ISonicAudioPlayerEvents_DisconnectEvent e) {
            if ((this.DisconnectEvent != null)) {
                this.DisconnectEvent(sender, e);
            }
        }
        
        internal void RaiseOnNewStream(object sender, System.EventArgs e) {
            if ((this.NewStreamEvent != null)) {
                this.NewStreamEvent(sender, e);
            }
        }
        
        internal void RaiseOnScriptCommand(object sender, ISonicAudioPlayerEvents_ScriptCommandEvent e) {
            if ((this.ScriptCommandEvent != null)) {
                this.ScriptCommandEvent(sender, e);
            }
        }
        
        internal void RaiseOnStatusChange(object sender, System.EventArgs e) {
            if ((this.StatusChangeEvent != null)) {
                this.StatusChangeEvent(sender, e);
            }
        }
        
        internal void RaiseOnAudioLanguageChange(object sender, ISonicAudioPlayerEvents_AudioLanguageChangeEvent e) {
            if ((this.AudioLanguageChangeEvent != null)) {
                this.AudioLanguageChangeEvent(sender, e);
            }
        }
        
        /// <summary>
        /// PlayStateChange handlers run only when something in the assembly calls this method.
        /// Play, Pause and Stop above do not call it themselves.
        /// </summary>
        internal void RaiseOnPlayStateChange(object sender, ISonicAudioPlayerEvents_PlayStateChangeEvent e) {
            if ((this.PlayStateChangeEvent != null)) {
                this.PlayStateChangeEvent(sender, e);
            }
        }
        
        /// <summary>
        /// Last raise method; it reads OpenStateChangeEvent, which changes only through the
        /// OpenStateChange accessors.
        /// </summary>
        internal void RaiseOnOpenStateChange(object sender, ISonicAudioPlayerEvents_OpenStateChangeEvent e) {
            if ((this.OpenStateChangeEvent != null)) {
                this.OpenStateChangeEvent(sender, e);
            }
        }
    }
}
