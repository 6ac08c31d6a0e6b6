/*
 * Adds properties and events to eight COM classes of BelleNex, none with a managed body: each
 * extern accessor marked MethodImplOptions.InternalCall is passed by the runtime to the COM
 * object. Most of the properties are read-only. PIN, CurrentAudio and IAParentWindow can only be
 * set, while FitSlidesToAudio and BkgrnAudio can be both read and set. Strings cross as BSTRs,
 * object values as COM interface pointers, and handles as ints tagged with the type library's
 * OLE_HANDLE alias.
 */
namespace BelleNex
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;

    // The members the coclasses lack that callers use (see the coclass interfaces in CoClasses.cs).
    public partial class BDAVAudioClass
    {
        /// <summary>
        /// CodingType returns an SMP_BDAV_StreamCodingTypes value and has no setter, so the coding
        /// type can be queried but not changed through this class.
        /// </summary>
        public virtual extern SMP_BDAV_StreamCodingTypes CodingType { [MethodImpl(MethodImplOptions.InternalCall)] get; }
    }

    public partial class BDAVDirectoryClass
    {
        /// <summary>
        /// AllPlayLists and CurrentPlayList hand back BDAVPlayLists and BDAVPlayList as COM
        /// interface pointers.
        /// </summary>
        public virtual extern BDAVPlayLists AllPlayLists { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        public virtual extern BDAVPlayList CurrentPlayList { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        public virtual extern bool HasThumbnail { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// Thumbnail is an int tagged stdole.OLE_HANDLE, so its value is a handle, not a size or a
        /// count. HasThumbnail is a separate read beside it, and BDAVPlayListClass repeats the same
        /// pair.
        /// </summary>
        [ComAliasName("stdole.OLE_HANDLE")] public virtual extern int Thumbnail { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// IsProtected, IsResumeValid and IsUnlocked are read-only flags, each fetched by its own
        /// call to the object.
        /// </summary>
        public virtual extern bool IsProtected { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern bool IsResumeValid { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern bool IsUnlocked { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// PIN has a setter and no getter, so a value written cannot be read back through this
        /// property.
        /// </summary>
        public virtual extern int PIN { [MethodImpl(MethodImplOptions.InternalCall)] set; }
    }

    public partial class BDAVMarksClass
    {
        /// <summary>
        /// Count is read from the COM object on every access, because the getter has no managed
        /// body that could hold the value; BookmarksClass.Count works the same way.
        /// </summary>
        public virtual extern int Count { [MethodImpl(MethodImplOptions.InternalCall)] get; }
    }

    public partial class BDAVPlayListClass
    {
        public virtual extern string Name { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        public virtual extern string ChannelName { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        /// <summary>
        /// Channel is a read-only uint, while ChannelName above is a read-only BSTR string.
        /// </summary>
        public virtual extern uint Channel { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// The recording date comes as three separate uint reads, RecYear, RecMonth and RecDay, so
        /// building one date takes three calls to the object.
        /// </summary>
        public virtual extern uint RecYear { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern uint RecMonth { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern uint RecDay { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// AudioNumber is read-only, while CurrentAudio below is write-only and takes a BDAVAudio
        /// interface pointer, so the audio set through CurrentAudio cannot be read back through it.
        /// </summary>
        public virtual extern int AudioNumber { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern BDAVAudio CurrentAudio { [MethodImpl(MethodImplOptions.InternalCall)] [param: MarshalAs(UnmanagedType.Interface)] set; }
        public virtual extern bool HasThumbnail { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [ComAliasName("stdole.OLE_HANDLE")] public virtual extern int Thumbnail { [MethodImpl(MethodImplOptions.InternalCall)] get; }
    }

    public partial class BookmarkClass
    {
        /// <summary>
        /// DisplayName is read-only and returned as a BSTR string.
        /// </summary>
        public virtual extern string DisplayName { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
    }

    public partial class BookmarksClass
    {
        public virtual extern int Count { [MethodImpl(MethodImplOptions.InternalCall)] get; }
    }

    public partial class IAPlayerClass
    {
        /// <summary>
        /// IAParentWindow is write-only and takes a window handle as an int tagged OLE_HANDLE.
        /// </summary>
        [ComAliasName("stdole.OLE_HANDLE")] public virtual extern int IAParentWindow { [MethodImpl(MethodImplOptions.InternalCall)] set; }
    }

    public partial class SlideshowPlayerClass
    {
        /// <summary>
        /// CanFitSlidesToAudio can only be read, while FitSlidesToAudio is both read and set, and
        /// BkgrnAudio is a BSTR string in both directions.
        /// </summary>
        public virtual extern bool CanFitSlidesToAudio { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        public virtual extern bool FitSlidesToAudio { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        public virtual extern string BkgrnAudio { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// The thirty-two events that follow use the same ISonicTexturePlayerEvents delegate types,
        /// names and order as those of SonicTexturePlayerClass. A handler written for an event of
        /// one class therefore fits the same event of the other.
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
        /// <summary>
        /// event_Initialize is the last of the thirty-two. An event added here without its
        /// counterpart in SonicTexturePlayerClass would break the one-to-one match between the two
        /// lists.
        /// </summary>
        public virtual extern event ISonicTexturePlayerEvents_event_InitializeEventHandler event_Initialize;
    }
}
