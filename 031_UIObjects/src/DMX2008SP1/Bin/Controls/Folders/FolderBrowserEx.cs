/*
 * Exposes the ExtendedFolderBrowser folder picker through IModalForm, with its description text
 * loaded from resources. Result wraps the chosen SelectedPath in a one-element array, so callers
 * handle it like a file selection.
 */
using System.Windows.Forms;
using CommonUIManaged;
using CommonUIManaged.Engine;
using FolderBrowser;

namespace CommonUIManaged.UIObjects
{
	/// <summary>
	/// Summary description for FolderBrowserEx.
	/// </summary>
	public class FolderBrowserEx : IModalForm
	{
		ExtendedFolderBrowser m_ExtendedFolderBrowser = new ExtendedFolderBrowser();
		public FolderBrowserEx()
		{
			m_ExtendedFolderBrowser.Description = ResourceManager.theResourceManager.GetString(0, "title.open.folder");
		}

		public DialogResult ShowDialog(IWin32Window owner)
		{
			return m_ExtendedFolderBrowser.ShowDialog(owner);
		}
		public string[] Result
		{
			get
			{
				string[] aInfo = new string[1];
				aInfo.SetValue(m_ExtendedFolderBrowser.SelectedPath, 0);
				return aInfo;
			}
		}
	}
}
