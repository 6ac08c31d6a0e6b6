/*
 * Lets .NET code handle a COM audio player's events as ordinary C# events. Subscribing on a
 * SonicAudioPlayer makes the runtime create ISonicAudioPlayerEvents_EventProvider over the player.
 * Its add accessor builds a new ISonicAudioPlayerEvents_SinkHelper holding that one delegate and
 * advises it on the player's ISonicAudioPlayerEvents connection point. When the player fires an
 * event, it calls the helper's same-named method, which invokes the delegate if it is set.
 * Removing a handler unadvises its helper, and removing the last one releases the connection
 * point.
 */
namespace AudioPlayerLib
{
    using System;
    using System.Collections;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    // Declarations AudioPlayerLib lacks, written in tlbimp's style: the coclass interfaces, IStringList, and the event
    // interface of ISonicAudioPlayerEvents with its delegates, sink helper and event provider.

    [ComImport, Guid("CEF56A8B-95B2-496E-B431-E8EE66CA3605"), CoClass(typeof(SonicAudioPlayerClass))]
    public interface SonicAudioPlayer : ISonicAudioPlayer, ISonicAudioPlayerEvents_Event
    {
    }

    /// <summary>
    /// Coclass interface for the media list: the CoClass attribute makes `new MediaList()` create a
    /// MediaListClass object and return it cast to this interface, whose Guid is the IID queried
    /// for that cast.
    /// </summary>
    [ComImport, Guid("883EBD2B-3300-4417-A7F0-E2FC32C09DE2"), CoClass(typeof(MediaListClass))]
    public interface MediaList : IMediaList
    {
    }

    // The IID of IStringList is not in the recovered sources: the Guid below is a placeholder.
    [ComImport, Guid("7A3C2E51-6B0D-4F8E-9C21-5D4E3B2A1F10"), TypeLibType(4288)]
    public interface IStringList : IEnumerable
    {
        /// <summary>
        /// DispId -4 is the standard COM enumerator ID. The custom marshaler wraps the IEnumVARIANT
        /// the server returns as an IEnumerator, which lets foreach walk an IStringList. The new
        /// modifier replaces the inherited IEnumerable.GetEnumerator declaration with this
        /// marshaled one.
        /// </summary>
        [DispId(-4), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
        /// <summary>
        /// The interface is dual by default, so GetEnumerator, Add, Remove and Clear must keep this
        /// declaration order, which fixes their vtable slots.
        /// </summary>
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
        void Add([In, MarshalAs(UnmanagedType.BStr)] string Value);
        /// <summary>
        /// Index goes over as a VARIANT, so whatever boxed value the caller passes keeps its own
        /// type, and the server decides how to read it.
        /// </summary>
        [DispId(3), MethodImpl(MethodImplOptions.InternalCall)]
        void Remove([In, MarshalAs(UnmanagedType.Struct)] object Index);
        [DispId(4), MethodImpl(MethodImplOptions.InternalCall)]
        void Clear();
    }

    /// <summary>
    /// Coclass interface over IStringList, carrying the same Guid; `new PlayList()` creates a
    /// PlayListClass object and returns it as this interface.
    /// </summary>
    [ComImport, Guid("7A3C2E51-6B0D-4F8E-9C21-5D4E3B2A1F10"), CoClass(typeof(PlayListClass))]
    public interface PlayList : IStringList
    {
    }

    /// <summary>
    /// ComEventInterface names the source interface and the provider type. The runtime builds one
    /// ISonicAudioPlayerEvents_EventProvider for a player object when one of these events is first
    /// subscribed on it, and routes every later add and remove to that provider.
    /// </summary>
    [ComVisible(false), ComEventInterface(typeof(ISonicAudioPlayerEvents), typeof(ISonicAudioPlayerEvents_EventProvider)), TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface ISonicAudioPlayerEvents_Event
    {
        /// <summary>
        /// The provider implements this interface, so every event added here needs a matching
        /// accessor on ISonicAudioPlayerEvents_EventProvider or the provider no longer compiles. It
        /// also needs a field and method on the sink helper to ever be raised.
        /// </summary>
        event ISonicAudioPlayerEvents_OpenStateChangeEventHandler OpenStateChange;
        event ISonicAudioPlayerEvents_PlayStateChangeEventHandler PlayStateChange;
        event ISonicAudioPlayerEvents_AudioLanguageChangeEventHandler AudioLanguageChange;
        event ISonicAudioPlayerEvents_StatusChangeEventHandler StatusChange;
        event ISonicAudioPlayerEvents_ScriptCommandEventHandler ScriptCommand;
        event ISonicAudioPlayerEvents_NewStreamEventHandler NewStream;
        event ISonicAudioPlayerEvents_DisconnectEventHandler Disconnect;
        event ISonicAudioPlayerEvents_BufferingEventHandler Buffering;
        event ISonicAudioPlayerEvents_ErrorEventHandler Error;
        event ISonicAudioPlayerEvents_WarningEventHandler Warning;
        event ISonicAudioPlayerEvents_EndOfStreamEventHandler EndOfStream;
        event ISonicAudioPlayerEvents_PositionChangeEventHandler PositionChange;
        event ISonicAudioPlayerEvents_MarkerHitEventHandler MarkerHit;
        event ISonicAudioPlayerEvents_DurationUnitChangeEventHandler DurationUnitChange;
        event ISonicAudioPlayerEvents_CdromMediaChangeEventHandler CdromMediaChange;
        event ISonicAudioPlayerEvents_PlaylistChangeEventHandler PlaylistChange;
        event ISonicAudioPlayerEvents_CurrentPlaylistChangeEventHandler CurrentPlaylistChange;
        event ISonicAudioPlayerEvents_CurrentPlaylistItemAvailableEventHandler CurrentPlaylistItemAvailable;
        event ISonicAudioPlayerEvents_MediaChangeEventHandler MediaChange;
        event ISonicAudioPlayerEvents_CurrentMediaItemAvailableEventHandler CurrentMediaItemAvailable;
        event ISonicAudioPlayerEvents_CurrentItemChangeEventHandler CurrentItemChange;
        event ISonicAudioPlayerEvents_MediaCollectionChangeEventHandler MediaCollectionChange;
        event ISonicAudioPlayerEvents_MediaCollectionAttributeStringAddedEventHandler MediaCollectionAttributeStringAdded;
        event ISonicAudioPlayerEvents_MediaCollectionAttributeStringRemovedEventHandler MediaCollectionAttributeStringRemoved;
        event ISonicAudioPlayerEvents_MediaCollectionAttributeStringChangedEventHandler MediaCollectionAttributeStringChanged;
        event ISonicAudioPlayerEvents_PlaylistCollectionChangeEventHandler PlaylistCollectionChange;
        event ISonicAudioPlayerEvents_PlaylistCollectionPlaylistAddedEventHandler PlaylistCollectionPlaylistAdded;
        event ISonicAudioPlayerEvents_PlaylistCollectionPlaylistRemovedEventHandler PlaylistCollectionPlaylistRemoved;
        event ISonicAudioPlayerEvents_PlaylistCollectionPlaylistSetAsDeletedEventHandler PlaylistCollectionPlaylistSetAsDeleted;
        event ISonicAudioPlayerEvents_ModeChangeEventHandler ModeChange;
        event ISonicAudioPlayerEvents_MediaErrorEventHandler MediaError;
        event ISonicAudioPlayerEvents_OpenPlaylistSwitchEventHandler OpenPlaylistSwitch;
        event ISonicAudioPlayerEvents_DomainChangeEventHandler DomainChange;
        event ISonicAudioPlayerEvents_SwitchedToPlayerApplicationEventHandler SwitchedToPlayerApplication;
        event ISonicAudioPlayerEvents_SwitchedToControlEventHandler SwitchedToControl;
        event ISonicAudioPlayerEvents_PlayerDockedStateChangeEventHandler PlayerDockedStateChange;
        event ISonicAudioPlayerEvents_PlayerReconnectEventHandler PlayerReconnect;
        event ISonicAudioPlayerEvents_ClickEventHandler Click;
        event ISonicAudioPlayerEvents_DoubleClickEventHandler DoubleClick;
        event ISonicAudioPlayerEvents_KeyDownEventHandler KeyDown;
        event ISonicAudioPlayerEvents_KeyPressEventHandler KeyPress;
        event ISonicAudioPlayerEvents_KeyUpEventHandler KeyUp;
        event ISonicAudioPlayerEvents_MouseDownEventHandler MouseDown;
        event ISonicAudioPlayerEvents_MouseMoveEventHandler MouseMove;
        event ISonicAudioPlayerEvents_MouseUpEventHandler MouseUp;
        event ISonicAudioPlayerEvents_TimeEventEventHandler TimeEvent;
    }

    /// <summary>
    /// Each delegate's parameters must match the sink helper method that invokes it, because the
    /// helper forwards its arguments unchanged. NewState arrives here as the int the player sent.
    /// </summary>
    [ComVisible(false)] public delegate void ISonicAudioPlayerEvents_OpenStateChangeEventHandler([In] int NewState);
    [ComVisible(false)] public delegate void ISonicAudioPlayerEvents_PlayStateChangeEventHandler([In] int NewState);
    [ComVisible(false)] public delegate void ISonicAudioPlayerEvents_StatusChangeEventHandler();
    [ComVisible(false)] public delegate void ISonicAudioPlayerEvents_ScriptCommandEventHandler([In, MarshalAs(UnmanagedType.BStr)] string scType, [In, MarshalAs(UnmanagedType.BStr)] string Param);
    [ComVisible(false)] public delegate void ISonicAudioPlayerEvents_NewStreamEventHandler();
    [ComVisible(false)] public delegate void ISonicAudioPlayerEvents_DisconnectEventHandler([In] int Result);
    [ComVisible(false)] public delegate void ISonicAudioPlayerEvents_BufferingEventHandler([In] bool Start);
    [ComVisible(false)] public delegate void ISonicAudioPlayerEvents_ErrorEventHandler();
    [ComVisible(false)] public delegate void ISonicAudioPlayerEvents_WarningEventHandler([In] int WarningType, [In] int Param, [In, MarshalAs(UnmanagedType.BStr)] string Description);
    [ComVisible(false)] public delegate void ISonicAudioPlayerEvents_EndOfStreamEventHandler([In] int Result);
    /// <summary>
    /// Both positions are doubles passed through unchanged, old position first.
    /// </summary>
    [ComVisible(false)] public delegate void ISonicAudioPlayerEvents_PositionChangeEventHandler([In] double oldPosition, [In] double newPosition);
    [ComVisible(false)] public delegate void ISonicAudioPlayerEvents_MarkerHitEventHandler([In] int MarkerNum);
    [ComVisible(false)] public delegate void ISonicAudioPlayerEvents_DurationUnitChangeEventHandler([In] int NewDurationUnit);
    [ComVisible(false)] public delegate void ISonicAudioPlayerEvents_CdromMediaChangeEventHandler([In] int CdromNum);
    /// <summary>
    /// PlayList arrives as an IDispatch object and change as a WMPPlaylistChangeEventType value.
    /// The handler casts PlayList to whatever interface it needs.
    /// </summary>
    [ComVisible(false)] public delegate void ISonicAudioPlayerEvents_PlaylistChangeEventHandler([In, MarshalAs(UnmanagedType.IDispatch)] object PlayList, [In] WMPPlaylistChangeEventType change);
    [ComVisible(false)] public delegate void ISonicAudioPlayerEvents_CurrentPlaylistChangeEventHandler([In] WMPPlaylistChangeEventType change);
    [ComVisible(false)] public delegate void ISonicAudioPlayerEvents_CurrentPlaylistItemAvailableEventHandler([In, MarshalAs(UnmanagedType.BStr)] string bstrItemName);
    [ComVisible(false)] public delegate void ISonicAudioPlayerEvents_MediaChangeEventHandler([In, MarshalAs(UnmanagedType.IDispatch)] object Item);
    [ComVisible(false)] public delegate void ISonicAudioPlayerEvents_CurrentMediaItemAvailableEventHandler([In, MarshalAs(UnmanagedType.BStr)] string bstrItemName);
    [ComVisible(false)] public delegate void ISonicAudioPlayerEvents_CurrentItemChangeEventHandler([In, MarshalAs(UnmanagedType.IDispatch)] object pdispMedia);
    [ComVisible(false)] public delegate void ISonicAudioPlayerEvents_MediaCollectionChangeEventHandler();
    [ComVisible(false)] public delegate void ISonicAudioPlayerEvents_MediaCollectionAttributeStringAddedEventHandler([In, MarshalAs(UnmanagedType.BStr)] string bstrAttribName, [MarshalAs(UnmanagedType.BStr), In] string bstrAttribVal);
    [ComVisible(false)] public delegate void ISonicAudioPlayerEvents_MediaCollectionAttributeStringRemovedEventHandler([In, MarshalAs(UnmanagedType.BStr)] string bstrAttribName, [In, MarshalAs(UnmanagedType.BStr)] string bstrAttribVal);
    [ComVisible(false)] public delegate void ISonicAudioPlayerEvents_MediaCollectionAttributeStringChangedEventHandler([In, MarshalAs(UnmanagedType.BStr)] string bstrAttribName, [MarshalAs(UnmanagedType.BStr), In] string bstrOldAttribVal, [MarshalAs(UnmanagedType.BStr), In] string bstrNewAttribVal);
    [ComVisible(false)] public delegate void ISonicAudioPlayerEvents_PlaylistCollectionChangeEventHandler();
    [ComVisible(false)] public delegate void ISonicAudioPlayerEvents_PlaylistCollectionPlaylistAddedEventHandler([In, MarshalAs(UnmanagedType.BStr)] string bstrPlaylistName);
    [ComVisible(false)] public delegate void ISonicAudioPlayerEvents_PlaylistCollectionPlaylistRemovedEventHandler([In, MarshalAs(UnmanagedType.BStr)] string bstrPlaylistName);
    [ComVisible(false)] public delegate void ISonicAudioPlayerEvents_PlaylistCollectionPlaylistSetAsDeletedEventHandler([In, MarshalAs(UnmanagedType.BStr)] string bstrPlaylistName, [In] bool varfIsDeleted);
    [ComVisible(false)] public delegate void ISonicAudioPlayerEvents_ModeChangeEventHandler([In, MarshalAs(UnmanagedType.BStr)] string ModeName, [In] bool NewValue);
    [ComVisible(false)] public delegate void ISonicAudioPlayerEvents_MediaErrorEventHandler([In, MarshalAs(UnmanagedType.IDispatch)] object pMediaObject);
    [ComVisible(false)] public delegate void ISonicAudioPlayerEvents_OpenPlaylistSwitchEventHandler([In, MarshalAs(UnmanagedType.IDispatch)] object pItem);
    [ComVisible(false)] public delegate void ISonicAudioPlayerEvents_DomainChangeEventHandler([MarshalAs(UnmanagedType.BStr), In] string strDomain);
    [ComVisible(false)] public delegate void ISonicAudioPlayerEvents_SwitchedToPlayerApplicationEventHandler();
    [ComVisible(false)] public delegate void ISonicAudioPlayerEvents_SwitchedToControlEventHandler();
    [ComVisible(false)] public delegate void ISonicAudioPlayerEvents_PlayerDockedStateChangeEventHandler();
    [ComVisible(false)] public delegate void ISonicAudioPlayerEvents_PlayerReconnectEventHandler();
    /// <summary>
    /// Click, DoubleClick and the three mouse delegates share one shape: button and shift state as
    /// 16-bit shorts, and the position as two ints.
    /// </summary>
    [ComVisible(false)] public delegate void ISonicAudioPlayerEvents_ClickEventHandler([In] short nButton, [In] short nShiftState, [In] int fX, [In] int fY);
    [ComVisible(false)] public delegate void ISonicAudioPlayerEvents_DoubleClickEventHandler([In] short nButton, [In] short nShiftState, [In] int fX, [In] int fY);
    /// <summary>
    /// The key delegates pass the key code as a short with the shift state; KeyPress passes only
    /// nKeyAscii.
    /// </summary>
    [ComVisible(false)] public delegate void ISonicAudioPlayerEvents_KeyDownEventHandler([In] short nKeyCode, [In] short nShiftState);
    [ComVisible(false)] public delegate void ISonicAudioPlayerEvents_KeyPressEventHandler([In] short nKeyAscii);
    [ComVisible(false)] public delegate void ISonicAudioPlayerEvents_KeyUpEventHandler([In] short nKeyCode, [In] short nShiftState);
    [ComVisible(false)] public delegate void ISonicAudioPlayerEvents_MouseDownEventHandler([In] short nButton, [In] short nShiftState, [In] int fX, [In] int fY);
    [ComVisible(false)] public delegate void ISonicAudioPlayerEvents_MouseMoveEventHandler([In] short nButton, [In] short nShiftState, [In] int fX, [In] int fY);
    [ComVisible(false)] public delegate void ISonicAudioPlayerEvents_MouseUpEventHandler([In] short nButton, [In] short nShiftState, [In] int fX, [In] int fY);
    /// <summary>
    /// TimeEvent passes two ints, time and totalTime, as the player sent them.
    /// </summary>
    [ComVisible(false)] public delegate void ISonicAudioPlayerEvents_TimeEventEventHandler([In] int time, [In] int totalTime);

    /// <summary>
    /// COM sink that the player calls through its connection point; ClassInterface None exposes it
    /// only through ISonicAudioPlayerEvents. The provider creates one helper per subscription and
    /// sets a single delegate field on it. Any other event the player sends to that helper is
    /// dropped, because the field for that event is null.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class ISonicAudioPlayerEvents_SinkHelper : ISonicAudioPlayerEvents
    {
        /// <summary>
        /// The cookie returned by Advise. Remove passes it to Unadvise to detach exactly this
        /// helper, so it must not change after Add stores it.
        /// </summary>
        public int m_dwCookie;
        /// <summary>
        /// The delegate fields are public so the provider's setter and getter lambdas can write and
        /// read them. After Add, one field holds the subscriber's delegate and the rest stay null.
        /// </summary>
        public ISonicAudioPlayerEvents_OpenStateChangeEventHandler m_OpenStateChangeDelegate;
        public ISonicAudioPlayerEvents_PlayStateChangeEventHandler m_PlayStateChangeDelegate;
        public ISonicAudioPlayerEvents_AudioLanguageChangeEventHandler m_AudioLanguageChangeDelegate;
        public ISonicAudioPlayerEvents_StatusChangeEventHandler m_StatusChangeDelegate;
        public ISonicAudioPlayerEvents_ScriptCommandEventHandler m_ScriptCommandDelegate;
        public ISonicAudioPlayerEvents_NewStreamEventHandler m_NewStreamDelegate;
        public ISonicAudioPlayerEvents_DisconnectEventHandler m_DisconnectDelegate;
        public ISonicAudioPlayerEvents_BufferingEventHandler m_BufferingDelegate;
        public ISonicAudioPlayerEvents_ErrorEventHandler m_ErrorDelegate;
        public ISonicAudioPlayerEvents_WarningEventHandler m_WarningDelegate;
        public ISonicAudioPlayerEvents_EndOfStreamEventHandler m_EndOfStreamDelegate;
        public ISonicAudioPlayerEvents_PositionChangeEventHandler m_PositionChangeDelegate;
        public ISonicAudioPlayerEvents_MarkerHitEventHandler m_MarkerHitDelegate;
        public ISonicAudioPlayerEvents_DurationUnitChangeEventHandler m_DurationUnitChangeDelegate;
        public ISonicAudioPlayerEvents_CdromMediaChangeEventHandler m_CdromMediaChangeDelegate;
        public ISonicAudioPlayerEvents_PlaylistChangeEventHandler m_PlaylistChangeDelegate;
        public ISonicAudioPlayerEvents_CurrentPlaylistChangeEventHandler m_CurrentPlaylistChangeDelegate;
        public ISonicAudioPlayerEvents_CurrentPlaylistItemAvailableEventHandler m_CurrentPlaylistItemAvailableDelegate;
        public ISonicAudioPlayerEvents_MediaChangeEventHandler m_MediaChangeDelegate;
        public ISonicAudioPlayerEvents_CurrentMediaItemAvailableEventHandler m_CurrentMediaItemAvailableDelegate;
        public ISonicAudioPlayerEvents_CurrentItemChangeEventHandler m_CurrentItemChangeDelegate;
        public ISonicAudioPlayerEvents_MediaCollectionChangeEventHandler m_MediaCollectionChangeDelegate;
        public ISonicAudioPlayerEvents_MediaCollectionAttributeStringAddedEventHandler m_MediaCollectionAttributeStringAddedDelegate;
        public ISonicAudioPlayerEvents_MediaCollectionAttributeStringRemovedEventHandler m_MediaCollectionAttributeStringRemovedDelegate;
        public ISonicAudioPlayerEvents_MediaCollectionAttributeStringChangedEventHandler m_MediaCollectionAttributeStringChangedDelegate;
        public ISonicAudioPlayerEvents_PlaylistCollectionChangeEventHandler m_PlaylistCollectionChangeDelegate;
        public ISonicAudioPlayerEvents_PlaylistCollectionPlaylistAddedEventHandler m_PlaylistCollectionPlaylistAddedDelegate;
        public ISonicAudioPlayerEvents_PlaylistCollectionPlaylistRemovedEventHandler m_PlaylistCollectionPlaylistRemovedDelegate;
        public ISonicAudioPlayerEvents_PlaylistCollectionPlaylistSetAsDeletedEventHandler m_PlaylistCollectionPlaylistSetAsDeletedDelegate;
        public ISonicAudioPlayerEvents_ModeChangeEventHandler m_ModeChangeDelegate;
        public ISonicAudioPlayerEvents_MediaErrorEventHandler m_MediaErrorDelegate;
        public ISonicAudioPlayerEvents_OpenPlaylistSwitchEventHandler m_OpenPlaylistSwitchDelegate;
        public ISonicAudioPlayerEvents_DomainChangeEventHandler m_DomainChangeDelegate;
        public ISonicAudioPlayerEvents_SwitchedToPlayerApplicationEventHandler m_SwitchedToPlayerApplicationDelegate;
        public ISonicAudioPlayerEvents_SwitchedToControlEventHandler m_SwitchedToControlDelegate;
        public ISonicAudioPlayerEvents_PlayerDockedStateChangeEventHandler m_PlayerDockedStateChangeDelegate;
        public ISonicAudioPlayerEvents_PlayerReconnectEventHandler m_PlayerReconnectDelegate;
        public ISonicAudioPlayerEvents_ClickEventHandler m_ClickDelegate;
        public ISonicAudioPlayerEvents_DoubleClickEventHandler m_DoubleClickDelegate;
        public ISonicAudioPlayerEvents_KeyDownEventHandler m_KeyDownDelegate;
        public ISonicAudioPlayerEvents_KeyPressEventHandler m_KeyPressDelegate;
        public ISonicAudioPlayerEvents_KeyUpEventHandler m_KeyUpDelegate;
        public ISonicAudioPlayerEvents_MouseDownEventHandler m_MouseDownDelegate;
        public ISonicAudioPlayerEvents_MouseMoveEventHandler m_MouseMoveDelegate;
        public ISonicAudioPlayerEvents_MouseUpEventHandler m_MouseUpDelegate;
        public ISonicAudioPlayerEvents_TimeEventEventHandler m_TimeEventDelegate;
        /// <summary>
        /// Each method checks its field for null first. An unset field means the event belongs to
        /// another helper, or the callback came between Advise and Add setting the field. In either
        /// case the call returns without doing anything.
        /// </summary>
        public void OpenStateChange(int NewState) { if (m_OpenStateChangeDelegate != null) m_OpenStateChangeDelegate(NewState); }
        public void PlayStateChange(int NewState) { if (m_PlayStateChangeDelegate != null) m_PlayStateChangeDelegate(NewState); }
        /// <summary>
        /// Forwards the LangID int unchanged.
        /// </summary>
        public void AudioLanguageChange(int LangID) { if (m_AudioLanguageChangeDelegate != null) m_AudioLanguageChangeDelegate(LangID); }
        public void StatusChange() { if (m_StatusChangeDelegate != null) m_StatusChangeDelegate(); }
        public void ScriptCommand(string scType, string Param) { if (m_ScriptCommandDelegate != null) m_ScriptCommandDelegate(scType, Param); }
        public void NewStream() { if (m_NewStreamDelegate != null) m_NewStreamDelegate(); }
        /// <summary>
        /// Disconnect and EndOfStream forward the player's int Result as it is.
        /// </summary>
        public void Disconnect(int Result) { if (m_DisconnectDelegate != null) m_DisconnectDelegate(Result); }
        public void Buffering(bool Start) { if (m_BufferingDelegate != null) m_BufferingDelegate(Start); }
        public void Error() { if (m_ErrorDelegate != null) m_ErrorDelegate(); }
        public void Warning(int WarningType, int Param, string Description) { if (m_WarningDelegate != null) m_WarningDelegate(WarningType, Param, Description); }
        public void EndOfStream(int Result) { if (m_EndOfStreamDelegate != null) m_EndOfStreamDelegate(Result); }
        public void PositionChange(double oldPosition, double newPosition) { if (m_PositionChangeDelegate != null) m_PositionChangeDelegate(oldPosition, newPosition); }
        public void MarkerHit(int MarkerNum) { if (m_MarkerHitDelegate != null) m_MarkerHitDelegate(MarkerNum); }
        public void DurationUnitChange(int NewDurationUnit) { if (m_DurationUnitChangeDelegate != null) m_DurationUnitChangeDelegate(NewDurationUnit); }
        public void CdromMediaChange(int CdromNum) { if (m_CdromMediaChangeDelegate != null) m_CdromMediaChangeDelegate(CdromNum); }
        /// <summary>
        /// The playlist goes on as a plain object, and the change kind as its
        /// WMPPlaylistChangeEventType value.
        /// </summary>
        public void PlaylistChange(object PlayList, WMPPlaylistChangeEventType change) { if (m_PlaylistChangeDelegate != null) m_PlaylistChangeDelegate(PlayList, change); }
        public void CurrentPlaylistChange(WMPPlaylistChangeEventType change) { if (m_CurrentPlaylistChangeDelegate != null) m_CurrentPlaylistChangeDelegate(change); }
        public void CurrentPlaylistItemAvailable(string bstrItemName) { if (m_CurrentPlaylistItemAvailableDelegate != null) m_CurrentPlaylistItemAvailableDelegate(bstrItemName); }
        public void MediaChange(object Item) { if (m_MediaChangeDelegate != null) m_MediaChangeDelegate(Item); }
        public void CurrentMediaItemAvailable(string bstrItemName) { if (m_CurrentMediaItemAvailableDelegate != null) m_CurrentMediaItemAvailableDelegate(bstrItemName); }
        public void CurrentItemChange(object pdispMedia) { if (m_CurrentItemChangeDelegate != null) m_CurrentItemChangeDelegate(pdispMedia); }
        public void MediaCollectionChange() { if (m_MediaCollectionChangeDelegate != null) m_MediaCollectionChangeDelegate(); }
        public void MediaCollectionAttributeStringAdded(string bstrAttribName, string bstrAttribVal) { if (m_MediaCollectionAttributeStringAddedDelegate != null) m_MediaCollectionAttributeStringAddedDelegate(bstrAttribName, bstrAttribVal); }
        public void MediaCollectionAttributeStringRemoved(string bstrAttribName, string bstrAttribVal) { if (m_MediaCollectionAttributeStringRemovedDelegate != null) m_MediaCollectionAttributeStringRemovedDelegate(bstrAttribName, bstrAttribVal); }
        /// <summary>
        /// Forwards three strings in order: attribute name, old value and new value.
        /// </summary>
        public void MediaCollectionAttributeStringChanged(string bstrAttribName, string bstrOldAttribVal, string bstrNewAttribVal) { if (m_MediaCollectionAttributeStringChangedDelegate != null) m_MediaCollectionAttributeStringChangedDelegate(bstrAttribName, bstrOldAttribVal, bstrNewAttribVal); }
        public void PlaylistCollectionChange() { if (m_PlaylistCollectionChangeDelegate != null) m_PlaylistCollectionChangeDelegate(); }
        public void PlaylistCollectionPlaylistAdded(string bstrPlaylistName) { if (m_PlaylistCollectionPlaylistAddedDelegate != null) m_PlaylistCollectionPlaylistAddedDelegate(bstrPlaylistName); }
        public void PlaylistCollectionPlaylistRemoved(string bstrPlaylistName) { if (m_PlaylistCollectionPlaylistRemovedDelegate != null) m_PlaylistCollectionPlaylistRemovedDelegate(bstrPlaylistName); }
        public void PlaylistCollectionPlaylistSetAsDeleted(string bstrPlaylistName, bool varfIsDeleted) { if (m_PlaylistCollectionPlaylistSetAsDeletedDelegate != null) m_PlaylistCollectionPlaylistSetAsDeletedDelegate(bstrPlaylistName, varfIsDeleted); }
        public void ModeChange(string ModeName, bool NewValue) { if (m_ModeChangeDelegate != null) m_ModeChangeDelegate(ModeName, NewValue); }
        public void MediaError(object pMediaObject) { if (m_MediaErrorDelegate != null) m_MediaErrorDelegate(pMediaObject); }
        public void OpenPlaylistSwitch(object pItem) { if (m_OpenPlaylistSwitchDelegate != null) m_OpenPlaylistSwitchDelegate(pItem); }
        public void DomainChange(string strDomain) { if (m_DomainChangeDelegate != null) m_DomainChangeDelegate(strDomain); }
        public void SwitchedToPlayerApplication() { if (m_SwitchedToPlayerApplicationDelegate != null) m_SwitchedToPlayerApplicationDelegate(); }
        public void SwitchedToControl() { if (m_SwitchedToControlDelegate != null) m_SwitchedToControlDelegate(); }
        public void PlayerDockedStateChange() { if (m_PlayerDockedStateChangeDelegate != null) m_PlayerDockedStateChangeDelegate(); }
        public void PlayerReconnect() { if (m_PlayerReconnectDelegate != null) m_PlayerReconnectDelegate(); }
        public void Click(short nButton, short nShiftState, int fX, int fY) { if (m_ClickDelegate != null) m_ClickDelegate(nButton, nShiftState, fX, fY); }
        public void DoubleClick(short nButton, short nShiftState, int fX, int fY) { if (m_DoubleClickDelegate != null) m_DoubleClickDelegate(nButton, nShiftState, fX, fY); }
        public void KeyDown(short nKeyCode, short nShiftState) { if (m_KeyDownDelegate != null) m_KeyDownDelegate(nKeyCode, nShiftState); }
        public void KeyPress(short nKeyAscii) { if (m_KeyPressDelegate != null) m_KeyPressDelegate(nKeyAscii); }
        public void KeyUp(short nKeyCode, short nShiftState) { if (m_KeyUpDelegate != null) m_KeyUpDelegate(nKeyCode, nShiftState); }
        public void MouseDown(short nButton, short nShiftState, int fX, int fY) { if (m_MouseDownDelegate != null) m_MouseDownDelegate(nButton, nShiftState, fX, fY); }
        public void MouseMove(short nButton, short nShiftState, int fX, int fY) { if (m_MouseMoveDelegate != null) m_MouseMoveDelegate(nButton, nShiftState, fX, fY); }
        public void MouseUp(short nButton, short nShiftState, int fX, int fY) { if (m_MouseUpDelegate != null) m_MouseUpDelegate(nButton, nShiftState, fX, fY); }
        /// <summary>
        /// Last of the forwarding methods. Each delegate runs on the thread the player's callback
        /// arrives on, because the helper does no marshaling or dispatching of its own.
        /// </summary>
        public void TimeEvent(int time, int totalTime) { if (m_TimeEventDelegate != null) m_TimeEventDelegate(time, totalTime); }
    }

    /// <summary>
    /// Event provider for one player object. All subscriptions on that object share one connection
    /// point, found on the first add. Each subscription adds its own advised sink helper to
    /// m_aEventSinkHelpers.
    /// </summary>
    internal sealed class ISonicAudioPlayerEvents_EventProvider : ISonicAudioPlayerEvents_Event, IDisposable
    {
        /// <summary>
        /// Set once by the constructor. It is kept for later FindConnectionPoint calls, including
        /// after Dispose has dropped the connection point.
        /// </summary>
        private UCOMIConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// Null until the first Add and again after Dispose; Add and Dispose change it together
        /// with m_aEventSinkHelpers.
        /// </summary>
        private UCOMIConnectionPoint m_ConnectionPoint;
        /// <summary>
        /// Advised helpers in subscription order; Remove searches it front to back.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;

        /// <summary>
        /// Only casts the source. Casting a COM object queries it for the container interface,
        /// which throws InvalidCastException if the player lacks it. No connection point is looked
        /// up until the first subscription.
        /// </summary>
        public ISonicAudioPlayerEvents_EventProvider(object source)
        {
            m_ConnectionPointContainer = (UCOMIConnectionPointContainer)source;
        }

        /// <summary>
        /// Subscribes one delegate. Under the lock it finds the connection point if needed, then
        /// creates and advises a new helper, stores the cookie, lets set write the delegate, and
        /// records the helper. Example: two handlers added to PlayStateChange give two helpers with
        /// two cookies, so the player calls each handler once per event.
        /// </summary>
        private void Add(Action<ISonicAudioPlayerEvents_SinkHelper> set)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    // The IID comes from the Guid attribute of ISonicAudioPlayerEvents, so the
                    // player must offer a connection point for exactly that IID.
                    Guid iid = typeof(ISonicAudioPlayerEvents).GUID;
                    // A failing HRESULT surfaces here as an exception, and the subscription fails
                    // with it before any helper is created.
                    m_ConnectionPointContainer.FindConnectionPoint(ref iid, out m_ConnectionPoint);
                    // The list is created together with the connection point, and Dispose clears
                    // both.
                    m_aEventSinkHelpers = new ArrayList();
                }
                ISonicAudioPlayerEvents_SinkHelper helper = new ISonicAudioPlayerEvents_SinkHelper();
                int cookie;
                // Advise hands the helper to the player and returns its cookie. If it throws, the
                // helper is neither given a delegate nor recorded.
                m_ConnectionPoint.Advise(helper, out cookie);
                // The cookie is stored before the helper enters the list, so any helper in the
                // list can be unadvised.
                helper.m_dwCookie = cookie;
                set(helper);
                // Added last, so the list holds only helpers that Advise accepted.
                m_aEventSinkHelpers.Add(helper);
            }
        }

        /// <summary>
        /// Unsubscribes one delegate. get reads this event's field from each helper, and the first
        /// helper whose field equals handler is removed from the list and unadvised.
        /// </summary>
        private void Remove(Func<ISonicAudioPlayerEvents_SinkHelper, Delegate> get, Delegate handler)
        {
            lock (this)
            {
                // Null when nothing was ever added or after the last removal disposed the
                // connection point; removing then does nothing.
                if (m_aEventSinkHelpers == null) return;
                for (int i = 0; i < m_aEventSinkHelpers.Count; i++)
                {
                    ISonicAudioPlayerEvents_SinkHelper helper = (ISonicAudioPlayerEvents_SinkHelper)m_aEventSinkHelpers[i];
                    // Helpers for other events return null here and are skipped. Delegate Equals
                    // compares target and method, so a handler built again from the same method
                    // and object still matches. A handler that was never added matches nothing,
                    // and the loop ends without change.
                    if (get(helper) != null && get(helper).Equals(handler))
                    {
                        // The helper leaves the list before Unadvise, so it stays out of the list
                        // even if Unadvise throws.
                        m_aEventSinkHelpers.RemoveAt(i);
                        m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                        // When the last helper goes, Dispose releases the connection point and
                        // clears the list, so the next Add looks the connection point up again.
                        // Dispose runs inside the same lock, which this thread may re-enter.
                        if (m_aEventSinkHelpers.Count == 0) Dispose();
                        // Only the first match is removed: a handler added twice needs two
                        // removes, one per helper.
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Releases the connection point's wrapper and clears both fields. A second call finds
        /// m_ConnectionPoint null and does nothing. It takes no lock of its own.
        /// </summary>
        public void Dispose()
        {
            if (m_ConnectionPoint != null)
            {
                Marshal.ReleaseComObject(m_ConnectionPoint);
                m_ConnectionPoint = null;
                m_aEventSinkHelpers = null;
            }
        }
        /// <summary>
        /// Every event follows this pattern. add passes a lambda that writes value into this
        /// event's field of a new helper, and remove passes a lambda that reads the same field. The
        /// field named in both must be the one the matching sink method invokes.
        /// </summary>
        public event ISonicAudioPlayerEvents_OpenStateChangeEventHandler OpenStateChange { add { Add(h => h.m_OpenStateChangeDelegate = value); } remove { Remove(h => h.m_OpenStateChangeDelegate, value); } }
        public event ISonicAudioPlayerEvents_PlayStateChangeEventHandler PlayStateChange { add { Add(h => h.m_PlayStateChangeDelegate = value); } remove { Remove(h => h.m_PlayStateChangeDelegate, value); } }
        public event ISonicAudioPlayerEvents_AudioLanguageChangeEventHandler AudioLanguageChange { add { Add(h => h.m_AudioLanguageChangeDelegate = value); } remove { Remove(h => h.m_AudioLanguageChangeDelegate, value); } }
        public event ISonicAudioPlayerEvents_StatusChangeEventHandler StatusChange { add { Add(h => h.m_StatusChangeDelegate = value); } remove { Remove(h => h.m_StatusChangeDelegate, value); } }
        public event ISonicAudioPlayerEvents_ScriptCommandEventHandler ScriptCommand { add { Add(h => h.m_ScriptCommandDelegate = value); } remove { Remove(h => h.m_ScriptCommandDelegate, value); } }
        public event ISonicAudioPlayerEvents_NewStreamEventHandler NewStream { add { Add(h => h.m_NewStreamDelegate = value); } remove { Remove(h => h.m_NewStreamDelegate, value); } }
        public event ISonicAudioPlayerEvents_DisconnectEventHandler Disconnect { add { Add(h => h.m_DisconnectDelegate = value); } remove { Remove(h => h.m_DisconnectDelegate, value); } }
        public event ISonicAudioPlayerEvents_BufferingEventHandler Buffering { add { Add(h => h.m_BufferingDelegate = value); } remove { Remove(h => h.m_BufferingDelegate, value); } }
        public event ISonicAudioPlayerEvents_ErrorEventHandler Error { add { Add(h => h.m_ErrorDelegate = value); } remove { Remove(h => h.m_ErrorDelegate, value); } }
        public event ISonicAudioPlayerEvents_WarningEventHandler Warning { add { Add(h => h.m_WarningDelegate = value); } remove { Remove(h => h.m_WarningDelegate, value); } }
        public event ISonicAudioPlayerEvents_EndOfStreamEventHandler EndOfStream { add { Add(h => h.m_EndOfStreamDelegate = value); } remove { Remove(h => h.m_EndOfStreamDelegate, value); } }
        /// <summary>
        /// Example: subscribing h to PositionChange creates a helper with only
        /// m_PositionChangeDelegate set. When the player calls PositionChange(1.5, 2.0) on it, h
        /// runs with those two values.
        /// </summary>
        public event ISonicAudioPlayerEvents_PositionChangeEventHandler PositionChange { add { Add(h => h.m_PositionChangeDelegate = value); } remove { Remove(h => h.m_PositionChangeDelegate, value); } }
        public event ISonicAudioPlayerEvents_MarkerHitEventHandler MarkerHit { add { Add(h => h.m_MarkerHitDelegate = value); } remove { Remove(h => h.m_MarkerHitDelegate, value); } }
        public event ISonicAudioPlayerEvents_DurationUnitChangeEventHandler DurationUnitChange { add { Add(h => h.m_DurationUnitChangeDelegate = value); } remove { Remove(h => h.m_DurationUnitChangeDelegate, value); } }
        public event ISonicAudioPlayerEvents_CdromMediaChangeEventHandler CdromMediaChange { add { Add(h => h.m_CdromMediaChangeDelegate = value); } remove { Remove(h => h.m_CdromMediaChangeDelegate, value); } }
        /// <summary>
        /// A PlaylistChange subscription advises its own helper too, and a playlist event reaches
        /// its handler only through m_PlaylistChangeDelegate.
        /// </summary>
        public event ISonicAudioPlayerEvents_PlaylistChangeEventHandler PlaylistChange { add { Add(h => h.m_PlaylistChangeDelegate = value); } remove { Remove(h => h.m_PlaylistChangeDelegate, value); } }
        public event ISonicAudioPlayerEvents_CurrentPlaylistChangeEventHandler CurrentPlaylistChange { add { Add(h => h.m_CurrentPlaylistChangeDelegate = value); } remove { Remove(h => h.m_CurrentPlaylistChangeDelegate, value); } }
        public event ISonicAudioPlayerEvents_CurrentPlaylistItemAvailableEventHandler CurrentPlaylistItemAvailable { add { Add(h => h.m_CurrentPlaylistItemAvailableDelegate = value); } remove { Remove(h => h.m_CurrentPlaylistItemAvailableDelegate, value); } }
        public event ISonicAudioPlayerEvents_MediaChangeEventHandler MediaChange { add { Add(h => h.m_MediaChangeDelegate = value); } remove { Remove(h => h.m_MediaChangeDelegate, value); } }
        public event ISonicAudioPlayerEvents_CurrentMediaItemAvailableEventHandler CurrentMediaItemAvailable { add { Add(h => h.m_CurrentMediaItemAvailableDelegate = value); } remove { Remove(h => h.m_CurrentMediaItemAvailableDelegate, value); } }
        public event ISonicAudioPlayerEvents_CurrentItemChangeEventHandler CurrentItemChange { add { Add(h => h.m_CurrentItemChangeDelegate = value); } remove { Remove(h => h.m_CurrentItemChangeDelegate, value); } }
        public event ISonicAudioPlayerEvents_MediaCollectionChangeEventHandler MediaCollectionChange { add { Add(h => h.m_MediaCollectionChangeDelegate = value); } remove { Remove(h => h.m_MediaCollectionChangeDelegate, value); } }
        public event ISonicAudioPlayerEvents_MediaCollectionAttributeStringAddedEventHandler MediaCollectionAttributeStringAdded { add { Add(h => h.m_MediaCollectionAttributeStringAddedDelegate = value); } remove { Remove(h => h.m_MediaCollectionAttributeStringAddedDelegate, value); } }
        public event ISonicAudioPlayerEvents_MediaCollectionAttributeStringRemovedEventHandler MediaCollectionAttributeStringRemoved { add { Add(h => h.m_MediaCollectionAttributeStringRemovedDelegate = value); } remove { Remove(h => h.m_MediaCollectionAttributeStringRemovedDelegate, value); } }
        public event ISonicAudioPlayerEvents_MediaCollectionAttributeStringChangedEventHandler MediaCollectionAttributeStringChanged { add { Add(h => h.m_MediaCollectionAttributeStringChangedDelegate = value); } remove { Remove(h => h.m_MediaCollectionAttributeStringChangedDelegate, value); } }
        public event ISonicAudioPlayerEvents_PlaylistCollectionChangeEventHandler PlaylistCollectionChange { add { Add(h => h.m_PlaylistCollectionChangeDelegate = value); } remove { Remove(h => h.m_PlaylistCollectionChangeDelegate, value); } }
        public event ISonicAudioPlayerEvents_PlaylistCollectionPlaylistAddedEventHandler PlaylistCollectionPlaylistAdded { add { Add(h => h.m_PlaylistCollectionPlaylistAddedDelegate = value); } remove { Remove(h => h.m_PlaylistCollectionPlaylistAddedDelegate, value); } }
        public event ISonicAudioPlayerEvents_PlaylistCollectionPlaylistRemovedEventHandler PlaylistCollectionPlaylistRemoved { add { Add(h => h.m_PlaylistCollectionPlaylistRemovedDelegate = value); } remove { Remove(h => h.m_PlaylistCollectionPlaylistRemovedDelegate, value); } }
        public event ISonicAudioPlayerEvents_PlaylistCollectionPlaylistSetAsDeletedEventHandler PlaylistCollectionPlaylistSetAsDeleted { add { Add(h => h.m_PlaylistCollectionPlaylistSetAsDeletedDelegate = value); } remove { Remove(h => h.m_PlaylistCollectionPlaylistSetAsDeletedDelegate, value); } }
        public event ISonicAudioPlayerEvents_ModeChangeEventHandler ModeChange { add { Add(h => h.m_ModeChangeDelegate = value); } remove { Remove(h => h.m_ModeChangeDelegate, value); } }
        public event ISonicAudioPlayerEvents_MediaErrorEventHandler MediaError { add { Add(h => h.m_MediaErrorDelegate = value); } remove { Remove(h => h.m_MediaErrorDelegate, value); } }
        public event ISonicAudioPlayerEvents_OpenPlaylistSwitchEventHandler OpenPlaylistSwitch { add { Add(h => h.m_OpenPlaylistSwitchDelegate = value); } remove { Remove(h => h.m_OpenPlaylistSwitchDelegate, value); } }
        public event ISonicAudioPlayerEvents_DomainChangeEventHandler DomainChange { add { Add(h => h.m_DomainChangeDelegate = value); } remove { Remove(h => h.m_DomainChangeDelegate, value); } }
        public event ISonicAudioPlayerEvents_SwitchedToPlayerApplicationEventHandler SwitchedToPlayerApplication { add { Add(h => h.m_SwitchedToPlayerApplicationDelegate = value); } remove { Remove(h => h.m_SwitchedToPlayerApplicationDelegate, value); } }
        public event ISonicAudioPlayerEvents_SwitchedToControlEventHandler SwitchedToControl { add { Add(h => h.m_SwitchedToControlDelegate = value); } remove { Remove(h => h.m_SwitchedToControlDelegate, value); } }
        public event ISonicAudioPlayerEvents_PlayerDockedStateChangeEventHandler PlayerDockedStateChange { add { Add(h => h.m_PlayerDockedStateChangeDelegate = value); } remove { Remove(h => h.m_PlayerDockedStateChangeDelegate, value); } }
        public event ISonicAudioPlayerEvents_PlayerReconnectEventHandler PlayerReconnect { add { Add(h => h.m_PlayerReconnectDelegate = value); } remove { Remove(h => h.m_PlayerReconnectDelegate, value); } }
        /// <summary>
        /// Each input event opens its own sink, so subscribing to all eight click, key and mouse
        /// events on one player means eight Advise calls.
        /// </summary>
        public event ISonicAudioPlayerEvents_ClickEventHandler Click { add { Add(h => h.m_ClickDelegate = value); } remove { Remove(h => h.m_ClickDelegate, value); } }
        public event ISonicAudioPlayerEvents_DoubleClickEventHandler DoubleClick { add { Add(h => h.m_DoubleClickDelegate = value); } remove { Remove(h => h.m_DoubleClickDelegate, value); } }
        public event ISonicAudioPlayerEvents_KeyDownEventHandler KeyDown { add { Add(h => h.m_KeyDownDelegate = value); } remove { Remove(h => h.m_KeyDownDelegate, value); } }
        public event ISonicAudioPlayerEvents_KeyPressEventHandler KeyPress { add { Add(h => h.m_KeyPressDelegate = value); } remove { Remove(h => h.m_KeyPressDelegate, value); } }
        public event ISonicAudioPlayerEvents_KeyUpEventHandler KeyUp { add { Add(h => h.m_KeyUpDelegate = value); } remove { Remove(h => h.m_KeyUpDelegate, value); } }
        public event ISonicAudioPlayerEvents_MouseDownEventHandler MouseDown { add { Add(h => h.m_MouseDownDelegate = value); } remove { Remove(h => h.m_MouseDownDelegate, value); } }
        public event ISonicAudioPlayerEvents_MouseMoveEventHandler MouseMove { add { Add(h => h.m_MouseMoveDelegate = value); } remove { Remove(h => h.m_MouseMoveDelegate, value); } }
        public event ISonicAudioPlayerEvents_MouseUpEventHandler MouseUp { add { Add(h => h.m_MouseUpDelegate = value); } remove { Remove(h => h.m_MouseUpDelegate, value); } }
        /// <summary>
        /// Removing the only TimeEvent handler when no other event is subscribed empties the list
        /// and releases the connection point.
        /// </summary>
        public event ISonicAudioPlayerEvents_TimeEventEventHandler TimeEvent { add { Add(h => h.m_TimeEventDelegate = value); } remove { Remove(h => h.m_TimeEventDelegate, value); } }
    }
}
