/*
 * Describes the dual interface of the file list COM object, so it can be called either through its
 * vtable or through IDispatch using the DispIds given. GetEnumerator is redeclared with new so
 * that the COM enumerator also serves IEnumerable, and Add, Remove and Clear pass their arguments
 * as VARIANTs.
 */
namespace AldeNex
{
    using System;
    using System.Collections;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.CustomMarshalers;

    [ComImport, Guid("EAC53287-4497-47FE-97E6-C46DE66679A2"), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible)]
    public interface IFileList : IEnumerable
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
        void Add([In, MarshalAs(UnmanagedType.Struct)] object Value);
        /// <summary>
        /// Remove takes its index as a VARIANT as well, so the COM object decides what kind of
        /// value identifies an entry.
        /// </summary>
        [DispId(3), MethodImpl(MethodImplOptions.InternalCall)]
        void Remove([In, MarshalAs(UnmanagedType.Struct)] object Index);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(4)]
        void Clear();
    }
}
