using System;
using System.Windows.Forms;

namespace CommonUIManaged.Utility
{
	/// <summary>
	/// Shows an exception's message to the user (callers: engine, shell and plug-ins).
	/// </summary>
	public class ErrorMessageBox
	{
		public static void ShowError(Exception e)
		{
			MessageBox.Show(e.Message, "DMX", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
	}
}
