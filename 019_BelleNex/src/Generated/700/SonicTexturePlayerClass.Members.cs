/*
 * Declares for the COM class SonicTexturePlayerClass its playback properties, two indexed lookups
 * and thirty-two events, all without managed bodies. Every accessor and method is extern with
 * MethodImplOptions.InternalCall, so the runtime passes each call straight to the COM object. By
 * name, the members cover title, chapter, angle, audio and subpicture selection, audio decoder
 * switches, picture layout and output, and BDAV and VR counts whose items are fetched with
 * GetProgram and GetPlayList. Strings cross as BSTRs and object values as COM interface pointers.
 * Ten setters have no getter, so those settings can be written but not read back.
 */
namespace BelleNex
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;

    // The members of SonicTexturePlayerClass that SonicTexturePlayerClass.cs lacks: the properties of ISonicTexturePlayer,
    // the ISonicTexturePlayerEvents_Event events and the members of the other interfaces it implements.
    public partial class SonicTexturePlayerClass
    {
        /// <summary>
        /// Angle, Audio and AudioLanguage are int get/set pairs; no managed check sits on the
        /// setters, so any int reaches the object.
        /// </summary>
        public virtual extern int Angle { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern int Audio { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern int AudioLanguage { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// BookmarkFile is write-only and is converted to a BSTR on the way in.
        /// </summary>
        public virtual extern string BookmarkFile { [MethodImpl(MethodImplOptions.InternalCall)] [param: MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// Chapter is read-only, as are Title, Duration and the TotalNum counts below.
        /// </summary>
        public virtual extern int Chapter { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// ClosedCaption is write-only, so its current state cannot be read back through it.
        /// </summary>
        public virtual extern bool ClosedCaption { [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// CurrentAudioAttributes returns a DVDAudioAttributes value fetched from the object on
        /// each access.
        /// </summary>
        public virtual extern DVDAudioAttributes CurrentAudioAttributes { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// CurrentVCDAudioChannel is a uint, unlike the int Audio above.
        /// </summary>
        public virtual extern uint CurrentVCDAudioChannel { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// The Dolby and DTS switches are bools read and written one at a time.
        /// DolbyVirtualSpeakerActive alone takes an AUDIO_DECODER_DVS_MODE value instead of a bool.
        /// </summary>
        public virtual extern bool DolbyDigitalExActive { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern bool DolbyPL2Active { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern bool DolbyPLActive { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern AUDIO_DECODER_DVS_MODE DolbyVirtualSpeakerActive { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern bool DTS9624Active { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern bool DTSESActive { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern int Duration { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// IsMute is a bool here, read and written directly.
        /// </summary>
        public virtual extern bool IsMute { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// KeyboardSupport and MouseSupport are write-only bools.
        /// </summary>
        public virtual extern bool KeyboardSupport { [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern int MediaPosition { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// Monitor is a write-only uint.
        /// </summary>
        public virtual extern uint Monitor { [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern bool MouseSupport { [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// ParentalLevel is write-only, so the level in force cannot be read back through this
        /// class.
        /// </summary>
        public virtual extern int ParentalLevel { [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// Path is a BSTR in both directions.
        /// </summary>
        public virtual extern string Path { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: MarshalAs(UnmanagedType.BStr)] set; }
        public virtual extern PICTURE_CONTROL PictureControl { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// Rating is a read-only BSTR string.
        /// </summary>
        public virtual extern string Rating { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        /// <summary>
        /// SubpictureLanguage and SubPictures are int get/set pairs, and SubpictureState is a bool
        /// get/set pair.
        /// </summary>
        public virtual extern int SubpictureLanguage { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern int SubPictures { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern bool SubpictureState { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern int Title { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern string TitleName { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        /// <summary>
        /// TotalNumAngle, TotalNumAudio and TotalNumSubpicture are read-only counts beside the
        /// settable Angle, Audio and SubPictures. Nothing in these declarations ties a setter's
        /// value to its count.
        /// </summary>
        public virtual extern int TotalNumAngle { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern int TotalNumAudio { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern int TotalNumSubpicture { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// Volume is a uint here, read and written directly.
        /// </summary>
        public virtual extern uint Volume { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// OutputRect is write-only and takes a tagRECT value.
        /// </summary>
        public virtual extern tagRECT OutputRect { [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// AspectRatio, AspectRatioType, size and Alignment are typed get/set pairs. size keeps its
        /// lower-case name, so callers must write it that way.
        /// </summary>
        public virtual extern SMP_AspectRatio AspectRatio { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern SMP_AspectRatioType AspectRatioType { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern SMP_Size size { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern SMP_Alignment Alignment { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// AvailableAudioRender can only be read and AudioRender only written, so the renderer
        /// chosen cannot be read back from AudioRender.
        /// </summary>
        public virtual extern int AvailableAudioRender { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern int AudioRender { [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// UseDXVA and Display are write-only bools, while ColorKey is a uint in both directions.
        /// </summary>
        public virtual extern bool UseDXVA { [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern uint ColorKey { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern bool Display { [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// CurrentStat returns a BDAVPlaybackStat as a COM interface pointer on each read.
        /// </summary>
        public virtual extern BDAVPlaybackStat CurrentStat { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        /// <summary>
        /// DirectoryNumber is a uint, while TotalPlaylist and TotalProgram are ints. GetProgram and
        /// GetPlayList take a uint index, so callers cast between the two types when looping over a
        /// count.
        /// </summary>
        public virtual extern uint DirectoryNumber { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern int TotalPlaylist { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern int TotalProgram { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// GetProgram passes its index in only and returns a DashVRProgram interface pointer;
        /// GetPlayList below does the same for DashVRPlayList.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern DashVRProgram GetProgram([In] uint index);
        [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern DashVRPlayList GetPlayList([In] uint index);
        /// <summary>
        /// These are the same thirty-two events, with the same delegate types and order, as those
        /// of SlideshowPlayerClass. A change to one list needs the same change in the other to keep
        /// handlers interchangeable.
        /// </summary>
        public virtual extern event ISonicTexturePlayerEvents_event_BDAV_PlayItemStartEventHandler event_BDAV_PlayItemStart;
        public virtual extern event ISonicTexturePlayerEvents_event_BDAV_PlayListStartEventHandler event_BDAV_PlayListStart;
        public virtual extern event ISonicTexturePlayerEvents_event_CPRMErrorEventHandler event_CPRMError;
        public virtual extern event ISonicTexturePlayerEvents_event_RequestFrameBufferSizeEventHandler event_RequestFrameBufferSize;
        public virtual extern event ISonicTexturePlayerEvents_event_EndActivationEventHandler event_EndActivation;
        public virtual extern event ISonicTexturePlayerEvents_event_BeginActivationEventHandler event_BeginActivation;
        public virtual extern event ISonicTexturePlayerEvents_event_SellarelErrorEventHandler event_SellarelError;
        public virtual extern event ISonicTexturePlayerEvents_event_StopPresentingEventHandler event_StopPresenting;
        public virtual extern event ISonicTexturePlayerEvents_event_StartPresentingEventHandler event_StartPresenting;
        public virtual extern event ISonicTexturePlayerEvents_event_drm_doneEventHandler event_drm_done;
        public virtual extern event ISonicTexturePlayerEvents_event_drm_individualizeEventHandler event_drm_individualize;
        public virtual extern event ISonicTexturePlayerEvents_event_drm_acquire_licenseEventHandler event_drm_acquire_license;
        public virtual extern event ISonicTexturePlayerEvents_event_drm_startEventHandler event_drm_start;
        public virtual extern event ISonicTexturePlayerEvents_event_render_mode_determinedEventHandler event_render_mode_determined;
        public virtual extern event ISonicTexturePlayerEvents_event_bookmark_restartEventHandler event_bookmark_restart;
        public virtual extern event ISonicTexturePlayerEvents_event_bookmark_titleEventHandler event_bookmark_title;
        public virtual extern event ISonicTexturePlayerEvents_event_rateEventHandler event_rate;
        public virtual extern event ISonicTexturePlayerEvents_event_slide_changedEventHandler event_slide_changed;
        public virtual extern event ISonicTexturePlayerEvents_event_keyEventHandler event_key;
        public virtual extern event ISonicTexturePlayerEvents_event_domainEventHandler event_domain;
        public virtual extern event ISonicTexturePlayerEvents_event_uopsEventHandler event_uops;
        public virtual extern event ISonicTexturePlayerEvents_event_timeEventHandler event_time;
        public virtual extern event ISonicTexturePlayerEvents_event_chapterEventHandler event_chapter;
        public virtual extern event ISonicTexturePlayerEvents_event_titleEventHandler event_title;
        public virtual extern event ISonicTexturePlayerEvents_event_warningEventHandler event_warning;
        public virtual extern event ISonicTexturePlayerEvents_event_user_actionEventHandler event_user_action;
        public virtual extern event ISonicTexturePlayerEvents_event_errorEventHandler event_error;
        public virtual extern event ISonicTexturePlayerEvents_event_stateEventHandler event_state;
        public virtual extern event ISonicTexturePlayerEvents_event_HandleDeviceChangeEventHandler event_HandleDeviceChange;
        public virtual extern event ISonicTexturePlayerEvents_event_PresentImageEventHandler event_PresentImage;
        public virtual extern event ISonicTexturePlayerEvents_event_GetMonitorInfoEventHandler event_GetMonitorInfo;
        public virtual extern event ISonicTexturePlayerEvents_event_InitializeEventHandler event_Initialize;
    }
}
