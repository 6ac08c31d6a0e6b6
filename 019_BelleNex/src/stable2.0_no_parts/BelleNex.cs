/*
 * Bridges COM connection-point events from several player objects to .NET delegates. For each
 * event interface, a sink helper implements that interface and forwards each callback to a
 * delegate field when one is set. An event provider attaches and detaches those helpers on a
 * source object's connection point. It finds the connection point lazily on the first add, advises
 * one new helper per added handler, and keeps the helpers, each holding its cookie, in a list.
 * Removing the only remaining helper, or calling Dispose, unadvises and releases the connection
 * point and drops the list, so a later add starts over through Init; add, remove and Dispose all
 * lock on the provider instance.
 */
namespace BelleNex
{
	using System;
	using System.Runtime.InteropServices;
	using System.Runtime.CompilerServices;
	using System.Threading;

	/// <summary>
	/// ClassInterfaceType.None stops the runtime from generating a class interface, so COM callers
	/// reach this sink only through the event interface it implements.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	public sealed class _ISlideshowPlayerEvents_SinkHelper : _ISlideshowPlayerEvents
	{
		/// <summary>
		/// Assigned by the provider only after Advise has returned; a helper carries exactly one
		/// handler, and this stays null until then.
		/// </summary>
		public _ISlideshowPlayerEvents_event_slide_changedEventHandler m_event_slide_changedDelegate = null;
		/// <summary>
		/// Cookie returned by Advise; the provider hands it back to Unadvise to detach exactly this
		/// helper and no other.
		/// </summary>
		public int m_dwCookie = 0;

		/// <summary>
		/// Internal, so code outside the assembly cannot build helpers and must go through the
		/// provider's add method.
		/// </summary>
		internal _ISlideshowPlayerEvents_SinkHelper()
		{
		}

		/// <summary>
		/// Invoked by the COM source on each slide change, passing both values through unchanged.
		/// An event that arrives between Advise and the delegate assignment finds the field null
		/// and is dropped without error.
		/// </summary>
		public void event_slide_changed(uint value1, uint value2)
		{
			if (this.m_event_slide_changedDelegate != null)
			{
				this.m_event_slide_changedDelegate(value1, value2);
			}
		}
	}

	/// <summary>
	/// Connects slide-change handlers to the source's connection point, one advised sink helper per
	/// handler, and tears the connection down once no helper remains.
	/// </summary>
	internal sealed class _ISlideshowPlayerEvents_EventProvider : _ISlideshowPlayerEvents_Event, IDisposable
	{
		/// <summary>
		/// The source object viewed as a connection point container; set once by the constructor
		/// and reused by every later Init.
		/// </summary>
		private UCOMIConnectionPointContainer m_ConnectionPointContainer;

		/// <summary>
		/// Holds one helper per successful add. It is null before the first Init and again after
		/// the last remove or Dispose.
		/// </summary>
		private System.Collections.ArrayList m_aEventSinkHelpers;

		/// <summary>
		/// Null means not connected; add treats that as the signal to run Init first.
		/// </summary>
		private UCOMIConnectionPoint m_ConnectionPoint;

		/// <summary>
		/// Looks up the connection point for the event interface identified by the 16-byte ID
		/// below, and starts a fresh empty helper list.
		/// </summary>
		private void Init()
		{
			UCOMIConnectionPoint t_ConnectionPoint = null;
			Guid t_guid = new System.Guid(new byte[] { 0x51, 0x8a, 0x3f, 0x7, 0xc0, 0xf3, 0xbd, 0x4e, 0x94, 0xd8, 0x5d, 0x5d, 0x3c, 0x7, 242, 5 });
			// A failing HRESULT surfaces as an exception here, leaving m_ConnectionPoint null so
			// the next add tries the lookup again.
			this.m_ConnectionPointContainer.FindConnectionPoint(ref t_guid, out t_ConnectionPoint);
			this.m_ConnectionPoint = t_ConnectionPoint;
			this.m_aEventSinkHelpers = new System.Collections.ArrayList();
		}

		/// <summary>
		/// Each call creates and advises its own helper. Adding the same handler twice yields two
		/// helpers and two cookies, so the handler then runs twice per event.
		/// </summary>
		public void add_event_slide_changed(_ISlideshowPlayerEvents_event_slide_changedEventHandler handler)
		{
			object syncRoot;
			// Locks the same object as lock(this) in Dispose, so the list and connection point are
			// only changed by one thread at a time.
			Monitor.Enter(syncRoot = this);
			try
			{
				if (this.m_ConnectionPoint == null)
				{
					this.Init();
				}
				_ISlideshowPlayerEvents_SinkHelper helper = new _ISlideshowPlayerEvents_SinkHelper();
				int pdwCookie = 0;
				// If Advise throws, the helper never reaches the list and finally still releases
				// the lock.
				this.m_ConnectionPoint.Advise(helper, out pdwCookie);
				helper.m_dwCookie = pdwCookie;
				helper.m_event_slide_changedDelegate = handler;
				this.m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				Monitor.Exit(syncRoot);
			}
		}

		/// <summary>
		/// Detaches the first helper whose delegate equals the handler. Delegate equality compares
		/// target and method, so a newly created delegate for the same method and object still
		/// matches; a handler that was never added is a no-op.
		/// </summary>
		public void remove_event_slide_changed(_ISlideshowPlayerEvents_event_slide_changedEventHandler handler)
		{
			object syncRoot;
			Monitor.Enter(syncRoot = this);
			try
			{
				// A null list means nothing was added or everything was already torn down; count 0
				// skips the search.
				int count = this.m_aEventSinkHelpers == null ? 0 : this.m_aEventSinkHelpers.Count;
				int index = 0;
				if (0 < count)
				{
					do
					{
						_ISlideshowPlayerEvents_SinkHelper helper = (_ISlideshowPlayerEvents_SinkHelper)this.m_aEventSinkHelpers[index];
						// Helpers with no delegate are skipped rather than compared.
						if (((helper.m_event_slide_changedDelegate != null) && helper.m_event_slide_changedDelegate.Equals(handler)))
						{
							// RemoveAt shifts later entries down; the break below ensures the loop
							// never reads past the shortened list.
							this.m_aEventSinkHelpers.RemoveAt(index);
							this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							// count was read before RemoveAt, so count 1 means the list is now
							// empty. Example: with two helpers count is 2, one stays and the
							// connection is kept; removing that last one later sees count 1 and
							// releases.
							if (count <= 1)
							{
								// After release both fields are nulled, so the next add goes
								// through Init and looks the connection point up again.
								Marshal.ReleaseComObject(this.m_ConnectionPoint);
								this.m_ConnectionPoint = null;
								this.m_aEventSinkHelpers = null;
							}
							break;
						}
						index++;
					}
					while (index < count);
				}
			}
			finally
			{
				Monitor.Exit(syncRoot);
			}
		}

		/// <summary>
		/// The cast queries the source for the container interface and throws InvalidCastException
		/// if it is not supported. Nothing is advised until the first add.
		/// </summary>
		public _ISlideshowPlayerEvents_EventProvider(object source) : base()
		{
			this.m_ConnectionPointContainer = (UCOMIConnectionPointContainer)source;
		}
		#region IDisposable Members

		/// <summary>
		/// Unadvises every remaining helper by its cookie, then releases the connection point.
		/// Calling it before any add or a second time does nothing inside the lock, because
		/// m_ConnectionPoint is already null.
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
						_ISlideshowPlayerEvents_SinkHelper helper = (_ISlideshowPlayerEvents_SinkHelper)this.m_aEventSinkHelpers[index];
						this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
					}
					Marshal.ReleaseComObject(this.m_ConnectionPoint);
					this.m_ConnectionPoint = null;
					this.m_aEventSinkHelpers = null;
				}
			}
			// Runs outside the lock and on every call, whether or not anything was connected.
			GC.SuppressFinalize(this);
		}

		#endregion

	}

	/// <summary>
	/// Sink for the video control's present-image event, built the same way as the slideshow sink.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	public sealed class _IRenderlessVideoControlEvents_SinkHelper : _IRenderlessVideoControlEvents
	{
		/// <summary>
		/// Null until the provider assigns it after Advise.
		/// </summary>
		public _IRenderlessVideoControlEvents_event_PresentImageEventHandler m_event_PresentImageDelegate = null;
		public int m_dwCookie = 0;

		internal _IRenderlessVideoControlEvents_SinkHelper()
		{
		}

		/// <summary>
		/// The value is passed by reference, so a handler may change it and the change is carried
		/// back to the COM caller.
		/// </summary>
		public void event_PresentImage(ref int value)
		{
			if (this.m_event_PresentImageDelegate != null)
			{
				this.m_event_PresentImageDelegate(ref value);
			}
		}
	}

	/// <summary>
	/// Same lazy connect, per-handler advise and teardown scheme as the slideshow provider, applied
	/// to the present-image event.
	/// </summary>
	internal sealed class _IRenderlessVideoControlEvents_EventProvider : _IRenderlessVideoControlEvents_Event, IDisposable
	{
		private UCOMIConnectionPointContainer m_ConnectionPointContainer;

		private System.Collections.ArrayList m_aEventSinkHelpers;

		private UCOMIConnectionPoint m_ConnectionPoint;

		private void Init()
		{
			UCOMIConnectionPoint t_ConnectionPoint = null;
			// A different 16-byte interface ID selects this provider's own connection point on the
			// same kind of container.
			Guid t_guid = new System.Guid(new byte[] { 0xa4, 0x13, 0x3e, 0x62, 0x2, 0xd4, 80, 0x4e, 170, 0xae, 0x91, 0xb3, 0xc1, 0x27, 3, 0x42 });
			this.m_ConnectionPointContainer.FindConnectionPoint(ref t_guid, out t_ConnectionPoint);
			this.m_ConnectionPoint = t_ConnectionPoint;
			this.m_aEventSinkHelpers = new System.Collections.ArrayList();
		}

		public void add_event_PresentImage(_IRenderlessVideoControlEvents_event_PresentImageEventHandler handler)
		{
			object syncRoot;
			Monitor.Enter(syncRoot = this);
			try
			{
				// Init runs on the first add and again after a full teardown, replacing the helper
				// list each time.
				if (this.m_ConnectionPoint == null)
				{
					this.Init();
				}
				_IRenderlessVideoControlEvents_SinkHelper helper = new _IRenderlessVideoControlEvents_SinkHelper();
				int pdwCookie = 0;
				// The cookie is stored on the helper before the helper is listed, so Dispose and
				// remove can always unadvise it.
				this.m_ConnectionPoint.Advise(helper, out pdwCookie);
				helper.m_dwCookie = pdwCookie;
				helper.m_event_PresentImageDelegate = handler;
				this.m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				Monitor.Exit(syncRoot);
			}
		}

		public void remove_event_PresentImage(_IRenderlessVideoControlEvents_event_PresentImageEventHandler handler)
		{
			object syncRoot;
			Monitor.Enter(syncRoot = this);
			try
			{
				int count = this.m_aEventSinkHelpers == null ? 0 : this.m_aEventSinkHelpers.Count;
				int index = 0;
				if (0 < count)
				{
					do
					{
						_IRenderlessVideoControlEvents_SinkHelper helper = (_IRenderlessVideoControlEvents_SinkHelper)this.m_aEventSinkHelpers[index];
						// Only present-image delegates are compared; the first equal one wins and
						// later duplicates stay advised.
						if (((helper.m_event_PresentImageDelegate != null) && helper.m_event_PresentImageDelegate.Equals(handler)))
						{
							this.m_aEventSinkHelpers.RemoveAt(index);
							this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							// Release happens only when this removal emptied the list.
							if (count <= 1)
							{
								Marshal.ReleaseComObject(this.m_ConnectionPoint);
								this.m_ConnectionPoint = null;
								this.m_aEventSinkHelpers = null;
							}
							break;
						}
						index++;
					}
					while (index < count);
				}
			}
			finally
			{
				Monitor.Exit(syncRoot);
			}
		}

		/// <summary>
		/// Holds the source only; no COM calls are made here.
		/// </summary>
		public _IRenderlessVideoControlEvents_EventProvider(object source) : base()
		{
			this.m_ConnectionPointContainer = (UCOMIConnectionPointContainer)source;
		}
		#region IDisposable Members

		/// <summary>
		/// Unadvises in list order, then releases once and clears both fields.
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
						_IRenderlessVideoControlEvents_SinkHelper helper = (_IRenderlessVideoControlEvents_SinkHelper)this.m_aEventSinkHelpers[index];
						this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
					}
					Marshal.ReleaseComObject(this.m_ConnectionPoint);
					this.m_ConnectionPoint = null;
					this.m_aEventSinkHelpers = null;
				}
			}
			GC.SuppressFinalize(this);
		}

		#endregion

	}

	/// <summary>
	/// Sink for two events. Each helper gets only one of its two delegates, and the other method
	/// then ignores calls.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	public sealed class _IBDAVPlayerEvents_SinkHelper : _IBDAVPlayerEvents
	{
		/// <summary>
		/// Set by add_event_PlayItemStart only.
		/// </summary>
		public _IBDAVPlayerEvents_event_PlayItemStartEventHandler m_event_PlayItemStartDelegate = null;
		/// <summary>
		/// Set by add_event_PlayListStart only.
		/// </summary>
		public _IBDAVPlayerEvents_event_PlayListStartEventHandler m_event_PlayListStartDelegate = null;
		/// <summary>
		/// One cookie per helper, whichever event it was created for.
		/// </summary>
		public int m_dwCookie = 0;

		internal _IBDAVPlayerEvents_SinkHelper()
		{
		}

		/// <summary>
		/// The source calls this on every advised helper, including helpers made for play-list
		/// events; on those, the null check turns the call into a no-op.
		/// </summary>
		public void event_PlayItemStart(uint playItem)
		{
			if (this.m_event_PlayItemStartDelegate != null)
			{
				this.m_event_PlayItemStartDelegate(playItem);
			}
		}

		public void event_PlayListStart(uint playList)
		{
			if (this.m_event_PlayListStartDelegate != null)
			{
				this.m_event_PlayListStartDelegate(playList);
			}
		}
	}

	/// <summary>
	/// Both events share one connection point and one helper list, so the two add and remove pairs
	/// act on the same state.
	/// </summary>
	internal sealed class _IBDAVPlayerEvents_EventProvider : _IBDAVPlayerEvents_Event, IDisposable
	{
		private UCOMIConnectionPointContainer m_ConnectionPointContainer;

		private System.Collections.ArrayList m_aEventSinkHelpers;

		private UCOMIConnectionPoint m_ConnectionPoint;

		private void Init()
		{
			UCOMIConnectionPoint t_ConnectionPoint = null;
			// Interface ID used to find this player's event connection point.
			Guid t_guid = new System.Guid(new byte[] { 0xb5, 0x22, 0x98, 0xde, 0xb5, 0x63, 0x81, 0x47, 0xb1, 250, 0x3e, 0x5d, 3, 0x29, 0x60, 0x9a });
			this.m_ConnectionPointContainer.FindConnectionPoint(ref t_guid, out t_ConnectionPoint);
			this.m_ConnectionPoint = t_ConnectionPoint;
			this.m_aEventSinkHelpers = new System.Collections.ArrayList();
		}

		/// <summary>
		/// Adds a helper whose only delegate is the play-item handler; it is advised for the whole
		/// interface.
		/// </summary>
		public void add_event_PlayItemStart(_IBDAVPlayerEvents_event_PlayItemStartEventHandler handler)
		{
			object syncRoot;
			Monitor.Enter(syncRoot = this);
			try
			{
				if (this.m_ConnectionPoint == null)
				{
					this.Init();
				}
				_IBDAVPlayerEvents_SinkHelper helper = new _IBDAVPlayerEvents_SinkHelper();
				int pdwCookie = 0;
				this.m_ConnectionPoint.Advise(helper, out pdwCookie);
				helper.m_dwCookie = pdwCookie;
				helper.m_event_PlayItemStartDelegate = handler;
				this.m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				Monitor.Exit(syncRoot);
			}
		}

		/// <summary>
		/// Searches only play-item delegates, but count covers helpers of both events.
		/// </summary>
		public void remove_event_PlayItemStart(_IBDAVPlayerEvents_event_PlayItemStartEventHandler handler)
		{
			object syncRoot;
			Monitor.Enter(syncRoot = this);
			try
			{
				int count = this.m_aEventSinkHelpers == null ? 0 : this.m_aEventSinkHelpers.Count;
				int index = 0;
				if (0 < count)
				{
					do
					{
						_IBDAVPlayerEvents_SinkHelper helper = (_IBDAVPlayerEvents_SinkHelper)this.m_aEventSinkHelpers[index];
						if (((helper.m_event_PlayItemStartDelegate != null) && helper.m_event_PlayItemStartDelegate.Equals(handler)))
						{
							this.m_aEventSinkHelpers.RemoveAt(index);
							this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							// Example: one play-item helper and one play-list helper give count 2,
							// so removing the play-item handler keeps the connection point for the
							// play-list helper.
							if (count <= 1)
							{
								Marshal.ReleaseComObject(this.m_ConnectionPoint);
								this.m_ConnectionPoint = null;
								this.m_aEventSinkHelpers = null;
							}
							break;
						}
						index++;
					}
					while (index < count);
				}
			}
			finally
			{
				Monitor.Exit(syncRoot);
			}
		}

		/// <summary>
		/// Mirrors add_event_PlayItemStart, filling the play-list delegate instead.
		/// </summary>
		public void add_event_PlayListStart(_IBDAVPlayerEvents_event_PlayListStartEventHandler handler)
		{
			object syncRoot;
			Monitor.Enter(syncRoot = this);
			try
			{
				if (this.m_ConnectionPoint == null)
				{
					this.Init();
				}
				_IBDAVPlayerEvents_SinkHelper helper = new _IBDAVPlayerEvents_SinkHelper();
				int pdwCookie = 0;
				this.m_ConnectionPoint.Advise(helper, out pdwCookie);
				helper.m_dwCookie = pdwCookie;
				helper.m_event_PlayListStartDelegate = handler;
				this.m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				Monitor.Exit(syncRoot);
			}
		}

		/// <summary>
		/// Mirrors the play-item removal, matching only play-list delegates.
		/// </summary>
		public void remove_event_PlayListStart(_IBDAVPlayerEvents_event_PlayListStartEventHandler handler)
		{
			object syncRoot;
			Monitor.Enter(syncRoot = this);
			try
			{
				int count = this.m_aEventSinkHelpers == null ? 0 : this.m_aEventSinkHelpers.Count;
				int index = 0;
				if (0 < count)
				{
					do
					{
						_IBDAVPlayerEvents_SinkHelper helper = (_IBDAVPlayerEvents_SinkHelper)this.m_aEventSinkHelpers[index];
						if (((helper.m_event_PlayListStartDelegate != null) && helper.m_event_PlayListStartDelegate.Equals(handler)))
						{
							this.m_aEventSinkHelpers.RemoveAt(index);
							this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							// Same count rule: release only once no helper of either event
							// remains.
							if (count <= 1)
							{
								Marshal.ReleaseComObject(this.m_ConnectionPoint);
								this.m_ConnectionPoint = null;
								this.m_aEventSinkHelpers = null;
							}
							break;
						}
						index++;
					}
					while (index < count);
				}
			}
			finally
			{
				Monitor.Exit(syncRoot);
			}
		}

		/// <summary>
		/// The shared connection point is found on the first add of either event.
		/// </summary>
		public _IBDAVPlayerEvents_EventProvider(object source) : base()
		{
			this.m_ConnectionPointContainer = (UCOMIConnectionPointContainer)source;
		}
		#region IDisposable Members

		/// <summary>
		/// Detaches helpers of both events together, since they share one list.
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
						_IBDAVPlayerEvents_SinkHelper helper = (_IBDAVPlayerEvents_SinkHelper)this.m_aEventSinkHelpers[index];
						this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
					}
					Marshal.ReleaseComObject(this.m_ConnectionPoint);
					this.m_ConnectionPoint = null;
					this.m_aEventSinkHelpers = null;
				}
			}
			GC.SuppressFinalize(this);
		}

		#endregion

	}

	/// <summary>
	/// Sink for the uops and time events; as with the two-event player sink, each helper carries
	/// one delegate.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	public sealed class _ISonicPlayerEvents_SinkHelper : _ISonicPlayerEvents
	{
		public _ISonicPlayerEvents_event_uopsEventHandler m_event_uopsDelegate = null;
		public _ISonicPlayerEvents_event_timeEventHandler m_event_timeDelegate = null;
		public int m_dwCookie = 0;

		internal _ISonicPlayerEvents_SinkHelper()
		{
		}

		/// <summary>
		/// Forwards the uops value unchanged when this helper was created for uops events.
		/// </summary>
		public void event_uops(SonicPlayerUOPS uops)
		{
			if (this.m_event_uopsDelegate != null)
			{
				this.m_event_uopsDelegate(uops);
			}
		}

		/// <summary>
		/// Forwards both values unchanged; on helpers made for uops, this does nothing.
		/// </summary>
		public void event_time(uint value1, uint value2)
		{
			if (this.m_event_timeDelegate != null)
			{
				this.m_event_timeDelegate(value1, value2);
			}
		}
	}

	/// <summary>
	/// Two events on one connection point, handled like the two-event player provider above.
	/// </summary>
	internal sealed class _ISonicPlayerEvents_EventProvider : _ISonicPlayerEvents_Event, IDisposable
	{
		private UCOMIConnectionPointContainer m_ConnectionPointContainer;

		private System.Collections.ArrayList m_aEventSinkHelpers;

		private UCOMIConnectionPoint m_ConnectionPoint;

		private void Init()
		{
			UCOMIConnectionPoint t_ConnectionPoint = null;
			// Interface ID for this player's event connection point.
			Guid t_guid = new System.Guid(new byte[] { 0x79, 0x18, 0x40, 0xbc, 0x31, 0x8e, 0xbc, 0x4e, 170, 0xf9, 0x99, 1, 1, 0x67, 0x48, 0x89 });
			this.m_ConnectionPointContainer.FindConnectionPoint(ref t_guid, out t_ConnectionPoint);
			this.m_ConnectionPoint = t_ConnectionPoint;
			this.m_aEventSinkHelpers = new System.Collections.ArrayList();
		}

		/// <summary>
		/// Advises a new helper whose only delegate is the uops handler.
		/// </summary>
		public void add_event_uops(_ISonicPlayerEvents_event_uopsEventHandler handler)
		{
			object syncRoot;
			Monitor.Enter(syncRoot = this);
			try
			{
				if (this.m_ConnectionPoint == null)
				{
					this.Init();
				}
				_ISonicPlayerEvents_SinkHelper helper = new _ISonicPlayerEvents_SinkHelper();
				int pdwCookie = 0;
				this.m_ConnectionPoint.Advise(helper, out pdwCookie);
				helper.m_dwCookie = pdwCookie;
				helper.m_event_uopsDelegate = handler;
				this.m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				Monitor.Exit(syncRoot);
			}
		}

		/// <summary>
		/// Matches uops delegates only; helpers for time events are skipped.
		/// </summary>
		public void remove_event_uops(_ISonicPlayerEvents_event_uopsEventHandler handler)
		{
			object syncRoot;
			Monitor.Enter(syncRoot = this);
			try
			{
				int count = this.m_aEventSinkHelpers == null ? 0 : this.m_aEventSinkHelpers.Count;
				int index = 0;
				if (0 < count)
				{
					do
					{
						_ISonicPlayerEvents_SinkHelper helper = (_ISonicPlayerEvents_SinkHelper)this.m_aEventSinkHelpers[index];
						if (((helper.m_event_uopsDelegate != null) && helper.m_event_uopsDelegate.Equals(handler)))
						{
							this.m_aEventSinkHelpers.RemoveAt(index);
							this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							// count includes helpers of both events, so a remaining time helper
							// keeps the connection alive.
							if (count <= 1)
							{
								Marshal.ReleaseComObject(this.m_ConnectionPoint);
								this.m_ConnectionPoint = null;
								this.m_aEventSinkHelpers = null;
							}
							break;
						}
						index++;
					}
					while (index < count);
				}
			}
			finally
			{
				Monitor.Exit(syncRoot);
			}
		}

		/// <summary>
		/// Advises a new helper whose only delegate is the time handler.
		/// </summary>
		public void add_event_time(_ISonicPlayerEvents_event_timeEventHandler handler)
		{
			object syncRoot;
			Monitor.Enter(syncRoot = this);
			try
			{
				if (this.m_ConnectionPoint == null)
				{
					this.Init();
				}
				_ISonicPlayerEvents_SinkHelper helper = new _ISonicPlayerEvents_SinkHelper();
				int pdwCookie = 0;
				this.m_ConnectionPoint.Advise(helper, out pdwCookie);
				helper.m_dwCookie = pdwCookie;
				helper.m_event_timeDelegate = handler;
				this.m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				Monitor.Exit(syncRoot);
			}
		}

		/// <summary>
		/// Matches time delegates only, removing at most one helper per call.
		/// </summary>
		public void remove_event_time(_ISonicPlayerEvents_event_timeEventHandler handler)
		{
			object syncRoot;
			Monitor.Enter(syncRoot = this);
			try
			{
				int count = this.m_aEventSinkHelpers == null ? 0 : this.m_aEventSinkHelpers.Count;
				int index = 0;
				if (0 < count)
				{
					do
					{
						_ISonicPlayerEvents_SinkHelper helper = (_ISonicPlayerEvents_SinkHelper)this.m_aEventSinkHelpers[index];
						if (((helper.m_event_timeDelegate != null) && helper.m_event_timeDelegate.Equals(handler)))
						{
							this.m_aEventSinkHelpers.RemoveAt(index);
							this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							// Releases only when the helper just removed was the last of either
							// kind.
							if (count <= 1)
							{
								Marshal.ReleaseComObject(this.m_ConnectionPoint);
								this.m_ConnectionPoint = null;
								this.m_aEventSinkHelpers = null;
							}
							break;
						}
						index++;
					}
					while (index < count);
				}
			}
			finally
			{
				Monitor.Exit(syncRoot);
			}
		}

		/// <summary>
		/// Stores the source; connection happens lazily in Init.
		/// </summary>
		public _ISonicPlayerEvents_EventProvider(object source) : base()
		{
			this.m_ConnectionPointContainer = (UCOMIConnectionPointContainer)source;
		}
		#region IDisposable Members

		/// <summary>
		/// Unadvises uops and time helpers alike before the single release.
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
						_ISonicPlayerEvents_SinkHelper helper = (_ISonicPlayerEvents_SinkHelper)this.m_aEventSinkHelpers[index];
						this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
					}
					Marshal.ReleaseComObject(this.m_ConnectionPoint);
					this.m_ConnectionPoint = null;
					this.m_aEventSinkHelpers = null;
				}
			}
			GC.SuppressFinalize(this);
		}

		#endregion

	}

	/// <summary>
	/// Sink for the single error event of this player.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	public sealed class _IDashVRPlayerEvents_SinkHelper : _IDashVRPlayerEvents
	{
		public _IDashVRPlayerEvents_event_CPRMErrorEventHandler m_event_CPRMErrorDelegate = null;
		public int m_dwCookie = 0;

		internal _IDashVRPlayerEvents_SinkHelper()
		{
		}

		/// <summary>
		/// Passes the error value straight to the delegate when one is set.
		/// </summary>
		public void event_CPRMError(CPRM_ERROR error)
		{
			if (this.m_event_CPRMErrorDelegate != null)
			{
				this.m_event_CPRMErrorDelegate(error);
			}
		}
	}

	/// <summary>
	/// Single-event provider following the same lazy connect and teardown scheme as the others.
	/// </summary>
	internal sealed class _IDashVRPlayerEvents_EventProvider : _IDashVRPlayerEvents_Event, IDisposable
	{
		private UCOMIConnectionPointContainer m_ConnectionPointContainer;

		private System.Collections.ArrayList m_aEventSinkHelpers;

		private UCOMIConnectionPoint m_ConnectionPoint;

		private void Init()
		{
			UCOMIConnectionPoint t_ConnectionPoint = null;
			// Interface ID for this player's event connection point.
			Guid t_guid = new System.Guid(new byte[] { 0x97, 0x48, 11, 0x93, 0xc6, 0x19, 0x86, 0x47, 0xbf, 0x34, 0xbc, 0x94, 0xff, 0x5c, 0x47, 0x76 });
			this.m_ConnectionPointContainer.FindConnectionPoint(ref t_guid, out t_ConnectionPoint);
			this.m_ConnectionPoint = t_ConnectionPoint;
			this.m_aEventSinkHelpers = new System.Collections.ArrayList();
		}

		/// <summary>
		/// Each call advises a separate helper holding the error handler.
		/// </summary>
		public void add_event_CPRMError(_IDashVRPlayerEvents_event_CPRMErrorEventHandler handler)
		{
			object syncRoot;
			Monitor.Enter(syncRoot = this);
			try
			{
				if (this.m_ConnectionPoint == null)
				{
					this.Init();
				}
				_IDashVRPlayerEvents_SinkHelper helper = new _IDashVRPlayerEvents_SinkHelper();
				int pdwCookie = 0;
				this.m_ConnectionPoint.Advise(helper, out pdwCookie);
				helper.m_dwCookie = pdwCookie;
				helper.m_event_CPRMErrorDelegate = handler;
				this.m_aEventSinkHelpers.Add(helper);
			}
			finally
			{
				Monitor.Exit(syncRoot);
			}
		}

		/// <summary>
		/// Removes the first helper whose error delegate equals the handler.
		/// </summary>
		public void remove_event_CPRMError(_IDashVRPlayerEvents_event_CPRMErrorEventHandler handler)
		{
			object syncRoot;
			Monitor.Enter(syncRoot = this);
			try
			{
				int count = this.m_aEventSinkHelpers == null ? 0 : this.m_aEventSinkHelpers.Count;
				int index = 0;
				if (0 < count)
				{
					do
					{
						_IDashVRPlayerEvents_SinkHelper helper = (_IDashVRPlayerEvents_SinkHelper)this.m_aEventSinkHelpers[index];
						if (((helper.m_event_CPRMErrorDelegate != null) && helper.m_event_CPRMErrorDelegate.Equals(handler)))
						{
							this.m_aEventSinkHelpers.RemoveAt(index);
							this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
							// As elsewhere, count was taken before RemoveAt, so 1 means the list
							// is now empty.
							if (count <= 1)
							{
								Marshal.ReleaseComObject(this.m_ConnectionPoint);
								this.m_ConnectionPoint = null;
								this.m_aEventSinkHelpers = null;
							}
							break;
						}
						index++;
					}
					while (index < count);
				}
			}
			finally
			{
				Monitor.Exit(syncRoot);
			}
		}

		/// <summary>
		/// The cast throws if the source lacks the container interface.
		/// </summary>
		public _IDashVRPlayerEvents_EventProvider(object source) : base()
		{
			this.m_ConnectionPointContainer = (UCOMIConnectionPointContainer)source;
		}
		#region IDisposable Members

		/// <summary>
		/// Tears down every remaining helper, then releases the connection point.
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
						_IDashVRPlayerEvents_SinkHelper helper = (_IDashVRPlayerEvents_SinkHelper)this.m_aEventSinkHelpers[index];
						this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
					}
					Marshal.ReleaseComObject(this.m_ConnectionPoint);
					this.m_ConnectionPoint = null;
					this.m_aEventSinkHelpers = null;
				}
			}
			GC.SuppressFinalize(this);
		}

		#endregion

	}

	/// <summary>
	/// Sink for three events. Each delegate field is independent, and an unset one makes its method
	/// ignore calls.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	public sealed class _IDVDPlayerEvents_SinkHelper : _IDVDPlayerEvents
	{
		public _IDVDPlayerEvents_event_RavisentErrorEventHandler m_event_RavisentErrorDelegate = null;
		public _IDVDPlayerEvents_event_titleEventHandler m_event_titleDelegate = null;
		public _IDVDPlayerEvents_event_chapterEventHandler m_event_chapterDelegate = null;
		public int m_dwCookie = 0;

		internal _IDVDPlayerEvents_SinkHelper()
		{
		}

		/// <summary>
		/// Forwards the integer error code unchanged.
		/// </summary>
		public void event_RavisentError(int error)
		{
			if (this.m_event_RavisentErrorDelegate != null)
			{
				this.m_event_RavisentErrorDelegate(error);
			}
		}

		/// <summary>
		/// Forwards the title number unchanged when a title delegate is set.
		/// </summary>
		public void event_title(uint title)
		{
			if (this.m_event_titleDelegate != null)
			{
				this.m_event_titleDelegate(title);
			}
		}

		/// <summary>
		/// Forwards the chapter number unchanged when a chapter delegate is set.
		/// </summary>
		public void event_chapter(uint chapter)
		{
			if (this.m_event_chapterDelegate != null)
			{
				this.m_event_chapterDelegate(chapter);
			}
		}
	}
}
