/*
 * Declares the managed views of COM interfaces that a native media-playback component exposes for
 * BDAV discs, DVDs, DashVR content, slideshows and general files, so managed code can drive them
 * through runtime callable wrappers. None of the members has a managed body: calls cross into the
 * COM object, and a failing HRESULT surfaces as an exception. Control typically flows from a
 * player interface to child objects it returns, such as directories, playlists, programs, marks,
 * streams and bookmarks, which are then played or queried in turn. Early-bound calls reach native
 * methods by each member's position in its interface, not by its DispId, so reordering or
 * inserting members changes which native method runs.
 */
namespace BelleNex
{
    using System;
    using System.Collections;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security;

    /// <summary>
    /// Collection of playlists; the DefaultMember attribute and DispId 0 together make Item the
    /// default indexer for late-bound callers such as scripting hosts.
    /// </summary>
    [ComImport, DefaultMember("Item"), TypeLibType((short) 0x10c0), Guid("E0E5248B-D6E5-4367-A2B3-0E4BCB77AF73")]
    public interface IBDAVPlayListEnum : IEnumerable
    {
        /// <summary>
        /// Both the index and the result travel as VARIANTs, so the boxed type the caller passes
        /// (int, uint, string) reaches the native side unchanged and the caller must cast the
        /// returned object.
        /// </summary>
        [DispId(0), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Struct)]
        object Item([In, MarshalAs(UnmanagedType.Struct)] object index);
        /// <summary>
        /// DispId -4 is the standard new-enum id; the custom marshaler wraps the returned
        /// IEnumVARIANT as an IEnumerator, and new hides IEnumerable.GetEnumerator so foreach over
        /// this interface uses the COM enumerator.
        /// </summary>
        [DispId(-4), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
    }

    [ComImport, GuidAttribute("51B540C2-5762-4622-8345-8880D5BC1580"), TypeLibType((short) 0x10c0)]
    public interface IBDAVPlayer
    {
        /// <summary>
        /// Returns a directory object chosen by an unsigned index; the interface pointer is wrapped
        /// in its own runtime callable wrapper.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(2)] [return: MarshalAs(UnmanagedType.Interface)]
        BDAVDirectory SelectDirectory([In] uint index);
        /// <summary>
        /// Returns the current playback state object, whose GetCurrentMark can then be queried for
        /// BDAV marks.
        /// </summary>
        [DispId(0x1a)]
        BDAVPlaybackStat CurrentStat { [DispId(0x1a), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        uint DirectoryNumber { get; }
    }

    /// <summary>
    /// Video stream of a BDAV playlist, obtained through IBDAVPlayList.GetVideo.
    /// </summary>
    [ComImport, TypeLibType((short) 0x10c0), Guid("DCBF10AC-CCF7-4EB1-BC98-246A7243212C")]
    public interface IBDAVVideo
    {
        [DispId(9), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        uint GetUniqueID();
    }

    [ComImport, TypeLibType((short) 0x10c0), Guid("B6F171F0-3351-40A0-8BE4-4F371C918988")]
    public interface IDashVRPlayList
    {
        /// <summary>
        /// Playlists and programs returned by IDashVRPlayer share this Play and PlayEntryPoint
        /// pair, taking an unsigned entry point.
        /// </summary>
        [DispId(3), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Play();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(4)]
        void PlayEntryPoint([In] uint entryPoint);
    }

    [ComImport, GuidAttribute("7CCF4337-A509-47FC-BE44-A1EF72C79BC5"), TypeLibType((short) 0x10c0)]
    public interface IDashVRPlayer
    {
        /// <summary>
        /// Program and playlist objects are fetched by unsigned index, whereas the player's own
        /// Play and Total members take signed int indexes, so callers mixing both paths must
        /// convert.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(4)] [return: MarshalAs(UnmanagedType.Interface)]
        DashVRProgram GetProgram([In] uint index);
        [return: MarshalAs(UnmanagedType.Interface)] [DispId(6), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        DashVRPlayList GetPlayList([In] uint index);
        /// <summary>
        /// Counts to bound the indexes passed to GetPlayList, GetProgram and the PlayPlaylist
        /// family.
        /// </summary>
        int TotalPlaylist { get; }
        int TotalProgram { get; }
        void PlayPlaylist([In] int inPlaylist);
        /// <summary>
        /// Plays an entry point inside a playlist directly on the player, which has the same shape
        /// as calling GetPlayList and then PlayEntryPoint on the result.
        /// </summary>
        void PlayEntryPointInPlaylist([In] int inPlaylist, [In] int inEntryPoint);
        void PlayEntryPointInProgram([In] int inProgram, [In] int inEntryPoint);
        /// <summary>
        /// Returns how many entry points a playlist holds, the range for inEntryPoint in
        /// PlayEntryPointInPlaylist.
        /// </summary>
        int TotalEntryPointsInPlaylist([In] int inPlaylist);
        int TotalEntryPointsInProgram([In] int inProgram);
    }

    [ComImport, TypeLibType((short) 0x10c0), Guid("6F7A5654-8F69-482D-8248-0563F54AEAB7")]
    public interface IDashVRProgram
    {
        [DispId(3), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Play();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(4)]
        void PlayEntryPoint([In] uint entryPoint);
    }

    /// <summary>
    /// Lets the host supply the Direct3D device and monitor the video renderer draws with.
    /// </summary>
    [ComImport, TypeLibType((short) 0x10c0), Guid("0E437BFB-5743-4E05-8945-0EEB89776643")]
    public interface IRenderlessVideoControl
    {
        /// <summary>
        /// The device arrives as a 32-bit int and the monitor as an OLE_HANDLE alias, also
        /// marshaled as a 32-bit int.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1)]
        void InitD3DDevice([In] int device, [In, ComAliasName("stdole.OLE_HANDLE")] int monitor);
        /// <summary>
        /// Same arguments as InitD3DDevice, used when the device or monitor changes after
        /// initialisation.
        /// </summary>
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void ChangeD3DDevice([In] int device, [In, ComAliasName("stdole.OLE_HANDLE")] int monitor);
    }

    /// <summary>
    /// Slide transition collection with the same Item and enumerator pattern as IBDAVPlayListEnum.
    /// </summary>
    [ComImport, Guid("3509DA03-1CE6-4BD8-971E-0CE6ABAA60A9"), DefaultMember("Item"), TypeLibType((short) 0x10c0)]
    public interface ISlideTransitionEnum : IEnumerable
    {
        [DispId(0), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Struct)]
        object Item([In, MarshalAs(UnmanagedType.Struct)] object index);
        [TypeLibFunc((short) 1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(-4)] [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
    }

    [ComImport, TypeLibType((short) 0x10c0), Guid("3B3A3720-9DC2-43F3-84F3-1B4420C01BBA")]
    public interface ISlideshowPlayer
    {
        /// <summary>
        /// Slides are passed as interface pointers, while RemoveSlide identifies a slide by its
        /// path string marshaled as a BSTR.
        /// </summary>
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void AddSlide([In, MarshalAs(UnmanagedType.Interface)] Slide slide);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(2)]
        void RemoveSlide([In, MarshalAs(UnmanagedType.BStr)] string szPath);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(3)]
        void RemoveAll();
    }

    [ComImport, Guid("963E5962-7B7D-4DC6-8F88-6501E42B6BC7"), TypeLibType((short) 0x10c0)]
    public interface ISonicPlayer
    {
        /// <summary>
        /// The path goes as a BSTR; the window handle is an OLE_HANDLE marshaled as a 32-bit int,
        /// and the monitor is an unsigned index.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1)]
        void Open([In, MarshalAs(UnmanagedType.BStr)] string path, [In, ComAliasName("stdole.OLE_HANDLE")] int window, [In] uint monitor);
        [DispId(3), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Play();
        [DispId(4), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Pause();
        [DispId(5), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Stop();
        /// <summary>
        /// PlayForward marks its speed [In]; PlayBackward omits it, which makes no difference for a
        /// double passed by value.
        /// </summary>
        [DispId(6), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void PlayForward([In] double speed);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(7)]
        void PlayBackward(double speed);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(8)]
        void PlayNext();
        [DispId(9), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void PlayPrev();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(10)]
        void PlayAtTime([In] uint time);
        /// <summary>
        /// Returns a handle-typed int for the captured image; the meaning of dataFormat is left to
        /// the native implementation.
        /// </summary>
        [DispId(11), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: ComAliasName("stdole.OLE_HANDLE")]
        int CaptureScreen([In] CAPTURED_FILE_TYPE fileType, [In] int dataFormat);
        /// <summary>
        /// The bool crosses COM as a VARIANT_BOOL, the interop default for boolean parameters of
        /// COM interfaces.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(12)]
        void ReBuild([In] bool isPrimaryMonitor);
        /// <summary>
        /// Without a MarshalAs attribute the array comes back as a SAFEARRAY of doubles converted
        /// to a managed double[].
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x17)]
        double[] GetSpeedRange();
    }

    [ComImport, TypeLibType((short) 0x10c0), Guid("C632E535-19BF-4DA8-8EA0-40BF2102D310")]
    public interface IBDAVPlayList
    {
        /// <summary>
        /// Returns the duration of one play item within this playlist, selected by unsigned index.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(12)]
        uint GetPlayItemDuration([In] uint playitem);
        /// <summary>
        /// Returns the marks of the given type as an enumerable collection object.
        /// </summary>
        [DispId(0x17), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)]
        BDAVMarkEnum GetMarks([In] SMP_BDAV_MarkType type);
        [DispId(0x1a), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Play();
        [DispId(0x1b), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Resume();
        [DispId(0x1c), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void StartPlayItem([In] uint playitem);
        /// <summary>
        /// Audio and video streams are fetched by unsigned index; SelectGroup takes a group number
        /// with no [In] marker, which behaves the same for a value parameter.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x22)] [return: MarshalAs(UnmanagedType.Interface)]
        BDAVAudio GetAudio(uint index);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x25)] [return: MarshalAs(UnmanagedType.Interface)]
        BDAVVideo GetVideo(uint index);
        [DispId(0x27), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SelectGroup(uint group);
    }

    /// <summary>
    /// Extends IPlaybackStat with a BDAV-specific mark query.
    /// </summary>
    [ComImport, TypeLibType((short) 0x10c0), Guid("DB2E7312-76DC-4EB0-87DD-795545E92CD5")]
    public interface IBDAVPlaybackStat : IPlaybackStat
    {
        /// <summary>
        /// Returns two values through out parameters: the mark object for the requested type and a
        /// flag telling whether playback currently lies inside that mark.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(12)]
        void GetCurrentMark([In] SMP_BDAV_MarkType type, [Out, MarshalAs(UnmanagedType.Interface)] out BDAVMark mark, out bool isInMark);
    }

    [ComImport, GuidAttribute("68FE2C4A-4FF8-42F8-B6D6-EBAE257ED12A"), TypeLibType((short) 0x10c0)]
    public interface IDVDBookmark
    {
        /// <summary>
        /// Moves playback to the position stored in this bookmark.
        /// </summary>
        [DispId(7), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void JumpTo();
    }

    /// <summary>
    /// Bookmark collection that, besides the Item and enumerator pattern, can be modified in place.
    /// </summary>
    [ComImport, GuidAttribute("74CB5511-FEDB-4227-B866-0763A0874647"), TypeLibType((short) 0x10c0), DefaultMember("Item")]
    public interface IDVDBookmarkEnum : IEnumerable
    {
        [return: MarshalAs(UnmanagedType.Struct)] [DispId(0), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        object Item([In, MarshalAs(UnmanagedType.Struct)] object index);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(-4), TypeLibFunc((short) 1)] [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
        /// <summary>
        /// Creates a bookmark with the given name, passed as a BSTR.
        /// </summary>
        [DispId(4), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void AddNew([In, MarshalAs(UnmanagedType.BStr)] string bookmarkName);
        /// <summary>
        /// Removes a bookmark by unsigned index.
        /// </summary>
        [DispId(5), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Delete([In] uint index);
        [DispId(7), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Clear();
    }

    [ComImport, TypeLibType((short) 0x10c0), Guid("E3224698-AF7F-44B0-A3F7-4D13CE8B9C23")]
    public interface IDVDPlayer
    {
        /// <summary>
        /// Opens the disc menu named by the SMP_DVD_MENU value; Resume returns from the menu to
        /// playback.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1)]
        void Menu([In] SMP_DVD_MENU Menu);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(2)]
        void Resume();
        /// <summary>
        /// The four Select methods move the menu highlight in a direction; Enter activates the
        /// highlighted button.
        /// </summary>
        [DispId(3), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SelectUp();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(4)]
        void SelectDown();
        [DispId(5), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SelectLeft();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(6)]
        void SelectRight();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(7)]
        void Enter();
        /// <summary>
        /// SelectButton highlights a button by number, and ActivateButton then presses the
        /// highlighted one.
        /// </summary>
        [DispId(8), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SelectButton([In] uint button);
        [DispId(9), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void ActivateButton();
        /// <summary>
        /// Audio and subpicture streams are fetched by unsigned index as interface objects.
        /// </summary>
        [DispId(11), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)]
        DVDAudio GetAudio([In] uint index);
        [DispId(14), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)]
        DVDSubpicture GetSubpicture([In] uint index);
        /// <summary>
        /// Returns the bookmark collection, whose AddNew and Delete change the bookmarks of the
        /// current disc.
        /// </summary>
        [DispId(0x18), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)]
        DVDBookmarkEnum GetBookmarks();
        /// <summary>
        /// PlayTitle and PlayChapter take unsigned numbers; RepeatChapter and PlayFromLastStopPoint
        /// take no arguments.
        /// </summary>
        [DispId(0x19), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void PlayTitle([In] uint title);
        [DispId(0x1a), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void PlayChapter([In] uint chapter);
        [DispId(0x1b), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void RepeatChapter();
        [DispId(0x1d), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void PlayFromLastStopPoint();
    }
}
