/*
 * Declares the managed view of a COM player object, so .NET code can both command it and subscribe
 * to it. ISonicTexturePlayer lists every method and property the object exposes.
 * SonicTexturePlayer joins those members with the player's events, so one reference does both
 * jobs. None of these members has a managed body: calls go straight to the native object. The
 * argument types and marshalling attributes declared here therefore decide exactly what the native
 * side receives.
 */
namespace BelleNex {

using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

// Written in tlbimp's style from what SonicTexturePlayerClass and the callers (014, 028, 031) use.
// The IID is not in the recovered sources: the Guid below is a placeholder.
[ComImport, Guid("5B0E0F2A-3C51-4C7E-9D0B-6E3B2D7A1F01"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
public interface ISonicTexturePlayer {
    /// <summary>
    /// ISonicTexturePlayer has no InterfaceType attribute, so it is treated as dual. Early-bound
    /// calls reach each member by its position in the vtable, after IDispatch's slots. Moving,
    /// inserting or deleting a member shifts every later slot, and calls then land on the wrong
    /// native method. DispIds matter only for late-bound IDispatch calls, and gaps in their
    /// numbering (19, 22, 23 and so on) take no slot.
    /// </summary>
    [DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
    void Play();
    [DispId(3), MethodImpl(MethodImplOptions.InternalCall)]
    void Stop();
    [DispId(4), MethodImpl(MethodImplOptions.InternalCall)]
    void FF();
    [DispId(5), MethodImpl(MethodImplOptions.InternalCall)]
    void RR();
    [DispId(6), MethodImpl(MethodImplOptions.InternalCall)]
    void Init();
    [DispId(7), MethodImpl(MethodImplOptions.InternalCall)]
    void NextPGS();
    [DispId(8), MethodImpl(MethodImplOptions.InternalCall)]
    void PrevPGS();
    [DispId(9), MethodImpl(MethodImplOptions.InternalCall)]
    void Pause();
    [DispId(10), MethodImpl(MethodImplOptions.InternalCall)]
    void PlayMovie([In] ushort usTitle, [In] ushort usChapter);
    [DispId(11), MethodImpl(MethodImplOptions.InternalCall)]
    void Up();
    [DispId(12), MethodImpl(MethodImplOptions.InternalCall)]
    void Down();
    [DispId(13), MethodImpl(MethodImplOptions.InternalCall)]
    void left();
    [DispId(14), MethodImpl(MethodImplOptions.InternalCall)]
    void right();
    [DispId(15), MethodImpl(MethodImplOptions.InternalCall)]
    void Enter();
    [DispId(16), MethodImpl(MethodImplOptions.InternalCall)]
    void Mute();
    [DispId(17), MethodImpl(MethodImplOptions.InternalCall)]
    void VolumeUp();
    [DispId(18), MethodImpl(MethodImplOptions.InternalCall)]
    void VolumeDown();
    [DispId(20), MethodImpl(MethodImplOptions.InternalCall)]
    void Menu([In] int MenuID);
    [DispId(21), MethodImpl(MethodImplOptions.InternalCall)]
    void Resume();
    [DispId(24), MethodImpl(MethodImplOptions.InternalCall)]
    void NextAngle();
    [DispId(25), MethodImpl(MethodImplOptions.InternalCall)]
    void NextAudio();
    [DispId(26), MethodImpl(MethodImplOptions.InternalCall)]
    void NextSubpicture();
    [DispId(27), MethodImpl(MethodImplOptions.InternalCall)]
    void SetDirect3DProp([In] int lp3DDevice);
    [DispId(28), MethodImpl(MethodImplOptions.InternalCall)]
    void OverlaySurface([In] uint lpSurface, [In] uint dwColorKey, [In] RECTF rSrc, [In] float fDiffuse);
    [DispId(29), MethodImpl(MethodImplOptions.InternalCall)]
    void Window([In] uint hParent, [In] tagRECT rDst);
    [DispId(30), MethodImpl(MethodImplOptions.InternalCall)]
    void SetVideoRect([In] tagRECT lpRect);
    [DispId(36), MethodImpl(MethodImplOptions.InternalCall)]
    DISC_TYPE DiskType([In, MarshalAs(UnmanagedType.BStr)] string szPath);
    [DispId(37), MethodImpl(MethodImplOptions.InternalCall)]
    void RestoreBookmark();
    [DispId(38), MethodImpl(MethodImplOptions.InternalCall)]
    void ClearBookmark();
    [DispId(39), MethodImpl(MethodImplOptions.InternalCall)]
    void RemoveOverlay();
    [DispId(40), MethodImpl(MethodImplOptions.InternalCall)]
    void Eject([MarshalAs(UnmanagedType.BStr)] string szDrive);
    [DispId(41), MethodImpl(MethodImplOptions.InternalCall)]
    void RepeatChapter();
    [DispId(52), MethodImpl(MethodImplOptions.InternalCall)]
    void SelectAudioOutput([In] SMP_AUDIO_OUTPUT pVal);
    [DispId(53), MethodImpl(MethodImplOptions.InternalCall)]
    void DisableAudioSwitching([In] bool pVal);
    [DispId(54), MethodImpl(MethodImplOptions.InternalCall)]
    void SelectHeadphoneType([In] SMP_HEADPHONE_TYPE pVal);
    [DispId(55), MethodImpl(MethodImplOptions.InternalCall)]
    void SelectRoomModeling([In] SMP_ROOM_MODELING pVal);
    [DispId(56), MethodImpl(MethodImplOptions.InternalCall)]
    void SelectEnvironment([In] SMP_AUDIO_ENVIRONMENT pVal);
    [DispId(57), MethodImpl(MethodImplOptions.InternalCall)]
    void SelectLFE([In] SMP_AUDIO_LFE pVal);
    [DispId(64), MethodImpl(MethodImplOptions.InternalCall)]
    void PlayForwards([In] double pVal);
    [DispId(65), MethodImpl(MethodImplOptions.InternalCall)]
    void PlayBackwards([In] double pVal);
    [DispId(67), MethodImpl(MethodImplOptions.InternalCall)]
    void SelectSPDIF([In] SMP_AUDIO_SPDIF pVal);
    [DispId(91), MethodImpl(MethodImplOptions.InternalCall)]
    void ChangeDirect3DProp([In] int lp3DDevice);
    [DispId(92), MethodImpl(MethodImplOptions.InternalCall)]
    void SetCompatiblityMode(COMPATIBILITY_MODE_TYPE compatibilityType);
    [DispId(93), MethodImpl(MethodImplOptions.InternalCall)]
    void SelectButton([In] uint button);
    [DispId(94), MethodImpl(MethodImplOptions.InternalCall)]
    void ActivateButton();
    [DispId(95), MethodImpl(MethodImplOptions.InternalCall)]
    void SelectAndActivateButton([In] uint button);
    [DispId(97), MethodImpl(MethodImplOptions.InternalCall)]
    double[] GetSpeeds();
    [DispId(99), MethodImpl(MethodImplOptions.InternalCall)]
    void SaveBookmark();
    [DispId(101), MethodImpl(MethodImplOptions.InternalCall)]
    void ReConnectVideo([In] bool isPrimaryMonitor);
    [DispId(103), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)]
    Bookmarks GetBookmarks();
    [DispId(104), MethodImpl(MethodImplOptions.InternalCall)] [return: ComAliasName("stdole.OLE_HANDLE")]
    int CaptureScreen([In] int fileType, [In] int dataFormat);
    [DispId(105), MethodImpl(MethodImplOptions.InternalCall)]
    void ReleaseDirect3DProp();
    [DispId(114), MethodImpl(MethodImplOptions.InternalCall)]
    int GetAudioLanguageID([In] uint newVal);
    [DispId(115), MethodImpl(MethodImplOptions.InternalCall)]
    int GetSubpictureLanguageID([In] uint newVal);
    [DispId(116), MethodImpl(MethodImplOptions.InternalCall)]
    bool GetAudioState([In] uint newVal);
    [DispId(117), MethodImpl(MethodImplOptions.InternalCall)]
    bool GetSubpictureState([In] uint newVal);
    [DispId(118), MethodImpl(MethodImplOptions.InternalCall)]
    void GetVideoNativeSize(out int width, out int height);
    [MethodImpl(MethodImplOptions.InternalCall)]
    int TotalEntryPointsInProgram([In] int inProgram);
    [MethodImpl(MethodImplOptions.InternalCall)]
    int TotalEntryPointsInPlaylist([In] int inPlaylist);
    [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)]
    string GetVRProgramName([In] int inProgram);
    [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)]
    string GetVRPlaylistName([In] int inPlaylist);
    [MethodImpl(MethodImplOptions.InternalCall)]
    void PlayProgram([In] int inProgram);
    [MethodImpl(MethodImplOptions.InternalCall)]
    void PlayEntryPointInProgram([In] int inProgram, [In] int inEntryPoint);
    [MethodImpl(MethodImplOptions.InternalCall)]
    void PlayPlaylist([In] int inPlaylist);
    [MethodImpl(MethodImplOptions.InternalCall)]
    void PlayEntryPointInPlaylist([In] int inPlaylist, [In] int inEntryPoint);
    /// <summary>
    /// Each property accessor also occupies a vtable slot in declaration order. Adding or removing
    /// a get or set therefore moves every member declared after it.
    /// </summary>
    int Angle { get; set; }
    int Audio { get; set; }
    int AudioLanguage { get; set; }
    /// <summary>
    /// Write-only: only a setter slot exists, so the value cannot be read back through this
    /// interface.
    /// </summary>
    string BookmarkFile { [param: MarshalAs(UnmanagedType.BStr)] set; }
    int Chapter { get; }
    bool ClosedCaption { set; }
    DVDAudioAttributes CurrentAudioAttributes { get; }
    uint CurrentVCDAudioChannel { get; set; }
    bool DolbyDigitalExActive { get; set; }
    bool DolbyPL2Active { get; set; }
    bool DolbyPLActive { get; set; }
    AUDIO_DECODER_DVS_MODE DolbyVirtualSpeakerActive { get; set; }
    bool DTS9624Active { get; set; }
    bool DTSESActive { get; set; }
    int Duration { get; }
    bool IsMute { get; set; }
    bool KeyboardSupport { set; }
    int MediaPosition { get; set; }
    uint Monitor { set; }
    bool MouseSupport { set; }
    int ParentalLevel { set; }
    /// <summary>
    /// Both directions marshal as BSTR: the getter's result is converted into a managed string, and
    /// the setter's value is converted into a BSTR for the call.
    /// </summary>
    string Path { [return: MarshalAs(UnmanagedType.BStr)] get; [param: MarshalAs(UnmanagedType.BStr)] set; }
    PICTURE_CONTROL PictureControl { get; set; }
    string Rating { [return: MarshalAs(UnmanagedType.BStr)] get; }
    int SubpictureLanguage { get; set; }
    int SubPictures { get; set; }
    bool SubpictureState { get; set; }
    int Title { get; }
    string TitleName { [return: MarshalAs(UnmanagedType.BStr)] get; }
    int TotalNumAngle { get; }
    int TotalNumAudio { get; }
    int TotalNumSubpicture { get; }
    uint Volume { get; set; }
}

/// <summary>
/// SonicTexturePlayer shares ISonicTexturePlayer's Guid, so it names the same native interface. The
/// CoClass attribute makes `new SonicTexturePlayer()` create a SonicTexturePlayerClass. Inheriting
/// ISonicTexturePlayerEvents_Event exposes the player's callbacks as .NET events on the same
/// reference.
/// </summary>
[ComImport, Guid("5B0E0F2A-3C51-4C7E-9D0B-6E3B2D7A1F01"), CoClass(typeof(SonicTexturePlayerClass))]
public interface SonicTexturePlayer : ISonicTexturePlayer, ISonicTexturePlayerEvents_Event {
}

}
