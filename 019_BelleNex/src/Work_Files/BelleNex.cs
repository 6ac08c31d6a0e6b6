/*
 * Declares the managed side of a COM media-playback component: dual dispatch interfaces for disc
 * playback, video thumbnails, windowless overlays and picture control, two creatable coclass
 * wrappers, a float rectangle struct, and enums for render modes, audio outputs and DVD and BDAV
 * stream properties. The interfaces and classes hold no logic; each call goes through the
 * runtime's COM wrapper to the native object named by the Guid attribute. Enums and RECTF cross
 * that boundary as plain integers and a fixed-layout struct, so their numeric values and field
 * order must match what the native side expects. Several enums add alias names that share a value
 * with an earlier member.
 */
namespace BelleNex
{
    using System;
    using System.Collections;    
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Because the interface is ComImport and dual, the declaration order of its members fixes the
    /// vtable slots used by early-bound calls, while the DispId values serve late-bound IDispatch
    /// calls. Reordering members or renumbering ids sends calls to the wrong native entry.
    /// </summary>
    [Guid("B3AB86F1-5573-452C-A34D-A8642FFD9A93"), ComImport, TypeLibType(TypeLibTypeFlags.FDual | 
        TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible)]
    public interface IVCDPlayer : IDVDPlayer
    {        
        /// <summary>
        /// SMP_DVD_MENU's lowest named value is 2, so default(SMP_DVD_MENU), which is 0, names no
        /// member.
        /// </summary>
        [DispId(1)]
        void Menu([In] SMP_DVD_MENU Menu);
        
        [DispId(2)]
        void Resume();
        
        [DispId(3)]
        void SelectUp();
        
        [DispId(4)]
        void SelectDown();
        
        [DispId(5)]
        void SelectLeft();
        
        [DispId(6)]
        void SelectRight();
        
        [DispId(7)]
        void Enter();
        
        [DispId(8)]
        void SelectButton([In] uint button);
        
        [DispId(9)]
        void ActivateButton();
        
        [DispId(10)]
        uint TotalAudio { [DispId(10)] get; }
        
        /// <summary>
        /// MarshalAs Interface hands back the native object as a COM interface pointer, wrapped by
        /// the runtime and typed as DVDAudio.
        /// </summary>
        [DispId(11)]
        [return: MarshalAs(UnmanagedType.Interface)]
        DVDAudio GetAudio([In] uint index);

        
        /// <summary>
        /// The getter and setter share DispId 12, the way COM pairs a property's get and put under
        /// one id. The setter passes the interface pointer inward.
        /// </summary>
        [DispId(12)]
        DVDAudio CurrentAudio
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(12)]
            get;
            [DispId(12)]
            [param: In, MarshalAs(UnmanagedType.Interface)]
            set;
        }

        [DispId(13)]
        uint TotalSubpicture { [DispId(13)] get; }
        
        [DispId(14)]        
        [return: MarshalAs(UnmanagedType.Interface)]
        DVDSubpicture GetSubpicture([In] uint index);
        
        [DispId(15)]        
        DVDSubpicture CurrentSubpicture
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(15)]
            get;
            [DispId(15)]
            [param: In, MarshalAs(UnmanagedType.Interface)]
            set;
        }
        
        [DispId(16)]
        uint TotalAngle { [DispId(16)] get; }
        
        [DispId(17)]
        uint CurrentAngle
        {
            [DispId(17)]
            get;
            [DispId(17)]
            [param: In]
            set;
        }
        
        /// <summary>
        /// In COM interop a bool is marshaled as VARIANT_BOOL by default, not as a 4-byte Win32
        /// BOOL.
        /// </summary>
        [DispId(18)]
        bool ClosedCaption
        {
            [DispId(18)]
            get;
            [DispId(18)]
            [param: In]
            set;
        }
        
        [DispId(19)]
        uint CCOpacity
        {
            [DispId(19)]
            get;
            [DispId(19)]
            [param: In]
            set;
        }
        
        [DispId(20)]
        uint DefaultMenuLanguageID
        {
            [DispId(20)]
            get;
            [DispId(20)]
            [param: In]
            set;
        }
        
        [DispId(21)]
        int ParentalLevel
        {
            [DispId(21)]
            get;
            [DispId(21)]
            [param: In]
            set;
        }
        
        /// <summary>
        /// Both directions marshal the string as a BSTR.
        /// </summary>
        [DispId(22)]
        string ParentalCountry
        {
            
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(22)]
            get;
            [DispId(22)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// Only a setter is declared, so the property is write-only from managed code, and reading
        /// it does not compile.
        /// </summary>
        [DispId(23)]
        string BookmarkFile
        {
            
            [DispId(23)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        [DispId(24)]        
        [return: MarshalAs(UnmanagedType.Interface)]
        DVDBookmarkEnum GetBookmarks();
        
        [DispId(25)]
        void PlayTitle([In] uint title);

        [DispId(26)]
        void PlayChapter([In] uint chapter);
        
        [DispId(27)]
        void RepeatChapter();
        
        [DispId(28)]
        bool IsLastStopPointPresent { [DispId(28)] get; }
        
        [DispId(29)]
        void PlayFromLastStopPoint();
    }
    
    /// <summary>
    /// GetThumbnail takes the path as a BSTR and gives back the handle as a 32-bit int aliased to
    /// stdole.OLE_HANDLE, not as an IntPtr.
    /// </summary>
    [Guid("4CAD618B-4775-482C-91F9-0AFEC50FB646"), ComImport, TypeLibType(TypeLibTypeFlags.FDual | 
        TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible)]
    public interface IVideoThumb
    {        
        [DispId(1)]        
        [return: ComAliasName("stdole.OLE_HANDLE")]
        int GetThumbnail([In, MarshalAs(UnmanagedType.BStr)] string path, [In] int width, [In] int height);
    }
    
    /// <summary>
    /// Because this is a ComImport class, `new RenderlessVideoControlClass()` creates the COM
    /// object registered under this Guid as its CLSID. ClassInterfaceType.None means no class
    /// interface is generated. The extern methods have no managed body; the runtime forwards them
    /// to the native object.
    /// </summary>
    [Guid("64A5237C-7FCC-4D80-AC46-AD763A8E949B"), ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate), 
        ComImport]
    public class RenderlessVideoControlClass : RenderlessVideoControl, IRenderlessVideoControl
    {
        /// <summary>
        /// The monitor handle travels as a 32-bit int aliased to OLE_HANDLE.
        /// </summary>
        [DispId(1)]
        public virtual extern void InitD3DDevice([In] int device, [In, ComAliasName("stdole.OLE_HANDLE")] int monitor);
        
        [DispId(2)]
        public virtual extern void ChangeD3DDevice([In] int device, [In, ComAliasName("stdole.OLE_HANDLE")] int monitor);
    }
    
    /// <summary>
    /// Its DispIds start at 2 and no member uses id 1. Dispatch looks ids up by value, so the gap
    /// has no effect on calls.
    /// </summary>
    [Guid("D582C285-B5B4-4C6E-AB8E-06641717C774"), ComImport, TypeLibType(TypeLibTypeFlags.FDual | 
        TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible)]
    public interface IWindowlessVideoControl
    {        
        /// <summary>
        /// rSrc is passed by value with RECTF's fixed layout.
        /// </summary>
        [DispId(2)]
        void OverlaySurface([In] uint lpSurface, [In] 
            uint dwColorKey, [In] RECTF rSrc, [In] float fDiffuse);
        
        [DispId(3)]
        void RemoveOverlay();
    }
    
    /// <summary>
    /// Each value is a distinct bit, from 1 to 32. The enum has no [Flags] attribute, so ToString
    /// on a combined value prints a number: eContrast | eHue is 5 and prints "5".
    /// </summary>
    public enum PICTURE_CONTROL_FLAG
    {        
        eContrast = 1,
        
        eBrightness = 2,
        
        eHue = 4,
        
        eSaturation = 8,
        
        eGamma = 16,
        
        eColorEnabled = 32,
    }
    
    /// <summary>
    /// Sequential layout with Pack=4 and four 4-byte floats gives 16 bytes with no padding. The
    /// field order left, top, right, bottom is the native order and must not change.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=4)]
    public struct RECTF
    {
        public float left;
        
        public float top;
        
        public float right;
        
        public float bottom;
    }
    
    public enum RENDER_MODE
    {        
        Default = 0,
        
        OverlayMixer = 1,
        
        Windowed = 2,
        
        WindowLess = 3,
        
        RenderLess = 4,
        
        HDRenderer = 5,
        /// <summary>
        /// These two names equal RenderLess (4). Enum.ToString on the value 4 may return any of the
        /// three names, so code that compares names breaks while code that compares values does
        /// not.
        /// </summary>
        RENDER_MODE_VMR9 = RenderLess,
        Direct3D_V9_VMR9 = RenderLess,
    }
    
    public enum ROOM_MODELING
    {        
        CLOSE_SPEAKER = 0,
        
        SMALL_ROOM = 1,
        
        LARGE_ROOM = 2,
        
        THEATER = 3,
    }
    
    /// <summary>
    /// DefaultMember("Item"), together with Item's DispId 0, makes Item the default value member.
    /// IEnumerable lets managed code walk the collection with foreach.
    /// </summary>
    [Guid("1BEBAD48-5032-4E1C-9F05-AC45D08FADDD"), ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate), 
        ComImport, DefaultMember("Item")]
    public class SlideTransitionEnumClass : SlideTransitionEnum, ISlideTransitionEnum, IEnumerable
    {
        /// <summary>
        /// DispId -4 is DISPID_NEWENUM. TypeLibFunc flag 1 is FRestricted, which hides the member
        /// from scripting clients. The custom marshaler turns the native IEnumVARIANT into an
        /// IEnumerator.
        /// </summary>
        [DispId(-4), TypeLibFunc((short) 1)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public virtual extern IEnumerator GetEnumerator();
        
        /// <summary>
        /// UnmanagedType.Struct on an object marshals it as a VARIANT, so both the index and the
        /// result travel as VARIANTs.
        /// </summary>
        [DispId(0)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object Item([In, MarshalAs(UnmanagedType.Struct)] object index);
    }

    
    /// <summary>
    /// The value counts quarter turns: value × 90 gives degrees, so kgRotate270 = 3 means 3 × 90 =
    /// 270.
    /// </summary>
    public enum SLIDE_ROTATION
    {        
        kgNoRotation = 0,
        
        kgRotate90 = 1,
        
        kgRotate180 = 2,
        
        kgRotate270 = 3,
    }
    
    /// <summary>
    /// Each primary member is a single bit, from 0x1 up to 0x200, so outputs can be combined by OR
    /// on the underlying int.
    /// </summary>
    public enum SMP_AUDIO_OUTPUT
    {        
        TWO_CHANNEL_STEREO = 1,
        
        TWO_CHANNEL_SUBWOOFER = 2,
        
        FOUR_SPEAKER = 4,
        
        FOUR_SPEAKER_SUBWOOFER = 8,
        
        DIGITAL_S_PDIF = 0x10,
        
        SIX_SPEAKER = 0x20,
        
        TWO_PROLOGIC = 0x40,  
        
        HEADPHONES = 0x80,  
        
        EIGHT_SPEAKER = 0x100,
        
        USE_SYSTEM_AUDIO_SETTINGS = 0x200,
        /// <summary>
        /// The aliases below reuse the primary bits. ToString on a shared value may report any of
        /// the names that carry it.
        /// </summary>
        SMP_AUDIO_OUTPUT_STEREO = TWO_CHANNEL_STEREO,
        SMP_AUDIOOUTPUT_SPEAKER_2 = TWO_CHANNEL_STEREO,
        AUDIO_OUTPUT_2CH_PCM = TWO_CHANNEL_STEREO,
        SMP_AUDIO_OUTPUT_STEREO_LFE = TWO_CHANNEL_SUBWOOFER,
        SMP_AUDIO_OUTPUT_QUAD = FOUR_SPEAKER,
        SMP_AUDIOOUTPUT_SPEAKER_4 = FOUR_SPEAKER,
        SMP_AUDIO_OUTPUT_QUAD_LFE = FOUR_SPEAKER_SUBWOOFER,
        AUDIO_OUTPUT_41CH_PCM = FOUR_SPEAKER_SUBWOOFER,
        SMP_AUDIO_OUTPUT_SPDIF = DIGITAL_S_PDIF,
        SMP_AUDIOOUTPUT_SPDIF = DIGITAL_S_PDIF,
        AUDIO_OUTPUT_SPDIF = DIGITAL_S_PDIF,
        SMP_AUDIO_OUTPUT_5PT1_CHANNEL = SIX_SPEAKER,
        SMP_AUDIOOUTPUT_SPEAKER_51 = SIX_SPEAKER,
        AUDIO_OUTPUT_6CH_PCM = SIX_SPEAKER,
        SMP_AUDIO_OUTPUT_PHONE = HEADPHONES,
        SMP_AUDIOOUTPUT_HEADPHONE = HEADPHONES,
        SMP_AUDIO_OUTPUT_7PT1_CHANNEL = EIGHT_SPEAKER,
        SMP_AUDIOOUTPUT_SPEAKER_71 = EIGHT_SPEAKER,
        AUDIO_OUTPUT_AUDIOTOOLS = USE_SYSTEM_AUDIO_SETTINGS,
        /// <summary>
        /// These four bits, 0x400 to 0x2000, have no primary name and exist only under these names.
        /// </summary>
        SMP_AUDIO_OUTPUT_RSP = 0x400,
        SMP_AUDIOOUTPUT_SPEAKER_61 = 0x800,
        SMP_AUDIO_OUTPUT_SPDIF_ANALOG = 0x1000,
        AUDIO_OUTPUT_DTS_DECODE = 0x2000,
    }
    
    /// <summary>
    /// Values 1 to 8 are the channel count itself. 0 is reserved and 0xff means unknown, so only 1
    /// to 8 can be used as a count.
    /// </summary>
    public enum SMP_BDAV_AudioChannels
    {        
        SMP_BDAV_AudioChannels_reserved = 0,
        
        SMP_BDAV_AudioChannels_1 = 1,
        
        SMP_BDAV_AudioChannels_2 = 2,
        
        SMP_BDAV_AudioChannels_3 = 3,
        
        SMP_BDAV_AudioChannels_4 = 4,
        
        SMP_BDAV_AudioChannels_5 = 5,
        
        SMP_BDAV_AudioChannels_6 = 6,
        
        SMP_BDAV_AudioChannels_7 = 7,
        
        SMP_BDAV_AudioChannels_8 = 8,
        
        SMP_BDAV_AudioChannels_Unknown = 0xff,
    }
    
    /// <summary>
    /// Values 7 to 12 are unnamed, and NoInfo is 15.
    /// </summary>
    public enum SMP_BDAV_AudioPresentationType
    {        
        SMP_BDAV_AudioPres_SingleMono = 1,
        
        SMP_BDAV_AudioPres_DualMono = 2,
        
        SMP_BDAV_AudioPres_Stereo = 3,
        
        SMP_BDAV_AudioPres_MultiLingual = 4,
        
        SMP_BDAV_AudioPres_Surround = 5,
        
        SMP_BDAV_AudioPres_MultiChannel = 6,
        
        SMP_BDAV_AudioPres_VisuallyImpaired = 13,
        
        SMP_BDAV_AudioPres_HardOfHearing = 14,
        
        SMP_BDAV_AudioPres_NoInfo = 15,
    }
    
    public enum SMP_BDAV_AudioSamplingFreq
    {        
        SMP_BDAV_AudioSamplingFreq_48KHz = 1,
        
        SMP_BDAV_AudioSamplingFreq_44_1KHz = 2,
        
        SMP_BDAV_AudioSamplingFreq_32KHz = 3,
        
        SMP_BDAV_AudioSamplingFreq_NoInfo = 15,
    }
    
    public enum SMP_BDAV_Clip_Type
    {        
        SMP_BDAV_ClipType_Any = 0,
        
        SMP_BDAV_ClipType_MPEG2_TS = 1,
        
        SMP_BDAV_ClipType_DV = 2,
        
        SMP_BDAV_ClipType_Unknown = 3,
    }
    
    public enum SMP_BDAV_Domain
    {        
        SMP_BDAV_Domain_Stop = 0,
        
        SMP_BDAV_Domain_Playlist = 1,
    }
    
    public enum SMP_BDAV_MapType
    {        
        SMP_BDAV_PlayListMapType_Any = 0,
        
        SMP_BDAV_PlayListMapType_EP_map = 1,
        
        SMP_BDAV_PlayListMapType_TU_map = 2,
    }
    
    /// <summary>
    /// Values 0 to 6 name single mark types. The Begin/End pairs below mark inclusive ranges, not
    /// single types.
    /// </summary>
    public enum SMP_BDAV_MarkType
    {        
        SMP_BDAV_MarkType_Any = 0,
        
        SMP_BDAV_MarkType_PlayListPicture_Stream = 1,
        
        SMP_BDAV_MarkType_PlayListPicture = 2,
        
        SMP_BDAV_MarkType_ResumeMark = 3,
        
        SMP_BDAV_MarkType_BookMark = 4,
        
        SMP_BDAV_MarkType_ChapterMark = 5,
        
        SMP_BDAV_MarkType_SkipStartMark = 6,
        
        /// <summary>
        /// The ranges are inclusive: common playlist marks run from 7 to 0x1f, maker-defined marks
        /// from 0x20 to 0x2f, and clip marks from 0x40 to 0x7f. A value such as 0x25 has no name of
        /// its own, so a test needs &gt;= Begin &amp;&amp; &lt;= End. Values 0x30 to 0x3f fall in
        /// no range.
        /// </summary>
        SMP_BDAV_MarkType_CommonPlayListMark_Begin = 7,
        
        SMP_BDAV_MarkType_CommonPlayListMark_End = 0x1f,
        
        SMP_BDAV_MarkType_MakerDefinedMark_Begin = 0x20,
        
        SMP_BDAV_MarkType_MakerDefinedMark_End = 0x2f,
        
        SMP_BDAV_MarkType_ClipMark_Begin = 0x40,
        
        SMP_BDAV_MarkType_ClipMark_End = 0x7f,
        /// <summary>
        /// This alias equals ChapterMark, which is 5.
        /// </summary>
        SMP_BDAV_MARK_TYPE_ENTRY = SMP_BDAV_MarkType_ChapterMark,
    }
    
    public enum SMP_BDAV_PlayList_Type
    {        
        SMP_BDAV_PlayListType_Any = 0,
        
        SMP_BDAV_PlayListType_Real = 1,
        
        SMP_BDAV_PlayListType_Virtual = 2,
    }
    
    public enum SMP_BDAV_StreamCodingTypes
    {        
        SMP_BDAV_StreamCodingType_MPEG1Video = 1,
        
        SMP_BDAV_StreamCodingType_MPEG2Video = 2,
        
        SMP_BDAV_StreamCodingType_MPEG1Audio = 3,

        SMP_BDAV_StreamCodingType_MPEG2Audio = 4,

        SMP_BDAV_StreamCodingType_13818Private = 5,

        SMP_BDAV_StreamCodingType_SubTitle = 6,

        SMP_BDAV_StreamCodingType_MHEG = 7,

        SMP_BDAV_StreamCodingType_DSM = 8,

        SMP_BDAV_StreamCodingType_H_222_1 = 9,
		
		SMP_BDAV_StreamCodingType_13818_6_A = 0x0a,

		SMP_BDAV_StreamCodingType_13818_6_B = 0x0b,
        
		SMP_BDAV_StreamCodingType_13818_6_C = 0x0c,
        
		SMP_BDAV_StreamCodingType_13818_6_D = 0x0d,

        SMP_BDAV_StreamCodingType_13818_1_Aux = 0x0e,
        
		SMP_BDAV_StreamCodingType_MPEG2AudioAAC = 0x0f,
        
		SMP_BDAV_StreamCodingType_LPCMAudio = 0x80,
        
		SMP_BDAV_StreamCodingType_AC3Audio = 0x81,
        
		SMP_BDAV_StreamCodingType_Tip = 0xc3,
        /// <summary>
        /// The short alias names reuse the coded values, so AC3_AUDIO equals 0x81.
        /// </summary>
        MPEG1_AUDIO = SMP_BDAV_StreamCodingType_MPEG1Audio,
        MPEG2_AUDIO = SMP_BDAV_StreamCodingType_MPEG2Audio,
        AC3_AUDIO = SMP_BDAV_StreamCodingType_AC3Audio,
        LPCM_AUDIO = SMP_BDAV_StreamCodingType_LPCMAudio,
    }
    
    /// <summary>
    /// NoInfo is declared last but holds 1, so declaration order differs from value order, and 0
    /// has no name.
    /// </summary>
    public enum SMP_BDAV_VideoAspectRatio
    {        
        SMP_BDAV_VideoAspectRatio_4_3 = 2,
        
        SMP_BDAV_VideoAspectRatio_16_9 = 3,
        
        SMP_BDAV_VideoAspectRatio_2_21_1 = 4,
        
        SMP_BDAV_VideoAspectRatio_NoInfo = 1,
    }
    
    /// <summary>
    /// Values 6 to 14 have no name, and NoInfo is 15.
    /// </summary>
    public enum SMP_BDAV_VideoFormat
    {        
        SMP_BDAV_VideoFormat_480i = 1,
        
        SMP_BDAV_VideoFormat_576i = 2,
        
        SMP_BDAV_VideoFormat_480p = 3,
        
        SMP_BDAV_VideoFormat_1080i = 4,
        
        SMP_BDAV_VideoFormat_720p = 5,
        
        SMP_BDAV_VideoFormat_NoInfo = 15,
    }
    
    /// <summary>
    /// Underscores stand for the decimal point in names: _29_97 is 29.97 frames per second, with
    /// the value 4.
    /// </summary>
    public enum SMP_BDAV_VideoFrameRate
    {        
        SMP_BDAV_VideoFrameRate_23_976 = 1,
        
        SMP_BDAV_VideoFrameRate_24 = 2,
        
        SMP_BDAV_VideoFrameRate_25 = 3,
        
        SMP_BDAV_VideoFrameRate_29_97 = 4,
        
        SMP_BDAV_VideoFrameRate_30 = 5,
        
        SMP_BDAV_VideoFrameRate_50 = 6,
        
        SMP_BDAV_VideoFrameRate_59_94 = 7,
        
        SMP_BDAV_VideoFrameRate_60 = 8,
        
        SMP_BDAV_VideoFrameRate_NoInfo = 15,
    }
    
    public enum SMP_DVD_AUDIO_APPMODE
    {        
        DVD_AUDIOMODE_NONE = 0,
        
        DVD_AUDIOMODE_KARAOKE = 1,
        
        DVD_AUDIOMODE_SURROUND = 2,
        
        DVD_AUDIOMODE_OTHER = 3,
    }
    
    /// <summary>
    /// Values start at 0, so default(SMP_DVD_AUDIO_FORMAT) is DVD_AUDIOFORMAT_AC3 and not an unset
    /// marker.
    /// </summary>
    public enum SMP_DVD_AUDIO_FORMAT
    {        
        DVD_AUDIOFORMAT_AC3 = 0,
        
        DVD_AUDIOFORMAT_MPEG1 = 1,
        
        DVD_AUDIOFORMAT_MPEG1_DRC = 2,
        
        DVD_AUDIOFORMAT_MPEG2 = 3,
        
        DVD_AUDIOFORMAT_MPEG2_DRC = 4,
        
        DVD_AUDIOFORMAT_LPCM = 5,
        
        DVD_AUDIOFORMAT_DTS = 6,
        
        DVD_AUDIOFORMAT_SDDS = 7,
        
        DVD_AUDIOFORMAT_Other = 8,
    }
    
    public enum SMP_DVD_AUDIO_LANG_EXT
    {        
        DVD_AUD_EXT_NOTSPECIFIED = 0,
        
        DVD_AUD_EXT_CAPTIONS = 1,
        
        DVD_AUD_EXT_VISUALLYIMPAIRED = 2,
        
        DVD_AUD_EXT_DIRECTORCOMMENTS1 = 3,
        
        DVD_AUD_EXT_DIRECTORCOMMENTS2 = 4,
    }
    
    public enum SMP_DVD_DOMAIN
    {        
        DVD_DOMAIN_FIRSTPLAY = 0,
        
        DVD_DOMAIN_VIDEOMANAGERMENU = 1,
        
        DVD_DOMAIN_VIDEOTITLESETMENU = 2,
        
        DVD_DOMAIN_TITLE = 3,
                
		DVD_DOMAIN_STOP = 4,
        /// <summary>
        /// The Dvd* aliases repeat values 1 to 4, so DvdDomain_Stop equals DVD_DOMAIN_STOP, which
        /// is 4.
        /// </summary>
        DvdDomain_TitleMenu = DVD_DOMAIN_VIDEOMANAGERMENU,
        DvdDomain_VideoMenu = DVD_DOMAIN_VIDEOTITLESETMENU,
        DvdDomain_VideoTitle = DVD_DOMAIN_TITLE,
        DvdDomain_Stop = DVD_DOMAIN_STOP,
    }

    /// <summary>
    /// No member has 0 or 1. An uninitialized SMP_DVD_MENU is 0 and matches no name.
    /// </summary>
    public enum SMP_DVD_MENU
    {        
		DVD_MENU_TITLE = 2,
        
        DVD_MENU_ROOT = 3,
        
        DVD_MENU_SUBPICTURE = 4,

        DVD_MENU_AUDIO = 5,
                
        DVD_MENU_ANGLE = 6,

        DVD_MENU_CHAPTER = 7,
    }
    
    public enum SMP_DVD_SUBPICTURE_CODING
    {        
        DVD_SPCODING_RUNLENGTH = 0,
        
        DVD_SPCODING_EXTENDED = 1,
        
        DVD_SPCODING_OTHER = 2,
    }
    
    /// <summary>
    /// Values 4, 8 and 10 to 12 are unnamed, so casting one of them from an int yields a value that
    /// names no member.
    /// </summary>
    public enum SMP_DVD_SUBPICTURE_LANG_EXT
    {        
        DVD_SP_EXT_NOTSPECIFIED = 0,
        
        DVD_SP_EXT_CAPTION_NORMAL = 1,
        
        DVD_SP_EXT_CAPTION_BIG = 2,
         
        DVD_SP_EXT_CAPTION_CHILDREN = 3,

        DVD_SP_EXT_CC_NORMAL = 5,
        
        DVD_SP_EXT_CC_BIG = 6,
        
        DVD_SP_EXT_CC_CHILDREN = 7,
        
        DVD_SP_EXT_FORCED = 9,
        
        DVD_SP_EXT_DIRECTORCOMMENTS_NORMAL = 13,
        
        DVD_SP_EXT_DIRECTORCOMMENTS_BIG = 14,
        
        DVD_SP_EXT_DIRECTORCOMMENTS_CHILDREN = 15,
    }
    
    public enum SMP_DVD_SUBPICTURE_TYPE
    {        
        DVD_SPTYPE_NOTSPECIFIED = 0,
        
        DVD_SPTYPE_LANGUAGE = 1,
        
        DVD_SPTYPE_OTHER = 2,
    }
    
    /// <summary>
    /// Unknown_Media is 0, so a default or uninitialized SMP_MEDIA_TYPE reads as Unknown_Media.
    /// </summary>
    public enum SMP_MEDIA_TYPE
    {        
        Unknown_Media = 0,
        
        VCD = 1,
        
        DVD = 2,
        
        DVDDashVR = 3,
        
        BDAV = 4,
        
        VideoFile = 5,
        
        Slideshow = 6,
        
        AudioFile = 7,
    }

    /// <summary>
    /// Only DispId 3 is declared here. PictureControlFlag takes a single PICTURE_CONTROL_FLAG and
    /// returns a bool marshaled as VARIANT_BOOL.
    /// </summary>
    [Guid("0004EFB7-745D-4E2C-8534-4454575AC568"), ComImport, TypeLibType(TypeLibTypeFlags.FDual | 
        TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FNonExtensible)]
    public interface IVideoObject
    {
        [DispId(3)]
        bool PictureControlFlag([In] PICTURE_CONTROL_FLAG flag);
    }
}    
