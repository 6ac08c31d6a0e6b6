/*
 * Adds Capture, DispId 8, on top of IMyDVDComm2 under a third interface Guid. As at the earlier
 * levels, every inherited member is listed again in order with its old DispId. Slots 1 to 7
 * therefore keep their positions, and Capture lands after them in this interface's vtable.
 */
namespace AldeNex
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("16A42B6F-27F8-4082-B244-751854BC6301"), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface IMyDVDComm3 : IMyDVDComm2
    {
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
        void GetProjectType();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
        void SetProjectType(int nProjectType);
        [DispId(3), MethodImpl(MethodImplOptions.InternalCall)]
        void ImportMovie([MarshalAs(UnmanagedType.BStr)] string szMovie);
        [DispId(4), MethodImpl(MethodImplOptions.InternalCall)]
        void ImportMoviesWithTitles(string[] psfaMovieFiles, string[] psfaButtonTitles);
        [DispId(5), MethodImpl(MethodImplOptions.InternalCall)]
        void SetStyle([MarshalAs(UnmanagedType.BStr)] string szTemplateName, [MarshalAs(UnmanagedType.BStr)] string szStyleName, int bCreateNewProject, int nProjectType);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(6)]
        void SetProjectTitle([MarshalAs(UnmanagedType.BStr)] string szProjectTitle);
        [DispId(7), MethodImpl(MethodImplOptions.InternalCall)]
        void SetTVStandard(int nTVStandard);
        /// <summary>
        /// Because Capture sits in the last slot, a caller holding only IMyDVDComm2 cannot reach
        /// it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(8)]
        void Capture();
    }
}
