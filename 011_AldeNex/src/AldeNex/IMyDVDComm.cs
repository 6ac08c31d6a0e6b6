/*
 * Base dual interface of a COM object that sets a project type, imports movie files, applies a
 * style from a template and sets a project title. Each call is forwarded to the object by its
 * DispId, 1 to 6, and the later interfaces in this namespace inherit it and keep these DispIds.
 */
namespace AldeNex
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("58EDF362-C640-4F89-A68D-BF9163589E43"), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface IMyDVDComm
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
        void GetProjectType();
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
        void SetProjectType(int nProjectType);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(3)]
        void ImportMovie([MarshalAs(UnmanagedType.BStr)] string szMovie);
        /// <summary>
        /// With default COM interop marshaling, each string array is passed as a SAFEARRAY, while
        /// the single strings elsewhere are passed explicitly as BSTRs.
        /// </summary>
        [DispId(4), MethodImpl(MethodImplOptions.InternalCall)]
        void ImportMoviesWithTitles(string[] psfaMovieFiles, string[] psfaButtonTitles);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(5)]
        void SetStyle([MarshalAs(UnmanagedType.BStr)] string szTemplateName, [MarshalAs(UnmanagedType.BStr)] string szStyleName, int bCreateNewProject, int nProjectType);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(6)]
        void SetProjectTitle([MarshalAs(UnmanagedType.BStr)] string szProjectTitle);
    }
}
