/*
 * Bridges a COM event source to .NET delegates through the connection-point protocol. The event
 * provider wraps an object that must expose IConnectionPointContainer. On the first subscription,
 * and again after the last one has been removed, it looks up one connection point and starts a
 * list of sink helpers. Each add call creates a new sink helper that carries just the one
 * delegate, advises it to the connection point and stores the returned cookie. Each remove call
 * finds the first matching helper and unadvises it by cookie; if it was the last helper, the
 * connection point is released. The source calls sinks through the dispatch interface, and each
 * sink method forwards to its delegate only when that delegate is set.
 */
namespace AVCMiddleLayer
{
	/// <summary>
	/// Sink object passed to IConnectionPoint.Advise. ClassInterfaceType.None means COM sees no
	/// generated class interface, only the implemented _IFMidLayerEvents. FHidden marks the type as
	/// hidden in type-library browsers.
	/// </summary>
	[global::System.Runtime.InteropServices.TypeLibType(global::System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
	[global::System.Runtime.InteropServices.ClassInterface(global::System.Runtime.InteropServices.ClassInterfaceType.None)]
	public sealed class _IFMidLayerEvents_SinkHelper : _IFMidLayerEvents
	{
		/// <summary>
		/// There is one delegate field per event. The event provider fills exactly one field per
		/// helper, so a given helper forwards only one kind of event, and calls for any other event
		/// find a null field and do nothing.
		/// </summary>
		public _IFMidLayerEvents_OnFMLDeviceDisconnectEventHandler m_OnFMLDeviceDisconnectDelegate;

		public _IFMidLayerEvents_OnFMLDeviceConnectEventHandler m_OnFMLDeviceConnectDelegate;

		public _IFMidLayerEvents_OnFMLProgressEventHandler m_OnFMLProgressDelegate;

		public _IFMidLayerEvents_OnFMLFinishedEventHandler m_OnFMLFinishedDelegate;

		public _IFMidLayerEvents_OnFMLErrorEventHandler m_OnFMLErrorDelegate;

		public _IFMidLayerEvents_OnFMLNotEnoughSpaceEventHandler m_OnFMLNotEnoughSpaceDelegate;

		public _IFMidLayerEvents_OnFMLConvertModeChangeEventHandler m_OnFMLConvertModeChangeDelegate;

		public _IFMidLayerEvents_OnFMLActiveDeviceChangeEventHandler m_OnFMLActiveDeviceChangeDelegate;

		public _IFMidLayerEvents_OnFMLApmQuerySuspendEventHandler m_OnFMLApmQuerySuspendDelegate;

		public _IFMidLayerEvents_OnFMLQueryEndSessionEventHandler m_OnFMLQueryEndSessionDelegate;

		public _IFMidLayerEvents_OnFMLExceed4GBEventHandler m_OnFMLExceed4GBDelegate;

		/// <summary>
		/// Cookie returned by Advise for this helper's connection; it stays 0 until then. The
		/// provider passes it back to Unadvise when the matching delegate is removed.
		/// </summary>
		public int m_dwCookie;

		/// <summary>
		/// The COM source calls this when a device disconnects. A helper that was created for
		/// another event has no delegate here and ignores the call.
		/// </summary>
		public void OnFMLDeviceDisconnect(string bszDeviceID)
		{
			if (m_OnFMLDeviceDisconnectDelegate != null)
			{
				m_OnFMLDeviceDisconnectDelegate(bszDeviceID);
				return;
			}
		}

		public void OnFMLDeviceConnect(string bszDevID)
		{
			if (m_OnFMLDeviceConnectDelegate != null)
			{
				m_OnFMLDeviceConnectDelegate(bszDevID);
				return;
			}
		}

		/// <summary>
		/// Forwards all seven progress arguments unchanged and in the same order; nothing here
		/// checks the percentage, the counts or the time values.
		/// </summary>
		public void OnFMLProgress(int dwMode, int lPercent, int nTotal, int nCurrent, int lTimeLeftSecond, string bszSrcFile, string bszDstFile)
		{
			if (m_OnFMLProgressDelegate != null)
			{
				m_OnFMLProgressDelegate(dwMode, lPercent, nTotal, nCurrent, lTimeLeftSecond, bszSrcFile, bszDstFile);
				return;
			}
		}

		public void OnFMLFinished(int lMode)
		{
			if (m_OnFMLFinishedDelegate != null)
			{
				m_OnFMLFinishedDelegate(lMode);
				return;
			}
		}

		/// <summary>
		/// The out value is the reply returned to the COM caller. It comes from the delegate when
		/// one is set.
		/// </summary>
		public void OnFMLError(int lErrCode, out int plRet)
		{
			if (m_OnFMLErrorDelegate != null)
			{
				m_OnFMLErrorDelegate(lErrCode, out plRet);
				return;
			}
			// Default reply when this helper has no error delegate, for example a helper created
			// for a progress subscription. C# requires every out parameter to be assigned before
			// returning.
			plRet = 0;
		}

		/// <summary>
		/// Passes the device name and both space values through without comparing them.
		/// </summary>
		public void OnFMLNotEnoughSpace(string bszDeviceName, int lAvailableSpaceKB, int lNeededSpaceKBKB)
		{
			if (m_OnFMLNotEnoughSpaceDelegate != null)
			{
				m_OnFMLNotEnoughSpaceDelegate(bszDeviceName, lAvailableSpaceKB, lNeededSpaceKBKB);
				return;
			}
		}

		public void OnFMLConvertModeChange(int lConvertMode)
		{
			if (m_OnFMLConvertModeChangeDelegate != null)
			{
				m_OnFMLConvertModeChangeDelegate(lConvertMode);
				return;
			}
		}

		public void OnFMLActiveDeviceChange(string bszDeviceID)
		{
			if (m_OnFMLActiveDeviceChangeDelegate != null)
			{
				m_OnFMLActiveDeviceChangeDelegate(bszDeviceID);
				return;
			}
		}

		/// <summary>
		/// Has no parameters and no out value, so a subscriber cannot send anything back to the
		/// source through this callback.
		/// </summary>
		public void OnFMLApmQuerySuspend()
		{
			if (m_OnFMLApmQuerySuspendDelegate != null)
			{
				m_OnFMLApmQuerySuspendDelegate();
				return;
			}
		}

		public void OnFMLQueryEndSession()
		{
			if (m_OnFMLQueryEndSessionDelegate != null)
			{
				m_OnFMLQueryEndSessionDelegate();
				return;
			}
		}

		/// <summary>
		/// Same reply rule as OnFMLError: the caller gets the delegate's out value, or 0 when this
		/// helper has no delegate for this event.
		/// </summary>
		public void OnFMLExceed4GB(string bszFileName, out int plRet)
		{
			if (m_OnFMLExceed4GBDelegate != null)
			{
				m_OnFMLExceed4GBDelegate(bszFileName, out plRet);
				return;
			}
			plRet = 0;
		}

		/// <summary>
		/// The constructor is internal, so only code in this assembly, such as the event provider,
		/// creates helpers. Every delegate starts null and the cookie starts at 0; Advise and one
		/// add method fill them in afterwards.
		/// </summary>
		internal _IFMidLayerEvents_SinkHelper()
		{
			m_dwCookie = 0;
			m_OnFMLDeviceDisconnectDelegate = null;
			m_OnFMLDeviceConnectDelegate = null;
			m_OnFMLProgressDelegate = null;
			m_OnFMLFinishedDelegate = null;
			m_OnFMLErrorDelegate = null;
			m_OnFMLNotEnoughSpaceDelegate = null;
			m_OnFMLConvertModeChangeDelegate = null;
			m_OnFMLActiveDeviceChangeDelegate = null;
			m_OnFMLApmQuerySuspendDelegate = null;
			m_OnFMLQueryEndSessionDelegate = null;
			m_OnFMLExceed4GBDelegate = null;
		}
	}

	// The class _IFMidLayerEvents_EventProvider implements the .NET Framework event pattern on the COM connectable interface _IFMidLayerEvents.
	internal sealed partial class _IFMidLayerEvents_EventProvider : _IFMidLayerEvents_Event, System.IDisposable
	{
		/// <summary>
		/// Set once in the constructor and kept for the provider's lifetime, so Init can look the
		/// connection point up again after the last subscriber has gone.
		/// </summary>
		private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;

		/// <summary>
		/// Holds one entry per subscription, in the order they were added. It is null before the
		/// first add; the add and remove methods create and clear it together with
		/// m_ConnectionPoint.
		/// </summary>
		private System.Collections.ArrayList m_aEventSinkHelpers;

		/// <summary>
		/// A single connection point shared by every helper; each subscription is a separate Advise
		/// on it.
		/// </summary>
		private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

		// The method Init finds the connection point and creates the list of sink helpers.
		private void Init()
		{
			// FindConnectionPoint takes the identifier by ref and returns the point through an out
			// parameter, so both are held in locals before the field is set.
			System.Runtime.InteropServices.ComTypes.IConnectionPoint tmp = null;
			// Fixed identifier of the outgoing interface requested from the container.
			System.Guid tmp2 = new System.Guid(new byte[] {253, 234, 2, 234, 198, 69, 44, 75, 158, 253, 203, 67, 83, 137, 108, 254});
			m_ConnectionPointContainer.FindConnectionPoint(ref tmp2, out tmp);
			m_ConnectionPoint = tmp;
			// Each Init starts a new empty list, so nothing from an earlier round of subscriptions
			// carries over.
			m_aEventSinkHelpers = new System.Collections.ArrayList();
		}

		// The method add_OnFMLDeviceDisconnect adds a multicast delegate per the .NET Framework event pattern.
		public void add_OnFMLDeviceDisconnect(_IFMidLayerEvents_OnFMLDeviceDisconnectEventHandler NewDelegate)
		{
			// Locks on the provider itself so that concurrent add and remove calls cannot
			// interleave the lazy Init, the Advise and the list update.
			System.Threading.Monitor.Enter(this);
			try
			{
				// Lazy setup: runs on the first subscription, and again after the last remove has
				// set the connection point to null.
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				// A new helper is made for every subscription, even for a delegate that was
				// already added. Adding the same delegate twice makes two connections and needs
				// two removes.
				_IFMidLayerEvents_SinkHelper tmpSinkHelper = new _IFMidLayerEvents_SinkHelper();
				int tmpdwCookie = 0;
				// Advise registers the helper with the COM source and returns the cookie that
				// identifies this connection. If Advise throws, the helper is never stored in the
				// list.
				m_ConnectionPoint.Advise(tmpSinkHelper, out tmpdwCookie);
				tmpSinkHelper.m_dwCookie = tmpdwCookie;
				tmpSinkHelper.m_OnFMLDeviceDisconnectDelegate = NewDelegate;
				m_aEventSinkHelpers.Add(tmpSinkHelper);
			}
			finally
			{
				// Exiting in finally releases the lock even when Init or Advise throws.
				System.Threading.Monitor.Exit(this);
			}
		}

		// The method remove_OnFMLDeviceDisconnect removes a multicast delegate per the .NET Framework event pattern.
		public void remove_OnFMLDeviceDisconnect(_IFMidLayerEvents_OnFMLDeviceDisconnectEventHandler RemoveDelegate)
		{
			// If nothing was ever added, or the last subscription is already gone, the list is
			// null and the call does nothing.
			System.Threading.Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers != null)
				{
					// The count is read before any removal. The loop breaks right after its single
					// RemoveAt, so the old bound is never used against the shortened list.
					int helperCount = m_aEventSinkHelpers.Count;
					for (int index = 0; index < helperCount; index++)
					{
						_IFMidLayerEvents_SinkHelper tmp = (_IFMidLayerEvents_SinkHelper)m_aEventSinkHelpers[index];
						// Matches only helpers made for this event. Delegate.Equals compares
						// target and method, so an equal delegate created separately also matches,
						// and only the first match is removed.
						if (tmp.m_OnFMLDeviceDisconnectDelegate != null && tmp.m_OnFMLDeviceDisconnectDelegate.Equals(RemoveDelegate))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							// Unadvise the connection point.
							m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
							// helperCount is the size before removal, so 1 means the list is now
							// empty. In that case the connection point is released and both fields
							// are cleared, which lets the next add run Init again. Example: with
							// helpers [connect A, progress B], removing B sees count 2 and keeps
							// the point; removing A then sees count 1 and releases it.
							if (helperCount == 1)
							{
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		// The method add_OnFMLDeviceConnect adds a multicast delegate per the .NET Framework event pattern.
		public void add_OnFMLDeviceConnect(_IFMidLayerEvents_OnFMLDeviceConnectEventHandler NewDelegate)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				_IFMidLayerEvents_SinkHelper tmpSinkHelper = new _IFMidLayerEvents_SinkHelper();
				int tmpdwCookie = 0;
				m_ConnectionPoint.Advise(tmpSinkHelper, out tmpdwCookie);
				tmpSinkHelper.m_dwCookie = tmpdwCookie;
				// Only the connect field is set. When the source calls any other method on this
				// helper, that call finds a null field and does nothing.
				tmpSinkHelper.m_OnFMLDeviceConnectDelegate = NewDelegate;
				m_aEventSinkHelpers.Add(tmpSinkHelper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		// The method remove_OnFMLDeviceConnect removes a multicast delegate per the .NET Framework event pattern.
		public void remove_OnFMLDeviceConnect(_IFMidLayerEvents_OnFMLDeviceConnectEventHandler RemoveDelegate)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers != null)
				{
					int helperCount = m_aEventSinkHelpers.Count;
					for (int index = 0; index < helperCount; index++)
					{
						_IFMidLayerEvents_SinkHelper tmp = (_IFMidLayerEvents_SinkHelper)m_aEventSinkHelpers[index];
						// Removing a connect delegate that was never added leaves the list
						// unchanged and makes no Unadvise call.
						if (tmp.m_OnFMLDeviceConnectDelegate != null && tmp.m_OnFMLDeviceConnectDelegate.Equals(RemoveDelegate))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							// Unadvise the connection point.
							m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
							if (helperCount == 1)
							{
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		// The method add_OnFMLProgress adds a multicast delegate per the .NET Framework event pattern.
		public void add_OnFMLProgress(_IFMidLayerEvents_OnFMLProgressEventHandler NewDelegate)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				_IFMidLayerEvents_SinkHelper tmpSinkHelper = new _IFMidLayerEvents_SinkHelper();
				int tmpdwCookie = 0;
				m_ConnectionPoint.Advise(tmpSinkHelper, out tmpdwCookie);
				tmpSinkHelper.m_dwCookie = tmpdwCookie;
				// Each progress subscriber gets its own helper, so N progress subscribers mean N
				// advised connections rather than one multicast delegate.
				tmpSinkHelper.m_OnFMLProgressDelegate = NewDelegate;
				m_aEventSinkHelpers.Add(tmpSinkHelper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		// The method remove_OnFMLProgress removes a multicast delegate per the .NET Framework event pattern.
		public void remove_OnFMLProgress(_IFMidLayerEvents_OnFMLProgressEventHandler RemoveDelegate)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers != null)
				{
					int helperCount = m_aEventSinkHelpers.Count;
					for (int index = 0; index < helperCount; index++)
					{
						_IFMidLayerEvents_SinkHelper tmp = (_IFMidLayerEvents_SinkHelper)m_aEventSinkHelpers[index];
						// The search walks helpers in the order they were added, so when a
						// delegate was added twice, the older helper is removed first.
						if (tmp.m_OnFMLProgressDelegate != null && tmp.m_OnFMLProgressDelegate.Equals(RemoveDelegate))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							// Unadvise the connection point.
							m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
							if (helperCount == 1)
							{
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		// The method add_OnFMLFinished adds a multicast delegate per the .NET Framework event pattern.
		public void add_OnFMLFinished(_IFMidLayerEvents_OnFMLFinishedEventHandler NewDelegate)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				_IFMidLayerEvents_SinkHelper tmpSinkHelper = new _IFMidLayerEvents_SinkHelper();
				int tmpdwCookie = 0;
				m_ConnectionPoint.Advise(tmpSinkHelper, out tmpdwCookie);
				tmpSinkHelper.m_dwCookie = tmpdwCookie;
				// As with every other event, the helper is advised before this field is filled in.
				tmpSinkHelper.m_OnFMLFinishedDelegate = NewDelegate;
				m_aEventSinkHelpers.Add(tmpSinkHelper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		// The method remove_OnFMLFinished removes a multicast delegate per the .NET Framework event pattern.
		public void remove_OnFMLFinished(_IFMidLayerEvents_OnFMLFinishedEventHandler RemoveDelegate)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers != null)
				{
					int helperCount = m_aEventSinkHelpers.Count;
					for (int index = 0; index < helperCount; index++)
					{
						_IFMidLayerEvents_SinkHelper tmp = (_IFMidLayerEvents_SinkHelper)m_aEventSinkHelpers[index];
						// A null field here means the helper belongs to another event and is
						// skipped.
						if (tmp.m_OnFMLFinishedDelegate != null && tmp.m_OnFMLFinishedDelegate.Equals(RemoveDelegate))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							// Unadvise the connection point.
							m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
							if (helperCount == 1)
							{
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		// The method add_OnFMLError adds a multicast delegate per the .NET Framework event pattern.
		public void add_OnFMLError(_IFMidLayerEvents_OnFMLErrorEventHandler NewDelegate)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				_IFMidLayerEvents_SinkHelper tmpSinkHelper = new _IFMidLayerEvents_SinkHelper();
				int tmpdwCookie = 0;
				m_ConnectionPoint.Advise(tmpSinkHelper, out tmpdwCookie);
				tmpSinkHelper.m_dwCookie = tmpdwCookie;
				// Each error subscriber's helper sends its own out value back on its own
				// connection; nothing here combines the replies of several subscribers.
				tmpSinkHelper.m_OnFMLErrorDelegate = NewDelegate;
				m_aEventSinkHelpers.Add(tmpSinkHelper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		// The method remove_OnFMLError removes a multicast delegate per the .NET Framework event pattern.
		public void remove_OnFMLError(_IFMidLayerEvents_OnFMLErrorEventHandler RemoveDelegate)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers != null)
				{
					int helperCount = m_aEventSinkHelpers.Count;
					for (int index = 0; index < helperCount; index++)
					{
						_IFMidLayerEvents_SinkHelper tmp = (_IFMidLayerEvents_SinkHelper)m_aEventSinkHelpers[index];
						// Matching is by the error field only; helpers for other events are never
						// removed here, even when they hold the same delegate target.
						if (tmp.m_OnFMLErrorDelegate != null && tmp.m_OnFMLErrorDelegate.Equals(RemoveDelegate))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							// Unadvise the connection point.
							m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
							if (helperCount == 1)
							{
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		// The method add_OnFMLNotEnoughSpace adds a multicast delegate per the .NET Framework event pattern.
		public void add_OnFMLNotEnoughSpace(_IFMidLayerEvents_OnFMLNotEnoughSpaceEventHandler NewDelegate)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				_IFMidLayerEvents_SinkHelper tmpSinkHelper = new _IFMidLayerEvents_SinkHelper();
				int tmpdwCookie = 0;
				m_ConnectionPoint.Advise(tmpSinkHelper, out tmpdwCookie);
				tmpSinkHelper.m_dwCookie = tmpdwCookie;
				// Stores the handler that receives the device name and the two space values.
				tmpSinkHelper.m_OnFMLNotEnoughSpaceDelegate = NewDelegate;
				m_aEventSinkHelpers.Add(tmpSinkHelper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		// The method remove_OnFMLNotEnoughSpace removes a multicast delegate per the .NET Framework event pattern.
		public void remove_OnFMLNotEnoughSpace(_IFMidLayerEvents_OnFMLNotEnoughSpaceEventHandler RemoveDelegate)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers != null)
				{
					int helperCount = m_aEventSinkHelpers.Count;
					for (int index = 0; index < helperCount; index++)
					{
						_IFMidLayerEvents_SinkHelper tmp = (_IFMidLayerEvents_SinkHelper)m_aEventSinkHelpers[index];
						// Same first-match search as the other remove methods, keyed on the
						// not-enough-space field.
						if (tmp.m_OnFMLNotEnoughSpaceDelegate != null && tmp.m_OnFMLNotEnoughSpaceDelegate.Equals(RemoveDelegate))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							// Unadvise the connection point.
							m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
							if (helperCount == 1)
							{
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		// The method add_OnFMLConvertModeChange adds a multicast delegate per the .NET Framework event pattern.
		public void add_OnFMLConvertModeChange(_IFMidLayerEvents_OnFMLConvertModeChangeEventHandler NewDelegate)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				_IFMidLayerEvents_SinkHelper tmpSinkHelper = new _IFMidLayerEvents_SinkHelper();
				int tmpdwCookie = 0;
				m_ConnectionPoint.Advise(tmpSinkHelper, out tmpdwCookie);
				tmpSinkHelper.m_dwCookie = tmpdwCookie;
				// Subscribing to mode changes also creates the connection point if no other event
				// has done so yet.
				tmpSinkHelper.m_OnFMLConvertModeChangeDelegate = NewDelegate;
				m_aEventSinkHelpers.Add(tmpSinkHelper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		// The method remove_OnFMLConvertModeChange removes a multicast delegate per the .NET Framework event pattern.
		public void remove_OnFMLConvertModeChange(_IFMidLayerEvents_OnFMLConvertModeChangeEventHandler RemoveDelegate)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers != null)
				{
					int helperCount = m_aEventSinkHelpers.Count;
					for (int index = 0; index < helperCount; index++)
					{
						_IFMidLayerEvents_SinkHelper tmp = (_IFMidLayerEvents_SinkHelper)m_aEventSinkHelpers[index];
						if (tmp.m_OnFMLConvertModeChangeDelegate != null && tmp.m_OnFMLConvertModeChangeDelegate.Equals(RemoveDelegate))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							// Unadvise the connection point.
							m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
							// helperCount counts the helpers of every event, not just mode-change
							// helpers. The connection point is released only when the helper
							// removed here is the last one of any kind.
							if (helperCount == 1)
							{
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		// The method add_OnFMLActiveDeviceChange adds a multicast delegate per the .NET Framework event pattern.
		public void add_OnFMLActiveDeviceChange(_IFMidLayerEvents_OnFMLActiveDeviceChangeEventHandler NewDelegate)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				_IFMidLayerEvents_SinkHelper tmpSinkHelper = new _IFMidLayerEvents_SinkHelper();
				int tmpdwCookie = 0;
				m_ConnectionPoint.Advise(tmpSinkHelper, out tmpdwCookie);
				tmpSinkHelper.m_dwCookie = tmpdwCookie;
				// Stores the handler that receives the device identifier string.
				tmpSinkHelper.m_OnFMLActiveDeviceChangeDelegate = NewDelegate;
				m_aEventSinkHelpers.Add(tmpSinkHelper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		// The method remove_OnFMLActiveDeviceChange removes a multicast delegate per the .NET Framework event pattern.
		public void remove_OnFMLActiveDeviceChange(_IFMidLayerEvents_OnFMLActiveDeviceChangeEventHandler RemoveDelegate)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers != null)
				{
					int helperCount = m_aEventSinkHelpers.Count;
					for (int index = 0; index < helperCount; index++)
					{
						_IFMidLayerEvents_SinkHelper tmp = (_IFMidLayerEvents_SinkHelper)m_aEventSinkHelpers[index];
						// When several helpers hold equal active-device delegates, only the first
						// one found is unadvised on each call.
						if (tmp.m_OnFMLActiveDeviceChangeDelegate != null && tmp.m_OnFMLActiveDeviceChangeDelegate.Equals(RemoveDelegate))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							// Unadvise the connection point.
							m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
							if (helperCount == 1)
							{
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		// The method add_OnFMLApmQuerySuspend adds a multicast delegate per the .NET Framework event pattern.
		public void add_OnFMLApmQuerySuspend(_IFMidLayerEvents_OnFMLApmQuerySuspendEventHandler NewDelegate)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				_IFMidLayerEvents_SinkHelper tmpSinkHelper = new _IFMidLayerEvents_SinkHelper();
				int tmpdwCookie = 0;
				m_ConnectionPoint.Advise(tmpSinkHelper, out tmpdwCookie);
				tmpSinkHelper.m_dwCookie = tmpdwCookie;
				tmpSinkHelper.m_OnFMLApmQuerySuspendDelegate = NewDelegate;
				// Stores a handler with no parameters; the sink invokes it with no arguments.
				m_aEventSinkHelpers.Add(tmpSinkHelper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		// The method remove_OnFMLApmQuerySuspend removes a multicast delegate per the .NET Framework event pattern.
		public void remove_OnFMLApmQuerySuspend(_IFMidLayerEvents_OnFMLApmQuerySuspendEventHandler RemoveDelegate)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers != null)
				{
					int helperCount = m_aEventSinkHelpers.Count;
					for (int index = 0; index < helperCount; index++)
					{
						_IFMidLayerEvents_SinkHelper tmp = (_IFMidLayerEvents_SinkHelper)m_aEventSinkHelpers[index];
						// A parameterless delegate is still matched by Equals, so the exact
						// handler instance need not be passed, only an equal one.
						if (tmp.m_OnFMLApmQuerySuspendDelegate != null && tmp.m_OnFMLApmQuerySuspendDelegate.Equals(RemoveDelegate))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							// Unadvise the connection point.
							m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
							if (helperCount == 1)
							{
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		// The method add_OnFMLQueryEndSession adds a multicast delegate per the .NET Framework event pattern.
		public void add_OnFMLQueryEndSession(_IFMidLayerEvents_OnFMLQueryEndSessionEventHandler NewDelegate)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				_IFMidLayerEvents_SinkHelper tmpSinkHelper = new _IFMidLayerEvents_SinkHelper();
				int tmpdwCookie = 0;
				m_ConnectionPoint.Advise(tmpSinkHelper, out tmpdwCookie);
				tmpSinkHelper.m_dwCookie = tmpdwCookie;
				// Stores the handler for the end-session callback, which takes no arguments.
				tmpSinkHelper.m_OnFMLQueryEndSessionDelegate = NewDelegate;
				m_aEventSinkHelpers.Add(tmpSinkHelper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		// The method remove_OnFMLQueryEndSession removes a multicast delegate per the .NET Framework event pattern.
		public void remove_OnFMLQueryEndSession(_IFMidLayerEvents_OnFMLQueryEndSessionEventHandler RemoveDelegate)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers != null)
				{
					int helperCount = m_aEventSinkHelpers.Count;
					for (int index = 0; index < helperCount; index++)
					{
						_IFMidLayerEvents_SinkHelper tmp = (_IFMidLayerEvents_SinkHelper)m_aEventSinkHelpers[index];
						if (tmp.m_OnFMLQueryEndSessionDelegate != null && tmp.m_OnFMLQueryEndSessionDelegate.Equals(RemoveDelegate))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							// Unadvise the connection point.
							m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
							// After the final release, m_aEventSinkHelpers is null, so a further
							// remove call returns at the null check without touching the
							// connection point.
							if (helperCount == 1)
							{
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		// The method add_OnFMLExceed4GB adds a multicast delegate per the .NET Framework event pattern.
		public void add_OnFMLExceed4GB(_IFMidLayerEvents_OnFMLExceed4GBEventHandler NewDelegate)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				_IFMidLayerEvents_SinkHelper tmpSinkHelper = new _IFMidLayerEvents_SinkHelper();
				int tmpdwCookie = 0;
				m_ConnectionPoint.Advise(tmpSinkHelper, out tmpdwCookie);
				tmpSinkHelper.m_dwCookie = tmpdwCookie;
				// The delegate stored here produces the out value that OnFMLExceed4GB returns to
				// the COM caller.
				tmpSinkHelper.m_OnFMLExceed4GBDelegate = NewDelegate;
				m_aEventSinkHelpers.Add(tmpSinkHelper);
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		// The method remove_OnFMLExceed4GB removes a multicast delegate per the .NET Framework event pattern.
		public void remove_OnFMLExceed4GB(_IFMidLayerEvents_OnFMLExceed4GBEventHandler RemoveDelegate)
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers != null)
				{
					int helperCount = m_aEventSinkHelpers.Count;
					for (int index = 0; index < helperCount; index++)
					{
						_IFMidLayerEvents_SinkHelper tmp = (_IFMidLayerEvents_SinkHelper)m_aEventSinkHelpers[index];
						if (tmp.m_OnFMLExceed4GBDelegate != null && tmp.m_OnFMLExceed4GBDelegate.Equals(RemoveDelegate))
						{
							m_aEventSinkHelpers.RemoveAt(index);
							// Unadvise the connection point.
							m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
							// Release happens after Unadvise, so the last cookie is returned to
							// the connection point before the runtime wrapper is released.
							if (helperCount == 1)
							{
								System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
								m_ConnectionPoint = null;
								m_aEventSinkHelpers = null;
							}
							break;
						}
					}
				}
			}
			finally
			{
				System.Threading.Monitor.Exit(this);
			}
		}

		// The constructor for the EventProvider.
		public _IFMidLayerEvents_EventProvider(object container)
		{
			// The cast throws InvalidCastException when the object does not implement
			// IConnectionPointContainer. The connection point itself is not looked up until the
			// first add.
			m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)container;
		}

		// The method to dispose the EventProvider.
		public void Dispose()
		{
			// Calls Finalize directly, then GC.SuppressFinalize, so the runtime does not call the
			// finalizer a second time for this object.
			Finalize();
			System.GC.SuppressFinalize(this);
		}
	}

	// _IFMidLayerEvents
	[global::System.Runtime.InteropServices.ComImport]
	[global::System.Runtime.InteropServices.InterfaceType(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
	[global::System.Runtime.InteropServices.Guid("EA02EAFD-45C6-4B2C-9EFD-CB4353896CFE")]
	[global::System.Runtime.InteropServices.TypeLibType(global::System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
	public interface _IFMidLayerEvents
	{
		/// <summary>
		/// Dispatch IDs 1 to 11 are how the COM source addresses these callbacks through IDispatch.
		/// A call is routed by its DispId, so changing a number changes which method runs.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(1)]
		void OnFMLDeviceDisconnect(
			[global::System.Runtime.InteropServices.In, global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string bszDeviceID);

		[global::System.Runtime.InteropServices.DispId(2)]
		void OnFMLDeviceConnect(
			[global::System.Runtime.InteropServices.In, global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string bszDevID);

		/// <summary>
		/// BStr arguments are turned into managed strings by the interop marshaller before the sink
		/// method runs.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(3)]
		void OnFMLProgress(
			[global::System.Runtime.InteropServices.In] int dwMode, 
			[global::System.Runtime.InteropServices.In] int lPercent, 
			[global::System.Runtime.InteropServices.In] int nTotal, 
			[global::System.Runtime.InteropServices.In] int nCurrent, 
			[global::System.Runtime.InteropServices.In] int lTimeLeftSecond, 
			[global::System.Runtime.InteropServices.In, global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string bszSrcFile, 
			[global::System.Runtime.InteropServices.In, global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string bszDstFile);

		[global::System.Runtime.InteropServices.DispId(4)]
		void OnFMLFinished(
			[global::System.Runtime.InteropServices.In] int lMode);

		/// <summary>
		/// out parameters are the only way these callbacks send a value back to the source; only
		/// DispIds 5 and 11 have one.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(5)]
		void OnFMLError(
			[global::System.Runtime.InteropServices.In] int lErrCode, 
			out int plRet);

		[global::System.Runtime.InteropServices.DispId(6)]
		void OnFMLNotEnoughSpace(
			[global::System.Runtime.InteropServices.In, global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string bszDeviceName, 
			[global::System.Runtime.InteropServices.In] int lAvailableSpaceKB, 
			[global::System.Runtime.InteropServices.In] int lNeededSpaceKBKB);

		[global::System.Runtime.InteropServices.DispId(7)]
		void OnFMLConvertModeChange(
			[global::System.Runtime.InteropServices.In] int lConvertMode);

		[global::System.Runtime.InteropServices.DispId(8)]
		void OnFMLActiveDeviceChange(
			[global::System.Runtime.InteropServices.In, global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string bszDeviceID);

		/// <summary>
		/// DispIds 9 and 10 carry no arguments and return nothing.
		/// </summary>
		[global::System.Runtime.InteropServices.DispId(9)]
		void OnFMLApmQuerySuspend();

		[global::System.Runtime.InteropServices.DispId(10)]
		void OnFMLQueryEndSession();

		[global::System.Runtime.InteropServices.DispId(11)]
		void OnFMLExceed4GB(
			[global::System.Runtime.InteropServices.In, global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string bszFileName, 
			out int plRet);
	}
}
