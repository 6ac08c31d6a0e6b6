/*
 * Declares eleven properties and forty-six events of the COM class SonicAudioPlayerClass, none
 * with a managed body: extern with MethodImplOptions.InternalCall hands every get, set, add and
 * remove to the runtime, which forwards it to the COM object. The DispId on each property and on
 * each of its accessors is the dispatch number used when the member is reached late-bound through
 * IDispatch, so these numbers have to match the player's type library. Strings cross as BSTRs and
 * CurrentTrack as a COM interface pointer. The int properties pass through as plain 32-bit values
 * with no managed check.
 */
namespace AudioPlayerLib
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    // The ISonicAudioPlayer properties and ISonicAudioPlayerEvents_Event events of SonicAudioPlayerClass, which SonicAudioPlayer.cs lacks.
    public partial class SonicAudioPlayerClass
    {
        /// <summary>
        /// ShuffleMode and RepeatMode are plain ints on both get and set, and [param: In] marks
        /// each setter's value as passed into the object only. Whatever int a caller assigns
        /// reaches the player unchanged.
        /// </summary>
        [DispId(16)]
        public virtual extern int ShuffleMode { [DispId(16), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(16), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        [DispId(17)]
        public virtual extern int RepeatMode { [DispId(17), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(17), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        /// <summary>
        /// Volume is an int both ways, and the setter has no managed range check in front of it.
        /// </summary>
        [DispId(18)]
        public virtual extern int Volume { [DispId(18), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(18), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        /// <summary>
        /// Drive is converted between a managed string and a BSTR on each call, in both directions.
        /// </summary>
        [DispId(22)]
        public virtual extern string Drive { [DispId(22), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(22), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// The CurrentTrack getter yields an IWMPMedia reference to a COM object, and the setter
        /// passes one in as an interface pointer.
        /// </summary>
        [DispId(23)]
        public virtual extern IWMPMedia CurrentTrack { [DispId(23), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; [DispId(23), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Interface)] set; }
        /// <summary>
        /// CurrentPositionString, and CurrentPlayListCount further down, have only a getter, so
        /// assigning to them does not compile.
        /// </summary>
        [DispId(24)]
        public virtual extern string CurrentPositionString { [DispId(24), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        /// <summary>
        /// CurrentEffect and CurrentEffectPreset are BSTR strings read and written with dispatch
        /// numbers 30 and 31, after the jump from 24. Each member must keep the number it has and
        /// not be renumbered to close the gaps.
        /// </summary>
        [DispId(30)]
        public virtual extern string CurrentEffect { [DispId(30), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(30), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(31)]
        public virtual extern string CurrentEffectPreset { [DispId(31), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(31), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// MediaPosition is an int both ways; its unit is whatever the player uses, since this
        /// declaration adds no conversion.
        /// </summary>
        [DispId(32)]
        public virtual extern int MediaPosition { [DispId(32), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(32), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        [DispId(33)]
        public virtual extern int CurrentPlayListCount { [DispId(33), MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// Mute is an int, not a bool, so callers compare and assign the player's numeric value and
        /// cannot pass a C# true or false directly.
        /// </summary>
        [DispId(34)]
        public virtual extern int Mute { [DispId(34), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(34), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        /// <summary>
        /// None of the events carries a DispId or a body. Adding and removing a handler go through
        /// the runtime to the COM class, and each handler's parameters are fixed by its own
        /// ISonicAudioPlayerEvents_ delegate type.
        /// </summary>
        public virtual extern event ISonicAudioPlayerEvents_OpenStateChangeEventHandler OpenStateChange;
        public virtual extern event ISonicAudioPlayerEvents_PlayStateChangeEventHandler PlayStateChange;
        public virtual extern event ISonicAudioPlayerEvents_AudioLanguageChangeEventHandler AudioLanguageChange;
        public virtual extern event ISonicAudioPlayerEvents_StatusChangeEventHandler StatusChange;
        public virtual extern event ISonicAudioPlayerEvents_ScriptCommandEventHandler ScriptCommand;
        public virtual extern event ISonicAudioPlayerEvents_NewStreamEventHandler NewStream;
        public virtual extern event ISonicAudioPlayerEvents_DisconnectEventHandler Disconnect;
        public virtual extern event ISonicAudioPlayerEvents_BufferingEventHandler Buffering;
        public virtual extern event ISonicAudioPlayerEvents_ErrorEventHandler Error;
        public virtual extern event ISonicAudioPlayerEvents_WarningEventHandler Warning;
        public virtual extern event ISonicAudioPlayerEvents_EndOfStreamEventHandler EndOfStream;
        public virtual extern event ISonicAudioPlayerEvents_PositionChangeEventHandler PositionChange;
        public virtual extern event ISonicAudioPlayerEvents_MarkerHitEventHandler MarkerHit;
        public virtual extern event ISonicAudioPlayerEvents_DurationUnitChangeEventHandler DurationUnitChange;
        public virtual extern event ISonicAudioPlayerEvents_CdromMediaChangeEventHandler CdromMediaChange;
        public virtual extern event ISonicAudioPlayerEvents_PlaylistChangeEventHandler PlaylistChange;
        public virtual extern event ISonicAudioPlayerEvents_CurrentPlaylistChangeEventHandler CurrentPlaylistChange;
        public virtual extern event ISonicAudioPlayerEvents_CurrentPlaylistItemAvailableEventHandler CurrentPlaylistItemAvailable;
        public virtual extern event ISonicAudioPlayerEvents_MediaChangeEventHandler MediaChange;
        public virtual extern event ISonicAudioPlayerEvents_CurrentMediaItemAvailableEventHandler CurrentMediaItemAvailable;
        public virtual extern event ISonicAudioPlayerEvents_CurrentItemChangeEventHandler CurrentItemChange;
        public virtual extern event ISonicAudioPlayerEvents_MediaCollectionChangeEventHandler MediaCollectionChange;
        public virtual extern event ISonicAudioPlayerEvents_MediaCollectionAttributeStringAddedEventHandler MediaCollectionAttributeStringAdded;
        public virtual extern event ISonicAudioPlayerEvents_MediaCollectionAttributeStringRemovedEventHandler MediaCollectionAttributeStringRemoved;
        public virtual extern event ISonicAudioPlayerEvents_MediaCollectionAttributeStringChangedEventHandler MediaCollectionAttributeStringChanged;
        public virtual extern event ISonicAudioPlayerEvents_PlaylistCollectionChangeEventHandler PlaylistCollectionChange;
        public virtual extern event ISonicAudioPlayerEvents_PlaylistCollectionPlaylistAddedEventHandler PlaylistCollectionPlaylistAdded;
        public virtual extern event ISonicAudioPlayerEvents_PlaylistCollectionPlaylistRemovedEventHandler PlaylistCollectionPlaylistRemoved;
        public virtual extern event ISonicAudioPlayerEvents_PlaylistCollectionPlaylistSetAsDeletedEventHandler PlaylistCollectionPlaylistSetAsDeleted;
        public virtual extern event ISonicAudioPlayerEvents_ModeChangeEventHandler ModeChange;
        public virtual extern event ISonicAudioPlayerEvents_MediaErrorEventHandler MediaError;
        public virtual extern event ISonicAudioPlayerEvents_OpenPlaylistSwitchEventHandler OpenPlaylistSwitch;
        public virtual extern event ISonicAudioPlayerEvents_DomainChangeEventHandler DomainChange;
        public virtual extern event ISonicAudioPlayerEvents_SwitchedToPlayerApplicationEventHandler SwitchedToPlayerApplication;
        public virtual extern event ISonicAudioPlayerEvents_SwitchedToControlEventHandler SwitchedToControl;
        public virtual extern event ISonicAudioPlayerEvents_PlayerDockedStateChangeEventHandler PlayerDockedStateChange;
        public virtual extern event ISonicAudioPlayerEvents_PlayerReconnectEventHandler PlayerReconnect;
        /// <summary>
        /// Click through MouseUp share their names with Windows Forms control events but use this
        /// class's own delegate types, so a Windows Forms handler signature does not fit them.
        /// </summary>
        public virtual extern event ISonicAudioPlayerEvents_ClickEventHandler Click;
        public virtual extern event ISonicAudioPlayerEvents_DoubleClickEventHandler DoubleClick;
        public virtual extern event ISonicAudioPlayerEvents_KeyDownEventHandler KeyDown;
        public virtual extern event ISonicAudioPlayerEvents_KeyPressEventHandler KeyPress;
        public virtual extern event ISonicAudioPlayerEvents_KeyUpEventHandler KeyUp;
        public virtual extern event ISonicAudioPlayerEvents_MouseDownEventHandler MouseDown;
        public virtual extern event ISonicAudioPlayerEvents_MouseMoveEventHandler MouseMove;
        public virtual extern event ISonicAudioPlayerEvents_MouseUpEventHandler MouseUp;
        /// <summary>
        /// TimeEvent closes the list; like the rest, it accepts only a handler matching its own
        /// delegate's parameters.
        /// </summary>
        public virtual extern event ISonicAudioPlayerEvents_TimeEventEventHandler TimeEvent;
    }
}
