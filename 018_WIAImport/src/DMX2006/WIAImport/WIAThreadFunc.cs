using System;
using System.Threading;
using CommonUIManaged;
using WiaLib;

namespace WIAImport
{
	// The half of WIAThread that runs on its thread: the camera's picture choice, then (once the progress step calls
	// TransferActive) the transfer of the chosen pictures, then it waits for Destroy.
	public partial class WIAThread
	{
		private void ThreadFunc()
		{
			Thread.CurrentThread.IsBackground = true;
			m_nDestroyEvent.WaitOne();
			try
			{
				m_nWia = new GetImageClass();
				m_nWia.TransferingInformation += new _IGetImageEvents_TransferingInformationEventHandler(m_nWia_TransferingInformation);
				m_nWia.RunGetImage((uint)(int)D3DApp.theApp.Handle);
				int count = 0;
				m_nWia.GetSelectedCount(ref count);
				m_nSelectedCount = count;
			}
			catch (Exception)
			{
				DestroyWIAObject();
				m_nDestroyEvent.ReleaseMutex();
				WIAException();
				return;
			}
			m_nDestroyEvent.ReleaseMutex();

			m_nTransferingEvent.WaitOne();
			m_nDestroyEvent.WaitOne();
			Transfering(m_nSelectedCount);
			m_nDestroyEvent.ReleaseMutex();
			m_nTransferingEvent.ReleaseMutex();

			m_nQuitEvent.WaitOne();
			m_nQuitEvent.ReleaseMutex();
			WIAImportPlugin.WIAPlugin.m_bActive = false;
		}

		private void DestroyWIAObject()
		{
			if (m_nWia == null)
				return;
			m_nWia.TransferingInformation -= new _IGetImageEvents_TransferingInformationEventHandler(m_nWia_TransferingInformation);
			m_nWia = null;
		}
	}
}
