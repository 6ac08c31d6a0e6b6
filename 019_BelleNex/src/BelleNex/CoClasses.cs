/*
 * Supplies typed faces for the player COM objects. Each coclass interface pairs a server's default
 * interface with its CoClass, so a call such as new BDAVPlayList() creates the matching class.
 * Some of these interfaces add properties or methods that the runtime carries out as COM calls,
 * not managed code. Alongside them sit interfaces with no members, event interfaces that expose
 * subscription as explicit add_ and remove_ methods, and enums whose values are taken from other
 * enums. Nothing here holds state.
 */
namespace BelleNex {

using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

// Declarations the 019 interop lacks, written in tlbimp's style: the coclass interfaces (same IID as their default interface),
// the members the callers (014, 028, 031) use that the recovered interfaces lack, and the event interfaces the providers need.
// Where the recovered sources give no IID the interface is declared without one.

[ComImport, Guid("1208E4BD-8E1D-44D2-9187-49E43CAC9BE9"), CoClass(typeof(AudioObjectClass))]
public interface AudioObject : IAudioObject { }

/// <summary>
/// Apart from the pairing with BDAVAudioClass, the only thing this adds is the read-only
/// CodingType.
/// </summary>
[ComImport, Guid("682C37E2-1227-4BD3-9BB8-1962D61B8A18"), CoClass(typeof(BDAVAudioClass))]
public interface BDAVAudio : IBDAVAudio {
    /// <summary>
    /// A get-only property compiles to a get_ method. On a ComImport interface it is called through
    /// this interface's vtable in declaration order, so adding or reordering members here shifts
    /// which server slot each call reaches.
    /// </summary>
    SMP_BDAV_StreamCodingTypes CodingType { [MethodImpl(MethodImplOptions.InternalCall)] get; }
}

[ComImport, Guid("BAE7DE04-C7AB-49C2-ADF1-1395FB091C4A"), CoClass(typeof(BDAVDirectoryClass))]
public interface BDAVDirectory : IBDAVDirectory {
    /// <summary>
    /// The play lists come back typed as the coclass interface. MarshalAs(Interface) makes the
    /// runtime wrap the returned COM pointer in an object that can be used as BDAVPlayLists.
    /// </summary>
    BDAVPlayLists AllPlayLists { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    BDAVPlayList CurrentPlayList { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    bool HasThumbnail { [MethodImpl(MethodImplOptions.InternalCall)] get; }
    /// <summary>
    /// ComAliasName only records that this int is the type library's OLE_HANDLE. It changes nothing
    /// in marshalling, so the value arrives as a plain 32-bit int.
    /// </summary>
    [ComAliasName("stdole.OLE_HANDLE")] int Thumbnail { [MethodImpl(MethodImplOptions.InternalCall)] get; }
    bool IsProtected { [MethodImpl(MethodImplOptions.InternalCall)] get; }
    bool IsResumeValid { [MethodImpl(MethodImplOptions.InternalCall)] get; }
    bool IsUnlocked { [MethodImpl(MethodImplOptions.InternalCall)] get; }
    /// <summary>
    /// PIN is set-only, so a value can be written but not read back through this interface.
    /// </summary>
    int PIN { [MethodImpl(MethodImplOptions.InternalCall)] set; }
}

[ComImport, Guid("1562921E-E722-405d-8A81-A1E32AF811EE"), CoClass(typeof(BDAVLocationClass))]
public interface BDAVLocation : IBDAVLocation { }

[ComImport, Guid("EB5871DD-8F49-4C20-9339-756075D35851"), CoClass(typeof(BDAVMarkClass))]
public interface BDAVMark : IBDAVMark { }

[ComImport, Guid("437678EA-4128-4C4E-8D18-23DF25423D62"), CoClass(typeof(BDAVMarkEnumClass))]
public interface BDAVMarkEnum : IBDAVMarkEnum { }

[ComImport, Guid("27F64BF8-61C0-4a3b-B04E-3054C764DD14"), CoClass(typeof(BDAVMarksClass))]
public interface BDAVMarks : IBDAVMarks {
    /// <summary>
    /// Count is read through the coclass interface, and Bookmarks declares its own Count the same
    /// way.
    /// </summary>
    int Count { [MethodImpl(MethodImplOptions.InternalCall)] get; }
}

[ComImport, Guid("C632E535-19BF-4DA8-8EA0-40BF2102D310"), CoClass(typeof(BDAVPlayListClass))]
public interface BDAVPlayList : IBDAVPlayList {
    string Name { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
    string ChannelName { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
    /// <summary>
    /// Channel and the recording date parts come back as unsigned ints, so arithmetic that mixes
    /// them with int needs casts.
    /// </summary>
    uint Channel { [MethodImpl(MethodImplOptions.InternalCall)] get; }
    uint RecYear { [MethodImpl(MethodImplOptions.InternalCall)] get; }
    uint RecMonth { [MethodImpl(MethodImplOptions.InternalCall)] get; }
    uint RecDay { [MethodImpl(MethodImplOptions.InternalCall)] get; }
    int AudioNumber { [MethodImpl(MethodImplOptions.InternalCall)] get; }
    /// <summary>
    /// CurrentAudio is set-only and typed as the coclass interface. The runtime passes the COM
    /// interface pointer behind the wrapper it is given.
    /// </summary>
    BDAVAudio CurrentAudio { [MethodImpl(MethodImplOptions.InternalCall)] [param: MarshalAs(UnmanagedType.Interface)] set; }
    bool HasThumbnail { [MethodImpl(MethodImplOptions.InternalCall)] get; }
    [ComAliasName("stdole.OLE_HANDLE")] int Thumbnail { [MethodImpl(MethodImplOptions.InternalCall)] get; }
}

[ComImport, Guid("E0E5248B-D6E5-4367-A2B3-0E4BCB77AF73"), CoClass(typeof(BDAVPlayListEnumClass))]
public interface BDAVPlayListEnum : IBDAVPlayListEnum { }

[ComImport, Guid("43DE61A9-E595-43e6-B847-555DFB062F5B"), CoClass(typeof(BDAVPlayListsClass))]
public interface BDAVPlayLists : IBDAVPlayLists { }

[ComImport, Guid("DB2E7312-76DC-4EB0-87DD-795545E92CD5"), CoClass(typeof(BDAVPlaybackStatClass))]
public interface BDAVPlaybackStat : IBDAVPlaybackStat { }

[ComImport, Guid("DCBF10AC-CCF7-4EB1-BC98-246A7243212C"), CoClass(typeof(BDAVVideoClass))]
public interface BDAVVideo : IBDAVVideo { }

[ComImport, Guid("E20B9C17-45a5-4202-BEA1-9CC97D1F5F29"), CoClass(typeof(BookmarkClass))]
public interface Bookmark : IBookmark {
    /// <summary>
    /// The BStr result is copied into a .NET string and the runtime frees the BSTR; a null BSTR
    /// reads as null.
    /// </summary>
    string DisplayName { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
}

[ComImport, Guid("83B2E34B-A1FD-405d-977B-65A0DB4706F3"), CoClass(typeof(BookmarksClass))]
public interface Bookmarks : IBookmarks {
    int Count { [MethodImpl(MethodImplOptions.InternalCall)] get; }
}

[ComImport, Guid("68FE2C4A-4FF8-42F8-B6D6-EBAE257ED12A"), CoClass(typeof(DVDBookmarkClass))]
public interface DVDBookmark : IDVDBookmark { }

[ComImport, Guid("74CB5511-FEDB-4227-B866-0763A0874647"), CoClass(typeof(DVDBookmarkEnumClass))]
public interface DVDBookmarkEnum : IDVDBookmarkEnum { }

[ComImport, Guid("B6F171F0-3351-40A0-8BE4-4F371C918988"), CoClass(typeof(DashVRPlayListClass))]
public interface DashVRPlayList : IDashVRPlayList { }

[ComImport, Guid("6F7A5654-8F69-482D-8248-0563F54AEAB7"), CoClass(typeof(DashVRProgramClass))]
public interface DashVRProgram : IDashVRProgram { }

[ComImport, Guid("33133093-50F4-4cd3-82E4-25396B5A1FB4"), CoClass(typeof(IAPlayerClass))]
public interface IAPlayer : IIAPlayerExt {
    /// <summary>
    /// This is a set-only handle typed as an OLE_HANDLE int, and nothing here reads it back.
    /// </summary>
    [ComAliasName("stdole.OLE_HANDLE")] int IAParentWindow { [MethodImpl(MethodImplOptions.InternalCall)] set; }
}

[ComImport, Guid("0E437BFB-5743-4E05-8945-0EEB89776643"), CoClass(typeof(RenderlessVideoControlClass))]
public interface RenderlessVideoControl : IRenderlessVideoControl { }

[ComImport, Guid("3509DA03-1CE6-4BD8-971E-0CE6ABAA60A9"), CoClass(typeof(SlideTransitionEnumClass))]
public interface SlideTransitionEnum : ISlideTransitionEnum { }

[ComImport, Guid("3B3A3720-9DC2-43F3-84F3-1B4420C01BBA"), CoClass(typeof(SlideshowPlayerClass))]
public interface SlideshowPlayer : ISlideshowPlayer, ISonicTexturePlayerEvents_Event {
    /// <summary>
    /// These DispIds start at 4 and skip 5, 6, 12, 13 and 21. DispIds matter for late-bound
    /// IDispatch calls, while early-bound calls go by declaration order, so both have to keep
    /// matching the server.
    /// </summary>
    [DispId(4), MethodImpl(MethodImplOptions.InternalCall)] int GetCount();
    [DispId(7), MethodImpl(MethodImplOptions.InternalCall)] void Play();
    [DispId(8), MethodImpl(MethodImplOptions.InternalCall)] void Pause();
    [DispId(9), MethodImpl(MethodImplOptions.InternalCall)] void Stop();
    [DispId(10), MethodImpl(MethodImplOptions.InternalCall)] void Next();
    [DispId(11), MethodImpl(MethodImplOptions.InternalCall)] void Prev();
    [DispId(14), MethodImpl(MethodImplOptions.InternalCall)] void Up();
    [DispId(15), MethodImpl(MethodImplOptions.InternalCall)] void Down();
    [DispId(16), MethodImpl(MethodImplOptions.InternalCall)] void left();
    [DispId(17), MethodImpl(MethodImplOptions.InternalCall)] void right();
    [DispId(18), MethodImpl(MethodImplOptions.InternalCall)] void Enter();
    /// <summary>
    /// [In] on a by-value tagRECT marks it as sent only: the struct is copied to the server, and
    /// changes made there are not seen by the caller.
    /// </summary>
    [DispId(19), MethodImpl(MethodImplOptions.InternalCall)] void Window([In] uint hParent, [In] tagRECT rDst);
    [DispId(20), MethodImpl(MethodImplOptions.InternalCall)] void SetVideoRect([In] tagRECT lpRect);
    [DispId(22), MethodImpl(MethodImplOptions.InternalCall)] void OverlaySurface([In] uint lpSurface, [In] uint dwColorKey, [In] RECTF rSrc, [In] float fDiffuse);
    [DispId(23), MethodImpl(MethodImplOptions.InternalCall)] void RemoveOverlay();
    [DispId(24), MethodImpl(MethodImplOptions.InternalCall)] void SetDirect3DProp([In] int lp3DDevice);
    [DispId(25), MethodImpl(MethodImplOptions.InternalCall)] void ChangeDirect3DProp([In] int lp3DDevice);
    [DispId(26), MethodImpl(MethodImplOptions.InternalCall)] void SeekToSlide([In] int inSlide);
    bool CanFitSlidesToAudio { [MethodImpl(MethodImplOptions.InternalCall)] get; }
    /// <summary>
    /// FitSlidesToAudio can be written as well as read, whereas CanFitSlidesToAudio is read-only.
    /// </summary>
    bool FitSlidesToAudio { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
    /// <summary>
    /// Both accessors marshal as BSTR, so setting null reaches the server as a null BSTR.
    /// </summary>
    string BkgrnAudio { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall)] [param: MarshalAs(UnmanagedType.BStr)] set; }
}

// A slide of the slideshow player: the picture and how it is shown (what SlideElement sets on it).
[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
public interface ISlide {
    /// <summary>
    /// ISlide has no ComImport or Guid attribute, and its members carry no MethodImpl or DispId, so
    /// it is an ordinary managed interface. Its TypeLibType flags only describe it in metadata.
    /// </summary>
    void SetDefault([In, MarshalAs(UnmanagedType.BStr)] string path);
    string TransitionName { [return: MarshalAs(UnmanagedType.BStr)] get; [param: MarshalAs(UnmanagedType.BStr)] set; }
    double TransitionDuration { get; set; }
    int SlideDuration { get; set; }
    uint BackColor { get; set; }
}

/// <summary>
/// A Slide converts implicitly to ISlide, but the reverse needs a cast.
/// </summary>
public interface Slide : ISlide { }

[ComImport, Guid("DA94E138-543B-4CA0-922D-B79BCD3A7C12"), CoClass(typeof(TransitionEnumClass))]
public interface TransitionEnum : ITransitionEnum { }

[ComImport, Guid("0004EFB7-745D-4E2C-8534-4454575AC568"), CoClass(typeof(VideoObjectClass))]
public interface VideoObject : IVideoObject { }

[ComImport, Guid("4CAD618B-4775-482C-91F9-0AFEC50FB646"), CoClass(typeof(VideoThumbClass))]
public interface VideoThumb : IVideoThumb { }

[ComImport, Guid("D582C285-B5B4-4C6E-AB8E-06641717C774"), CoClass(typeof(WindowlessVideoControlClass))]
public interface WindowlessVideoControl : IWindowlessVideoControl { }

/// <summary>
/// This and the next three interfaces have no members and no Guid. A reference to one can be stored
/// and passed, but no call can be made through it.
/// </summary>
[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
public interface DVDAudio { }

[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
public interface DVDSubpicture { }

[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
public interface IPlaybackStat { }

[TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
public interface SonicPlayerUOPS { }

// The event interfaces of the 019 event providers, declared with the add_/remove_ methods those providers implement.
[ComVisible(false), ComEventInterface(typeof(IVideoThumbEvents), typeof(IVideoThumbEvents_EventProvider)), TypeLibType(TypeLibTypeFlags.FHidden)]
public interface IVideoThumbEvents_Event {
    /// <summary>
    /// Subscription is written as plain methods, not event members, so += is not available through
    /// these interfaces. Callers call add_OnComplete(handler) and remove_OnComplete(handler)
    /// themselves.
    /// </summary>
    void add_OnComplete(IVideoThumbEvents_OnCompleteEventHandler handler);
    void remove_OnComplete(IVideoThumbEvents_OnCompleteEventHandler handler);
}

[ComVisible(false), ComEventInterface(typeof(_IBDAVPlayerEvents), typeof(_IBDAVPlayerEvents_EventProvider)), TypeLibType(TypeLibTypeFlags.FHidden)]
public interface _IBDAVPlayerEvents_Event {
    void add_event_PlayListStart(_IBDAVPlayerEvents_event_PlayListStartEventHandler handler);
    void remove_event_PlayListStart(_IBDAVPlayerEvents_event_PlayListStartEventHandler handler);
    void add_event_PlayItemStart(_IBDAVPlayerEvents_event_PlayItemStartEventHandler handler);
    void remove_event_PlayItemStart(_IBDAVPlayerEvents_event_PlayItemStartEventHandler handler);
}

[ComVisible(false), ComEventInterface(typeof(_IDVDPlayerEvents), typeof(_IDVDPlayerEvents_EventProvider)), TypeLibType(TypeLibTypeFlags.FHidden)]
public interface _IDVDPlayerEvents_Event {
    void add_event_chapter(_IDVDPlayerEvents_event_chapterEventHandler handler);
    void remove_event_chapter(_IDVDPlayerEvents_event_chapterEventHandler handler);
    void add_event_title(_IDVDPlayerEvents_event_titleEventHandler handler);
    void remove_event_title(_IDVDPlayerEvents_event_titleEventHandler handler);
    void add_event_RavisentError(_IDVDPlayerEvents_event_RavisentErrorEventHandler handler);
    void remove_event_RavisentError(_IDVDPlayerEvents_event_RavisentErrorEventHandler handler);
}

[ComVisible(false), ComEventInterface(typeof(_IDashVRPlayerEvents), typeof(_IDashVRPlayerEvents_EventProvider)), TypeLibType(TypeLibTypeFlags.FHidden)]
public interface _IDashVRPlayerEvents_Event {
    void add_event_CPRMError(_IDashVRPlayerEvents_event_CPRMErrorEventHandler handler);
    void remove_event_CPRMError(_IDashVRPlayerEvents_event_CPRMErrorEventHandler handler);
}

[ComVisible(false), ComEventInterface(typeof(_IRenderlessVideoControlEvents), typeof(_IRenderlessVideoControlEvents_EventProvider)), TypeLibType(TypeLibTypeFlags.FHidden)]
public interface _IRenderlessVideoControlEvents_Event {
    void add_event_PresentImage(_IRenderlessVideoControlEvents_event_PresentImageEventHandler handler);
    void remove_event_PresentImage(_IRenderlessVideoControlEvents_event_PresentImageEventHandler handler);
}

[ComVisible(false), ComEventInterface(typeof(_ISlideshowPlayerEvents), typeof(_ISlideshowPlayerEvents_EventProvider)), TypeLibType(TypeLibTypeFlags.FHidden)]
public interface _ISlideshowPlayerEvents_Event {
    void add_event_slide_changed(_ISlideshowPlayerEvents_event_slide_changedEventHandler handler);
    void remove_event_slide_changed(_ISlideshowPlayerEvents_event_slide_changedEventHandler handler);
}

[ComVisible(false), ComEventInterface(typeof(_ISonicPlayerEvents), typeof(_ISonicPlayerEvents_EventProvider)), TypeLibType(TypeLibTypeFlags.FHidden)]
public interface _ISonicPlayerEvents_Event {
    void add_event_time(_ISonicPlayerEvents_event_timeEventHandler handler);
    void remove_event_time(_ISonicPlayerEvents_event_timeEventHandler handler);
    void add_event_uops(_ISonicPlayerEvents_event_uopsEventHandler handler);
    void remove_event_uops(_ISonicPlayerEvents_event_uopsEventHandler handler);
}

/// <summary>
/// The values are explicit, and 0 makes OUTPUT_FORMAT_DOWNMIX the value of an unassigned field of
/// this type.
/// </summary>
public enum SMP_AUDIO_OUTPUT_FORMAT {
    OUTPUT_FORMAT_DOWNMIX = 0,
    OUTPUT_FORMAT_2CH_LORORO = 1,
}

/// <summary>
/// Each value is taken from the matching CPRM_ERROR member, so a value cast between the two types
/// keeps its meaning. DOWNLOADREADY takes the value of CPRM_READY.
/// </summary>
public enum SONIC_CPRM_ERROR {
    SONIC_CPRM_ERROR_COPYPROTECTION = CPRM_ERROR.CPRM_COPYPROTECTION,
    SONIC_CPRM_ERROR_CERTIFICATION = CPRM_ERROR.CPRM_CERTIFICATION,
    SONIC_CPRM_ERROR_NOT_AVAILABLE = CPRM_ERROR.CPRM_NOT_AVAILABLE,
    SONIC_CPRM_ERROR_DOWNLOADREADY = CPRM_ERROR.CPRM_READY,
}

/// <summary>
/// The same scheme holds for channels; LeftRight takes the value of VCD_BOTH_CHANNEL.
/// </summary>
public enum StereoCode {
    Left = VCD_AUDIO_CHANNEL.VCD_LEFT_CHANNEL,
    Right = VCD_AUDIO_CHANNEL.VCD_RIGHT_CHANNEL,
    LeftRight = VCD_AUDIO_CHANNEL.VCD_BOTH_CHANNEL,
}

/// <summary>
/// Only four SMP_DVD_DOMAIN values have names here, and two of them are renamed: VIDEOMANAGERMENU
/// becomes DOMAIN_VIDEOMANAGER and VIDEOTITLESETMENU becomes DOMAIN_MENU. Casting any other domain
/// value gives an unnamed TEXTURE_DOMAIN_VALUE, whose ToString is its number.
/// </summary>
public enum TEXTURE_DOMAIN_VALUE {
    DOMAIN_FIRSTPLAY = SMP_DVD_DOMAIN.DVD_DOMAIN_FIRSTPLAY,
    DOMAIN_VIDEOMANAGER = SMP_DVD_DOMAIN.DVD_DOMAIN_VIDEOMANAGERMENU,
    DOMAIN_MENU = SMP_DVD_DOMAIN.DVD_DOMAIN_VIDEOTITLESETMENU,
    DOMAIN_TITLE = SMP_DVD_DOMAIN.DVD_DOMAIN_TITLE,
}

}
