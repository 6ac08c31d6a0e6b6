/*
 * Declares, by its IID, a COM list interface for managed callers to enumerate with foreach and
 * change with Add, Remove and Clear; the runtime forwards each call to the underlying COM object.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace AudioPlayerLib
{
    [ComImport]
    [Guid("883EBD2B-3300-4417-A7F0-E2FC32C09DE2")]
    [TypeLibType(4288)]
    public interface IMediaList : System.Collections.IEnumerable
    {
        /// <summary>
        /// DispId -4 marks the COM enumerator member. The custom marshaler wraps the returned
        /// IEnumVARIANT as an IEnumerator, and new hides the inherited IEnumerable.GetEnumerator so
        /// that foreach uses this one.
        /// </summary>
        [DispId(-4)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new System.Collections.IEnumerator GetEnumerator();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
        void Add([In, MarshalAs(UnmanagedType.Interface)] IWMPMedia Value);
        /// <summary>
        /// UnmanagedType.Struct sends Index as a VARIANT, so any value that fits a VARIANT can be
        /// passed; how it is read is up to the COM object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(3)]
        void Remove([In, MarshalAs(UnmanagedType.Struct)] object Index);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(4)]
        void Clear();
    }
}
