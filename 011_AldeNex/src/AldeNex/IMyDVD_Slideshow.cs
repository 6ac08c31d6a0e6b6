/*
 * Fifth level of the chain, extending IMyDVD_DDRecording with SlideShow as DispId 11. The ten
 * inherited members appear again, marked new, in the same order and with the same DispIds. An
 * imported interface's own declaration fixes its vtable, which must match the COM layout slot for
 * slot; moving or dropping one member would shift every later call onto the wrong method.
 */
namespace AldeNex
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("DE4FF0B9-562E-4B43-900B-334E783F85F7"), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface IMyDVD_Slideshow : IMyDVD_DDRecording
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
        new void GetProjectType();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
        new void SetProjectType(int nProjectType);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(3)]
        new void ImportMovie([MarshalAs(UnmanagedType.BStr)] string szMovie);
        [DispId(4), MethodImpl(MethodImplOptions.InternalCall)]
        new void ImportMoviesWithTitles(string[] psfaMovieFiles, string[] psfaButtonTitles);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(5)]
        new void SetStyle([MarshalAs(UnmanagedType.BStr)] string szTemplateName, [MarshalAs(UnmanagedType.BStr)] string szStyleName, int bCreateNewProject, int nProjectType);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(6)]
        new void SetProjectTitle([MarshalAs(UnmanagedType.BStr)] string szProjectTitle);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(7)]
        new void SetTVStandard(int nTVStandard);
        [DispId(8), MethodImpl(MethodImplOptions.InternalCall)]
        new void Capture();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(9)]
        new void StartDDRecording([In, MarshalAs(UnmanagedType.BStr)] string captureDeviceName, [In, MarshalAs(UnmanagedType.BStr)] string burnerName, [In, MarshalAs(UnmanagedType.BStr)] string projectName, [In, MarshalAs(UnmanagedType.BStr)] string styleName, [In] int bSceneDetection);
        [DispId(10), MethodImpl(MethodImplOptions.InternalCall)]
        new void StopDDRecording([In, MarshalAs(UnmanagedType.BStr)] string captureDeviceName, [In, MarshalAs(UnmanagedType.BStr)] string burnerName);
        /// <summary>
        /// MarshalAs IUnknown passes pEnum as an IUnknown pointer rather than a VARIANT or
        /// IDispatch. A managed object given here is reached by COM through a COM callable wrapper.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(11)]
        void SlideShow([In, MarshalAs(UnmanagedType.IUnknown)] object pEnum);
    }
}
