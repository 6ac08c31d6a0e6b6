using System;
using System.Collections;
using System.Collections.Specialized;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using CommonUIManaged;
using CommonUIManaged.Engine;

namespace CommonUIManaged.UIObjects
{
	// file selector Pane with supporting button in the bottom
	// initalization:
	// 1.create by ResourceManager: creating Pane and its subUIObject, file.selector config
	// 2.in Loaded():
	//	add seletor's subitem type to it.
	// add ok and cancel normal button to it.
	// add CurrentFolderChanged event to it.
	// 3.Process_FileFilter() to rebuild filter combobox, use it to initalize w/e you want.
	// 4.note you should set the allowmulti select before calling 'SelectedFiles'
	// 5.useful properties:
	// AllowMultiSelect:
	// SelectedFiles:
	// SelectedFile:
	// CurrentDirectory:
	// SelectorResultValue: result code, 1 for OK, 2 for CANCEL

	internal class FileSelectorPane : PaneWithTips
	{
		public FileSelectorPane(UIObject parent, XmlNode node, int iAssembly) : base(parent, node, iAssembly)
		{
			_filter_cb_list = new StringCollection();
		}

		public override void Loaded()
		{
			base.Loaded();
			Text title_filter = Children["filter.text"] as Text;
			if (title_filter != null)
			{
				title_filter.Name = ResourceManager.theResourceManager.GetString(Assembly, "fileselector.filter.label");
			}
			Button ok_button = Children["ok.button"]  as Button;
			if (ok_button != null)
			{
				ok_button.Tag = 1;
				ok_button.Click += new System.EventHandler(ok_cancel_clicked);
				if (_selectorType == BrowserType.OpenFile)
					ok_button.Enabled = false;
			}
			Button cancel_button = Children["cancel.button"] as Button;
			if (cancel_button != null)
			{
				cancel_button.Tag = 2;
				cancel_button.Click += new System.EventHandler(ok_cancel_clicked);
			}
			_file_selector = Children["file.browser"] as FileSelector;
			if (_file_selector != null)
			{
				_file_selector.CurrentPathChanged += new System.EventHandler(current_folder_changed);
				_file_selector.ItemClickedNotify += new EventHandler(selected_item_status_changed);
			}
		}

		protected override void Destroy()
		{
			base.Destroy();
			// Result codes: 0 before any choice, 1 OK, 2 Cancel, 3 once the pane is destroyed.
			_selectorResultValue = 3;
		}

		public string OKButtonDescription
		{
			set
			{
				if (value != String.Empty)
				{
					ButtonWithTip okButton = Children["ok.button"] as ButtonWithTip;
					if (okButton != null)
					{
						okButton.SetButtonToolTips("", value);
					}
				}
			}
		}

		public string OKButtonText
		{
			set
			{
				if (value != String.Empty)
				{
					Button okButton = Children["ok.button"] as Button;
					if (okButton != null)
					{
						okButton.Name = value;
					}
				}
			}
		}

		public string CancelButtonDescription
		{
			set
			{
				if (value != String.Empty)
				{           
					ButtonWithTip cancelButton = Children["cancel.button"] as ButtonWithTip;
					if (cancelButton != null)
					{
						cancelButton.SetButtonToolTips("", value);
					}
				}
			}
		}

		public string CancelButtonText
		{
			set
			{
				if (value != String.Empty)
				{
					Button cancelButton = Children["cancel.button"] as Button;
					if (cancelButton != null)
					{
						cancelButton.Name = value;
					}
				}
			}
		}

		public BrowserType FileSelectorType
		{
			set
			{
				_selectorType = value;
				if (_selectorType == BrowserType.OpenFile)
				{
					Button f_button = Children["ok.button"] as Button;
					if (f_button != null)
						f_button.Name = ResourceManager.theResourceManager.GetString(Assembly, "fileselector.button.openfile");

					// For OpenFile and SelectFolder this uses _file_selector without a null check,
					// so set the type only after Loaded has found "file.browser".
					_file_selector.EnumItemFilter = new FileBrowserEnumItemsFilterForFiles(_file_selector);
				}
				else if (_selectorType == BrowserType.SaveFile)
				{
					Button f_button = Children["ok.button"] as Button;
					if (f_button != null)
						f_button.Name = ResourceManager.theResourceManager.GetString(Assembly, "fileselector.button.savefile");
				}
				else if (_selectorType == BrowserType.SelectFolder)
				{
					Button f_button = Children["ok.button"] as Button;
					if (f_button != null)
						f_button.Name = ResourceManager.theResourceManager.GetString(Assembly, "fileselector.button.selectFolder");
										
					UIObject tmpUIObj = Children["filter.text"] as UIObject;
					if (tmpUIObj != null)
						tmpUIObj.Visible = false;

					tmpUIObj = Children["filter.combobox"] as UIObject;
					if (tmpUIObj != null)
						tmpUIObj.Visible = false;

					_file_selector.NeedFile = false;
					_file_selector.EnumItemFilter = new FileBrowserEnumItemsFilterForFolder(_file_selector);
				}
				else if (_selectorType == BrowserType.SelectFileAndFolder)
				{
					Button f_button = Children["ok.button"] as Button;
					if (f_button != null)
						f_button.Enabled = true;
				}
			}
		}

		public bool AllowMultiSelect
		{
			get { return _allowMultiSelect; }
			// The value is kept even before Loaded, but only reaches the browser if _file_selector
			// already exists; set it before reading SelectedFiles.
			set { _allowMultiSelect = value; if (_file_selector != null) _file_selector.EnableMultiSel(value); }
		}

		public string Title
		{
			get
			{
				string value = "";
				Text title = Children["title.text"] as Text;
				if (title != null)
					value = title.Name;
				return value;
			}
			set
			{
				Text title = Children["title.text"] as Text;
				if (title != null)
					title.Name = value;
			}
		}

		public string Description
		{
			get
			{
				string value = "";
				Text title = Children["description.text"] as Text;
				if (title != null)
					value = title.Name;
				return value;
			}
			set
			{
				Text title = Children["description.text"] as Text;
				if (title != null)
					title.Name = value;
			}
		}

		public string DefaultLocation
		{
			get { return _defLocation; }
			set
			{
				_defLocation = value;
				if (_file_selector != null)
				{
                    // if the desired defLocation path doesn't exist or is not accessible, use TopPath instead
                    try
                    {
                        // The call is only a probe and its result is discarded: if the path is
                        // missing or cannot be listed it throws, and any exception falls back to
                        // TopPath, so CurrentPath is never set to an unreachable folder.
                        Directory.GetDirectories(_defLocation, "XKSADASDIUWQEJJ");
                    }
                    catch (System.Exception)
                    {
                        _defLocation = _file_selector.TopPath;
                    }

					_file_selector.CurrentPath = _defLocation;
				}
			}
		}

		public string SelectedFile
		{

			get
			{
				if (_file_selector == null) return string.Empty;
				return _file_selector.selectstring.Count == 0 ? string.Empty : _file_selector.selectstring[0];
			}
		}

		public StringCollection SelectedFiles
		{
			get
			{
				if (_file_selector == null) return new StringCollection();
				// This is the browser's live collection, not a copy; cancel and folder changes
				// clear it in place.
				return _file_selector.selectstring;
			}
		}

		public string CurrentDirectory
		{
			get
			{
				if (_file_selector == null) return string.Empty;
				return _file_selector.CurrentPath;
			}
		}

		public int SelectorResultValue
		{
			get
			{
				return _selectorResultValue;
			}
		}

		public void Process_FileFilter(System.Collections.IDictionary _ext, string defaultFilter)
		{
			ComboBox comboboxObj = Children["filter.combobox"] as ComboBox;
			if (comboboxObj != null)
			{
				// The handler is detached while the list and the combobox are rebuilt, so
				// filter_selection_changed never runs with _filter_cb_list and the combobox items
				// out of step.
				comboboxObj.SelectionChanged -= new EventHandler(filter_selection_changed);
				_filter_cb_list.Clear();
				comboboxObj.ClearElements();

				int index = 0;
				int itemcount = 0;
				// Each key becomes a combobox label and its value the filter string at the same
				// index, e.g. key "Video", value "*.avi;*.mpg". If defaultFilter matches no key,
				// index stays 0; if keys repeat, the last match wins.
				foreach (object o in _ext)
				{
					DictionaryEntry e = (DictionaryEntry)o;
					comboboxObj.AddElement((string)e.Key);
					_filter_cb_list.Add((string)e.Value);
					if ((string)e.Key == defaultFilter) index = itemcount;
					itemcount++;
				}
				if (_filter_cb_list.Count > 0)
				{
					comboboxObj.SelectedIndex = index;
					_file_selector.Filter = _filter_cb_list[index];
				}

				comboboxObj.SelectionChanged += new EventHandler(filter_selection_changed);
			}
		}

		protected void filter_selection_changed(object sender, EventArgs e)
		{
			ComboBoxWithTips cbObj=sender as ComboBoxWithTips;
			string filter = _filter_cb_list[cbObj.SelectedIndex];
			_file_selector.TypeOnly = FileFolderSelector10.FileSelectorSetting.GetFileBrowserSupportedFileType(filter);
			_file_selector.Filter = filter;
		}

		protected void ok_cancel_clicked(object sender, EventArgs e)
		{
			Button o = sender as Button;
			if (o == null)
			{
				return;
			}
			
			if ((int)o.Tag == 1)
			{
				_selectorResultValue = (int)o.Tag;
				return;
			}
			else if ((int)o.Tag == 2)
			{
				if (_file_selector != null)
				{
					// Clearing the selection here makes SelectedFile and SelectedFiles come back
					// empty after Cancel.
					_file_selector.selectstring.Clear();
				}
				_selectorResultValue = (int)o.Tag;
				return;
			}
		}

		protected override void OnMouseMove(object sender, MouseEventArgs e)
		{
			base.OnMouseMove(sender, e);
			D3DApp.theApp.Cursor = Cursors.Default;
		}

		protected void current_folder_changed(object sender, EventArgs e)
		{
			Text stl = Children["navigating.text"] as Text;
			if (stl != null && _file_selector != null)
			{
				stl.Name = String.Format(ResourceManager.theResourceManager.GetString(Assembly, "fileselector.path.description"), _file_selector.CurrentPath);

				// clear the selected status when move to other directories
				_file_selector.selectstring.Clear();
			}
		}

		protected virtual void selected_item_status_changed(object sender, EventArgs e)
		{
			if (_file_selector != null)
			{
				Button f_button = Children["ok.button"] as Button;
				if (f_button != null)
				{
					// SaveFile has no case of its own, so it falls to default and leaves OK
					// enabled.
					switch (_selectorType)
					{
						case BrowserType.OpenFile:
							f_button.Enabled = (_file_selector.selectstring.Count > 0);
							break;
						case BrowserType.SelectFolder:
							f_button.Enabled = System.IO.Directory.Exists(_file_selector.CurrentPath);
							break;
						case BrowserType.SelectFileAndFolder:
						default:
							f_button.Enabled = true;
							break;
					}
				}
			}
		}

		/// <summary>
		/// This is a share easy calling interface set the filter of browser to DVD folder.
		/// please call it first.
		/// </summary>
		public void SetDVDFilter()
		{
			if (_file_selector != null)
			{
				// Each call adds another handler, so call it once.
				_file_selector.IsDVDFolder += new CommonUIManaged.UIObjects.FileBrowser.FiltDVDHandler(IsDVDFolder);
			}
		}

		/// <summary>
		/// checks whether the directory holds a DVD video structure
		/// </summary>
		/// <param name="dir"></param>
		/// <returns></returns>
		private bool IsDVDFolder(System.IO.DirectoryInfo dir)
		{
			string path = dir.FullName;
			path += @"\VIDEO_TS.IFO";

			// Both VIDEO_TS.IFO and VIDEO_TS.BUP must exist for the folder to count.
			if (!System.IO.File.Exists(path)) return false;

			path = dir.FullName;
			path += @"\VIDEO_TS.BUP";

			if (!System.IO.File.Exists(path)) return false;
			return true;
		}

		StringCollection _filter_cb_list;
		BrowserType _selectorType;
		bool _allowMultiSelect;
		string _defLocation;
		FileSelector _file_selector = null;
		int _selectorResultValue = 0;
	}

	/// <summary>
	/// This is a filebrowser that control the mouse item click events.
	/// it will enum the drive button if we set it to topPath
	/// </summary>
	internal class FileSelector : FileBrowser
	{
		public FileSelector(UIObject parent, XmlNode node, int iAssembly)
			: base(parent, node, iAssembly)
		{
			// TopPath is captured once here and used by the parent button when the current folder
			// has no parent, e.g. at a drive root.
			this.m_specialPath = this.TopPath;
		}

		public override void Loaded()
		{
			// Set before base.Loaded so the processor is already in place while the base loads.
			this.NamedTypeProcessor = new FileNamedTypeSupportedImp();
			base.Loaded();
		}
		
		protected override void Destroy()
		{
			base.Destroy();
		}

		/// <summary>
		/// Note that the file extension should be like *.*;*.avi;*.xtx
		/// </summary>
		public string Filter
		{
			set
			{
				// Earlier extensions are dropped first, so each assignment replaces the filter
				// rather than adding to it.
				mFilters.Clear();
				
				AddSupportedExt(value, value.Length);
				Redraw();
			}
		}

		/// <summary>
		/// Event handler for button pressed such as Parent Folder button or Direct folder
		/// Invoke our event.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected override void OnItemClicked(object sender, System.EventArgs e)
		{
			ThumbButton o = sender as ThumbButton;
			// Only clicks on buttons this browser listed are handled.
			if (o == null || !this.m_ButtonList.Contains(o)) return;

			// if it is parent folder button, back to parent folder
			if (o.Type == "parent")
			{
				System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(m_currentpath);
				if (di.Parent != null)
				{
					this.CurrentPath = di.Parent.FullName;
				}
				else
				{
					this.CurrentPath = m_specialPath;
				}
			}
			// this is a folder, enter this directory
			if (o.Type == "direct")
			{
				this.CurrentPath = o.DirectoryInfo.FullName;
			}
			// The notify is raised after any navigation, so handlers see the new CurrentPath.
			if (this.ItemClickedNotify != null)
			{
				this.ItemClickedNotify(sender, e);
			}
		}

		public event EventHandler ItemClickedNotify;

	}

	/// <summary>
	/// This class is used to filter only folder
	/// </summary>
	internal class FileBrowserEnumItemsFilterForFolder : IFileBrowserEnumItemsFilter
	{
		private FileBrowser _container;

		/// <summary>
		/// constructor of this class
		/// </summary>
		/// <param name="container">our filebrowser</param>
		public FileBrowserEnumItemsFilterForFolder(FileBrowser container)
		{
			this._container = container;
		}

		/// <summary>
		/// Always returns false, so no file is displayed
		/// </summary>
		/// <param name="f">a FileInfo parameter remains to be processed</param>
		/// <returns>remove from the container</returns>
		public bool ProcessFileItem(System.IO.FileInfo f)
		{
			// Rejecting every file leaves only folders in the list.
			return false;
		}

		/// <summary>
		/// return True simply means that it will always display all of the directories.
		/// </summary>
		/// <param name="d">a Directoryinfo parameter remain to be processed</param>
		/// <returns>reinsert or keep in the container</returns>
		public bool ProcessDirectoryItem(System.IO.DirectoryInfo d)
		{
			return true;
		}
	}

	/// <summary>
	/// This class only filtes the files, we do not care about what kind of file it is.
	/// if you are using the file selector to save files, the file you will see is still here
	/// </summary>
	internal class FileBrowserEnumItemsFilterForFiles : IFileBrowserEnumItemsFilter
	{
		private FileBrowser _container;

		protected readonly string CACHE_FILE_NAME = "cache.dmx";
		
		/// <summary>
		/// constructor of this class
		/// </summary>
		/// <param name="container">our filebrowser</param>
		public FileBrowserEnumItemsFilterForFiles(FileBrowser container)
		{
			this._container = container;
		}

		/// <summary>
		/// We process items in this method: the cache file is skipped, shell links are
		/// resolved to their target folders and skipped, all other files return true.
		/// </summary>
		/// <param name="f">a FileInfo parameter remains to be processed</param>
		/// <returns>reinsert or keep in the container</returns>
		public bool ProcessFileItem(System.IO.FileInfo f)
		{
			// ignore the cache file
			if (string.Compare(f.Name, CACHE_FILE_NAME, true) == 0) return false;

			// we also process shell link here
			// do not check the filter, just check extension!
			// this includes folder's shortcut
			// we simply do not allow shell link show up in our filebrowser
			if (string.Compare(f.Extension, ".lnk") == 0)
			{
				CommonUIManaged.Utility.ShellLinkVisitor link = new CommonUIManaged.Utility.ShellLinkVisitor();
				CommonUIManaged.Utility.ShellLinkDescripter descriptor;
				link.LoadShellLinkObject(f.FullName, out descriptor);
				if (System.IO.Directory.Exists(descriptor.Path))
				{
					_container.AddFolder(descriptor.Path);
				}
				return false;
			}
			return true;
		}

		/// <summary>
		/// return True simply means that it will always display all of the directories.
		/// </summary>
		/// <param name="d">a DirectoryInfo parameter remains to be processed</param>
		/// <returns>reinsert or keep in the container</returns>
		public bool ProcessDirectoryItem(System.IO.DirectoryInfo d)
		{
			return true;
		}

	}

	/// <summary>
	/// normal implemention of the checker
	///see FileBrowser.IFileNamedTypeSupported
	/// </summary>
	internal class FileNamedTypeSupportedImp : IFileNamedTypeSupported
	{
		public object ProcessFileNamedType(ThumbButton oBt)
		{
			if (oBt == null) return FILE_TYPE_SUPPORTED.UNDEFINED;
			if (oBt.FileInfo != null) 
				return FileFolderSelector10.FileSelectorSetting.GetFileBrowserSupportedFileType(oBt.FileInfo.Extension);
			return FILE_TYPE_SUPPORTED.UNDEFINED;
		}

		public object ProcessDirectoryNamedType(ThumbButton oBt)
		{
			ContentFolderButton folderBt = oBt as ContentFolderButton;
			if (folderBt == null) return FILE_TYPE_SUPPORTED.UNDEFINED;
			if (folderBt.DirectoryInfo != null)
				return FileFolderSelector10.FileSelectorSetting.GetFileBrowserSupportedFileType(folderBt.FilterString);
			return FILE_TYPE_SUPPORTED.UNDEFINED;
		}

	}
}
