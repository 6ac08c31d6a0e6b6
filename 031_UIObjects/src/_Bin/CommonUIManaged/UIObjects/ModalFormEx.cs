/*
 * Runs an IModalForm on a separate STA thread. The calling thread polls every 50 ms and calls
 * D3DApp.GoEvents until the dialog returns something other than None, then joins the thread.
 */
using System.Windows.Forms;
using System.Threading;
namespace CommonUIManaged.UIObjects
{
	/// <summary>
	/// Summary description for ModalFormEx.
	/// </summary>
	public class ModalFormEx
	{
		IModalForm m_nDialog = null;
		/// <summary>
		/// Unlike CommonDialogEx, there is no static guard against several dialogs at once, and
		/// this result field belongs to the instance.
		/// </summary>
		DialogResult m_nResult = DialogResult.None;
		public ModalFormEx(IModalForm dialog)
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
			if (m_nDialog != null)
			{
				Thread subThread=null;
				subThread = new Thread(new ThreadStart(ShowModalForm));
				subThread.ApartmentState = ApartmentState.STA;
				subThread.IsBackground = false;
				subThread.Start();
				try 
				{
					while (m_nResult == DialogResult.None)
					{
						Thread.Sleep(50);
						D3DApp.GoEvents();
					}

				}
				finally
				{
					subThread.Join();
				}
			}
			return m_nResult;
		}
	}
}
