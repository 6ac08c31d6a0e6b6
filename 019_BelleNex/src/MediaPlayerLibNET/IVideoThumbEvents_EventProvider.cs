/*
 * Bridges a COM connection point to .NET OnComplete handlers. The constructor keeps only the
 * container, and the first add looks up the connection point and starts a helper list, with each
 * handler getting its own advised sink helper and cookie. Removing the last handler or calling
 * Dispose unadvises, releases the connection point and nulls both fields, so a later add looks the
 * connection point up again. Add, remove and Dispose all lock on the instance.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace BelleNex
{
    sealed class IVideoThumbEvents_EventProvider : IVideoThumbEvents_Event, IDisposable
    {
        private System.Collections.ArrayList m_aEventSinkHelpers;
        private UCOMIConnectionPoint m_ConnectionPoint;
        /// <summary>
        /// Set once by the constructor and never cleared, so the connection point can be looked up
        /// again after it is released.
        /// </summary>
        private UCOMIConnectionPointContainer m_ConnectionPointContainer;

        /// <summary>
        /// Called only under the lock while no connection point is held; it replaces any helper
        /// list with an empty one.
        /// </summary>
        private void Init()
        {
            UCOMIConnectionPoint connectionPoint;
            // These sixteen bytes form the ID of the event interface that is requested from the
            // container.
            Guid guid = new Guid(new byte[] { 0xbf, 0x8d, 30, 0xbf, 0xde, 0x2a, 15, 0x4e, 180, 54, 0xcf, 0, 0xe5, 0xcf, 0xb7, 0xcd });
            m_ConnectionPointContainer.FindConnectionPoint(ref guid, out connectionPoint);
            this.m_ConnectionPoint = (UCOMIConnectionPoint)connectionPoint;
            this.m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        public void add_OnComplete(IVideoThumbEvents_OnCompleteEventHandler h)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                // Advise runs before the delegate is stored, and the sink's null check in
                // OnComplete drops any event that arrives in between.
                IVideoThumbEvents_SinkHelper sinkHelper = new IVideoThumbEvents_SinkHelper();
                int pdwCookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out pdwCookie);
                sinkHelper.m_dwCookie = pdwCookie;
                sinkHelper.m_OnCompleteDelegate = h;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Removes only the first helper whose delegate equals h. Delegates compare by target and
        /// method, so a handler that was never added changes nothing.
        /// </summary>
        public void remove_OnComplete(IVideoThumbEvents_OnCompleteEventHandler h)
        {
            Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers == null)
                {
                    return;
                }
                int count = this.m_aEventSinkHelpers.Count;
                int num2 = 0;
                if (0 < count)
                {
                    do
                    {
                        IVideoThumbEvents_SinkHelper helper = (IVideoThumbEvents_SinkHelper)this.m_aEventSinkHelpers[num2];
                        if (helper.m_OnCompleteDelegate == h)
                        {
                            this.m_aEventSinkHelpers.RemoveAt(num2);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            // count is read before RemoveAt, so a value of 1 means the list is now
                            // empty. For example, with two handlers, removing one leaves the
                            // connection open, and removing the other then releases it.
                            if (count <= 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                        num2++;
                    }
                    while (num2 < count);
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }

        public IVideoThumbEvents_EventProvider(object ConnectionPointContainer_In)
        {
            this.m_ConnectionPointContainer = (UCOMIConnectionPointContainer)ConnectionPointContainer_In;
        }

        /// <summary>
        /// Unadvises every helper in list order and then releases the connection point; a second
        /// call finds it null and skips that work.
        /// </summary>
        public void Dispose()
        {
            lock (this)
            {
                if (this.m_ConnectionPoint != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int index = 0; index < count; index++)
                    {
                        IVideoThumbEvents_SinkHelper helper = (IVideoThumbEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                        this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                    }
                    Marshal.ReleaseComObject(this.m_ConnectionPoint);
                    this.m_ConnectionPoint = null;
                    this.m_aEventSinkHelpers = null;
                }
            }
            GC.SuppressFinalize(this);
        }
    }
}
