/*
 * Forwards navigation, PCF start/stop and error-code requests to the browser dispatch object as
 * Fire_ calls, and window parenting and video resize requests to the keyword_parser engine. Each
 * forwarding method checks its target field for null first and does nothing when it is unset, so
 * calls made before those fields are assigned are dropped without notice. The owner string is
 * stored and returned unchanged.
 */
using System;
using System.Windows.Forms;
using System.Runtime.Remoting.Messaging;
using System.Runtime.InteropServices.ComTypes;

namespace EvreDex
{
	public partial class IAComParser : System.IDisposable
	{
		public IAComParser()
		{
		}

		public void Lock()
		{
		}
		public void Unlock()
		{
		}
		public virtual void Dispose()
		{
			// Take yourself off the Finalization queue 
			// to prevent finalization code for this object
			// from executing a second time.
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		public string Owner
		{
			get
			{
				return m_owner;
			}
			set
			{
				m_owner = value;
			}
		}
		public virtual void DoNavigation(String url)
		{
					if (null != m_pBrowserDispatch)
					{
						m_pBrowserDispatch.Fire_Navigate(url);
					}
		}
		public void StartPCF()
		{
					if (null != m_pBrowserDispatch)
					{
						m_pBrowserDispatch.Fire_StartPCF();
					}
		}
		public void StopPCF()
		{
					if (null != m_pBrowserDispatch)
					{
						m_pBrowserDispatch.Fire_StopPCF();
					}
		}
		public void DisplayErrorMessage(int errCode)
		{
					if (null != m_pBrowserDispatch)
					{
						m_pBrowserDispatch.Fire_ErrorMessage(errCode);
					}
		}

		public int SetParentWindow(int hwndParent)
		{
			if (null != m_pEngine)
			{
					// Wraps the int handle in an IntPtr, the type the engine call takes.
					IntPtr _hwndParent = new IntPtr(hwndParent);
					m_pEngine.SetParentWindow(_hwndParent);
			}
			// Returns 0 whether or not an engine was present, so a caller cannot tell that the
			// call was dropped.
			return 0;
				
		}


		public int ResizeVideoWindowIfPresent(int nLeft, int nHeight, int newWidth, int newHeight)
		{
			if (null != m_pEngine)
			{
					// Passes the four values through in the same order, with no checks on size or
					// sign.
					m_pEngine.ResizeVideoWindowIfPresent(nLeft, nHeight, newWidth, newHeight);
			}
			return 0;
				
		}




		protected String	m_owner;
		protected IStream m_stream;
		protected IMediator m_pMediator;
		protected IAFrameWork.keyword_parser m_pEngine;
		protected IReceivable m_pBrowserDispatch;
		protected int m_mediatorCookie;

	}
}
