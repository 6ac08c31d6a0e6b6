/*
 * Exposes an AboutDialog through IModalForm. ShowDialog selects the dialog and shows it modally
 * over the owner, and Result is always an empty array.
 */
using System.Windows.Forms;
using System.Drawing.Text;
using System.Drawing.Drawing2D;

using CommonUIManaged;
using CommonUIManaged.Engine;

using CommonUIManaged.Utility;
using CommonUIManaged.UIObjects;


namespace VelmeNix.Controls
{
	public class AboutDialogEx: IModalForm
	{
		/// <summary>
		/// Created once per wrapper, so every ShowDialog call reuses this form.
		/// </summary>
		AboutDialog dlg = new AboutDialog();
        public AboutDialogEx()
        {
        }

        #region IModalForm
		public string[] Result
		{
			get{
				return new string[0];
			}
		}
		#endregion

		#region IModalForm

		public System.Windows.Forms.DialogResult ShowDialog(System.Windows.Forms.IWin32Window owner)
		{
			dlg.Select();
			return dlg.ShowDialog (owner);
		}

		#endregion
	}
}
