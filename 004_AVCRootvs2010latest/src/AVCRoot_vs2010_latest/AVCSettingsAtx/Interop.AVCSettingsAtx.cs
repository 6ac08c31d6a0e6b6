/*
 * Declares two COM interfaces by which managed code drives native components: one takes device,
 * transcoding and audio/video profile settings and reads them back, the other handles folder
 * creation and busy and temporary-folder state. Neither interface has a managed body, so every
 * call goes through the runtime's COM interop stubs to the native object. Strings cross as BSTRs
 * and flags mostly as plain ints.
 */
namespace AVCSettingsAtx {
    /// <summary>
    /// The TypeLibType value 4160 is FDual plus FDispatchable (0x1000 + 0x40). With no
    /// InterfaceType attribute the interface defaults to dual, so the order of the methods below
    /// must match the native vtable, and the DispIds must match late-bound callers.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4160)))]
    [System.Runtime.InteropServices.GuidAttribute("C6A2FD61-E644-4D41-9D4B-B0F1418DB533")]
    public interface ISettingsActiveX {

        /// <summary>
        /// Without PreserveSig, a failing HRESULT from any method here is thrown as an exception
        /// instead of being returned.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetMode([System.Runtime.InteropServices.In()] int lMode);

        /// <summary>
        /// bIsOnline is a 32-bit int rather than bool, so the native side receives exactly the
        /// value passed.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetDeviceInfo([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bszDevID, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bszDevName, [System.Runtime.InteropServices.In()] int bIsOnline);

        [System.Runtime.InteropServices.DispIdAttribute(3)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetTranscoding([System.Runtime.InteropServices.In()] int bTranscoding);

        /// <summary>
        /// Takes twelve values, and GetProfileInfo returns ten of them. bAudioFixed and bVideoFixed
        /// are write-only here because they have no counterpart among GetProfileInfo's outputs.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetProfileInfo([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bszAudioProfileID, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bszAudioPath, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bszAudioPathID, [System.Runtime.InteropServices.In()] int bAudioFixed, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bszVideoProfileID, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bszVideoPath, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bszVideoPathID, [System.Runtime.InteropServices.In()] int bVideoFixed, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bszTemporTargetPath, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bszTemporTargetPathID, [System.Runtime.InteropServices.In()] int lScreenAdaptation, [System.Runtime.InteropServices.In()] int lCompatibility);

        /// <summary>
        /// Each out BSTR is converted to a managed string by the marshaller, which then releases
        /// the native string. A null BSTR arrives as null, so callers must expect null for any path
        /// or ID.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void GetProfileInfo([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] out string bszAudioProfileID, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] out string bszAudioPath, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] out string bszAudioPathID, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] out string bszVideoProfileID, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] out string bszVideoPath, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] out string bszVideoPathID, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] out string bszTemporTargetPath, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] out string bszTemporTargetPathID, out int lScreenAdaptation, out int lCompatibility);

        /// <summary>
        /// Takes no arguments, so whatever it acts on is the state left by earlier Set calls on the
        /// same object.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Run();

        /// <summary>
        /// Takes an online flag as an int, like SetDeviceInfo's bIsOnline, but without the device
        /// ID and name.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void IsCurrentDevOnline([System.Runtime.InteropServices.In()] int bOnline);
    }
}

namespace AVCSettingsAtx {
    /// <summary>
    /// Uses the same dual, dispatchable flags as ISettingsActiveX, so vtable order and DispIds bind
    /// here too.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("E2EE2809-B3B2-441C-BEAE-CF859233FCEB")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4160)))]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface IShellFolderTree {

        /// <summary>
        /// All three arguments are input BSTRs, so even bszExisted and bszReadOnly go in as strings
        /// and not as flags.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void NewFolder([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bszNewFolder, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bszExisted, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bszReadOnly);

        /// <summary>
        /// The int return value maps to the native method's [out, retval] parameter, and the
        /// HRESULT is consumed by the interop stub.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int IsBusying();

        /// <summary>
        /// Unlike the int flags elsewhere, bTemp is a managed bool, which marshals by default as a
        /// four-byte Win32 BOOL (non-zero meaning true).
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void IsTempFolder([System.Runtime.InteropServices.In()] bool bTemp);
    }
}
