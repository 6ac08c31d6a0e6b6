/*
 * Shows an IModalForm on its own STA thread, as WinForms dialogs require, while the calling thread
 * polls every 50 ms and calls D3DApp.GoEvents until a result arrives. The static bExist flag lets
 * only one dialog run at a time across all instances. A call made meanwhile returns the shared
 * static result without showing anything.
 */
using System;
using System.Windows.Forms;
using System.Threading;
namespace CommonUIManaged.UIObjects
{
	/// <summary>
	/// Summary description for CommonDialogEx.
	/// </summary>
	public class CommonDialogEx
	{
		IModalForm m_nDialog = null;
		static bool bExist = false;
		static DialogResult m_nResult = DialogResult.None;
		
		public CommonDialogEx(IModalForm dialog)
		{
			m_nDialog = dialog;
		}
		private void ShowModalForm()
		{
			D3DApp.theApp.DialogActived = true;
			m_nResult = m_nDialog.ShowDialog(D3DApp.theApp);
			D3DApp.theApp.DialogActived = false;
		}
		public DialogResult ShowDialogEx()
		{
			if (m_nDialog != null && !bExist)
			{
				bExist = true;
				D3DApp.theApp.DialogShow = true;
				Thread subThread = null;
				subThread = new Thread(new ThreadStart(ShowModalForm));
				subThread.ApartmentState = ApartmentState.STA;
				subThread.IsBackground = false;
				m_nResult = DialogResult.None;
				subThread.Start();
				try 
				{
					while (m_nResult == DialogResult.None)
					{
						try
						{
							Thread.Sleep(50);
							D3DApp.GoEvents();
						}
						catch(Exception)
						{
						}
					}

				}
				finally
				{
					subThread.Join();
					bExist = false;
					D3DApp.theApp.DialogShow = false;
				}
			}
			return m_nResult;
		}
	}
}
