/*
 * Wraps a creatable COM object that holds a list of entries; every extern method here runs inside
 * that object rather than in .NET. Constructing FileListClass creates the COM object from the
 * class Guid, and callers use it through IFileList or foreach, since GetEnumerator exposes the
 * object's own enumerator.
 */
namespace AldeNex
{
    using System;
    using System.Collections;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.CustomMarshalers;

    /// <summary>
    /// ComImport with FCanCreate lets new FileListClass() create the COM object by this Guid, and
    /// ClassInterfaceType.None means only the listed interfaces are exposed.
    /// </summary>
    [ComImport, Guid("C4D4B779-70C6-49EA-B285-CA614884500D"), TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None)]
    public class FileListClass : IFileList, FileList, IEnumerable
    {
        /// <summary>
        /// DispId -4 is the standard COM new-enum id; the custom marshaler turns the object's
        /// IEnumVARIANT into a .NET IEnumerator.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public virtual extern IEnumerator GetEnumerator();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
        public virtual extern void Add([In, MarshalAs(UnmanagedType.Struct)] object Value);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(3)]
        public virtual extern void Remove([In, MarshalAs(UnmanagedType.Struct)] object Index);
        [DispId(4), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Clear();
    }
}
