/*
 * Static entry points open the in-app file or folder selector, and a result object carries the
 * choice back. All entry points share one static FileSelectorSettings. Callers fill it through
 * FileSelectorSetting before calling; each call then sets the selector type, runs the modal
 * selector and calls Reset. As a result, filters, multi-select, default folder and filter index do
 * not carry over between calls, while titles and button texts do. The settings are built from
 * D3DApp.theApp.View.Assembly when the type is first used, so that view must exist by then.
 */
using System.Collections.Specialized;

namespace CommonUIManaged.UIObjects
{
	/// <summary>
	/// Summary description for FileFolderSelector.
	/// </summary>
	public sealed class FileFolderSelector10
	{
		#region Public API of File Selector and Folder Selector
		/// <summary>
		/// Returns the selector's result code; the fields of fs_result other than Result are filled
		/// only when the code is 1.
		/// </summary>
		static public int OpenFileDialog(System.Windows.Forms.Form parentForm, out FileSelectorResult fs_result)
		{
			BaseFileBrowserDialog fs = new BaseFileBrowserDialog(parentForm);
			_settings.SelectorType = BrowserType.OpenFile;
			int return_value = fs.BrowseForFiles(_settings, out fs_result);
			_settings.Reset();
			return return_value;
		}

		static public int OpenFileAndFolderDialog(System.Windows.Forms.Form parentForm, out FileSelectorResult fs_result)
		{
			BaseFileBrowserDialog fs = new BaseFileBrowserDialog(parentForm);
			_settings.SelectorType = BrowserType.SelectFileAndFolder;
			int return_value = fs.BrowseForFiles(_settings, out fs_result);
			_settings.Reset();
			return return_value;
		}

		static public int SaveFileDialog (System.Windows.Forms.Form parentForm, Named_Folder_CSIDL defLocation)
		{
			return 0;
		}

		static public int BrowseForFolder (System.Windows.Forms.Form parentForm, out FileSelectorResult fs_result)
		{
			BaseFileBrowserDialog fs = new BaseFileBrowserDialog(parentForm);
			_settings.SelectorType = BrowserType.SelectFolder;
			int return_value = fs.BroseForFolder(_settings, out fs_result);
			_settings.Reset();
			return return_value;
		}

		static public FileSelectorSettings FileSelectorSetting
		{
			get
			{
				return _settings;
			}
		}
		#endregion Public API of File Selector and Folder Selector

		static private FileSelectorSettings _settings = new FileSelectorSettings(D3DApp.theApp.View.Assembly);
	}

	/// <summary>
	/// Result defaults to 0 and the path fields to empty. That is what callers see when the
	/// selector was never shown or was not accepted.
	/// </summary>
	public sealed class FileSelectorResult
	{
		public FileSelectorResult()
		{
			_result = 0;
		}

		public string SelectedFile
		{
			get
			{
				return _selectedFile;
			}
			set
			{
				_selectedFile = value;
			}
		}

		public StringCollection SelectedFiles
		{
			get
			{
				return _selected_files;
			}
			set
			{
				_selected_files = value;
			}
		}

		public string CurrentFolder
		{
			get
			{
				return _current_folder;
			}
			set
			{
				_current_folder = value;
			}
		}

		public int Result
		{
			get
			{
				return _result;
			}
			set
			{
				_result = value;
			}
		}

		private int _result;
		private string _selectedFile = string.Empty;
		private StringCollection _selected_files = new StringCollection();
		private string _current_folder = string.Empty;
	}
}
