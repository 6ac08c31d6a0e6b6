// Stand-in for the Sonic audio player ActiveX control's wrapper (AxAudioPlayerLib.AxSonicAudioPlayer, an AxHost): AxHost can't
// create the control under Mono, so this is a plain Control over the managed AudioPlayerLib.SonicAudioPlayerClass stand-in. Its
// properties and methods are those of the 025 wrapper and pass to the engine; the engine's events reach this control's events
// through the wrapper's own AxSonicAudioPlayerEventMulticaster.
namespace AxAudioPlayerLib {

    /// <summary>
    /// Wraps an AudioPlayerLib.SonicAudioPlayerClass engine, made in the constructor. Its
    /// properties and methods call straight through to that engine, and each engine event is hooked
    /// to the AxSonicAudioPlayerEventMulticaster. The internal RaiseOn methods then fire this
    /// control's events, each only when the event has handlers. Unlike the aximp-generated wrapper,
    /// which derives from AxHost and hosts the ActiveX control, this is a plain Control with no
    /// ActiveX site and no ocx state tied to its window handle.
    /// </summary>
    public class AxSonicAudioPlayer : System.Windows.Forms.Control {

        private AudioPlayerLib.SonicAudioPlayerClass ocx;

        private AxSonicAudioPlayerEventMulticaster eventMulticaster;

        /// <summary>
        /// The engine and every event hookup are made here, at construction. In the aximp wrapper
        /// the control's interface is attached (AttachInterfaces) and its event sink connected
        /// (CreateSink) only once the ActiveX control is created with the window handle. Here the
        /// engine exists and events flow before the control is ever shown.
        /// </summary>
        public AxSonicAudioPlayer() {
            this.ocx = new AudioPlayerLib.SonicAudioPlayerClass();
            this.eventMulticaster = new AxSonicAudioPlayerEventMulticaster(this);
            this.ocx.TimeEvent += this.eventMulticaster.TimeEvent;
            this.ocx.MouseUp += this.eventMulticaster.MouseUp;
            this.ocx.MouseMove += this.eventMulticaster.MouseMove;
            this.ocx.MouseDown += this.eventMulticaster.MouseDown;
            this.ocx.KeyUp += this.eventMulticaster.KeyUp;
            this.ocx.KeyPress += this.eventMulticaster.KeyPress;
            this.ocx.KeyDown += this.eventMulticaster.KeyDown;
            this.ocx.DoubleClick += this.eventMulticaster.DoubleClick;
            this.ocx.Click += this.eventMulticaster.Click;
            this.ocx.PlayerReconnect += this.eventMulticaster.PlayerReconnect;
            this.ocx.PlayerDockedStateChange += this.eventMulticaster.PlayerDockedStateChange;
            this.ocx.SwitchedToControl += this.eventMulticaster.SwitchedToControl;
            this.ocx.SwitchedToPlayerApplication += this.eventMulticaster.SwitchedToPlayerApplication;
            this.ocx.DomainChange += this.eventMulticaster.DomainChange;
            this.ocx.OpenPlaylistSwitch += this.eventMulticaster.OpenPlaylistSwitch;
            this.ocx.MediaError += this.eventMulticaster.MediaError;
            this.ocx.ModeChange += this.eventMulticaster.ModeChange;
            this.ocx.PlaylistCollectionPlaylistSetAsDeleted += this.eventMulticaster.PlaylistCollectionPlaylistSetAsDeleted;
            this.ocx.PlaylistCollectionPlaylistRemoved += this.eventMulticaster.PlaylistCollectionPlaylistRemoved;
            this.ocx.PlaylistCollectionPlaylistAdded += this.eventMulticaster.PlaylistCollectionPlaylistAdded;
            this.ocx.PlaylistCollectionChange += this.eventMulticaster.PlaylistCollectionChange;
            this.ocx.MediaCollectionAttributeStringChanged += this.eventMulticaster.MediaCollectionAttributeStringChanged;
            this.ocx.MediaCollectionAttributeStringRemoved += this.eventMulticaster.MediaCollectionAttributeStringRemoved;
            this.ocx.MediaCollectionAttributeStringAdded += this.eventMulticaster.MediaCollectionAttributeStringAdded;
            this.ocx.MediaCollectionChange += this.eventMulticaster.MediaCollectionChange;
            this.ocx.CurrentItemChange += this.eventMulticaster.CurrentItemChange;
            this.ocx.CurrentMediaItemAvailable += this.eventMulticaster.CurrentMediaItemAvailable;
            this.ocx.MediaChange += this.eventMulticaster.MediaChange;
            this.ocx.CurrentPlaylistItemAvailable += this.eventMulticaster.CurrentPlaylistItemAvailable;
            this.ocx.CurrentPlaylistChange += this.eventMulticaster.CurrentPlaylistChange;
            this.ocx.PlaylistChange += this.eventMulticaster.PlaylistChange;
            this.ocx.CdromMediaChange += this.eventMulticaster.CdromMediaChange;
            this.ocx.DurationUnitChange += this.eventMulticaster.DurationUnitChange;
            this.ocx.MarkerHit += this.eventMulticaster.MarkerHit;
            this.ocx.PositionChange += this.eventMulticaster.PositionChange;
            this.ocx.EndOfStream += this.eventMulticaster.EndOfStream;
            this.ocx.Warning += this.eventMulticaster.Warning;
            this.ocx.Error += this.eventMulticaster.Error;
            this.ocx.Buffering += this.eventMulticaster.Buffering;
            this.ocx.Disconnect += this.eventMulticaster.Disconnect;
            this.ocx.NewStream += this.eventMulticaster.NewStream;
            this.ocx.ScriptCommand += this.eventMulticaster.ScriptCommand;
            this.ocx.StatusChange += this.eventMulticaster.StatusChange;
            this.ocx.AudioLanguageChange += this.eventMulticaster.AudioLanguageChange;
            this.ocx.PlayStateChange += this.eventMulticaster.PlayStateChange;
            this.ocx.OpenStateChange += this.eventMulticaster.OpenStateChange;
        }

        /// <summary>
        /// These members call the engine with no check. In the aximp wrapper each property and
        /// method first throws AxHost.InvalidActiveXStateException while ocx is null, that is,
        /// before the control is created. Here ocx is never null after construction, so the calls
        /// work at any time.
        /// </summary>
        public virtual int ShuffleMode { get { return this.ocx.ShuffleMode; } set { this.ocx.ShuffleMode = value; } }
        public virtual int RepeatMode { get { return this.ocx.RepeatMode; } set { this.ocx.RepeatMode = value; } }
        public virtual int Volume { get { return this.ocx.Volume; } set { this.ocx.Volume = value; } }
        public virtual string Drive { get { return this.ocx.Drive; } set { this.ocx.Drive = value; } }
        public virtual AudioPlayerLib.IWMPMedia CurrentTrack { get { return this.ocx.CurrentTrack; } set { this.ocx.CurrentTrack = value; } }
        public virtual string CurrentPositionString { get { return this.ocx.CurrentPositionString; } }
        public virtual string CurrentEffect { get { return this.ocx.CurrentEffect; } set { this.ocx.CurrentEffect = value; } }
        public virtual string CurrentEffectPreset { get { return this.ocx.CurrentEffectPreset; } set { this.ocx.CurrentEffectPreset = value; } }
        public virtual int MediaPosition { get { return this.ocx.MediaPosition; } set { this.ocx.MediaPosition = value; } }
        public virtual int CurrentPlayListCount { get { return this.ocx.CurrentPlayListCount; } }
        public virtual int Mute { get { return this.ocx.Mute; } set { this.ocx.Mute = value; } }
        public virtual AudioPlayerLib.IWMPMedia NewMedia(string szFileName) { return this.ocx.NewMedia(szFileName); }
        public virtual void RemoveTrackFromMediaLibrary(AudioPlayerLib.IWMPMedia spMedia) { this.ocx.RemoveTrackFromMediaLibrary(spMedia); }
        public virtual void RemoveTrackFromPlayList(string szName, AudioPlayerLib.IWMPMedia lpMedia) { this.ocx.RemoveTrackFromPlayList(szName, lpMedia); }
        public virtual void AppendTrackToPlayList(string szName, AudioPlayerLib.IWMPMedia lpMedia) { this.ocx.AppendTrackToPlayList(szName, lpMedia); }
        public virtual AudioPlayerLib.IWMPMedia AddFileToMediaLibrary(string szFileName) { return this.ocx.AddFileToMediaLibrary(szFileName); }
        public virtual void PlayCDCollection(AudioPlayerLib.MediaList pMedia) { this.ocx.PlayCDCollection(pMedia); }
        public virtual void FlashDirectories() { this.ocx.FlashDirectories(); }
        public virtual void NewPlaylist(string szName, AudioPlayerLib.PlayList pColl) { this.ocx.NewPlaylist(szName, pColl); }
        public virtual void PlayCDFrom(AudioPlayerLib.IWMPMedia szMedia) { this.ocx.PlayCDFrom(szMedia); }
        public virtual void PlayURL(string szUrl) { this.ocx.PlayURL(szUrl); }
        public virtual void SetPlaylist(string szCategory, string szPlaylistName) { this.ocx.SetPlaylist(szCategory, szPlaylistName); }
        public virtual void SetMedia(AudioPlayerLib.IWMPMedia lpMedia) { this.ocx.SetMedia(lpMedia); }
        public virtual AudioPlayerLib.MediaList get_CDCollection() { return this.ocx.get_CDCollection(); }
        public virtual AudioPlayerLib.MediaList get_Media(string pCategory, string pColl) { return this.ocx.get_Media(pCategory, pColl); }
        public virtual AudioPlayerLib.PlayList get_AudioCollection(string szColName) { return this.ocx.get_AudioCollection(szColName); }
        public virtual void Rew() { this.ocx.Rew(); }
        public virtual void FF() { this.ocx.FF(); }
        public virtual void Stop() { this.ocx.Stop(); }
        public virtual void PrevTrack() { this.ocx.PrevTrack(); }
        public virtual void NextTrack() { this.ocx.NextTrack(); }
        public virtual void Pause() { this.ocx.Pause(); }
        public virtual void Play() { this.ocx.Play(); }
        public virtual void MediaPlayer(ref object pMediaPlayer) { this.ocx.MediaPlayer(ref pMediaPlayer); }


        public event ISonicAudioPlayerEvents_TimeEventEventHandler TimeEvent;
        public event ISonicAudioPlayerEvents_MouseUpEventHandler MouseUpEvent;
        public event ISonicAudioPlayerEvents_MouseMoveEventHandler MouseMoveEvent;
        public event ISonicAudioPlayerEvents_MouseDownEventHandler MouseDownEvent;
        public event ISonicAudioPlayerEvents_KeyUpEventHandler KeyUpEvent;
        public event ISonicAudioPlayerEvents_KeyPressEventHandler KeyPressEvent;
        public event ISonicAudioPlayerEvents_KeyDownEventHandler KeyDownEvent;
        public event ISonicAudioPlayerEvents_DoubleClickEventHandler DoubleClickEvent;
        public event ISonicAudioPlayerEvents_ClickEventHandler ClickEvent;
        public event System.EventHandler PlayerReconnect;
        public event System.EventHandler PlayerDockedStateChange;
        public event System.EventHandler SwitchedToControl;
        public event System.EventHandler SwitchedToPlayerApplication;
        public event ISonicAudioPlayerEvents_DomainChangeEventHandler DomainChange;
        public event ISonicAudioPlayerEvents_OpenPlaylistSwitchEventHandler OpenPlaylistSwitch;
        public event ISonicAudioPlayerEvents_MediaErrorEventHandler MediaError;
        public event ISonicAudioPlayerEvents_ModeChangeEventHandler ModeChange;
        public event ISonicAudioPlayerEvents_PlaylistCollectionPlaylistSetAsDeletedEventHandler PlaylistCollectionPlaylistSetAsDeleted;
        public event ISonicAudioPlayerEvents_PlaylistCollectionPlaylistRemovedEventHandler PlaylistCollectionPlaylistRemoved;
        public event ISonicAudioPlayerEvents_PlaylistCollectionPlaylistAddedEventHandler PlaylistCollectionPlaylistAdded;
        public event System.EventHandler PlaylistCollectionChange;
        public event ISonicAudioPlayerEvents_MediaCollectionAttributeStringChangedEventHandler MediaCollectionAttributeStringChanged;
        public event ISonicAudioPlayerEvents_MediaCollectionAttributeStringRemovedEventHandler MediaCollectionAttributeStringRemoved;
        public event ISonicAudioPlayerEvents_MediaCollectionAttributeStringAddedEventHandler MediaCollectionAttributeStringAdded;
        public event System.EventHandler MediaCollectionChange;
        public event ISonicAudioPlayerEvents_CurrentItemChangeEventHandler CurrentItemChange;
        public event ISonicAudioPlayerEvents_CurrentMediaItemAvailableEventHandler CurrentMediaItemAvailable;
        public event ISonicAudioPlayerEvents_MediaChangeEventHandler MediaChange;
        public event ISonicAudioPlayerEvents_CurrentPlaylistItemAvailableEventHandler CurrentPlaylistItemAvailable;
        public event ISonicAudioPlayerEvents_CurrentPlaylistChangeEventHandler CurrentPlaylistChange;
        public event ISonicAudioPlayerEvents_PlaylistChangeEventHandler PlaylistChange;
        public event ISonicAudioPlayerEvents_CdromMediaChangeEventHandler CdromMediaChange;
        public event ISonicAudioPlayerEvents_DurationUnitChangeEventHandler DurationUnitChange;
        public event ISonicAudioPlayerEvents_MarkerHitEventHandler MarkerHit;
        public event ISonicAudioPlayerEvents_PositionChangeEventHandler PositionChange;
        public event ISonicAudioPlayerEvents_EndOfStreamEventHandler EndOfStream;
        public event ISonicAudioPlayerEvents_WarningEventHandler Warning;
        public event System.EventHandler Error;
        public event ISonicAudioPlayerEvents_BufferingEventHandler Buffering;
        public event ISonicAudioPlayerEvents_DisconnectEventHandler Disconnect;
        public event System.EventHandler NewStream;
        public event ISonicAudioPlayerEvents_ScriptCommandEventHandler ScriptCommand;
        public event System.EventHandler StatusChange;
        public event ISonicAudioPlayerEvents_AudioLanguageChangeEventHandler AudioLanguageChange;
        public event ISonicAudioPlayerEvents_PlayStateChangeEventHandler PlayStateChange;
        public event ISonicAudioPlayerEvents_OpenStateChangeEventHandler OpenStateChange;

        internal void RaiseOnTimeEvent(object sender, ISonicAudioPlayerEvents_TimeEventEvent e) { if (this.TimeEvent != null) this.TimeEvent(sender, e); }
        internal void RaiseOnMouseUpEvent(object sender, ISonicAudioPlayerEvents_MouseUpEvent e) { if (this.MouseUpEvent != null) this.MouseUpEvent(sender, e); }
        internal void RaiseOnMouseMoveEvent(object sender, ISonicAudioPlayerEvents_MouseMoveEvent e) { if (this.MouseMoveEvent != null) this.MouseMoveEvent(sender, e); }
        internal void RaiseOnMouseDownEvent(object sender, ISonicAudioPlayerEvents_MouseDownEvent e) { if (this.MouseDownEvent != null) this.MouseDownEvent(sender, e); }
        internal void RaiseOnKeyUpEvent(object sender, ISonicAudioPlayerEvents_KeyUpEvent e) { if (this.KeyUpEvent != null) this.KeyUpEvent(sender, e); }
        internal void RaiseOnKeyPressEvent(object sender, ISonicAudioPlayerEvents_KeyPressEvent e) { if (this.KeyPressEvent != null) this.KeyPressEvent(sender, e); }
        internal void RaiseOnKeyDownEvent(object sender, ISonicAudioPlayerEvents_KeyDownEvent e) { if (this.KeyDownEvent != null) this.KeyDownEvent(sender, e); }
        internal void RaiseOnDoubleClickEvent(object sender, ISonicAudioPlayerEvents_DoubleClickEvent e) { if (this.DoubleClickEvent != null) this.DoubleClickEvent(sender, e); }
        internal void RaiseOnClickEvent(object sender, ISonicAudioPlayerEvents_ClickEvent e) { if (this.ClickEvent != null) this.ClickEvent(sender, e); }
        internal void RaiseOnPlayerReconnect(object sender, System.EventArgs e) { if (this.PlayerReconnect != null) this.PlayerReconnect(sender, e); }
        internal void RaiseOnPlayerDockedStateChange(object sender, System.EventArgs e) { if (this.PlayerDockedStateChange != null) this.PlayerDockedStateChange(sender, e); }
        internal void RaiseOnSwitchedToControl(object sender, System.EventArgs e) { if (this.SwitchedToControl != null) this.SwitchedToControl(sender, e); }
        internal void RaiseOnSwitchedToPlayerApplication(object sender, System.EventArgs e) { if (this.SwitchedToPlayerApplication != null) this.SwitchedToPlayerApplication(sender, e); }
        internal void RaiseOnDomainChange(object sender, ISonicAudioPlayerEvents_DomainChangeEvent e) { if (this.DomainChange != null) this.DomainChange(sender, e); }
        internal void RaiseOnOpenPlaylistSwitch(object sender, ISonicAudioPlayerEvents_OpenPlaylistSwitchEvent e) { if (this.OpenPlaylistSwitch != null) this.OpenPlaylistSwitch(sender, e); }
        internal void RaiseOnMediaError(object sender, ISonicAudioPlayerEvents_MediaErrorEvent e) { if (this.MediaError != null) this.MediaError(sender, e); }
        internal void RaiseOnModeChange(object sender, ISonicAudioPlayerEvents_ModeChangeEvent e) { if (this.ModeChange != null) this.ModeChange(sender, e); }
        internal void RaiseOnPlaylistCollectionPlaylistSetAsDeleted(object sender, ISonicAudioPlayerEvents_PlaylistCollectionPlaylistSetAsDeletedEvent e) { if (this.PlaylistCollectionPlaylistSetAsDeleted != null) this.PlaylistCollectionPlaylistSetAsDeleted(sender, e); }
        internal void RaiseOnPlaylistCollectionPlaylistRemoved(object sender, ISonicAudioPlayerEvents_PlaylistCollectionPlaylistRemovedEvent e) { if (this.PlaylistCollectionPlaylistRemoved != null) this.PlaylistCollectionPlaylistRemoved(sender, e); }
        internal void RaiseOnPlaylistCollectionPlaylistAdded(object sender, ISonicAudioPlayerEvents_PlaylistCollectionPlaylistAddedEvent e) { if (this.PlaylistCollectionPlaylistAdded != null) this.PlaylistCollectionPlaylistAdded(sender, e); }
        internal void RaiseOnPlaylistCollectionChange(object sender, System.EventArgs e) { if (this.PlaylistCollectionChange != null) this.PlaylistCollectionChange(sender, e); }
        internal void RaiseOnMediaCollectionAttributeStringChanged(object sender, ISonicAudioPlayerEvents_MediaCollectionAttributeStringChangedEvent e) { if (this.MediaCollectionAttributeStringChanged != null) this.MediaCollectionAttributeStringChanged(sender, e); }
        internal void RaiseOnMediaCollectionAttributeStringRemoved(object sender, ISonicAudioPlayerEvents_MediaCollectionAttributeStringRemovedEvent e) { if (this.MediaCollectionAttributeStringRemoved != null) this.MediaCollectionAttributeStringRemoved(sender, e); }
        internal void RaiseOnMediaCollectionAttributeStringAdded(object sender, ISonicAudioPlayerEvents_MediaCollectionAttributeStringAddedEvent e) { if (this.MediaCollectionAttributeStringAdded != null) this.MediaCollectionAttributeStringAdded(sender, e); }
        internal void RaiseOnMediaCollectionChange(object sender, System.EventArgs e) { if (this.MediaCollectionChange != null) this.MediaCollectionChange(sender, e); }
        internal void RaiseOnCurrentItemChange(object sender, ISonicAudioPlayerEvents_CurrentItemChangeEvent e) { if (this.CurrentItemChange != null) this.CurrentItemChange(sender, e); }
        internal void RaiseOnCurrentMediaItemAvailable(object sender, ISonicAudioPlayerEvents_CurrentMediaItemAvailableEvent e) { if (this.CurrentMediaItemAvailable != null) this.CurrentMediaItemAvailable(sender, e); }
        internal void RaiseOnMediaChange(object sender, ISonicAudioPlayerEvents_MediaChangeEvent e) { if (this.MediaChange != null) this.MediaChange(sender, e); }
        internal void RaiseOnCurrentPlaylistItemAvailable(object sender, ISonicAudioPlayerEvents_CurrentPlaylistItemAvailableEvent e) { if (this.CurrentPlaylistItemAvailable != null) this.CurrentPlaylistItemAvailable(sender, e); }
        internal void RaiseOnCurrentPlaylistChange(object sender, ISonicAudioPlayerEvents_CurrentPlaylistChangeEvent e) { if (this.CurrentPlaylistChange != null) this.CurrentPlaylistChange(sender, e); }
        internal void RaiseOnPlaylistChange(object sender, ISonicAudioPlayerEvents_PlaylistChangeEvent e) { if (this.PlaylistChange != null) this.PlaylistChange(sender, e); }
        internal void RaiseOnCdromMediaChange(object sender, ISonicAudioPlayerEvents_CdromMediaChangeEvent e) { if (this.CdromMediaChange != null) this.CdromMediaChange(sender, e); }
        internal void RaiseOnDurationUnitChange(object sender, ISonicAudioPlayerEvents_DurationUnitChangeEvent e) { if (this.DurationUnitChange != null) this.DurationUnitChange(sender, e); }
        internal void RaiseOnMarkerHit(object sender, ISonicAudioPlayerEvents_MarkerHitEvent e) { if (this.MarkerHit != null) this.MarkerHit(sender, e); }
        internal void RaiseOnPositionChange(object sender, ISonicAudioPlayerEvents_PositionChangeEvent e) { if (this.PositionChange != null) this.PositionChange(sender, e); }
        internal void RaiseOnEndOfStream(object sender, ISonicAudioPlayerEvents_EndOfStreamEvent e) { if (this.EndOfStream != null) this.EndOfStream(sender, e); }
        internal void RaiseOnWarning(object sender, ISonicAudioPlayerEvents_WarningEvent e) { if (this.Warning != null) this.Warning(sender, e); }
        internal void RaiseOnError(object sender, System.EventArgs e) { if (this.Error != null) this.Error(sender, e); }
        internal void RaiseOnBuffering(object sender, ISonicAudioPlayerEvents_BufferingEvent e) { if (this.Buffering != null) this.Buffering(sender, e); }
        internal void RaiseOnDisconnect(object sender, ISonicAudioPlayerEvents_DisconnectEvent e) { if (this.Disconnect != null) this.Disconnect(sender, e); }
        internal void RaiseOnNewStream(object sender, System.EventArgs e) { if (this.NewStream != null) this.NewStream(sender, e); }
        internal void RaiseOnScriptCommand(object sender, ISonicAudioPlayerEvents_ScriptCommandEvent e) { if (this.ScriptCommand != null) this.ScriptCommand(sender, e); }
        internal void RaiseOnStatusChange(object sender, System.EventArgs e) { if (this.StatusChange != null) this.StatusChange(sender, e); }
        internal void RaiseOnAudioLanguageChange(object sender, ISonicAudioPlayerEvents_AudioLanguageChangeEvent e) { if (this.AudioLanguageChange != null) this.AudioLanguageChange(sender, e); }
        internal void RaiseOnPlayStateChange(object sender, ISonicAudioPlayerEvents_PlayStateChangeEvent e) { if (this.PlayStateChange != null) this.PlayStateChange(sender, e); }
        internal void RaiseOnOpenStateChange(object sender, ISonicAudioPlayerEvents_OpenStateChangeEvent e) { if (this.OpenStateChange != null) this.OpenStateChange(sender, e); }
    }
}
