/*
 * Bridges COM connection-point events from ActiveX controls to .NET delegates, and declares one
 * COM class whose methods the runtime routes to the native object. Each event provider wraps the
 * control's IConnectionPointContainer and finds the connection point for one outgoing interface
 * only when the first handler is added. Every add creates a new sink helper, hands it to Advise,
 * and records the returned cookie and the single delegate it forwards to. Each remove unadvises
 * the first sink holding an equal delegate; removing the last sink releases the connection point,
 * so the next add starts again from Init. All add and remove calls on one provider take a lock on
 * the provider itself.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Threading;

namespace AVCSettingsAtx {
    /// <summary>
    /// COM calls the implemented event interface on this object; with ClassInterfaceType.None no
    /// class interface is generated, so only the event interface is exposed.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class _ISettingsActiveXEvents_SinkHelper : _ISettingsActiveXEvents {
        /// <summary>
        /// Cookie returned by Advise for this sink; Unadvise needs it to detach exactly this sink.
        /// It stays 0 until Advise succeeds.
        /// </summary>
        public Int32 m_dwCookie;

        internal _ISettingsActiveXEvents_SinkHelper() {
            m_dwCookie = 0;
        }
    }

    internal sealed partial class _ISettingsActiveXEvents_EventProvider : _ISettingsActiveXEvents_Event, IDisposable {
        /// <summary>
        /// Source object passed to the constructor, cast to IConnectionPointContainer; Init queries
        /// it for the connection point.
        /// </summary>
        private IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// Sink helpers currently advised, in the order they were added; null before the first
        /// Init.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Connection point for the outgoing interface; null until Init runs, and null is the
        /// signal to run Init.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;

        #region Refer to tree
        /// <summary>
        /// Looks up the connection point for a fixed interface ID and starts an empty sink list;
        /// the two fields are set together so they stay in step.
        /// </summary>
        private void Init() {
            IConnectionPoint tmpConnectionPoint = null;
            // The 16-byte array forms the interface ID of the outgoing interface; Guid(byte[])
            // accepts only exactly 16 bytes.
            Guid tmpIID = new Guid(new byte[] {0x42, 0xf7, 0xee, 0x7a, 0xc7, 0xfd, 0x24, 0x4b, 0x8e, 0xe2, 0xcd, 0x3f, 0x53, 0x07, 0x29, 0xb4});
            // A failing HRESULT from the container surfaces here as an exception, leaving
            // m_ConnectionPoint null.
            m_ConnectionPointContainer.FindConnectionPoint(ref tmpIID, out tmpConnectionPoint);
            m_ConnectionPoint = (IConnectionPoint)tmpConnectionPoint;
            // A fresh list is made on each Init.
            m_aEventSinkHelpers = new ArrayList();
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Only casts and stores the container; no COM connection is made until a handler is added.
        /// An object without IConnectionPointContainer fails the cast here.
        /// </summary>
        public _ISettingsActiveXEvents_EventProvider(Object container) {
            m_ConnectionPointContainer = (IConnectionPointContainer)container;
        }
        #endregion

        #region IDispose
        /// <summary>
        /// Runs Finalize now, then tells the GC not to run it again for this object.
        /// </summary>
        public void Dispose() {
            Finalize();
            GC.SuppressFinalize(this);
        }
        #endregion
    }

    /// <summary>
    /// Sink for the device-profile event interface; it carries only the cookie that identifies its
    /// advise.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class _IDeviceProfileEvents_SinkHelper : _IDeviceProfileEvents {
        /// <summary>
        /// Advise cookie, 0 until set.
        /// </summary>
        public Int32 m_dwCookie;

        internal _IDeviceProfileEvents_SinkHelper() {
            m_dwCookie = 0;
        }
    }

    internal sealed partial class _IDeviceProfileEvents_EventProvider : _IDeviceProfileEvents_Event, IDisposable {
        /// <summary>
        /// Container queried by Init for the device-profile connection point.
        /// </summary>
        private IConnectionPointContainer m_ConnectionPointContainer;
        private ArrayList m_aEventSinkHelpers;
        private IConnectionPoint m_ConnectionPoint;

        #region Refer to tree
        /// <summary>
        /// Same lazy lookup as the settings provider, with a different interface ID.
        /// </summary>
        private void Init() {
            IConnectionPoint tmpConnectionPoint = null;
            Guid tmpIID = new Guid(new byte[] {0xb8, 0x18, 0xf0, 0xce, 0x0e, 0x8c, 0xcf, 0x4a, 0xb1, 0x6f, 0xe6, 0x15, 0x6d, 0x5f, 0x5e, 0x50});
            m_ConnectionPointContainer.FindConnectionPoint(ref tmpIID, out tmpConnectionPoint);
            m_ConnectionPoint = (IConnectionPoint)tmpConnectionPoint;
            m_aEventSinkHelpers = new ArrayList();
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Stores the container; the connection point is found lazily.
        /// </summary>
        public _IDeviceProfileEvents_EventProvider(Object container) {
            m_ConnectionPointContainer = (IConnectionPointContainer)container;
        }
        #endregion

        #region IDispose
        /// <summary>
        /// Runs Finalize eagerly and suppresses the later GC call.
        /// </summary>
        public void Dispose() {
            Finalize();
            GC.SuppressFinalize(this);
        }
        #endregion
    }

    /// <summary>
    /// Sink for the device-browser event interface, holding only its cookie.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class _IDeviceBrowserEvents_SinkHelper : _IDeviceBrowserEvents {
        /// <summary>
        /// Advise cookie, 0 until set.
        /// </summary>
        public Int32 m_dwCookie;

        internal _IDeviceBrowserEvents_SinkHelper() {
            m_dwCookie = 0;
        }
    }

    internal sealed partial class _IDeviceBrowserEvents_EventProvider : _IDeviceBrowserEvents_Event, IDisposable {
        /// <summary>
        /// Container queried by Init for the device-browser connection point.
        /// </summary>
        private IConnectionPointContainer m_ConnectionPointContainer;
        private ArrayList m_aEventSinkHelpers;
        private IConnectionPoint m_ConnectionPoint;

        #region Refer to tree
        /// <summary>
        /// Finds the device-browser connection point and resets the sink list.
        /// </summary>
        private void Init() {
            IConnectionPoint tmpConnectionPoint = null;
            Guid tmpIID = new Guid(new byte[] {0x20, 0xe9, 0xa8, 0x18, 0xd4, 0x0d, 0xdd, 0x4e, 0x94, 0x15, 0x70, 0x43, 0x47, 0x3c, 0xc2, 0xe8});
            m_ConnectionPointContainer.FindConnectionPoint(ref tmpIID, out tmpConnectionPoint);
            m_ConnectionPoint = (IConnectionPoint)tmpConnectionPoint;
            m_aEventSinkHelpers = new ArrayList();
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Casts and stores the container only.
        /// </summary>
        public _IDeviceBrowserEvents_EventProvider(Object container) {
            m_ConnectionPointContainer = (IConnectionPointContainer)container;
        }
        #endregion

        #region IDispose
        /// <summary>
        /// Runs Finalize now and suppresses the finalizer.
        /// </summary>
        public void Dispose() {
            Finalize();
            GC.SuppressFinalize(this);
        }
        #endregion
    }

    /// <summary>
    /// Receives shell-folder-tree events from COM and forwards each one to a delegate. A sink gets
    /// exactly one delegate from the add method that created it, so only that event reaches .NET
    /// code.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class _IShellFolderTreeEvents_SinkHelper : _IShellFolderTreeEvents {
        /// <summary>
        /// At most one of these four fields is set on a given sink; the rest stay null and their
        /// Fire_ methods do nothing.
        /// </summary>
        public _IShellFolderTreeEvents_Fire_SelectionChangedEventHandler m_Fire_SelectionChangedDelegate = null;
        public _IShellFolderTreeEvents_Fire_FolderExpandedEventHandler m_Fire_FolderExpandedDelegate = null;
        public _IShellFolderTreeEvents_Fire_FolderCollapsedEventHandler m_Fire_FolderCollapsedDelegate = null;
        public _IShellFolderTreeEvents_Fire_FolderUpdatedEventHandler m_Fire_FolderUpdatedDelegate = null;

        /// <summary>
        /// Cookie from Advise, used by the provider's remove methods to unadvise this sink.
        /// </summary>
        public Int32 m_dwCookie;

        /// <summary>
        /// Called by the COM source; the null check makes sinks added for other events ignore this
        /// call. FolderPath is passed on unchanged as Object.
        /// </summary>
        public void Fire_SelectionChanged(Object FolderPath) {
            if (m_Fire_SelectionChangedDelegate != null) {
                m_Fire_SelectionChangedDelegate(FolderPath);
            }
        }

        /// <summary>
        /// Forwards only when this sink was created by add_Fire_FolderExpanded.
        /// </summary>
        public void Fire_FolderExpanded(Object FolderPath) {
            if (m_Fire_FolderExpandedDelegate != null) {
                m_Fire_FolderExpandedDelegate(FolderPath);
            }
        }

        /// <summary>
        /// Forwards only when this sink was created by add_Fire_FolderCollapsed.
        /// </summary>
        public void Fire_FolderCollapsed(Object FolderPath) {
            if (m_Fire_FolderCollapsedDelegate != null) {
                m_Fire_FolderCollapsedDelegate(FolderPath);
            }
        }

        /// <summary>
        /// Forwards only when this sink was created by add_Fire_FolderUpdated.
        /// </summary>
        public void Fire_FolderUpdated(Object FolderPath) {
            if (m_Fire_FolderUpdatedDelegate != null) {
                m_Fire_FolderUpdatedDelegate(FolderPath);
            }
        }

        internal _IShellFolderTreeEvents_SinkHelper() {
            m_dwCookie = 0;
        }
    }

    internal sealed partial class _IShellFolderTreeEvents_EventProvider : _IShellFolderTreeEvents_Event, IDisposable {
        /// <summary>
        /// Container for the shell-folder-tree connection point.
        /// </summary>
        private IConnectionPointContainer m_ConnectionPointContainer;
        private ArrayList m_aEventSinkHelpers;
        private IConnectionPoint m_ConnectionPoint;

        #region Refer to tree
        /// <summary>
        /// Runs on the first add, or the first add after the last handler was removed.
        /// </summary>
        private void Init() {
            IConnectionPoint tmpConnectionPoint = null;
            Guid tmpIID = new Guid(new byte[] {0x07, 0xc3, 0x0e, 0x65, 0xb5, 0x7f, 0x98, 0x4c, 0x85, 0x76, 0x82, 0x7f, 0x81, 0x07, 0xe9, 0xda});
            m_ConnectionPointContainer.FindConnectionPoint(ref tmpIID, out tmpConnectionPoint);
            m_ConnectionPoint = (IConnectionPoint)tmpConnectionPoint;
            m_aEventSinkHelpers = new ArrayList();
        }

        /// <summary>
        /// Each call advises a new sink, even when h is already registered; adding the same handler
        /// twice yields two sinks and two deliveries per event.
        /// </summary>
        public void add_Fire_SelectionChanged(_IShellFolderTreeEvents_Fire_SelectionChangedEventHandler h) {
            // Locks on the provider, so adds and removes for all four events run one at a time.
            Monitor.Enter(this);
            try {
                // A null connection point means no sink is advised yet, so the lookup is done now.
                if (m_ConnectionPoint == null) {
                    Init();
                }
                _IShellFolderTreeEvents_SinkHelper tmpSinkHelper = new _IShellFolderTreeEvents_SinkHelper();
                Int32 dwCookie;
                // If Advise throws, the sink is never added to the list; the finally block still
                // releases the lock.
                m_ConnectionPoint.Advise(tmpSinkHelper, out dwCookie);
                tmpSinkHelper.m_dwCookie = dwCookie;
                tmpSinkHelper.m_Fire_SelectionChangedDelegate = h;
                        // The list keeps the sink and its cookie so a later remove can find and
                        // unadvise it.
                        m_aEventSinkHelpers.Add(tmpSinkHelper);
            } finally {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes only the first sink whose SelectionChanged delegate equals h; other handlers and
        /// other events stay connected.
        /// </summary>
        public void remove_Fire_SelectionChanged(_IShellFolderTreeEvents_Fire_SelectionChangedEventHandler h) {
            Monitor.Enter(this);
            try {
        // Null before any add and after the last removal; removing then does nothing.
        if (m_aEventSinkHelpers == null) {
          return;
        }
        // The count is read once; this is sound because the loop breaks right after the single
        // RemoveAt.
        Int32 cnt = m_aEventSinkHelpers.Count;
        for (Int32 i = 0; i < cnt; i++) {
          _IShellFolderTreeEvents_SinkHelper tmpSinkHelper = (_IShellFolderTreeEvents_SinkHelper)m_aEventSinkHelpers[i];
          // Delegate equality compares target and method, so a new delegate for the same method
          // and object matches; a null h never matches.
          if (tmpSinkHelper.m_Fire_SelectionChangedDelegate != null && tmpSinkHelper.m_Fire_SelectionChangedDelegate.Equals(h)) {
            // The sink leaves the list before Unadvise runs, so it is gone from the list even if
            // Unadvise throws.
            m_aEventSinkHelpers.RemoveAt(i);
            m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
            // cnt is the count before removal. Example: list [A, B] with B's handler removed gives
            // cnt 2, so the connection stays; removing A next gives cnt 1, so the connection point
            // is released and the next add runs Init.
            if (cnt <= 1) {
              Marshal.ReleaseComObject(m_ConnectionPoint); m_ConnectionPoint = null;
              m_aEventSinkHelpers = null;
            }

            // Stops after one match, so a handler added twice needs two removes.
            break;
          }
        }
            } finally {
                Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Same pattern as add_Fire_SelectionChanged, setting only the FolderExpanded delegate.
        /// </summary>
        public void add_Fire_FolderExpanded(_IShellFolderTreeEvents_Fire_FolderExpandedEventHandler h) {
            Monitor.Enter(this);
            try {
                if (m_ConnectionPoint == null) {
                    Init();
                }
                _IShellFolderTreeEvents_SinkHelper tmpSinkHelper = new _IShellFolderTreeEvents_SinkHelper();
                Int32 dwCookie;
                m_ConnectionPoint.Advise(tmpSinkHelper, out dwCookie);
                tmpSinkHelper.m_dwCookie = dwCookie;
                tmpSinkHelper.m_Fire_FolderExpandedDelegate = h;
                        m_aEventSinkHelpers.Add(tmpSinkHelper);
            } finally {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Matches on the FolderExpanded delegate only; sinks for other events are skipped even if
        /// they hold an equal delegate.
        /// </summary>
        public void remove_Fire_FolderExpanded(_IShellFolderTreeEvents_Fire_FolderExpandedEventHandler h) {
            Monitor.Enter(this);
            try {
        if (m_aEventSinkHelpers == null) {
          return;
        }
        Int32 cnt = m_aEventSinkHelpers.Count;
        for (Int32 i = 0; i < cnt; i++) {
          _IShellFolderTreeEvents_SinkHelper tmpSinkHelper = (_IShellFolderTreeEvents_SinkHelper)m_aEventSinkHelpers[i];
          // Only sinks created by add_Fire_FolderExpanded have this field set.
          if (tmpSinkHelper.m_Fire_FolderExpandedDelegate != null && tmpSinkHelper.m_Fire_FolderExpandedDelegate.Equals(h)) {
            m_aEventSinkHelpers.RemoveAt(i);
            m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
            // Last sink gone: the connection point is released and both fields are cleared.
            if (cnt <= 1) {
              Marshal.ReleaseComObject(m_ConnectionPoint); m_ConnectionPoint = null;
              m_aEventSinkHelpers = null;
            }

            break;
          }
        }
            } finally {
                Monitor.Exit(this);
            }
        }

                        /// <summary>
                        /// Advises a new sink that forwards only FolderCollapsed.
                        /// </summary>
                        public void add_Fire_FolderCollapsed(_IShellFolderTreeEvents_Fire_FolderCollapsedEventHandler h) {
            Monitor.Enter(this);
            try {
                if (m_ConnectionPoint == null) {
                    Init();
                }
                _IShellFolderTreeEvents_SinkHelper tmpSinkHelper = new _IShellFolderTreeEvents_SinkHelper();
                Int32 dwCookie;
                m_ConnectionPoint.Advise(tmpSinkHelper, out dwCookie);
                tmpSinkHelper.m_dwCookie = dwCookie;
                tmpSinkHelper.m_Fire_FolderCollapsedDelegate = h;
                        m_aEventSinkHelpers.Add(tmpSinkHelper);
            } finally {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes the first sink whose FolderCollapsed delegate equals h.
        /// </summary>
        public void remove_Fire_FolderCollapsed(_IShellFolderTreeEvents_Fire_FolderCollapsedEventHandler h) {
            Monitor.Enter(this);
            try {
        if (m_aEventSinkHelpers == null) {
          return;
        }
        Int32 cnt = m_aEventSinkHelpers.Count;
        for (Int32 i = 0; i < cnt; i++) {
          _IShellFolderTreeEvents_SinkHelper tmpSinkHelper = (_IShellFolderTreeEvents_SinkHelper)m_aEventSinkHelpers[i];
          if (tmpSinkHelper.m_Fire_FolderCollapsedDelegate != null && tmpSinkHelper.m_Fire_FolderCollapsedDelegate.Equals(h)) {
            m_aEventSinkHelpers.RemoveAt(i);
            m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
            // Clears both fields only when the removed sink was the last one.
            if (cnt <= 1) {
              Marshal.ReleaseComObject(m_ConnectionPoint); m_ConnectionPoint = null;
              m_aEventSinkHelpers = null;
            }

            break;
          }
        }
            } finally {
                Monitor.Exit(this);
            }
        }

                        /// <summary>
                        /// Advises a new sink that forwards only FolderUpdated.
                        /// </summary>
                        public void add_Fire_FolderUpdated(_IShellFolderTreeEvents_Fire_FolderUpdatedEventHandler h) {
            Monitor.Enter(this);
            try {
                if (m_ConnectionPoint == null) {
                    Init();
                }
                _IShellFolderTreeEvents_SinkHelper tmpSinkHelper = new _IShellFolderTreeEvents_SinkHelper();
                Int32 dwCookie;
                m_ConnectionPoint.Advise(tmpSinkHelper, out dwCookie);
                tmpSinkHelper.m_dwCookie = dwCookie;
                tmpSinkHelper.m_Fire_FolderUpdatedDelegate = h;
                        m_aEventSinkHelpers.Add(tmpSinkHelper);
            } finally {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes the first sink whose FolderUpdated delegate equals h.
        /// </summary>
        public void remove_Fire_FolderUpdated(_IShellFolderTreeEvents_Fire_FolderUpdatedEventHandler h) {
            Monitor.Enter(this);
            try {
        if (m_aEventSinkHelpers == null) {
          return;
        }
        Int32 cnt = m_aEventSinkHelpers.Count;
        for (Int32 i = 0; i < cnt; i++) {
          _IShellFolderTreeEvents_SinkHelper tmpSinkHelper = (_IShellFolderTreeEvents_SinkHelper)m_aEventSinkHelpers[i];
          if (tmpSinkHelper.m_Fire_FolderUpdatedDelegate != null && tmpSinkHelper.m_Fire_FolderUpdatedDelegate.Equals(h)) {
            m_aEventSinkHelpers.RemoveAt(i);
            m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
            // Releasing here makes the next add call Init again.
            if (cnt <= 1) {
              Marshal.ReleaseComObject(m_ConnectionPoint); m_ConnectionPoint = null;
              m_aEventSinkHelpers = null;
            }

            break;
          }
        }
            } finally {
                Monitor.Exit(this);
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Stores the container; nothing is advised until a handler is added.
        /// </summary>
        public _IShellFolderTreeEvents_EventProvider(Object container) {
            m_ConnectionPointContainer = (IConnectionPointContainer)container;
        }
        #endregion

        #region IDispose
        /// <summary>
        /// Runs Finalize now and keeps the GC from calling it again.
        /// </summary>
        public void Dispose() {
            Finalize();
            GC.SuppressFinalize(this);
        }
        #endregion
    }

    /// <summary>
    /// Receives device-folder-tree events; like the shell-tree sink, each instance forwards only
    /// the one event it was created for.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class _IDeviceFolderTreeEvents_SinkHelper : _IDeviceFolderTreeEvents {
        /// <summary>
        /// Exactly one of these three is set per sink, by the add method that built it.
        /// </summary>
        public _IDeviceFolderTreeEvents_Fire_SelectionChangedEventHandler m_Fire_SelectionChangedDelegate = null;
        public _IDeviceFolderTreeEvents_Fire_FolderExpandedEventHandler m_Fire_FolderExpandedDelegate = null;
        public _IDeviceFolderTreeEvents_Fire_FolderCollapsedEventHandler m_Fire_FolderCollapsedDelegate = null;

        public Int32 m_dwCookie;

        /// <summary>
        /// This event carries two values, a folder path and an identifier, both forwarded unchanged
        /// as Object.
        /// </summary>
        public void Fire_SelectionChanged(Object FolderPath, Object GUID) {
            if (m_Fire_SelectionChangedDelegate != null) {
                m_Fire_SelectionChangedDelegate(FolderPath, GUID);
            }
        }

        /// <summary>
        /// Forwards only on sinks made by add_Fire_FolderExpanded.
        /// </summary>
        public void Fire_FolderExpanded(Object FolderPath) {
            if (m_Fire_FolderExpandedDelegate != null) {
                m_Fire_FolderExpandedDelegate(FolderPath);
            }
        }

        /// <summary>
        /// Forwards only on sinks made by add_Fire_FolderCollapsed.
        /// </summary>
        public void Fire_FolderCollapsed(Object FolderPath) {
            if (m_Fire_FolderCollapsedDelegate != null) {
                m_Fire_FolderCollapsedDelegate(FolderPath);
            }
        }

        internal _IDeviceFolderTreeEvents_SinkHelper() {
            m_dwCookie = 0;
        }
    }

    internal sealed partial class _IDeviceFolderTreeEvents_EventProvider : _IDeviceFolderTreeEvents_Event, IDisposable {
        /// <summary>
        /// Container for the device-folder-tree connection point.
        /// </summary>
        private IConnectionPointContainer m_ConnectionPointContainer;
        private ArrayList m_aEventSinkHelpers;
        private IConnectionPoint m_ConnectionPoint;

        #region Refer to tree
        /// <summary>
        /// Finds the device-folder-tree connection point on first use and starts an empty sink
        /// list.
        /// </summary>
        private void Init() {
            IConnectionPoint tmpConnectionPoint = null;
            Guid tmpIID = new Guid(new byte[] {0xbd, 0x4a, 0xeb, 0x15, 0xe7, 0x50, 0xd7, 0x42, 0xb7, 0x30, 0x04, 0x24, 0x62, 0xc9, 0x0a, 0x1c});
            m_ConnectionPointContainer.FindConnectionPoint(ref tmpIID, out tmpConnectionPoint);
            m_ConnectionPoint = (IConnectionPoint)tmpConnectionPoint;
            m_aEventSinkHelpers = new ArrayList();
        }

        /// <summary>
        /// Each call advises a separate sink under the provider-wide lock and records its cookie.
        /// </summary>
        public void add_Fire_SelectionChanged(_IDeviceFolderTreeEvents_Fire_SelectionChangedEventHandler h) {
            Monitor.Enter(this);
            try {
                if (m_ConnectionPoint == null) {
                    Init();
                }
                _IDeviceFolderTreeEvents_SinkHelper tmpSinkHelper = new _IDeviceFolderTreeEvents_SinkHelper();
                Int32 dwCookie;
                m_ConnectionPoint.Advise(tmpSinkHelper, out dwCookie);
                tmpSinkHelper.m_dwCookie = dwCookie;
                tmpSinkHelper.m_Fire_SelectionChangedDelegate = h;
                        m_aEventSinkHelpers.Add(tmpSinkHelper);
            } finally {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Unadvises the first sink whose SelectionChanged delegate equals h, and releases the
        /// connection when none are left.
        /// </summary>
        public void remove_Fire_SelectionChanged(_IDeviceFolderTreeEvents_Fire_SelectionChangedEventHandler h) {
            Monitor.Enter(this);
            try {
        if (m_aEventSinkHelpers == null) {
          return;
        }
        Int32 cnt = m_aEventSinkHelpers.Count;
        for (Int32 i = 0; i < cnt; i++) {
          _IDeviceFolderTreeEvents_SinkHelper tmpSinkHelper = (_IDeviceFolderTreeEvents_SinkHelper)m_aEventSinkHelpers[i];
          if (tmpSinkHelper.m_Fire_SelectionChangedDelegate != null && tmpSinkHelper.m_Fire_SelectionChangedDelegate.Equals(h)) {
            m_aEventSinkHelpers.RemoveAt(i);
            m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
            // cnt is the pre-removal count, so 1 means the list is now empty.
            if (cnt <= 1) {
              Marshal.ReleaseComObject(m_ConnectionPoint); m_ConnectionPoint = null;
              m_aEventSinkHelpers = null;
            }

            break;
          }
        }
            } finally {
                Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Advises a new sink that forwards only FolderExpanded.
        /// </summary>
        public void add_Fire_FolderExpanded(_IDeviceFolderTreeEvents_Fire_FolderExpandedEventHandler h) {
            Monitor.Enter(this);
            try {
                if (m_ConnectionPoint == null) {
                    Init();
                }
                _IDeviceFolderTreeEvents_SinkHelper tmpSinkHelper = new _IDeviceFolderTreeEvents_SinkHelper();
                Int32 dwCookie;
                m_ConnectionPoint.Advise(tmpSinkHelper, out dwCookie);
                tmpSinkHelper.m_dwCookie = dwCookie;
                tmpSinkHelper.m_Fire_FolderExpandedDelegate = h;
                        m_aEventSinkHelpers.Add(tmpSinkHelper);
            } finally {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes at most one matching FolderExpanded sink.
        /// </summary>
        public void remove_Fire_FolderExpanded(_IDeviceFolderTreeEvents_Fire_FolderExpandedEventHandler h) {
            Monitor.Enter(this);
            try {
        if (m_aEventSinkHelpers == null) {
          return;
        }
        Int32 cnt = m_aEventSinkHelpers.Count;
        for (Int32 i = 0; i < cnt; i++) {
          _IDeviceFolderTreeEvents_SinkHelper tmpSinkHelper = (_IDeviceFolderTreeEvents_SinkHelper)m_aEventSinkHelpers[i];
          if (tmpSinkHelper.m_Fire_FolderExpandedDelegate != null && tmpSinkHelper.m_Fire_FolderExpandedDelegate.Equals(h)) {
            m_aEventSinkHelpers.RemoveAt(i);
            m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
            if (cnt <= 1) {
              Marshal.ReleaseComObject(m_ConnectionPoint); m_ConnectionPoint = null;
              m_aEventSinkHelpers = null;
            }

            break;
          }
        }
            } finally {
                Monitor.Exit(this);
            }
        }

                        /// <summary>
                        /// Advises a new sink that forwards only FolderCollapsed.
                        /// </summary>
                        public void add_Fire_FolderCollapsed(_IDeviceFolderTreeEvents_Fire_FolderCollapsedEventHandler h) {
            Monitor.Enter(this);
            try {
                if (m_ConnectionPoint == null) {
                    Init();
                }
                _IDeviceFolderTreeEvents_SinkHelper tmpSinkHelper = new _IDeviceFolderTreeEvents_SinkHelper();
                Int32 dwCookie;
                m_ConnectionPoint.Advise(tmpSinkHelper, out dwCookie);
                tmpSinkHelper.m_dwCookie = dwCookie;
                tmpSinkHelper.m_Fire_FolderCollapsedDelegate = h;
                        m_aEventSinkHelpers.Add(tmpSinkHelper);
            } finally {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes at most one matching FolderCollapsed sink.
        /// </summary>
        public void remove_Fire_FolderCollapsed(_IDeviceFolderTreeEvents_Fire_FolderCollapsedEventHandler h) {
            Monitor.Enter(this);
            try {
        if (m_aEventSinkHelpers == null) {
          return;
        }
        Int32 cnt = m_aEventSinkHelpers.Count;
        for (Int32 i = 0; i < cnt; i++) {
          _IDeviceFolderTreeEvents_SinkHelper tmpSinkHelper = (_IDeviceFolderTreeEvents_SinkHelper)m_aEventSinkHelpers[i];
          if (tmpSinkHelper.m_Fire_FolderCollapsedDelegate != null && tmpSinkHelper.m_Fire_FolderCollapsedDelegate.Equals(h)) {
            m_aEventSinkHelpers.RemoveAt(i);
            m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
            if (cnt <= 1) {
              Marshal.ReleaseComObject(m_ConnectionPoint); m_ConnectionPoint = null;
              m_aEventSinkHelpers = null;
            }

            break;
          }
        }
            } finally {
                Monitor.Exit(this);
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Casts and stores the container only.
        /// </summary>
        public _IDeviceFolderTreeEvents_EventProvider(Object container) {
            m_ConnectionPointContainer = (IConnectionPointContainer)container;
        }
        #endregion

        #region IDispose
        /// <summary>
        /// Runs Finalize eagerly, then suppresses the finalizer.
        /// </summary>
        public void Dispose() {
            Finalize();
            GC.SuppressFinalize(this);
        }
        #endregion
    }

    /// <summary>
    /// ComImport with this Guid makes new create the COM object from that class ID.
    /// ComSourceInterfaces names the event interface, and the class exposes its events as
    /// _IDeviceFolderTreeEvents_Event.
    /// </summary>
    [ComImport]
    [Guid("FA6FF79C-D1F8-4AB5-B80F-76BE0A4AFD85")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ComSourceInterfaces("AVCSettingsAtx._IDeviceFolderTreeEvents\0\0")]
    [ClassInterface(ClassInterfaceType.None)]
    public class CDeviceFolderTreeClass : IDeviceFolderTree, AVCSettingsAtx.CDeviceFolderTree, _IDeviceFolderTreeEvents_Event {
        #region Refer to tree
        /// <summary>
        /// InternalCall extern methods have no managed body; the runtime forwards each call to the
        /// COM object through the interface member with this DispId. The string is marshalled as a
        /// BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        public virtual extern void SetDeviceID([MarshalAs(UnmanagedType.BStr), In] string bszDevID);

        /// <summary>
        /// Takes no arguments and forwards to dispatch member 2.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        public virtual extern void InitTree();

        /// <summary>
        /// All three strings are marshalled as input-only BSTRs, in the order declared.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        public virtual extern void NewFolder([MarshalAs(UnmanagedType.BStr), In] string bszNewFolder, [MarshalAs(UnmanagedType.BStr), In] string bszExisted, [MarshalAs(UnmanagedType.BStr), In] string bszReadOnly);

        /// <summary>
        /// Returns the Int32 produced by the COM object unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        public virtual extern Int32 IsBusying();
        #endregion
    }
}
