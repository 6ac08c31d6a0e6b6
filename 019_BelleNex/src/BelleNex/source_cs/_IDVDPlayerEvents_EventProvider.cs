using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace BelleNex
{
	// Connection point container helper class. Handles connecting and disconnecting from the
	// connection point container also handles management of event sink list.
	internal sealed partial class _IDVDPlayerEvents_EventProvider : _IDVDPlayerEvents_Event, IDisposable
	{
		private UCOMIConnectionPointContainer m_ConnectionPointContainer;
		/// <summary>
		/// There is one helper per add call; this is null until Init and again after the last sink
		/// is removed.
		/// </summary>
		private ArrayList m_aEventSinkHelpers;
		private UCOMIConnectionPoint m_ConnectionPoint;

		/// <summary>
		/// Runs lazily on the first add, and again after cleanup nulls m_ConnectionPoint; it starts
		/// an empty sink list.
		/// </summary>
		private void Init()
		{
			// Get Connection point for the default events.
			UCOMIConnectionPoint tmpConnectionPoint = null;
			// IID passed to FindConnectionPoint; it selects the outgoing interface every sink
			// helper is advised on.
			Guid tmpGuid = new Guid(0xE2A8BE8F, 0xEE2A, 0x479B, 0xAD, 0x70, 0xD4, 0x83, 0x30, 0x92, 0x01, 0x10);
			m_ConnectionPointContainer.FindConnectionPoint(ref tmpGuid, out tmpConnectionPoint);
			m_ConnectionPoint = tmpConnectionPoint;
			m_aEventSinkHelpers = new ArrayList();
		}

		public void add_event_RavisentError(_IDVDPlayerEvents_event_RavisentErrorEventHandler eventDelegate)
		{
			// Locking on this serializes add, remove and Dispose on one provider.
			lock (this)
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				_IDVDPlayerEvents_SinkHelper sinkHelper = new _IDVDPlayerEvents_SinkHelper();
				int cookie = 0;
				// Each add advises its own sink, so a delegate added twice is registered twice.
				m_ConnectionPoint.Advise(sinkHelper, out cookie);
				// Unadvise later needs this cookie.
				sinkHelper.m_dwCookie = cookie;
				sinkHelper.m_event_RavisentErrorDelegate  = eventDelegate;
				m_aEventSinkHelpers.Add(sinkHelper);
			}
		}
		public void remove_event_RavisentError(_IDVDPlayerEvents_event_RavisentErrorEventHandler eventDelegate)
		{
			lock(this)
			{
				int index = 0;
				// A null list means nothing is connected; count is then 0 and the loop is skipped.
				int count = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
				// Found the sink, so remove it from the sink list
				while (index < count)
				{
					// Helpers made for other events have this field null and fail the check below.
					_IDVDPlayerEvents_SinkHelper sinkHelper = (_IDVDPlayerEvents_SinkHelper)m_aEventSinkHelpers[index];
					// is this the sink to remove?
					if (null != sinkHelper.m_event_RavisentErrorDelegate && eventDelegate.Equals(sinkHelper.m_event_RavisentErrorDelegate))
					{
						// Only the first matching sink is removed per call.
						m_aEventSinkHelpers.RemoveAt(index);
						// count was read before RemoveAt, so count <= 1 below means the list is
						// now empty.
						m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
						// The code handle the connection ppints and their event sink is:
						// if there was only one sink and we are removing it then clean up
						if (count <= 1)
						{
							// If there are no more event sinks cleanup
							Marshal.ReleaseComObject(m_ConnectionPoint);
							// Nulling both fields makes the next add call Init again.
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
						}
						// we found the right sink, so break out of the loop
						break;
					}
					index++;
				}
			}
		}
		/// <summary>
		/// Same pattern as the RavisentError pair, keyed on m_event_titleDelegate.
		/// </summary>
		public void add_event_title(_IDVDPlayerEvents_event_titleEventHandler eventDelegate)
		{
			lock (this)
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				_IDVDPlayerEvents_SinkHelper sinkHelper = new _IDVDPlayerEvents_SinkHelper();
				int cookie = 0;
				m_ConnectionPoint.Advise(sinkHelper, out cookie);
				sinkHelper.m_dwCookie = cookie;
				sinkHelper.m_event_titleDelegate  = eventDelegate;
				m_aEventSinkHelpers.Add(sinkHelper);
			}
		}
		public void remove_event_title(_IDVDPlayerEvents_event_titleEventHandler eventDelegate)
		{
			lock(this)
			{
				int index = 0;
				int count = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
				// Found the sink, so remove it from the sink list
				while (index < count)
				{
					_IDVDPlayerEvents_SinkHelper sinkHelper = (_IDVDPlayerEvents_SinkHelper)m_aEventSinkHelpers[index];
					// is this the sink to remove?
					if (null != sinkHelper.m_event_titleDelegate && eventDelegate.Equals(sinkHelper.m_event_titleDelegate))
					{
						m_aEventSinkHelpers.RemoveAt(index);
						m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
						// The code handle the connection ppints and their event sink is:
						// if there was only one sink and we are removing it then clean up
						if (count <= 1)
						{
							// If there are no more event sinks cleanup
							Marshal.ReleaseComObject(m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
						}
						// we found the right sink, so break out of the loop
						break;
					}
					index++;
				}
			}
		}
		/// <summary>
		/// Same pattern as the RavisentError pair, keyed on m_event_chapterDelegate.
		/// </summary>
		public void add_event_chapter(_IDVDPlayerEvents_event_chapterEventHandler eventDelegate)
		{
			lock (this)
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				_IDVDPlayerEvents_SinkHelper sinkHelper = new _IDVDPlayerEvents_SinkHelper();
				int cookie = 0;
				m_ConnectionPoint.Advise(sinkHelper, out cookie);
				sinkHelper.m_dwCookie = cookie;
				sinkHelper.m_event_chapterDelegate  = eventDelegate;
				m_aEventSinkHelpers.Add(sinkHelper);
			}
		}
		public void remove_event_chapter(_IDVDPlayerEvents_event_chapterEventHandler eventDelegate)
		{
			lock(this)
			{
				int index = 0;
				int count = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;
				// Found the sink, so remove it from the sink list
				while (index < count)
				{
					_IDVDPlayerEvents_SinkHelper sinkHelper = (_IDVDPlayerEvents_SinkHelper)m_aEventSinkHelpers[index];
					// is this the sink to remove?
					if (null != sinkHelper.m_event_chapterDelegate && eventDelegate.Equals(sinkHelper.m_event_chapterDelegate))
					{
						m_aEventSinkHelpers.RemoveAt(index);
						m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
						// The code handle the connection ppints and their event sink is:
						// if there was only one sink and we are removing it then clean up
						if (count <= 1)
						{
							// If there are no more event sinks cleanup
							Marshal.ReleaseComObject(m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
						}
						// we found the right sink, so break out of the loop
						break;
					}
					index++;
				}
			}
		}

		/// <summary>
		/// obj must expose IConnectionPointContainer, or the cast throws InvalidCastException; no
		/// connection is made yet.
		/// </summary>
		public _IDVDPlayerEvents_EventProvider(Object obj)
		{
			m_ConnectionPointContainer = (UCOMIConnectionPointContainer) obj;
		}

		public void Dispose()
		{
			lock (this)
			{
				if (m_ConnectionPoint != null)
				{
					// A non-null m_ConnectionPoint implies a non-null list, since both are set and
					// cleared together.
					int count = m_aEventSinkHelpers.Count;
					for (int index = 0; index < count; index++)
					{
						_IDVDPlayerEvents_SinkHelper sinkHelper = (_IDVDPlayerEvents_SinkHelper)m_aEventSinkHelpers[index];
						m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
					}
					// The container field is kept, so a later add calls Init and reconnects.
					Marshal.ReleaseComObject(m_ConnectionPoint);
					m_ConnectionPoint = null;
					m_aEventSinkHelpers = null;
				}
			}
			GC.SuppressFinalize(this);
		}
	}
}
