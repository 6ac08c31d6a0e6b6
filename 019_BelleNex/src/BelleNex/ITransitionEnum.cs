/*
 * Declares a dual COM interface whose only member hands back a .NET enumerator, so callers can
 * walk it with foreach.
 */
namespace BelleNex {

using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[ComImport, Guid("DA94E138-543B-4CA0-922D-B79BCD3A7C12"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
public interface ITransitionEnum : IEnumerable {
    /// <summary>
    /// DispId -4 is the standard COM slot for _NewEnum, and the custom marshaler turns the native
    /// IEnumVARIANT into an IEnumerator.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(-4)]
    [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    new IEnumerator GetEnumerator();
}

}
