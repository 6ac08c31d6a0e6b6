/*
 * Declares the callback interface through which a COM source raises player notifications, plus a
 * delegate that matches one of them. The interface is IDispatch-only, so the source calls each
 * method by DispId through Invoke. The DispIds, not the declaration order, must match what the
 * source fires: reordering members is harmless, but renumbering one stops that event reaching the
 * sink. A managed sink must implement every member, since an interface implementation cannot omit
 * any.
 */
using System.Runtime.InteropServices;

namespace AudioPlayerLib
{
    /// <summary>
    /// 0x1000 is TypeLibTypeFlags.FDispatchable alone, so unlike the player interface this one has
    /// no dual or vtable binding.
    /// </summary>
    [ComImport]
    [Guid("AB82BC31-0ABE-44AB-8780-67CA98948B0B")]
    [TypeLibType(0x1000)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ISonicAudioPlayerEvents
    {
        /// <summary>
        /// PreserveSig keeps each signature as written rather than treating it as an
        /// HRESULT-returning form.
        /// </summary>
        [PreserveSig, DispId(0x1389)]
        void OpenStateChange([In] int NewState);
        [PreserveSig, DispId(0x13ed)]
        void PlayStateChange([In] int NewState);
        [PreserveSig, DispId(0x13ee)]
        void AudioLanguageChange([In] int LangID);
        /// <summary>
        /// DispIds are not in declaration order (0x1389, 0x13ed, 0x13ee, then 0x138a); only
        /// uniqueness and the match with the source matter, so a new member needs an unused DispId.
        /// </summary>
        [PreserveSig, DispId(0x138a)]
        void StatusChange();
        [DispId(0x14b5), PreserveSig]
        void ScriptCommand([In, MarshalAs(UnmanagedType.BStr)] string scType, [In, MarshalAs(UnmanagedType.BStr)] string Param);
        [DispId(0x151b), PreserveSig]
        void NewStream();
        [DispId(0x1519), PreserveSig]
        void Disconnect([In] int Result);
        /// <summary>
        /// The bool argument arrives through IDispatch as a VARIANT_BOOL and is converted to a
        /// managed true or false before the method runs.
        /// </summary>
        [DispId(0x151a), PreserveSig]
        void Buffering([In] bool Start);
        [PreserveSig, DispId(0x157d)]
        void Error();
        [PreserveSig, DispId(0x15e1)]
        void Warning([In] int WarningType, [In] int Param, [In, MarshalAs(UnmanagedType.BStr)] string Description);
        [PreserveSig, DispId(0x1451)]
        void EndOfStream([In] int Result);
        /// <summary>
        /// Positions arrive as doubles, unlike the int MediaPosition property of the player
        /// interface, so a handler comparing the two must convert between them.
        /// </summary>
        [DispId(0x1452), PreserveSig]
        void PositionChange([In] double oldPosition, [In] double newPosition);
        [PreserveSig, DispId(0x1453)]
        void MarkerHit([In] int MarkerNum);
        [DispId(0x1454), PreserveSig]
        void DurationUnitChange([In] int NewDurationUnit);
        [DispId(0x1645), PreserveSig]
        void CdromMediaChange([In] int CdromNum);
        /// <summary>
        /// The playlist arrives as a raw IDispatch object rather than a typed interface, so a
        /// handler must cast it or use late binding before reading it.
        /// </summary>
        [PreserveSig, DispId(0x16a9)]
        void PlaylistChange([In, MarshalAs(UnmanagedType.IDispatch)] object PlayList, [In] WMPPlaylistChangeEventType change);
        [PreserveSig, DispId(0x16ac)]
        void CurrentPlaylistChange([In] WMPPlaylistChangeEventType change);
        [DispId(0x16ad), PreserveSig]
        void CurrentPlaylistItemAvailable([In, MarshalAs(UnmanagedType.BStr)] string bstrItemName);
        [PreserveSig, DispId(0x16aa)]
        void MediaChange([In, MarshalAs(UnmanagedType.IDispatch)] object Item);
        [PreserveSig, DispId(0x16ab)]
        void CurrentMediaItemAvailable([In, MarshalAs(UnmanagedType.BStr)] string bstrItemName);
        [PreserveSig, DispId(0x16ae)]
        void CurrentItemChange([In, MarshalAs(UnmanagedType.IDispatch)] object pdispMedia);
        [PreserveSig, DispId(0x16af)]
        void MediaCollectionChange();
        [DispId(0x16b0), PreserveSig]
        void MediaCollectionAttributeStringAdded([In, MarshalAs(UnmanagedType.BStr)] string bstrAttribName, [MarshalAs(UnmanagedType.BStr), In] string bstrAttribVal);
        [DispId(0x16b1), PreserveSig]
        void MediaCollectionAttributeStringRemoved([In, MarshalAs(UnmanagedType.BStr)] string bstrAttribName, [In, MarshalAs(UnmanagedType.BStr)] string bstrAttribVal);
        /// <summary>
        /// This event carries both the old and the new attribute value, whereas the added and
        /// removed events above carry only one.
        /// </summary>
        [DispId(0x16bc), PreserveSig]
        void MediaCollectionAttributeStringChanged([In, MarshalAs(UnmanagedType.BStr)] string bstrAttribName, [MarshalAs(UnmanagedType.BStr), In] string bstrOldAttribVal, [MarshalAs(UnmanagedType.BStr), In] string bstrNewAttribVal);
        [DispId(0x16b2), PreserveSig]
        void PlaylistCollectionChange();
        [DispId(0x16b3), PreserveSig]
        void PlaylistCollectionPlaylistAdded([In, MarshalAs(UnmanagedType.BStr)] string bstrPlaylistName);
        [PreserveSig, DispId(0x16b4)]
        void PlaylistCollectionPlaylistRemoved([In, MarshalAs(UnmanagedType.BStr)] string bstrPlaylistName);
        [DispId(0x16ba), PreserveSig]
        void PlaylistCollectionPlaylistSetAsDeleted([In, MarshalAs(UnmanagedType.BStr)] string bstrPlaylistName, [In] bool varfIsDeleted);
        [DispId(0x16bb), PreserveSig]
        void ModeChange([In, MarshalAs(UnmanagedType.BStr)] string ModeName, [In] bool NewValue);
        [PreserveSig, DispId(0x16bd)]
        void MediaError([In, MarshalAs(UnmanagedType.IDispatch)] object pMediaObject);
        [PreserveSig, DispId(0x16bf)]
        void OpenPlaylistSwitch([In, MarshalAs(UnmanagedType.IDispatch)] object pItem);
        [PreserveSig, DispId(0x16be)]
        void DomainChange([MarshalAs(UnmanagedType.BStr), In] string strDomain);
        [PreserveSig, DispId(0x1965)]
        void SwitchedToPlayerApplication();
        [PreserveSig, DispId(0x1966)]
        void SwitchedToControl();
        [PreserveSig, DispId(0x1967)]
        void PlayerDockedStateChange();
        [PreserveSig, DispId(0x1968)]
        void PlayerReconnect();
        /// <summary>
        /// Button and shift state arrive as shorts and coordinates as ints; the same parameter
        /// layout repeats in DoubleClick and the mouse events below.
        /// </summary>
        [PreserveSig, DispId(0x1969)]
        void Click([In] short nButton, [In] short nShiftState, [In] int fX, [In] int fY);
        [DispId(0x196a), PreserveSig]
        void DoubleClick([In] short nButton, [In] short nShiftState, [In] int fX, [In] int fY);
        [PreserveSig, DispId(0x196b)]
        void KeyDown([In] short nKeyCode, [In] short nShiftState);
        /// <summary>
        /// Only a single short key value is passed, with no shift state, unlike KeyDown and KeyUp.
        /// </summary>
        [PreserveSig, DispId(0x196c)]
        void KeyPress([In] short nKeyAscii);
        [PreserveSig, DispId(0x196d)]
        void KeyUp([In] short nKeyCode, [In] short nShiftState);
        [DispId(0x196e), PreserveSig]
        void MouseDown([In] short nButton, [In] short nShiftState, [In] int fX, [In] int fY);
        [DispId(0x196f), PreserveSig]
        void MouseMove([In] short nButton, [In] short nShiftState, [In] int fX, [In] int fY);
        [PreserveSig, DispId(0x1970)]
        void MouseUp([In] short nButton, [In] short nShiftState, [In] int fX, [In] int fY);
        /// <summary>
        /// Both time and totalTime arrive as ints, as sent by the source, with no conversion here.
        /// </summary>
        [DispId(0x1971), PreserveSig]
        void TimeEvent([In] int time, [In] int totalTime);
    }
    /// <summary>
    /// ComVisible(false) keeps the delegate out of what COM clients see. Its single int parameter
    /// matches AudioLanguageChange, so a handler of this type can take that event's LangID.
    /// </summary>
    [ComVisible(false)]
    public delegate void ISonicAudioPlayerEvents_AudioLanguageChangeEventHandler([In] int LangID);
}
