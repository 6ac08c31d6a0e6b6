/*
 * Runs WIA selection on a background thread and reports transfer progress and device errors to the
 * wizard pages through events. Three mutexes pace the work: two are owned by the creating thread
 * from the start and are released by TransferActive and Destroy, and the third guards teardown.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using CommonUIManaged;
using CommonUIManaged.Engine;
using CommonUIManaged.PlugIn;
using CommonUIManaged.UIObjects;
using CommonUIManaged.Utility;
using WiaLib;

namespace WIAImport
{
	public partial class WIAThread
	{
		public delegate void TransferedInformationHandler(double percent, string name);
		public event TransferedInformationHandler TransferedInformationEvent;

		public event EventHandler WIADeviceError;

		private Thread thread = null;
		private Mutex m_nTransferingEvent;
		private Mutex m_nQuitEvent;
		private Mutex m_nDestroyEvent;
					
		private bool m_bCancel =false;
		private int m_nSelectedCount =0;

		private GetImageClass m_nWia = null;

		public WIAThread()
		{		
			// Created owned by the constructing thread, so a thread waiting on either one cannot
			// acquire it until the owner calls ReleaseMutex.
			m_nTransferingEvent = new Mutex(true);
			m_nQuitEvent  = new Mutex(true);

			m_nDestroyEvent = new Mutex();

		}

		public void WIAThreadActive()
		{
			WIAImportPlugin.WIAPlugin.m_bActive = true;
			// A selection that is already running is aborted before a new one starts, so repeated
			// clicks restart the selection rather than queue it.
			if(thread != null && thread.IsAlive)
			{
				thread.Abort();
			}
			thread = new Thread(new ThreadStart(this.ThreadFunc));
			thread.Start();
			return;
		}

		public void Destroy()
		{
			m_nDestroyEvent.WaitOne();
			if(m_nWia!=null)
			{
				DestroyWIAObject();
				m_nQuitEvent.ReleaseMutex();
				D3DApp.theApp.InProgress =false;
			}
			m_nDestroyEvent.Close();		}
		
		public void TransferActive()
		{
			WIAImportPlugin.WIAPlugin.Transfering = true;
			m_nTransferingEvent.ReleaseMutex();
		}

		public bool Cancel
		{
			set
			{
				m_bCancel = value;
			}

		}

		public int SelectedCount
		{
			get
			{
				return m_nSelectedCount;
			}
		}

		private void m_nWia_TransferingInformation(double percent, string name)
		{
			if(TransferedInformationEvent != null)
			{
				DateTime starttime = DateTime.Now;
				TransferedInformationEvent(percent, name);
			}
		}

		private void WIAException()
		{
			if(WIADeviceError != null)
			{
				EventArgs e = new EventArgs();
				WIADeviceError(this, e);
			}
		}

		private void Transfering(int count)
		{
			WIAImportPlugin.WIAPlugin.Transfering = false;
			// Cancel is checked only before each picture, so a picture already in progress
			// finishes. With 5 pictures selected and cancel set during the second, the loop
			// returns when it reaches the third.
			for(int i =0; i<count; i++)
			{
				if(m_bCancel)
				{
					return;
				}
				if(m_nWia != null)
				{				
					m_nWia.RunTransferImage(WIAImportPlugin.WIAPlugin.Destination);
				}
			}
		}
	}
}
