/*
 * Declares a COM player interface for managed callers: transport commands, collection and playlist
 * queries, media-library edits, and player settings exposed as properties. The interface has no
 * InterfaceType attribute, so it is treated as dual. Calls therefore bind through vtable slots in
 * declaration order, while each DispId serves late-bound callers. No member has PreserveSig, so a
 * failing HRESULT from any call surfaces as an exception rather than a return code.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace AudioPlayerLib
{

    /// <summary>
    /// 4288 is the TypeLibTypeFlags sum FDual + FNonExtensible + FDispatchable (64 + 128 + 4096),
    /// which matches the dual binding the members rely on.
    /// </summary>
    [ComImport]
    [Guid("CEF56A8B-95B2-496E-B431-E8EE66CA3605")]
    [TypeLibType(4288)]
    public interface ISonicAudioPlayer
    {
        /// <summary>
        /// The argument is passed by reference as an IUnknown in both directions, so the COM side
        /// can read the supplied object and replace it. Callers must pass a variable, and that
        /// variable may hold a different object after the call.
        /// </summary>
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
        void MediaPlayer([In, Out, MarshalAs(UnmanagedType.IUnknown)] ref object pMediaPlayer);
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
        void Play();
        [DispId(3), MethodImpl(MethodImplOptions.InternalCall)]
        void Pause();
        [DispId(4), MethodImpl(MethodImplOptions.InternalCall)]
        void NextTrack();
        [DispId(5), MethodImpl(MethodImplOptions.InternalCall)]
        void PrevTrack();
        [DispId(6), MethodImpl(MethodImplOptions.InternalCall)]
        void Stop();
        [DispId(7), MethodImpl(MethodImplOptions.InternalCall)]
        void FF();
        [DispId(8), MethodImpl(MethodImplOptions.InternalCall)]
        void Rew();
        /// <summary>
        /// The collection getters are declared as ordinary methods with a get_ prefix rather than
        /// as properties. Each takes its name arguments as BSTRs and returns an interface pointer
        /// typed as the named class.
        /// </summary>
        [DispId(9), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        PlayList get_AudioCollection([In, MarshalAs(UnmanagedType.BStr)] string szColName);
        [DispId(10), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        MediaList get_Media([In, MarshalAs(UnmanagedType.BStr)] string pCategory, [In, MarshalAs(UnmanagedType.BStr)] string pColl);
        [DispId(11), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        MediaList get_CDCollection();
        [DispId(12), MethodImpl(MethodImplOptions.InternalCall)]
        void SetMedia([In, MarshalAs(UnmanagedType.Interface)] IWMPMedia lpMedia);
        [DispId(13), MethodImpl(MethodImplOptions.InternalCall)]
        void SetPlaylist([In, MarshalAs(UnmanagedType.BStr)] string szCategory, [In, MarshalAs(UnmanagedType.BStr)] string szPlaylistName);
        /// <summary>
        /// FHidden only hides this member from type browsers; it remains callable through both its
        /// vtable slot and its DispId.
        /// </summary>
        [DispId(14), MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void PlayURL([MarshalAs(UnmanagedType.BStr)] string szUrl);
        [DispId(15), MethodImpl(MethodImplOptions.InternalCall)]
        void PlayCDFrom([MarshalAs(UnmanagedType.Interface)] IWMPMedia szMedia);
        /// <summary>
        /// DispIds here mix hex and decimal. 0x13 is 19, so DispIds 16 to 18 belong to properties
        /// declared further down, and the numbering does not follow vtable order.
        /// </summary>
        [DispId(0x13), MethodImpl(MethodImplOptions.InternalCall)]
        void NewPlaylist([In, MarshalAs(UnmanagedType.BStr)] string szName, [In, MarshalAs(UnmanagedType.Interface)] PlayList pColl);
        [DispId(20), MethodImpl(MethodImplOptions.InternalCall)]
        void FlashDirectories();
        [DispId(0x15), MethodImpl(MethodImplOptions.InternalCall)]
        void PlayCDCollection([In, MarshalAs(UnmanagedType.Interface)] MediaList pMedia);
        [DispId(0x19), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IWMPMedia AddFileToMediaLibrary([In, MarshalAs(UnmanagedType.BStr)] string szFileName);
        [DispId(0x1a), MethodImpl(MethodImplOptions.InternalCall)]
        void AppendTrackToPlayList([In, MarshalAs(UnmanagedType.BStr)] string szName, [In, MarshalAs(UnmanagedType.Interface)] IWMPMedia lpMedia);
        [DispId(0x1b), MethodImpl(MethodImplOptions.InternalCall)]
        void RemoveTrackFromPlayList([In, MarshalAs(UnmanagedType.BStr)] string szName, [In, MarshalAs(UnmanagedType.Interface)] IWMPMedia lpMedia);
        [DispId(0x1c), MethodImpl(MethodImplOptions.InternalCall)]
        void RemoveTrackFromMediaLibrary([In, MarshalAs(UnmanagedType.Interface)] IWMPMedia spMedia);
        [DispId(0x1d), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IWMPMedia NewMedia([In, MarshalAs(UnmanagedType.BStr)] string szFileName);
        /// <summary>
        /// Each read-write property takes two vtable slots, getter then setter, in the order
        /// declared. Inserting or reordering any member shifts every later slot and breaks
        /// early-bound calls.
        /// </summary>
        [DispId(16)]
        int ShuffleMode { [DispId(16), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(16), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        [DispId(17)]
        int RepeatMode { [DispId(17), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(17), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        [DispId(18)]
        int Volume { [DispId(18), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(18), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        [DispId(22)]
        string Drive { [DispId(22), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(22), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(23)]
        IWMPMedia CurrentTrack { [DispId(23), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; [DispId(23), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.Interface)] set; }
        /// <summary>
        /// Only a getter slot is declared, so adding a setter here would change the interface
        /// layout for every member after it.
        /// </summary>
        [DispId(24)]
        string CurrentPositionString { [DispId(24), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(30)]
        string CurrentEffect { [DispId(30), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(30), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(31)]
        string CurrentEffectPreset { [DispId(31), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(31), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(32)]
        int MediaPosition { [DispId(32), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(32), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
        /// <summary>
        /// Read-only like CurrentPositionString; the count is returned as an int.
        /// </summary>
        [DispId(33)]
        int CurrentPlayListCount { [DispId(33), MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// Mute is exchanged as an int rather than a bool, so callers pass and test numeric values.
        /// </summary>
        [DispId(34)]
        int Mute { [DispId(34), MethodImpl(MethodImplOptions.InternalCall)] get; [DispId(34), MethodImpl(MethodImplOptions.InternalCall)] [param: In] set; }
    }
}
