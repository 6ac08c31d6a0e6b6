// The Finalize() that tlbimp's event providers carry and Dispose() calls (AVCSettingsAtx_consumer.cs): unadvise every sink
// and release the connection point.
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace AVCSettingsAtx {
    internal sealed partial class _ISettingsActiveXEvents_EventProvider {
        /// <summary>
        /// Holds the provider's own monitor for the whole teardown, unadvises each sink by the
        /// cookie Advise gave it, then releases the connection point's runtime-callable wrapper.
        /// Every exception is swallowed. If one Unadvise throws, the sinks after it stay advised
        /// and ReleaseComObject is skipped. m_ConnectionPoint is not set to null, so a second call
        /// repeats the same steps.
        /// </summary>
        public void Finalize() {
            Monitor.Enter(this);
            try {
                if (m_ConnectionPoint != null) {
                    foreach (_ISettingsActiveXEvents_SinkHelper tmpSinkHelper in m_aEventSinkHelpers) {
                        m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                    }
                    // The release comes after the loop because every Unadvise call still needs the
                    // connection point.
                    Marshal.ReleaseComObject(m_ConnectionPoint);
                }
            } catch (Exception) {
            } finally {
                Monitor.Exit(this);
            }
        }
    }

    internal sealed partial class _IDeviceProfileEvents_EventProvider {
        /// <summary>
        /// Same teardown as the _ISettingsActiveXEvents provider above, over _IDeviceProfileEvents
        /// sink helpers.
        /// </summary>
        public void Finalize() {
            Monitor.Enter(this);
            try {
                if (m_ConnectionPoint != null) {
                    foreach (_IDeviceProfileEvents_SinkHelper tmpSinkHelper in m_aEventSinkHelpers) {
                        m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                    }
                    Marshal.ReleaseComObject(m_ConnectionPoint);
                }
            } catch (Exception) {
            } finally {
                Monitor.Exit(this);
            }
        }
    }

    internal sealed partial class _IDeviceBrowserEvents_EventProvider {
        /// <summary>
        /// Same teardown, over _IDeviceBrowserEvents sink helpers.
        /// </summary>
        public void Finalize() {
            Monitor.Enter(this);
            try {
                if (m_ConnectionPoint != null) {
                    foreach (_IDeviceBrowserEvents_SinkHelper tmpSinkHelper in m_aEventSinkHelpers) {
                        m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                    }
                    Marshal.ReleaseComObject(m_ConnectionPoint);
                }
            } catch (Exception) {
            } finally {
                Monitor.Exit(this);
            }
        }
    }

    internal sealed partial class _IShellFolderTreeEvents_EventProvider {
        /// <summary>
        /// Same teardown, over _IShellFolderTreeEvents sink helpers.
        /// </summary>
        public void Finalize() {
            Monitor.Enter(this);
            try {
                if (m_ConnectionPoint != null) {
                    foreach (_IShellFolderTreeEvents_SinkHelper tmpSinkHelper in m_aEventSinkHelpers) {
                        m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                    }
                    Marshal.ReleaseComObject(m_ConnectionPoint);
                }
            } catch (Exception) {
            } finally {
                Monitor.Exit(this);
            }
        }
    }

    internal sealed partial class _IDeviceFolderTreeEvents_EventProvider {
        /// <summary>
        /// Same teardown, over _IDeviceFolderTreeEvents sink helpers.
        /// </summary>
        public void Finalize() {
            Monitor.Enter(this);
            try {
                if (m_ConnectionPoint != null) {
                    foreach (_IDeviceFolderTreeEvents_SinkHelper tmpSinkHelper in m_aEventSinkHelpers) {
                        m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                    }
                    Marshal.ReleaseComObject(m_ConnectionPoint);
                }
            } catch (Exception) {
            } finally {
                Monitor.Exit(this);
            }
        }
    }
}
