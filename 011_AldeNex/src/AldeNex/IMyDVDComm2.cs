/*
 * Extends IMyDVDComm with a seventh member, SetTVStandard, under a new interface Guid. The first
 * six members are declared again with the same DispIds and signatures. This keeps this interface's
 * vtable listing them in the same order ahead of the new slot, as the dual COM layout requires.
 */
namespace AldeNex
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("508DBA79-9141-41E0-8AA7-D4CB1704989D"), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface IMyDVDComm2 : IMyDVDComm
    {
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
        void GetProjectType();
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
        void SetProjectType(int nProjectType);
        [DispId(3), MethodImpl(MethodImplOptions.InternalCall)]
        void ImportMovie([MarshalAs(UnmanagedType.BStr)] string szMovie);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(4)]
        void ImportMoviesWithTitles(string[] psfaMovieFiles, string[] psfaButtonTitles);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(5)]
        void SetStyle([MarshalAs(UnmanagedType.BStr)] string szTemplateName, [MarshalAs(UnmanagedType.BStr)] string szStyleName, int bCreateNewProject, int nProjectType);
        [DispId(6), MethodImpl(MethodImplOptions.InternalCall)]
        void SetProjectTitle([MarshalAs(UnmanagedType.BStr)] string szProjectTitle);
        /// <summary>
        /// DispId 7 is new at this level; the int is passed through unchanged, and the COM object
        /// defines its valid values.
        /// </summary>
        [DispId(7), MethodImpl(MethodImplOptions.InternalCall)]
        void SetTVStandard(int nTVStandard);
    }
}
