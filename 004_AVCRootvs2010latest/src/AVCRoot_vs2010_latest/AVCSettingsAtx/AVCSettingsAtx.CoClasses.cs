// The device browser and device profile servers of the AVCSettingsAtx type library, as AVCSettingService (026) calls them,
// written in tlbimp's style. Their IIDs/CLSIDs and DispIds are not in the recovered sources: name-derived placeholders
// (README), to be replaced by the type library's own on Windows. Programs here use the stand-in in stubs/AVCSettingsAtx.
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace AVCSettingsAtx {
    /// <summary>
    /// Declared without an InterfaceType attribute, so interop treats it as dual and early-bound
    /// calls go through vtable slots in declaration order. Keep the four members in this order,
    /// matching DispIds 1 to 4, or calls reach the wrong method. A failing HRESULT from any member
    /// surfaces in the caller as an exception.
    /// </summary>
    [ComImport]
    [Guid("B160F628-AAC9-514A-B8B5-7FE43AC573CB")]
    [TypeLibType((short)4160)]
    public interface IDeviceBrowser {
        /// <summary>
        /// Seven strings and one bool go in, and one string comes back. The marshaler turns each
        /// .NET string into a BSTR for the call and frees it afterwards, so the server must not
        /// keep those BSTRs.
        /// </summary>
        [DispId(1)] [return: MarshalAs(UnmanagedType.BStr)]
        string ShowBrowserDlg([In, MarshalAs(UnmanagedType.BStr)] string bszDeviceID, [In, MarshalAs(UnmanagedType.BStr)] string bszDlgTitle, [In, MarshalAs(UnmanagedType.BStr)] string bszTitle, [In, MarshalAs(UnmanagedType.BStr)] string bszFolder, [In, MarshalAs(UnmanagedType.BStr)] string bszOK, [In, MarshalAs(UnmanagedType.BStr)] string bszCancel, [In, MarshalAs(UnmanagedType.BStr)] string bszReadOnly, [In] bool bCheckReadOnly);
        /// <summary>
        /// The free space comes back as a 32-bit int count of KB, so the largest value it can carry
        /// is 2,147,483,647 KB, about 2 TiB.
        /// </summary>
        [DispId(2)] int GetDiskAvailableSpaceKB([In, MarshalAs(UnmanagedType.BStr)] string bszPath);
        /// <summary>
        /// Takes no arguments, so the ID it returns comes from the server object's own state.
        /// </summary>
        [DispId(3)] [return: MarshalAs(UnmanagedType.BStr)] string GetSelectedPathID();
        [DispId(4)] void CloseBrowserDlg();
    }

    /// <summary>
    /// ComImport with this Guid as CLSID makes `new CDeviceBrowserClass()` create the COM object.
    /// ClassInterface None means no class interface is generated, so callers reach the server
    /// through IDeviceBrowser. The ComSourceInterfaces string lists source interfaces separated by
    /// nulls and ends with a double null.
    /// </summary>
    [ComImport]
    [Guid("27323685-776D-5321-B991-021DF5AFA81E")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ComSourceInterfaces("AVCSettingsAtx._IDeviceBrowserEvents\0\0")]
    [ClassInterface(ClassInterfaceType.None)]
    public class CDeviceBrowserClass : IDeviceBrowser, _IDeviceBrowserEvents_Event {
        /// <summary>
        /// Each extern InternalCall member has no managed body: the runtime forwards the call to
        /// the COM object's matching IDeviceBrowser member. Its signature and marshaling attributes
        /// must therefore stay identical to the interface's.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1)] [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string ShowBrowserDlg([In, MarshalAs(UnmanagedType.BStr)] string bszDeviceID, [In, MarshalAs(UnmanagedType.BStr)] string bszDlgTitle, [In, MarshalAs(UnmanagedType.BStr)] string bszTitle, [In, MarshalAs(UnmanagedType.BStr)] string bszFolder, [In, MarshalAs(UnmanagedType.BStr)] string bszOK, [In, MarshalAs(UnmanagedType.BStr)] string bszCancel, [In, MarshalAs(UnmanagedType.BStr)] string bszReadOnly, [In] bool bCheckReadOnly);
        [MethodImpl(MethodImplOptions.InternalCall)] [DispId(2)]
        public virtual extern int GetDiskAvailableSpaceKB([In, MarshalAs(UnmanagedType.BStr)] string bszPath);
        [MethodImpl(MethodImplOptions.InternalCall)] [DispId(3)] [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetSelectedPathID();
        [MethodImpl(MethodImplOptions.InternalCall)] [DispId(4)]
        public virtual extern void CloseBrowserDlg();
    }

    /// <summary>
    /// Also dual by default, so its 17 members must stay in declaration order, which follows
    /// DispIds 1 to 17.
    /// </summary>
    [ComImport]
    [Guid("51F5207E-C155-5899-BE51-D9F43F31855A")]
    [TypeLibType((short)4160)]
    public interface IDeviceProfile {
        /// <summary>
        /// List and profile getters return object marshaled as a VARIANT. The caller gets whatever
        /// the VARIANT holds, converted to .NET (a SAFEARRAY arrives as a .NET array), and must
        /// cast it.
        /// </summary>
        [DispId(1)] [return: MarshalAs(UnmanagedType.Struct)] object GetVideoTypeList();
        [DispId(2)] [return: MarshalAs(UnmanagedType.Struct)] object GetVideoProfileFrameRate([In, MarshalAs(UnmanagedType.BStr)] string bszVideoType);
        [DispId(3)] [return: MarshalAs(UnmanagedType.Struct)] object GetVideoProfileResolution([In, MarshalAs(UnmanagedType.BStr)] string bszVideoType);
        /// <summary>
        /// Frame rate goes in here as a string, while GetVideoFrameRatebyID returns it as a double.
        /// </summary>
        [DispId(4)] [return: MarshalAs(UnmanagedType.BStr)] string GetVideoProfileName([In, MarshalAs(UnmanagedType.BStr)] string bszVideoType, [In, MarshalAs(UnmanagedType.BStr)] string bszFrameRate, [In, MarshalAs(UnmanagedType.BStr)] string bszResolution);
        [DispId(5)] [return: MarshalAs(UnmanagedType.Struct)] object GetAudioTypeList();
        [DispId(6)] [return: MarshalAs(UnmanagedType.Struct)] object GetAudioProfileBitRate([In, MarshalAs(UnmanagedType.BStr)] string bszAudioType);
        [DispId(7)] [return: MarshalAs(UnmanagedType.Struct)] object GetAudioProfileSample([In, MarshalAs(UnmanagedType.BStr)] string bszAudioType);
        [DispId(8)] [return: MarshalAs(UnmanagedType.Struct)] object GetAudioProfileStereo([In, MarshalAs(UnmanagedType.BStr)] string bszAudioType);
        /// <summary>
        /// Bit rate, sample and stereo go in as ints, the same types that GetAudioBitRatebyID,
        /// GetAudioSamplebyID and GetAudioStereobyID return. Values read by ID can therefore be
        /// passed straight back in.
        /// </summary>
        [DispId(9)] [return: MarshalAs(UnmanagedType.BStr)] string GetAudioProfileName([In, MarshalAs(UnmanagedType.BStr)] string bszAudioType, [In] int lBitRate, [In] int lSample, [In] int lStereo);
        /// <summary>
        /// The byID getters each take a profile ID and return one part of that profile. DispIds 10
        /// to 12 cover video and 13 to 16 cover audio.
        /// </summary>
        [DispId(10)] [return: MarshalAs(UnmanagedType.BStr)] string GetVideoTypebyID([In, MarshalAs(UnmanagedType.BStr)] string bszProfileID);
        [DispId(11)] double GetVideoFrameRatebyID([In, MarshalAs(UnmanagedType.BStr)] string bszProfileID);
        [DispId(12)] [return: MarshalAs(UnmanagedType.BStr)] string GetVideoResolutionbyID([In, MarshalAs(UnmanagedType.BStr)] string bszProfileID);
        [DispId(13)] [return: MarshalAs(UnmanagedType.BStr)] string GetAudioTypebyID([In, MarshalAs(UnmanagedType.BStr)] string bszProfileID);
        [DispId(14)] int GetAudioBitRatebyID([In, MarshalAs(UnmanagedType.BStr)] string bszProfileID);
        [DispId(15)] int GetAudioSamplebyID([In, MarshalAs(UnmanagedType.BStr)] string bszProfileID);
        [DispId(16)] int GetAudioStereobyID([In, MarshalAs(UnmanagedType.BStr)] string bszProfileID);
        /// <summary>
        /// Returns an int, not a bool, passed through as the server gives it.
        /// </summary>
        [DispId(17)] int IsDefaultNTSC();
    }

    /// <summary>
    /// Same construction as CDeviceBrowserClass: `new CDeviceProfileClass()` creates the COM object
    /// by this CLSID, and callers use it through IDeviceProfile.
    /// </summary>
    [ComImport]
    [Guid("5DC3359F-3704-5D1A-9B3A-92017F28E9BC")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ComSourceInterfaces("AVCSettingsAtx._IDeviceProfileEvents\0\0")]
    [ClassInterface(ClassInterfaceType.None)]
    public class CDeviceProfileClass : IDeviceProfile, _IDeviceProfileEvents_Event {
        /// <summary>
        /// Each extern member is forwarded by the runtime to its IDeviceProfile counterpart, so it
        /// must keep that member's exact signature and marshaling.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)] [DispId(1)] [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object GetVideoTypeList();
        [MethodImpl(MethodImplOptions.InternalCall)] [DispId(2)] [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object GetVideoProfileFrameRate([In, MarshalAs(UnmanagedType.BStr)] string bszVideoType);
        [MethodImpl(MethodImplOptions.InternalCall)] [DispId(3)] [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object GetVideoProfileResolution([In, MarshalAs(UnmanagedType.BStr)] string bszVideoType);
        [MethodImpl(MethodImplOptions.InternalCall)] [DispId(4)] [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetVideoProfileName([In, MarshalAs(UnmanagedType.BStr)] string bszVideoType, [In, MarshalAs(UnmanagedType.BStr)] string bszFrameRate, [In, MarshalAs(UnmanagedType.BStr)] string bszResolution);
        [MethodImpl(MethodImplOptions.InternalCall)] [DispId(5)] [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object GetAudioTypeList();
        [MethodImpl(MethodImplOptions.InternalCall)] [DispId(6)] [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object GetAudioProfileBitRate([In, MarshalAs(UnmanagedType.BStr)] string bszAudioType);
        [MethodImpl(MethodImplOptions.InternalCall)] [DispId(7)] [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object GetAudioProfileSample([In, MarshalAs(UnmanagedType.BStr)] string bszAudioType);
        [MethodImpl(MethodImplOptions.InternalCall)] [DispId(8)] [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object GetAudioProfileStereo([In, MarshalAs(UnmanagedType.BStr)] string bszAudioType);
        [MethodImpl(MethodImplOptions.InternalCall)] [DispId(9)] [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetAudioProfileName([In, MarshalAs(UnmanagedType.BStr)] string bszAudioType, [In] int lBitRate, [In] int lSample, [In] int lStereo);
        [MethodImpl(MethodImplOptions.InternalCall)] [DispId(10)] [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetVideoTypebyID([In, MarshalAs(UnmanagedType.BStr)] string bszProfileID);
        [MethodImpl(MethodImplOptions.InternalCall)] [DispId(11)]
        public virtual extern double GetVideoFrameRatebyID([In, MarshalAs(UnmanagedType.BStr)] string bszProfileID);
        [MethodImpl(MethodImplOptions.InternalCall)] [DispId(12)] [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetVideoResolutionbyID([In, MarshalAs(UnmanagedType.BStr)] string bszProfileID);
        [MethodImpl(MethodImplOptions.InternalCall)] [DispId(13)] [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetAudioTypebyID([In, MarshalAs(UnmanagedType.BStr)] string bszProfileID);
        [MethodImpl(MethodImplOptions.InternalCall)] [DispId(14)]
        public virtual extern int GetAudioBitRatebyID([In, MarshalAs(UnmanagedType.BStr)] string bszProfileID);
        [MethodImpl(MethodImplOptions.InternalCall)] [DispId(15)]
        public virtual extern int GetAudioSamplebyID([In, MarshalAs(UnmanagedType.BStr)] string bszProfileID);
        [MethodImpl(MethodImplOptions.InternalCall)] [DispId(16)]
        public virtual extern int GetAudioStereobyID([In, MarshalAs(UnmanagedType.BStr)] string bszProfileID);
        [MethodImpl(MethodImplOptions.InternalCall)] [DispId(17)]
        public virtual extern int IsDefaultNTSC();
    }
}
