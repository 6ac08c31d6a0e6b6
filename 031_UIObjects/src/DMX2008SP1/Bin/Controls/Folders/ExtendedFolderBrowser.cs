/*
 * Wraps a single FolderBrowserDialog that is created with the object and reused by every
 * ShowDialog call, so its settings and last chosen path carry over.
 */
using System.Windows.Forms;

namespace FolderBrowser
{
	/// <summary>The folder picker FolderBrowserEx shows: the system's folder browser dialog.</summary>
	public class ExtendedFolderBrowser
	{
		private readonly FolderBrowserDialog m_dialog = new FolderBrowserDialog();

		public string Description { get { return m_dialog.Description; } set { m_dialog.Description = value; } }
		/// <summary>
		/// Read-only here; meaningful after ShowDialog returns OK.
		/// </summary>
		public string SelectedPath { get { return m_dialog.SelectedPath; } }

		public DialogResult ShowDialog(IWin32Window owner)
		{
			return m_dialog.ShowDialog(owner);
		}
	}
}
