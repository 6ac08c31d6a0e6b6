/*
 * Fourth level of the dual interface chain, adding StartDDRecording and StopDDRecording as DispIds
 * 9 and 10 on top of IMyDVDComm3. The eight inherited members are redeclared with new, keeping
 * DispIds 1 to 8 in their order, so the vtable prefix matches the earlier interfaces. Every method
 * runs in the COM object; the .NET side only marshals strings as BSTRs and passes ints unchanged.
 */
namespace AldeNex
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("7AE389BA-957E-4494-9103-30DB5705BD0D"), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface IMyDVD_DDRecording : IMyDVDComm3
    {
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
        new void GetProjectType();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
        new void SetProjectType(int nProjectType);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(3)]
        new void ImportMovie([MarshalAs(UnmanagedType.BStr)] string szMovie);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(4)]
        new void ImportMoviesWithTitles(string[] psfaMovieFiles, string[] psfaButtonTitles);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(5)]
        new void SetStyle([MarshalAs(UnmanagedType.BStr)] string szTemplateName, [MarshalAs(UnmanagedType.BStr)] string szStyleName, int bCreateNewProject, int nProjectType);
        [DispId(6), MethodImpl(MethodImplOptions.InternalCall)]
        new void SetProjectTitle([MarshalAs(UnmanagedType.BStr)] string szProjectTitle);
        [DispId(7), MethodImpl(MethodImplOptions.InternalCall)]
        new void SetTVStandard(int nTVStandard);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(8)]
        new void Capture();
        /// <summary>
        /// Takes the capture device, burner, project and style names plus the int bSceneDetection.
        /// All five are In only, so the call returns nothing to the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(9)]
        void StartDDRecording([In, MarshalAs(UnmanagedType.BStr)] string captureDeviceName, [In, MarshalAs(UnmanagedType.BStr)] string burnerName, [In, MarshalAs(UnmanagedType.BStr)] string projectName, [In, MarshalAs(UnmanagedType.BStr)] string styleName, [In] int bSceneDetection);
        /// <summary>
        /// Stop passes only the first two of Start's arguments again, the capture device and burner
        /// names.
        /// </summary>
        [DispId(10), MethodImpl(MethodImplOptions.InternalCall)]
        void StopDDRecording([In, MarshalAs(UnmanagedType.BStr)] string captureDeviceName, [In, MarshalAs(UnmanagedType.BStr)] string burnerName);
    }
}
