/*
 * Declares a managed wrapper for a COM class, identified by the Guid attribute, that creates and
 * drives projects: setting the project type, title, style and TV standard, importing movies,
 * capturing, recording straight to disc, slideshows and disc editing. Every method is an extern
 * InternalCall with no managed body, so the runtime forwards each call to the COM object created
 * behind the wrapper. The class implements several interfaces whose members overlap, so the same
 * operation appears once as a public virtual method and again as explicit implementations for
 * IMyDVDComm2, IMyDVDComm3, IMyDVD_DDRecording, IMyDVD_Slideshow and IMyDVD_LauncherOptions.
 * ComSourceInterfaces names IMyDVDEvents as the COM event source.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace AldeNex
{
    [ComSourceInterfaces("AldeNex.IMyDVDEvents")]
    [ClassInterface(ClassInterfaceType.None), ComImport(), Guid("59803D7B-D6E4-4B89-864E-626EBB587BF4"), TypeLibType(TypeLibTypeFlags.FCanCreate)] 
    public partial class MyDVDCommClass : IMyDVDComm, MyDVDComm, IMyDVDEvents_Event, IMyDVDComm2, IMyDVDComm3, IMyDVD_DDRecording, IMyDVD_Slideshow, IMyDVD_LauncherOptions
    {
        /// <summary>
        /// Because the class is ComImport with this Guid, constructing it with new asks COM to
        /// create that class, and this call then goes to the created object instead of to managed
        /// code. DispId 1 is the dispatch identifier that late-bound IDispatch callers use for this
        /// member. The public methods numbered DispId 1 to 6 keep increasing DispIds in the order
        /// they are declared.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        public virtual extern void GetProjectType();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        public virtual extern void SetProjectType(int nProjectType);
        /// <summary>
        /// The path is marshaled as a COM BSTR, so the COM side receives a length-prefixed wide
        /// string rather than a managed string.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        public virtual extern void ImportMovie([MarshalAs(UnmanagedType.BStr)] string szMovie);
        /// <summary>
        /// Both arrays have no MarshalAs attribute, so they use the default COM interop marshaling
        /// for arrays, a SAFEARRAY of strings. The parameter names suggest that each movie file
        /// pairs with the button title at the same index, but nothing here checks that the two
        /// lengths match.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        public virtual extern void ImportMoviesWithTitles(string[] psfaMovieFiles, string[] psfaButtonTitles);
        /// <summary>
        /// The two name strings go over as BSTRs. bCreateNewProject is a plain int flag rather than
        /// a bool, so any accepted values are decided by the COM implementation, not by this
        /// wrapper.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(5)]
        public virtual extern void SetStyle([MarshalAs(UnmanagedType.BStr)] string szTemplateName, [MarshalAs(UnmanagedType.BStr)] string szStyleName, int bCreateNewProject, int nProjectType);       
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(6)]
        public virtual extern void SetProjectTitle([MarshalAs(UnmanagedType.BStr)] string szProjectTitle);

        /// <summary>
        /// Each explicit implementation in the IMyDVDComm2 block has the same signature as the
        /// public method above it and is also forwarded by the runtime. Calls made through an
        /// IMyDVDComm2 reference reach these members, not the public virtual ones.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IMyDVDComm2.GetProjectType();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IMyDVDComm2.SetProjectType(int nProjectType);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IMyDVDComm2.ImportMovie([MarshalAs(UnmanagedType.BStr)] string szMovie);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IMyDVDComm2.ImportMoviesWithTitles(string[] psfaMovieFiles, string[] psfaButtonTitles);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IMyDVDComm2.SetStyle([MarshalAs(UnmanagedType.BStr)] string szTemplateName, [MarshalAs(UnmanagedType.BStr)] string szStyleName, int bCreateNewProject, int nProjectType);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IMyDVDComm2.SetProjectTitle([MarshalAs(UnmanagedType.BStr)] string szProjectTitle);
        /// <summary>
        /// SetTVStandard appears as a public method only from this point on. IMyDVDComm3 and the
        /// later blocks each also implement it explicitly.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SetTVStandard(int nTVStandard);

        /// <summary>
        /// The IMyDVDComm3 block repeats the same six members together with SetTVStandard. If one
        /// of these signatures changes, every block that repeats it must be changed to match, or
        /// the class will no longer satisfy that interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IMyDVDComm3.GetProjectType();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IMyDVDComm3.SetProjectType(int nProjectType);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IMyDVDComm3.ImportMovie([MarshalAs(UnmanagedType.BStr)] string szMovie);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IMyDVDComm3.ImportMoviesWithTitles(string[] psfaMovieFiles, string[] psfaButtonTitles);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IMyDVDComm3.SetStyle([MarshalAs(UnmanagedType.BStr)] string szTemplateName, [MarshalAs(UnmanagedType.BStr)] string szStyleName, int bCreateNewProject, int nProjectType);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IMyDVDComm3.SetProjectTitle([MarshalAs(UnmanagedType.BStr)] string szProjectTitle);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IMyDVDComm3.SetTVStandard(int nTVStandard);
        /// <summary>
        /// Capture takes no arguments and returns nothing, so it reports no success or failure
        /// value through this wrapper.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Capture();

        /// <summary>
        /// The IMyDVD_DDRecording block repeats every earlier member, including Capture, before
        /// adding the recording pair below.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IMyDVD_DDRecording.GetProjectType();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IMyDVD_DDRecording.SetProjectType(int nProjectType);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IMyDVD_DDRecording.ImportMovie([MarshalAs(UnmanagedType.BStr)] string szMovie);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IMyDVD_DDRecording.ImportMoviesWithTitles(string[] psfaMovieFiles, string[] psfaButtonTitles);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IMyDVD_DDRecording.SetStyle([MarshalAs(UnmanagedType.BStr)] string szTemplateName, [MarshalAs(UnmanagedType.BStr)] string szStyleName, int bCreateNewProject, int nProjectType);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IMyDVD_DDRecording.SetProjectTitle([MarshalAs(UnmanagedType.BStr)] string szProjectTitle);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IMyDVD_DDRecording.SetTVStandard(int nTVStandard);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IMyDVD_DDRecording.Capture();

        /// <summary>
        /// Each parameter is marked In, so values are marshaled only from the caller to the COM
        /// object and nothing is copied back. The four names travel as BSTRs, and bSceneDetection
        /// is an int flag.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void StartDDRecording([MarshalAs(UnmanagedType.BStr), In] string captureDeviceName, [MarshalAs(UnmanagedType.BStr), In] string burnerName, [MarshalAs(UnmanagedType.BStr), In] string projectName, [MarshalAs(UnmanagedType.BStr), In] string styleName, [In] int bSceneDetection);
        /// <summary>
        /// StopDDRecording takes only the capture device name and the burner name, which are two of
        /// the names that StartDDRecording also receives.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void StopDDRecording([MarshalAs(UnmanagedType.BStr), In] string captureDeviceName, [MarshalAs(UnmanagedType.BStr), In] string burnerName);

        /// <summary>
        /// The IMyDVD_Slideshow block repeats every member so far, including both recording
        /// methods, and then adds SlideShow.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IMyDVD_Slideshow.GetProjectType();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IMyDVD_Slideshow.SetProjectType(int nProjectType);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IMyDVD_Slideshow.ImportMovie([MarshalAs(UnmanagedType.BStr)] string szMovie);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IMyDVD_Slideshow.ImportMoviesWithTitles(string[] psfaMovieFiles, string[] psfaButtonTitles);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IMyDVD_Slideshow.SetStyle([MarshalAs(UnmanagedType.BStr)] string szTemplateName, [MarshalAs(UnmanagedType.BStr)] string szStyleName, int bCreateNewProject, int nProjectType);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IMyDVD_Slideshow.SetProjectTitle([MarshalAs(UnmanagedType.BStr)] string szProjectTitle);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IMyDVD_Slideshow.SetTVStandard(int nTVStandard);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IMyDVD_Slideshow.Capture();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IMyDVD_Slideshow.StartDDRecording([MarshalAs(UnmanagedType.BStr), In] string captureDeviceName, [MarshalAs(UnmanagedType.BStr), In] string burnerName, [MarshalAs(UnmanagedType.BStr), In] string projectName, [MarshalAs(UnmanagedType.BStr), In] string styleName, [In] int bSceneDetection);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IMyDVD_Slideshow.StopDDRecording([MarshalAs(UnmanagedType.BStr), In] string captureDeviceName, [MarshalAs(UnmanagedType.BStr), In] string burnerName);

        /// <summary>
        /// pEnum is passed as a bare IUnknown pointer, so any COM object can be handed over. What
        /// interface the COM side queries for on that pointer is not checked here.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void SlideShow([MarshalAs(UnmanagedType.IUnknown), In] object pEnum);

        /// <summary>
        /// The IMyDVD_LauncherOptions block is the widest: it repeats every earlier member,
        /// SlideShow included, and then adds EditDisc and DirectToDisc.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IMyDVD_LauncherOptions.GetProjectType();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IMyDVD_LauncherOptions.SetProjectType(int nProjectType);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IMyDVD_LauncherOptions.ImportMovie([MarshalAs(UnmanagedType.BStr)] string szMovie);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IMyDVD_LauncherOptions.ImportMoviesWithTitles(string[] psfaMovieFiles, string[] psfaButtonTitles);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IMyDVD_LauncherOptions.SetStyle([MarshalAs(UnmanagedType.BStr)] string szTemplateName, [MarshalAs(UnmanagedType.BStr)] string szStyleName, int bCreateNewProject, int nProjectType);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IMyDVD_LauncherOptions.SetProjectTitle([MarshalAs(UnmanagedType.BStr)] string szProjectTitle);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IMyDVD_LauncherOptions.SetTVStandard(int nTVStandard);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IMyDVD_LauncherOptions.Capture();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IMyDVD_LauncherOptions.StartDDRecording([MarshalAs(UnmanagedType.BStr), In] string captureDeviceName, [MarshalAs(UnmanagedType.BStr), In] string burnerName, [MarshalAs(UnmanagedType.BStr), In] string projectName, [MarshalAs(UnmanagedType.BStr), In] string styleName, [In] int bSceneDetection);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IMyDVD_LauncherOptions.StopDDRecording([MarshalAs(UnmanagedType.BStr), In] string captureDeviceName, [MarshalAs(UnmanagedType.BStr), In] string burnerName);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern void IMyDVD_LauncherOptions.SlideShow([MarshalAs(UnmanagedType.IUnknown), In] object pEnum);

        /// <summary>
        /// EditDisc has no parameters, so it works only on state held by the COM object, not on
        /// values passed in this call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void EditDisc();

        /// <summary>
        /// DirectToDisc takes a project type as an int, the same kind of value that SetProjectType
        /// and SetStyle accept.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void DirectToDisc(int nProjectType);
    }
}
