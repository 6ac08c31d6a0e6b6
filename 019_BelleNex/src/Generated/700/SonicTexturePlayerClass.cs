/*
 * Binds a creatable COM class, identified by its Guid, to managed code, so `new
 * SonicTexturePlayerClass()` creates the native player and each extern member forwards to it. No
 * member has a managed body: the InternalCall and Runtime flags make the runtime route every call
 * to the native object through the interface that declares it, marshaling arguments as their
 * attributes say. The ComSourceInterfaces string names one event source interface and ends in the
 * double null the attribute expects. ISonicTexturePlayerEvents_Event exposes those native
 * callbacks as .NET events typed by the handler delegates declared alongside.
 */
namespace BelleNex
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;

    [Guid("678412B0-ADD1-47F8-98E3-0C1B6EBA8D1A")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces("BelleNex.ISonicTexturePlayerEvents\0\0")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ComImport]
    public partial class SonicTexturePlayerClass : ISonicTexturePlayer, SonicTexturePlayer, ISonicTexturePlayerEvents_Event, 
        IPlayerBuilder, IDashVRPlayer, IBDAVPlayer, IScreenControl, IOverlayBitmap
    {
        /// <summary>
        /// DispId gives each member its dispatch number for late-bound callers. The numbers shown
        /// have gaps (19, 22 and 23 are absent), so a new member must not take a number already
        /// used here.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(2)]
        public virtual extern void Play();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(3)]
        public virtual extern void Stop();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(4)]
        public virtual extern void FF();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(5)]
        public virtual extern void RR();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(6)]
        public virtual extern void Init();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(7)]
        public virtual extern void NextPGS();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(8)]
        public virtual extern void PrevPGS();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(9)]
        public virtual extern void Pause();

        /// <summary>
        /// Both arguments are unsigned 16-bit values, so an int title or chapter needs a cast, and
        /// anything above 65535 cannot be expressed.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(10)]
        public virtual extern void PlayMovie([In] ushort usTitle, [In] ushort usChapter);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(11)]
        public virtual extern void Up();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(12)]
        public virtual extern void Down();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(13)]
        public virtual extern void left();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(14)]
        public virtual extern void right();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(15)]
        public virtual extern void Enter();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(16)]
        public virtual extern void Mute();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(17)]
        public virtual extern void VolumeUp();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(18)]
        public virtual extern void VolumeDown();

        /// <summary>
        /// MenuID goes to the native side as a raw 32-bit int, and no range is checked on the
        /// managed side.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(20)]
        public virtual extern void Menu([In] int MenuID);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(21)]
        public virtual extern void Resume();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(24)]
        public virtual extern void NextAngle();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(25)]
        public virtual extern void NextAudio();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(26)]
        public virtual extern void NextSubpicture();

        /// <summary>
        /// The device travels as a plain 32-bit int with no marshaling attribute, so the caller
        /// supplies the raw value itself. ChangeDirect3DProp takes the same form.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(27)]
        public virtual extern void SetDirect3DProp([In] int lp3DDevice);

        /// <summary>
        /// RECTF is copied by value and marked [In], so any change the native side makes to it is
        /// not copied back to the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(28)]
        public virtual extern void OverlaySurface(
            [In] uint lpSurface, [In] uint dwColorKey, [In] RECTF rSrc, [In] float fDiffuse);

        /// <summary>
        /// Both the parent handle and the destination rectangle are passed in only; tagRECT is
        /// copied, so later edits to the caller's struct have no effect.
        /// </summary>
        [DispId(29)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Window(
            [In] uint hParent, [In] tagRECT rDst);

        /// <summary>
        /// Calls made through the class type land here. Calls made through an IScreenControl
        /// reference reach the explicit implementation further down instead, even though the
        /// signature is the same.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(30)]
        public virtual extern void SetVideoRect([In] tagRECT lpRect);

        /// <summary>
        /// The path is marshaled as a BSTR, and the result comes back as a DISC_TYPE enum value.
        /// </summary>
        [DispId(36)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern DISC_TYPE DiskType(
            [In, MarshalAs(UnmanagedType.BStr)] string szPath);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(37)]
        public virtual extern void RestoreBookmark();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(38)]
        public virtual extern void ClearBookmark();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(39)]
        public virtual extern void RemoveOverlay();

        /// <summary>
        /// The missing [In] changes nothing here, because a by-value string parameter is marshaled
        /// in-only by default.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(40)]
        public virtual extern void Eject(
            [MarshalAs(UnmanagedType.BStr)] string szDrive);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(41)]
        public virtual extern void RepeatChapter();

        /// <summary>
        /// This and the other Select* calls pass an enum by value, so the native side receives only
        /// its underlying integer.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(52)]
        public virtual extern void SelectAudioOutput(
            [In] SMP_AUDIO_OUTPUT pVal);

        /// <summary>
        /// With no MarshalAs, default COM marshaling turns the bool into a VARIANT_BOOL: -1 for
        /// true and 0 for false.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(53)]
        public virtual extern void DisableAudioSwitching(
            [In] bool pVal);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(54)]
        public virtual extern void SelectHeadphoneType(
            [In] SMP_HEADPHONE_TYPE pVal);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(55)]
        public virtual extern void SelectRoomModeling(
            [In] SMP_ROOM_MODELING pVal);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(56)]
        public virtual extern void SelectEnvironment(
            [In] SMP_AUDIO_ENVIRONMENT pVal);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(57)]
        public virtual extern void SelectLFE(
            [In] SMP_AUDIO_LFE pVal);

        /// <summary>
        /// The double argument is passed unchanged. PlayBackwards below has the same signature.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(64)]
        public virtual extern void PlayForwards(
            [In] double pVal);

        [DispId(65)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void PlayBackwards(
            [In] double pVal);

        [DispId(67)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SelectSPDIF(
            [In] SMP_AUDIO_SPDIF pVal);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(91)]
        public virtual extern void ChangeDirect3DProp([In] int lp3DDevice);

        /// <summary>
        /// The enum is passed by value, so it is in-only even without an [In] attribute.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(92)]
        public virtual extern void SetCompatiblityMode(COMPATIBILITY_MODE_TYPE compatibilityType);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(93)]
        public virtual extern void SelectButton([In] uint button);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(94)]
        public virtual extern void ActivateButton();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(95)]
        public virtual extern void SelectAndActivateButton([In] uint button);

        /// <summary>
        /// The returned array is built by the interop marshaler from native data, so its length is
        /// set by the native object, not by the caller.
        /// </summary>
        [DispId(97)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern double[] GetSpeeds();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(99)]
        public virtual extern void SaveBookmark();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(101)]
        public virtual extern void ReConnectVideo([In] bool isPrimaryMonitor);

        /// <summary>
        /// The result is a runtime callable wrapper around the native Bookmarks interface. It holds
        /// a COM reference until it is collected or released with Marshal.ReleaseComObject.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(103)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern Bookmarks GetBookmarks();

        /// <summary>
        /// The return is aliased to OLE_HANDLE, so the int is a handle value rather than a count or
        /// status. The meaning of the fileType and dataFormat numbers is not defined here.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: ComAliasName("stdole.OLE_HANDLE")]
        [DispId(104)]
        public virtual extern int CaptureScreen([In] int fileType, [In] int dataFormat);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(105)]
        public virtual extern void ReleaseDirect3DProp();

        /// <summary>
        /// The uint argument selects which entry to query. GetAudioState and GetSubpictureState
        /// below return a bool that default marshaling reads from a VARIANT_BOOL.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(114)]
        public virtual extern int GetAudioLanguageID([In] uint newVal);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(115)]
        public virtual extern int GetSubpictureLanguageID([In] uint newVal);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(116)]
        public virtual extern bool GetAudioState([In] uint newVal);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(117)]
        public virtual extern bool GetSubpictureState([In] uint newVal);

        /// <summary>
        /// Both out parameters are written by the native call, so the caller's variables are
        /// overwritten and need no initial value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(118)]
        public virtual extern void GetVideoNativeSize(
            out int width, out int height);

        /// <summary>
        /// The members from here on declare no DispId attribute. This one returns a BSTR that the
        /// runtime converts to a managed string.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetAudioRenderName([In] int index);

        /// <summary>
        /// The raw int result is returned without conversion; how it encodes the capability is
        /// decided natively.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int GetAudioCapabilities(
            [In] SMP_AUDIO_DECODER_CAPABILITY capability);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int GetDecodeFormatOutput(
            [In] SMP_AUDIO_DECODER_FORMAT audioFormat);

        /// <summary>
        /// The program or playlist index goes in as an int, and the count comes back as an int.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int TotalEntryPointsInProgram([In] int inProgram);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int TotalEntryPointsInPlaylist([In] int inPlaylist);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetVRProgramName([In] int inProgram);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetVRPlaylistName([In] int inPlaylist);

        /// <summary>
        /// Playback targets are chosen by integer index. The entry-point variants add a second
        /// index within that program or playlist.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void PlayProgram([In] int inProgram);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void PlayEntryPointInProgram(
            [In] int inProgram, [In] int inEntryPoint);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void PlayPlaylist([In] int inPlaylist);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void PlayEntryPointInPlaylist(
            [In] int inPlaylist, [In] int inEntryPoint);

        /// <summary>
        /// The result arrives as a COM interface wrapper, so its lifetime follows the same
        /// reference rules as GetBookmarks.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern BDAVDirectory SelectDirectory([In] uint index);

        /// <summary>
        /// This explicit implementation serves only IScreenControl callers and cannot be called on
        /// the class type without a cast to that interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IScreenControl.SetVideoRect([In] tagRECT lpRect);

        /// <summary>
        /// tagRECT comes back by value, so editing the returned struct does not move the video.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern tagRECT GetVideoRect();

        /// <summary>
        /// The bitmap handle is passed as a 32-bit int aliased to OLE_HANDLE.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SetBitmap([In, ComAliasName("stdole.OLE_HANDLE")] int hBitmap);

        /// <summary>
        /// Top comes before left, so SetPosition(10, 20) puts the overlay 10 down and 20 across.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SetPosition([In] int nTop, [In] int nLeft);
    }
}
