// Declarations of the AVCSettingsAtx type library that Interop.AVCSettingsAtx.cs and AVCSettingsAtx_consumer.cs use but
// do not carry, written in tlbimp's style. Event IIDs are the ones the event providers look up (FindConnectionPoint);
// the IID of IDeviceFolderTree is not in the recovered sources (name-derived placeholder, see README).
using System;
using System.Runtime.InteropServices;

namespace AVCSettingsAtx {
    /// <summary>
    /// Dual by default, so the four members must stay in vtable order, matching DispIds 1 to 4.
    /// </summary>
    [ComImport]
    [Guid("A801604E-4879-5A7C-983D-09D2EF65714E")]
    [TypeLibType((short)4160)]
    public interface IDeviceFolderTree {
        [DispId(1)] void SetDeviceID([In, MarshalAs(UnmanagedType.BStr)] string bszDevID);
        [DispId(2)] void InitTree();
        [DispId(3)] void NewFolder([In, MarshalAs(UnmanagedType.BStr)] string bszNewFolder, [In, MarshalAs(UnmanagedType.BStr)] string bszExisted, [In, MarshalAs(UnmanagedType.BStr)] string bszReadOnly);
        [DispId(4)] int IsBusying();
    }

    /// <summary>
    /// Coclass interface: it shares IDeviceFolderTree's Guid, and the CoClass attribute makes `new
    /// CDeviceFolderTree()` create a CDeviceFolderTreeClass object and return it as this interface.
    /// The event interface it adds declares no events.
    /// </summary>
    [ComImport]
    [Guid("A801604E-4879-5A7C-983D-09D2EF65714E")]
    [CoClass(typeof(CDeviceFolderTreeClass))]
    public interface CDeviceFolderTree : IDeviceFolderTree, _IDeviceFolderTreeEvents_Event {
    }

    /// <summary>
    /// Dispatch-only source interface: the server calls these sinks through IDispatch::Invoke by
    /// DispId. Here the DispIds, not the declaration order, decide which method runs.
    /// </summary>
    [ComImport]
    [Guid("650EC307-7FB5-4C98-8576-827F8107E9DA")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType((short)4096)]
    public interface _IShellFolderTreeEvents {
        [DispId(1)] void Fire_SelectionChanged([In, MarshalAs(UnmanagedType.Struct)] object newSelection);
        [DispId(2)] void Fire_FolderExpanded([In, MarshalAs(UnmanagedType.Struct)] object folder);
        [DispId(3)] void Fire_FolderCollapsed([In, MarshalAs(UnmanagedType.Struct)] object folder);
        [DispId(4)] void Fire_FolderUpdated([In, MarshalAs(UnmanagedType.Struct)] object folder);
    }

    /// <summary>
    /// Same shape as _IShellFolderTreeEvents but without FolderUpdated. Its SelectionChanged
    /// carries a second VARIANT, varID.
    /// </summary>
    [ComImport]
    [Guid("15EB4ABD-50E7-42D7-B730-042462C90A1C")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType((short)4096)]
    public interface _IDeviceFolderTreeEvents {
        [DispId(1)] void Fire_SelectionChanged([In, MarshalAs(UnmanagedType.Struct)] object newSelection, [In, MarshalAs(UnmanagedType.Struct)] object varID);
        [DispId(2)] void Fire_FolderExpanded([In, MarshalAs(UnmanagedType.Struct)] object folder);
        [DispId(3)] void Fire_FolderCollapsed([In, MarshalAs(UnmanagedType.Struct)] object folder);
    }

    /// <summary>
    /// This source interface and the two below have no methods, so a sink on them has nothing
    /// declared here that a call could reach.
    /// </summary>
    [ComImport]
    [Guid("7AEEF742-FDC7-4B24-8EE2-CD3F530729B4")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType((short)4096)]
    public interface _ISettingsActiveXEvents {
    }

    [ComImport]
    [Guid("CEF018B8-8C0E-4ACF-B16F-E6156D5F5E50")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType((short)4096)]
    public interface _IDeviceProfileEvents {
    }

    [ComImport]
    [Guid("18A8E920-0DD4-4EDD-9415-7043473CC2E8")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType((short)4096)]
    public interface _IDeviceBrowserEvents {
    }

    // The event providers implement the accessors as add_/remove_ methods; no caller subscribes through these interfaces.
    [ComEventInterface(typeof(_IShellFolderTreeEvents), typeof(_IShellFolderTreeEvents_EventProvider))]
    [TypeLibType((short)16)]
    [ComVisible(false)]
    public interface _IShellFolderTreeEvents_Event {
    }

    [ComEventInterface(typeof(_IDeviceFolderTreeEvents), typeof(_IDeviceFolderTreeEvents_EventProvider))]
    [TypeLibType((short)16)]
    [ComVisible(false)]
    public interface _IDeviceFolderTreeEvents_Event {
    }

    [ComEventInterface(typeof(_ISettingsActiveXEvents), typeof(_ISettingsActiveXEvents_EventProvider))]
    [TypeLibType((short)16)]
    [ComVisible(false)]
    public interface _ISettingsActiveXEvents_Event {
    }

    [ComEventInterface(typeof(_IDeviceProfileEvents), typeof(_IDeviceProfileEvents_EventProvider))]
    [TypeLibType((short)16)]
    [ComVisible(false)]
    public interface _IDeviceProfileEvents_Event {
    }

    [ComEventInterface(typeof(_IDeviceBrowserEvents), typeof(_IDeviceBrowserEvents_EventProvider))]
    [TypeLibType((short)16)]
    [ComVisible(false)]
    public interface _IDeviceBrowserEvents_Event {
    }

    /// <summary>
    /// The delegates mirror the Fire_ methods parameter for parameter, including the VARIANT
    /// marshaling of each object argument, so a handler receives exactly what the sink was given.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IShellFolderTreeEvents_Fire_SelectionChangedEventHandler([In, MarshalAs(UnmanagedType.Struct)] object newSelection);
    [ComVisible(false)]
    public delegate void _IShellFolderTreeEvents_Fire_FolderExpandedEventHandler([In, MarshalAs(UnmanagedType.Struct)] object folder);
    [ComVisible(false)]
    public delegate void _IShellFolderTreeEvents_Fire_FolderCollapsedEventHandler([In, MarshalAs(UnmanagedType.Struct)] object folder);
    [ComVisible(false)]
    public delegate void _IShellFolderTreeEvents_Fire_FolderUpdatedEventHandler([In, MarshalAs(UnmanagedType.Struct)] object folder);
    /// <summary>
    /// Two-argument form matching _IDeviceFolderTreeEvents.Fire_SelectionChanged, unlike the
    /// one-argument shell version above.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IDeviceFolderTreeEvents_Fire_SelectionChangedEventHandler([In, MarshalAs(UnmanagedType.Struct)] object newSelection, [In, MarshalAs(UnmanagedType.Struct)] object varID);
    [ComVisible(false)]
    public delegate void _IDeviceFolderTreeEvents_Fire_FolderExpandedEventHandler([In, MarshalAs(UnmanagedType.Struct)] object folder);
    [ComVisible(false)]
    public delegate void _IDeviceFolderTreeEvents_Fire_FolderCollapsedEventHandler([In, MarshalAs(UnmanagedType.Struct)] object folder);
}
