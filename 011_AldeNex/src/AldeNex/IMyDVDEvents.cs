/*
 * Pure IDispatch event interface with a single event, Status_Update, which the COM source raises
 * through DispId 1 with an int status.
 */
namespace AldeNex
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("65BB6719-ABB2-4E0D-B752-B444DCDC24EF"), TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IMyDVDEvents
    {
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
        void Status_Update([In] int nStatus);
    }
}
