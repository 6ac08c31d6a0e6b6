/*
 * Last level of the chain: it inherits IMyDVD_Slideshow, and through it every earlier level, and
 * adds EditDisc and DirectToDisc as DispIds 12 and 13. All eleven inherited members are redeclared
 * with new in their original DispId order. A caller holding this one interface therefore reaches
 * every member from GetProjectType to SlideShow, while the earlier slots stay ahead of the new
 * ones.
 */
namespace AldeNex
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("6B9750AA-A6FA-4D92-AAA3-E7ED54A8DF48"), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface IMyDVD_LauncherOptions : IMyDVD_Slideshow
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
        new void GetProjectType();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
        new void SetProjectType(int nProjectType);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(3)]
        new void ImportMovie([MarshalAs(UnmanagedType.BStr)] string szMovie);
        [DispId(4), MethodImpl(MethodImplOptions.InternalCall)]
        new void ImportMoviesWithTitles(string[] psfaMovieFiles, string[] psfaButtonTitles);
        [DispId(5), MethodImpl(MethodImplOptions.InternalCall)]
        new void SetStyle([MarshalAs(UnmanagedType.BStr)] string szTemplateName, [MarshalAs(UnmanagedType.BStr)] string szStyleName, int bCreateNewProject, int nProjectType);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(6)]
        new void SetProjectTitle([MarshalAs(UnmanagedType.BStr)] string szProjectTitle);
        [DispId(7), MethodImpl(MethodImplOptions.InternalCall)]
        new void SetTVStandard(int nTVStandard);
        [DispId(8), MethodImpl(MethodImplOptions.InternalCall)]
        new void Capture();
        [DispId(9), MethodImpl(MethodImplOptions.InternalCall)]
        new void StartDDRecording([In, MarshalAs(UnmanagedType.BStr)] string captureDeviceName, [In, MarshalAs(UnmanagedType.BStr)] string burnerName, [In, MarshalAs(UnmanagedType.BStr)] string projectName, [In, MarshalAs(UnmanagedType.BStr)] string styleName, [In] int bSceneDetection);
        [DispId(10), MethodImpl(MethodImplOptions.InternalCall)]
        new void StopDDRecording([In, MarshalAs(UnmanagedType.BStr)] string captureDeviceName, [In, MarshalAs(UnmanagedType.BStr)] string burnerName);
        /// <summary>
        /// pEnum is passed as a bare IUnknown, so any COM object can be given here, and the COM
        /// object decides which interface it queries from it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(11)]
        new void SlideShow([In, MarshalAs(UnmanagedType.IUnknown)] object pEnum);
        /// <summary>
        /// EditDisc takes no arguments and returns nothing; it acts only on state inside the COM
        /// object.
        /// </summary>
        [DispId(12), MethodImpl(MethodImplOptions.InternalCall)]
        void EditDisc();
        /// <summary>
        /// DirectToDisc takes a project type int, as SetProjectType and SetStyle do; the COM object
        /// defines the valid values.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(13)]
        void DirectToDisc(int nProjectType);
    }
}
