/*
 * Maps each of the eleven _IFMidLayerEvents_Event events onto an add_ or remove_ method, and tears
 * every connection down in Finalize. The events are explicit interface implementations, so
 * handlers reach them only through a _IFMidLayerEvents_Event reference, and each accessor passes
 * its delegate on unchanged. Canvas1.Init attaches handlers to eight events of these names on
 * CFMidLayer, and to none of OnFMLApmQuerySuspend, OnFMLQueryEndSession or OnFMLExceed4GB.
 */
namespace AVCMiddleLayer
{
	// Other half of the event provider: the events of _IFMidLayerEvents_Event onto the add_/remove_ methods, and
	// Finalize (called by Dispose), which unadvises every sink still connected.
	internal sealed partial class _IFMidLayerEvents_EventProvider
	{
		event _IFMidLayerEvents_OnFMLDeviceDisconnectEventHandler _IFMidLayerEvents_Event.OnFMLDeviceDisconnect
		{
			add { add_OnFMLDeviceDisconnect(value); }
			remove { remove_OnFMLDeviceDisconnect(value); }
		}

		event _IFMidLayerEvents_OnFMLDeviceConnectEventHandler _IFMidLayerEvents_Event.OnFMLDeviceConnect
		{
			add { add_OnFMLDeviceConnect(value); }
			remove { remove_OnFMLDeviceConnect(value); }
		}

		event _IFMidLayerEvents_OnFMLProgressEventHandler _IFMidLayerEvents_Event.OnFMLProgress
		{
			add { add_OnFMLProgress(value); }
			remove { remove_OnFMLProgress(value); }
		}

		event _IFMidLayerEvents_OnFMLFinishedEventHandler _IFMidLayerEvents_Event.OnFMLFinished
		{
			add { add_OnFMLFinished(value); }
			remove { remove_OnFMLFinished(value); }
		}

		event _IFMidLayerEvents_OnFMLErrorEventHandler _IFMidLayerEvents_Event.OnFMLError
		{
			add { add_OnFMLError(value); }
			remove { remove_OnFMLError(value); }
		}

		event _IFMidLayerEvents_OnFMLNotEnoughSpaceEventHandler _IFMidLayerEvents_Event.OnFMLNotEnoughSpace
		{
			add { add_OnFMLNotEnoughSpace(value); }
			remove { remove_OnFMLNotEnoughSpace(value); }
		}

		event _IFMidLayerEvents_OnFMLConvertModeChangeEventHandler _IFMidLayerEvents_Event.OnFMLConvertModeChange
		{
			add { add_OnFMLConvertModeChange(value); }
			remove { remove_OnFMLConvertModeChange(value); }
		}

		event _IFMidLayerEvents_OnFMLActiveDeviceChangeEventHandler _IFMidLayerEvents_Event.OnFMLActiveDeviceChange
		{
			add { add_OnFMLActiveDeviceChange(value); }
			remove { remove_OnFMLActiveDeviceChange(value); }
		}

		event _IFMidLayerEvents_OnFMLApmQuerySuspendEventHandler _IFMidLayerEvents_Event.OnFMLApmQuerySuspend
		{
			add { add_OnFMLApmQuerySuspend(value); }
			remove { remove_OnFMLApmQuerySuspend(value); }
		}

		event _IFMidLayerEvents_OnFMLQueryEndSessionEventHandler _IFMidLayerEvents_Event.OnFMLQueryEndSession
		{
			add { add_OnFMLQueryEndSession(value); }
			remove { remove_OnFMLQueryEndSession(value); }
		}

		event _IFMidLayerEvents_OnFMLExceed4GBEventHandler _IFMidLayerEvents_Event.OnFMLExceed4GB
		{
			add { add_OnFMLExceed4GB(value); }
			remove { remove_OnFMLExceed4GB(value); }
		}

		/// <summary>
		/// Runs under the provider's own monitor, so the sink list and the connection point are
		/// read and cleared as one step against any other thread locking the same object.
		/// </summary>
		public void Finalize()
		{
			System.Threading.Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint != null)
				{
					// Each sink is unadvised by the cookie it holds. The connection point is
					// released and both fields are set to null only after the loop, so a later
					// call finds m_ConnectionPoint null and does nothing.
					foreach (_IFMidLayerEvents_SinkHelper tmp in m_aEventSinkHelpers)
					{
						m_ConnectionPoint.Unadvise(tmp.m_dwCookie);
					}
					System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
					m_ConnectionPoint = null;
					m_aEventSinkHelpers = null;
				}
			}
			catch (System.Exception)
			{
			}
			finally
			{
				// Exit sits in finally, so the monitor is released even when Unadvise or
				// ReleaseComObject throws and the empty catch discards the exception.
				System.Threading.Monitor.Exit(this);
			}
		}
	}
}
