/*
 * Turns .NET event subscriptions into COM connection-point advises for the Status_Update event.
 * The constructor keeps the source object as a connection point container. The first add looks up
 * the connection point and creates the helper list; each add then advises a new sink helper that
 * holds the delegate and its cookie, and each remove unadvises the matching helper. When the last
 * helper goes away, the connection point is released and nulled, so a later add runs the lookup
 * again.
 */
namespace AldeNex
{
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;
    using System.Threading;

    internal sealed partial class IMyDVDEvents_EventProvider : IMyDVDEvents_Event, IDisposable
    {
        /// <summary>
        /// Source object cast at construction; only Init uses it, to find the connection point.
        /// </summary>
        private UCOMIConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// One sink helper per add, in subscription order; null until the first add and again after
        /// the last helper is removed.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Null means the connection point has not been looked up yet or was released; add tests it
        /// to decide whether Init must run.
        /// </summary>
        private UCOMIConnectionPoint m_ConnectionPoint;

        private void Init()
        {
            UCOMIConnectionPoint con;
            Guid guid = new Guid(new byte[] { 0x19, 0x67, 0xbb, 0x65, 0xb2, 0xab, 13, 0x4e, 0xb7, 0x52, 0xb4, 0x44, 220, 220, 0x24, 0xef });
            // Asks the container for the connection point matching this Guid; the out value is
            // then stored for Advise and Unadvise.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref guid, out con);
            this.m_ConnectionPoint = (UCOMIConnectionPoint) con;
            this.m_aEventSinkHelpers = new ArrayList();
        }

        public event IMyDVDEvents_Status_UpdateEventHandler Status_Update
        {
            add
            {
                // Locking on the instance serializes add and remove, so two threads cannot touch
                // the list, the connection point or Init at once.
                Monitor.Enter(this);
                try
                {
                    if (this.m_ConnectionPoint == null)
                    {
                        this.Init();
                    }
                    IMyDVDEvents_SinkHelper element = new IMyDVDEvents_SinkHelper();
                    int dwCookie = 0;
                    // Advise hands the helper to the COM source and returns a cookie; Unadvise
                    // needs that cookie later, so it is kept on the helper.
                    this.m_ConnectionPoint.Advise(element, out dwCookie);
                    element.m_dwCookie = dwCookie;
                    element.m_Status_UpdateDelegate = value;
                    this.m_aEventSinkHelpers.Add(element);
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
            remove
            {
                Monitor.Enter(this);
                try
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    int index = 0;
                    if (0 < count)
                    {
                        do
                        {
                            IMyDVDEvents_SinkHelper helper2 = (IMyDVDEvents_SinkHelper) this.m_aEventSinkHelpers[index];
                            // Delegates are compared with Equals, so only the first helper holding
                            // an equal delegate is removed. If the same handler was added twice,
                            // one remove drops only one of the two subscriptions.
                            if ((helper2.m_Status_UpdateDelegate != null) && helper2.m_Status_UpdateDelegate.Equals(value))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(index);
                                this.m_ConnectionPoint.Unadvise(helper2.m_dwCookie);
                                // count is the size before RemoveAt, so count > 1 means other
                                // helpers remain and the connection point stays. With count 1, for
                                // example one add followed by its remove, the list is now empty
                                // and the connection point is released.
                                if (count > 1)
                                {
                                    break;
                                }
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            index++;
                        }
                        while (index < count);
                    }
                }
                finally
                {
                    Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// The source must implement the connection point container interface, or this cast throws
        /// InvalidCastException.
        /// </summary>
        public IMyDVDEvents_EventProvider(object RCWOfSource)
        {
            this.m_ConnectionPointContainer = (UCOMIConnectionPointContainer) RCWOfSource;
        }

        /// <summary>
        /// Dispose only calls GC.SuppressFinalize, so existing advises stay until their handlers
        /// are removed.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }
}
