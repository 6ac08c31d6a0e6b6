/*
 * Holds the options for the in-app file selector and runs that selector as a modal pane.
 * FileSelectorSettings loads every filter title and extension list from the resource manager once
 * and keeps them in _internal_ext. The set_FileExtension_* methods then copy the chosen ones into
 * _supported_files. BaseFileBrowserDialog activates the FileSelector.xml pane, pushes the settings
 * onto it and pumps engine events until the pane reports a nonzero result; it then copies the
 * chosen paths into a FileSelectorResult. Autorun handling is switched off while the selector is
 * open.
 */
using System;
using System.Collections;
using System.Text;
using System.Windows.Forms;
using CommonUIManaged.Engine;

namespace CommonUIManaged.UIObjects
{
	#region File Selector
	/// <summary>
	/// Summary description for FileSelector.
	/// </summary>
	public sealed class FileSelectorSettings
	{
		#region construction
		public FileSelectorSettings ( int iass )
		{
			_iAssembly = iass;
			_delimeter = CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(
				_iAssembly, 
				"extension.delimiter");

			// Without the resource the delimiter is a backslash. Both the classification split and
			// the joined "all" filter strings use this delimiter.
			if ( _delimeter == null ) _delimeter = "\\";

			_supported_files = new Hashtable(10);
			_internal_ext = new Hashtable(10);
			// Each key is a configuration name plus ".title". Each value is a DictionaryEntry
			// whose Key is the localized filter title and whose Value is the localized extension
			// list for that filter.
			_internal_ext.Add (_all_ + ".title",
				new DictionaryEntry(CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(
				_iAssembly, 
				_all_ + ".title"),
				CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(_iAssembly, _all_)));
			_internal_ext.Add (_audio_ + ".title",
				new DictionaryEntry(CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(
				_iAssembly, 
				_audio_ + ".title"),
				CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(_iAssembly, _audio_)));
			_internal_ext.Add (_divx_ + ".title",
				new DictionaryEntry(CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(
				_iAssembly, 
				_divx_ + ".title"),
				CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(_iAssembly, _divx_)));
			_internal_ext.Add (_movie_ + ".title",
				new DictionaryEntry(CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(
				_iAssembly, 
				_movie_ + ".title"),
				CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(_iAssembly, _movie_)));
			_internal_ext.Add (_picture_ + ".title",
				new DictionaryEntry(CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(
				_iAssembly, 
				_picture_ + ".title"),
				CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(_iAssembly, _picture_)));
			_internal_ext.Add (_quicktime_ + ".title",
				new DictionaryEntry(CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(
				_iAssembly, 
				_quicktime_ + ".title"),
				CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(_iAssembly, _quicktime_)));
			_internal_ext.Add (_recorded_tv_ + ".title",
				new DictionaryEntry(CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(
				_iAssembly, 
				_recorded_tv_ + ".title"),
				CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(_iAssembly, _recorded_tv_)));
			_internal_ext.Add (_video_ + ".title",
				new DictionaryEntry(CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(
				_iAssembly, 
				_video_ + ".title"),
				CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(_iAssembly, _video_)));
			_internal_ext.Add (_windows_media_ + ".title",
				new DictionaryEntry(CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(
				_iAssembly, 
				_windows_media_ + ".title"),
				CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(_iAssembly, _windows_media_)));

			// Going through the property stores the desktop path, because an empty value falls
			// back to it.
			this.DefaultDirectory = string.Empty;

			// The picture and audio lists are the resource strings as they are. The video list
			// joins the divx, movie, QuickTime, recorded TV and Windows Media lists with the
			// delimiter; the general video filter's own list is not part of it.
			_pic_file_exts = CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString (_iAssembly, _picture_);
			_audio_file_exts = CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString (_iAssembly, _audio_);

			StringBuilder buffer = new StringBuilder (1024);
			buffer.Append (CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(_iAssembly, _divx_));
			buffer.Append (_delimeter).Append (CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(_iAssembly, _movie_));
			buffer.Append (_delimeter).Append (CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(_iAssembly, _quicktime_));
			buffer.Append (_delimeter).Append (CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(_iAssembly, _recorded_tv_));
			buffer.Append (_delimeter).Append (CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(_iAssembly, _windows_media_));

			_video_file_exts = buffer.ToString();
		}


		#endregion construction

		#region Helpers
		/// <summary>
		/// Turns null into an empty string for the string property setters.
		/// </summary>
		static private string Str (string strValue)
		{
			return strValue != null ? strValue : string.Empty;
		}

		#endregion Helpers

		#region Public API
		/// <summary>
		/// Classifies a delimiter-separated extension string as IMAGE, MUSIC or VIDEO, and defaults
		/// to ALL; strExts must not be null. The input is lowercased and split on each delimiter
		/// character. The categories are then tried in that fixed order, and a category wins as
		/// soon as any piece occurs anywhere in its list by substring search. For example, if piece
		/// "x" is in no list but piece "y" is found in the audio list, the result is MUSIC. An
		/// empty piece, such as the one after a trailing delimiter, is found at index 0 of the
		/// picture list.
		/// </summary>
		public FILE_TYPE_SUPPORTED GetFileBrowserSupportedFileType (string strExts)
		{
			FILE_TYPE_SUPPORTED ec = FILE_TYPE_SUPPORTED.ALL;

			string[] exts = null;
			char[] chars = this._delimeter.ToCharArray();
			exts = strExts.ToLower().Split(chars, strExts.Length);

			bool bfound = false;

			foreach (string str in exts)
			{
				if (_pic_file_exts.IndexOf(str) >= 0)
				{
					ec = FILE_TYPE_SUPPORTED.IMAGE;
					bfound = true;
					break;
				}
			}

			if (!bfound)
			{
				foreach (string str in exts)
				{
					if (_audio_file_exts.IndexOf(str) >= 0)
					{
						ec = FILE_TYPE_SUPPORTED.MUSIC;
						bfound = true;
						break;
					}
				}
			}

			if (!bfound)
			{
				foreach (string str in exts)
				{
					if (_video_file_exts.IndexOf(str) >= 0)
					{
						ec = FILE_TYPE_SUPPORTED.VIDEO;
						bfound = true;
						break;
					}
				}
			}

			return ec;
		}

		/// <summary>
		/// Clears the per-call choices: chosen filters, multi-select, default folder and filter
		/// index. The folder is set straight to empty here, so unlike the DefaultDirectory setter
		/// it does not fall back to the desktop. Title, description and button texts are left as
		/// they are.
		/// </summary>
		public void Reset ()
		{
			_supported_files.Clear();
			_enable_multi_selected = false;
			_default_location = "";
			_default_extension_index = "";
		}

		/// <summary>
		/// Each preset clears the chosen filters and then adds entries keyed by localized title;
		/// Hashtable.Add throws ArgumentException if two of those titles are equal. The audio and
		/// picture presets add their one filter and bind the "all" title to that same category list
		/// rather than to the general all list.
		/// </summary>
		public void set_FileExtension_Audio()
		{
			_supported_files.Clear();
			StringBuilder fileext = new StringBuilder (8);
			DictionaryEntry entry = (DictionaryEntry) _internal_ext[ _audio_ + ".title"];
			_supported_files.Add(entry.Key, entry.Value);
			fileext.Append((string)entry.Value);
			entry = (DictionaryEntry) _internal_ext[_all_ + ".title"];
			_supported_files.Add(entry.Key, fileext.ToString());
		}

		/// <summary>
		/// Adds the general video filter and the five specific video filters, then binds the "all"
		/// title to all six lists joined with the delimiter.
		/// </summary>
		public void set_FileExtennsion_Video()
		{
			_supported_files.Clear();
			StringBuilder fileext = new StringBuilder (8);
			DictionaryEntry entry = (DictionaryEntry) _internal_ext[ _video_ + ".title"];
			_supported_files.Add(entry.Key, entry.Value);
			fileext.Append((string)entry.Value);
			entry = (DictionaryEntry) _internal_ext[_divx_ + ".title"];
			_supported_files.Add(entry.Key, entry.Value);
			fileext.Append(this._delimeter).Append((string)entry.Value);
			entry = (DictionaryEntry) _internal_ext[_movie_ + ".title"];
			_supported_files.Add(entry.Key, entry.Value);
			fileext.Append(this._delimeter).Append((string)entry.Value);
			entry = (DictionaryEntry) _internal_ext[_quicktime_ + ".title"];
			_supported_files.Add(entry.Key, entry.Value);
			fileext.Append(this._delimeter).Append((string)entry.Value);
			entry = (DictionaryEntry) _internal_ext[_recorded_tv_ + ".title"];
			_supported_files.Add(entry.Key, entry.Value);
			fileext.Append(this._delimeter).Append((string)entry.Value);
			entry = (DictionaryEntry) _internal_ext[_windows_media_ + ".title"];
			_supported_files.Add(entry.Key, entry.Value);
			fileext.Append(this._delimeter).Append((string)entry.Value);

			entry = (DictionaryEntry) _internal_ext[_all_ + ".title"];
			_supported_files.Add(entry.Key, fileext.ToString());
		}
		public void set_FileExtension_Picture()
		{
			_supported_files.Clear();
			StringBuilder fileext = new StringBuilder (8);
			DictionaryEntry entry = (DictionaryEntry) _internal_ext[ _picture_ + ".title"];
			_supported_files.Add(entry.Key, entry.Value);
			fileext.Append((string)entry.Value);
			entry = (DictionaryEntry) _internal_ext[_all_ + ".title"];
			_supported_files.Add(entry.Key, fileext.ToString());
		}
		/// <summary>
		/// Offers only the general all filter with its own extension list.
		/// </summary>
		public void set_FileExtension_All()
		{
			_supported_files.Clear();
			DictionaryEntry entry = (DictionaryEntry) _internal_ext[_all_ + ".title"];
			_supported_files.Add(entry.Key, entry.Value);
		}
		/// <summary>
		/// Adds every filter except the all one, and binds the all title to their lists joined by
		/// the delimiter. Hashtable enumeration order is not defined, so the order of the lists in
		/// the joined string is not fixed.
		/// </summary>
		public void set_FileExtension_All_Predefined()
		{
			_supported_files.Clear();
			StringBuilder buffer = new StringBuilder (8);
			string strAll = (string) ((DictionaryEntry) _internal_ext[_all_ + ".title"]).Key;
			foreach ( Object obj in _internal_ext.Values )
			{
				if ( buffer.Length != 0)
				{
					buffer.Append(this._delimeter);
				}

				DictionaryEntry entry = (DictionaryEntry) obj;
				if ( entry.Key.ToString() != strAll )
				{
					_supported_files.Add(entry.Key, entry.Value);
					buffer.Append((string)entry.Value);
				}
			}
			DictionaryEntry entryAll = (DictionaryEntry) _internal_ext[_all_ + ".title"];
			_supported_files.Add(entryAll.Key, buffer.ToString());
		}
		/// <summary>
		/// Adds the filters whose configuration names, such as _audio_, are given; names not in the
		/// table are skipped. An empty array leaves no filters.
		/// </summary>
		public void set_FileExtension_Custom( string[] exts )
		{
			_supported_files.Clear();
			foreach ( string ext in exts )
			{
				if ( _internal_ext.Contains ( ext + ".title"))
				{
					DictionaryEntry entry = (DictionaryEntry) _internal_ext[ext + ".title"];
					_supported_files.Add(entry.Key, entry.Value);
				}
			}
		}
		/// <summary>
		/// Copies the caller's title-to-extension pairs as they are, replacing any earlier choice.
		/// </summary>
		public void set_FileExtension_Custom( Hashtable _exts )
		{
			_supported_files.Clear();
			foreach ( Object obj in _exts )
			{
				DictionaryEntry entry = (DictionaryEntry)obj;
				_supported_files.Add( entry.Key, entry.Value);
			}
		}

		/// <summary>
		/// Returns the live table, not a copy; BrowseForFiles hands it to the selector pane.
		/// </summary>
		public Hashtable FileExtension_Setting
		{
			get
			{
				return this._supported_files;
			}
		}
		public BrowserType SelectorType
		{
			get
			{
				return this._bt;
			}
			set
			{
				this._bt = value;
			}
		}
		public bool EnableMutlifileSelected {
			get
			{
				return this._enable_multi_selected;
			}
			set
			{
				this._enable_multi_selected = value;
			}
		}

		public string SelectorTitle {
			get
			{
				return this._title;
			}
			set
			{
				_title = Str(value);
			}
		}
		public string SelectorDescription {
			get
			{
				return this._description;
			}
			set
			{
				_description = Str(value);
			}
		}

		/// <summary>
		/// A null or empty value stores the desktop folder path instead.
		/// </summary>
		public string DefaultDirectory {
			get
			{
				return this._default_location;
			}
			set
			{
				_default_location = Str(value);
				if (value == null || value == string.Empty) {
					_default_location = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
				}
			}
		}

		/// <summary>
		/// A configuration name such as _picture_ is turned into its localized title, which matches
		/// the keys used in _supported_files. Any other value is stored as given, with null
		/// becoming empty.
		/// </summary>
		public string DefaultFilterIndex {
			get
			{
				return this._default_extension_index;
			}
			set
			{
				if ( this._internal_ext.Contains (value + ".title"))
				{
					DictionaryEntry entry = (DictionaryEntry) this._internal_ext[ value + ".title"];
					_default_extension_index = (string) entry.Key;
				}
				else 
				{
					_default_extension_index = Str(value);
				}
			}
		}

		public string OKButtonText {
			get
			{
				return this._ok_button_text;
			}
			set
			{
				_ok_button_text = Str(value);
			}
		}

		public string OKButtonDescription {
			get
			{
				return this._ok_button_desc;
			}
			set
			{
				_ok_button_desc = Str(value);
			}
		}

		public string CancelButtonText {
			get
			{
				return this._cancel_button_text;
			}
			set
			{
				_cancel_button_text = Str(value);
			}
		}

		public string CancelButtonDescription {
			get
			{
				return this._cancel_button_desc;
			}
			set
			{
				_cancel_button_desc = Str(value);
			}
		}
		#endregion Public API

		#region Configurations
		/// <summary>
		/// These configuration names serve as resource keys for the extension lists and, with
		/// ".title" appended, for the filter titles.
		/// </summary>
		static public readonly string _audio_ = "fileselector.filter.audio.filetype";
		static public readonly string _video_ = "fileselector.filter.video.filetype";
		static public readonly string _divx_ = "fileselector.filter.divx.filetype";
		static public readonly string _movie_ = "fileselector.filter.movie.filetype";
		static public readonly string _picture_ = "fileselector.filter.picture.filetype";
		static public readonly string _quicktime_ = "fileselector.filter.quicktime.filetype";
		static public readonly string _recorded_tv_ = "fileselector.filter.recorded.tv.filetype";
		static public readonly string _windows_media_ = "fileselector.filter.windows.media.filetype";
		static public readonly string _all_ = "fileselector.filter.all.filetype";
		#endregion Configurations

		#region Private Fields
		int _iAssembly;
		BrowserType _bt;
		bool _enable_multi_selected = false;
		/// <summary>
		/// _supported_files maps localized titles to extension lists for the current call.
		/// _internal_ext maps a configuration name plus ".title" to a DictionaryEntry holding the
		/// title and the list.
		/// </summary>
		Hashtable _supported_files;
		Hashtable _internal_ext;

		/// <summary>
		/// Extension lists used for classification in GetFileBrowserSupportedFileType.
		/// </summary>
		string _pic_file_exts = string.Empty;
		string _audio_file_exts = string.Empty;
		string _video_file_exts = string.Empty;

		string _delimeter;
		string _title;
		string _description;
		string _default_location = string.Empty;
		string _default_extension_index = string.Empty;
		string _ok_button_text = string.Empty;
		string _ok_button_desc = string.Empty;
		string _cancel_button_text = string.Empty;
		string _cancel_button_desc = string.Empty;
		#endregion Private Fields
	}
	#endregion File Selector

	#region Windows File Selector
	/// <summary>
	/// Runs the selector pane as a modal step: the calling method does not return until the pane
	/// reports a result.
	/// </summary>
	internal class BaseFileBrowserDialog
	{
		/// <summary>
		/// Keeps the parent form's window handle, or zero when no form is given.
		/// </summary>
		public BaseFileBrowserDialog (Form parentForm)
		{
			if ( parentForm != null ) 
				_hwndParent = parentForm.Handle;
			else
				_hwndParent = IntPtr.Zero;
		}

		/// <summary>
		/// Returns 0 with an empty result when there is no view. Otherwise it saves the current
		/// pane's animated image, its file name and its assembly, activates the selector pane and
		/// copies the settings onto it. The filter table and default filter index go in together
		/// through Process_FileFilter, and save mode forces multi-select off.
		/// </summary>
		public int BrowseForFiles(FileSelectorSettings _setting, out FileSelectorResult fsResult)
		{
			int nReturn = 0;
			fsResult = new FileSelectorResult();

			// Autorun is ignored while the selector is up and switched back on before the method
			// returns.
			D3DApp.theApp.IgnoreAutorun = true;
			if ( D3DApp.theApp.View != null ) {
				string strOld = string.Empty;
				int iOldAssembly = 0;
				CommonUIManaged.Engine.DirectUITexture objectImg = null;

				if ( D3DApp.theApp.View.CurrentPane != null) {
					if ( D3DApp.theApp.View.CurrentPane.AnimatedImage != null)
						strOld = D3DApp.theApp.View.CurrentPane.AnimatedImage.FileName;
					iOldAssembly = D3DApp.theApp.View.CurrentPane.Assembly;
					objectImg = D3DApp.theApp.View.CurrentPane.AnimatedImage;
				}

				// A null here, when the activated plugin is not a FileSelectorPane, skips all
				// setup and returns 0.
				FileSelectorPane fileSelectorPane = D3DApp.theApp.View.SetActivePanePlugin (FileSelector_Xml, D3DApp.theApp.View.Assembly) as FileSelectorPane;
				if ( fileSelectorPane != null ) {
					if ( _setting.SelectorType == BrowserType.SelectFileAndFolder )
					{
						fileSelectorPane.SetDVDFilter();
					}

					fileSelectorPane.FileSelectorType = _setting.SelectorType;
					fileSelectorPane.Title = _setting.SelectorTitle;
					fileSelectorPane.Description = _setting.SelectorDescription;
					fileSelectorPane.Process_FileFilter (_setting.FileExtension_Setting, _setting.DefaultFilterIndex);
					fileSelectorPane.DefaultLocation = _setting.DefaultDirectory;
					fileSelectorPane.AllowMultiSelect = _setting.EnableMutlifileSelected;
					if ( _setting.SelectorType == BrowserType.SaveFile )
					{
						fileSelectorPane.AllowMultiSelect = false;
					}

					fileSelectorPane.OKButtonText = _setting.OKButtonText;
					fileSelectorPane.OKButtonDescription = _setting.OKButtonDescription;
					fileSelectorPane.CancelButtonText = _setting.CancelButtonText;
					fileSelectorPane.CancelButtonDescription = _setting.CancelButtonDescription;

					// When the selector pane has an animated image and there was a previous pane,
					// the previous pane's image, file name and assembly are set back as the view's
					// animated image.
					if ( (fileSelectorPane.AnimatedImage != null ) && (D3DApp.theApp.View.CurrentPane != null))
						D3DApp.theApp.View.SetAnimatedImg(objectImg, strOld, iOldAssembly);

					// A result of 1 is the accepted case, and only then are the folder and
					// selections copied out.
					nReturn = internal_message_bump_for_FileSelector (fileSelectorPane);
					fsResult.Result = nReturn;
					if ( nReturn == 1 )
					{
						fsResult.CurrentFolder = fileSelectorPane.CurrentDirectory;
						fsResult.SelectedFile = fileSelectorPane.SelectedFile;
						fsResult.SelectedFiles = fileSelectorPane.SelectedFiles;
					}
				}
			}
			D3DApp.theApp.IgnoreAutorun = false;
			return nReturn;
		}

		/// <summary>
		/// Same flow as BrowseForFiles, but without the filter table, the default filter index and
		/// the DVD filter.
		/// </summary>
		public int BroseForFolder( FileSelectorSettings _setting, out FileSelectorResult fsResult)
		{
			int nReturn = 0;
			fsResult = new FileSelectorResult();

			D3DApp.theApp.IgnoreAutorun = true;
			if ( D3DApp.theApp.View != null ) {
				string strOld = string.Empty;
				int iOldAssembly = 0;
				CommonUIManaged.Engine.DirectUITexture objectImg = null;

				if ( D3DApp.theApp.View.CurrentPane != null) {
					if ( D3DApp.theApp.View.CurrentPane.AnimatedImage != null)
						strOld = D3DApp.theApp.View.CurrentPane.AnimatedImage.FileName;
					iOldAssembly = D3DApp.theApp.View.CurrentPane.Assembly;
					objectImg = D3DApp.theApp.View.CurrentPane.AnimatedImage;
				}

				FileSelectorPane fileSelectorPane = D3DApp.theApp.View.SetActivePanePlugin (FileSelector_Xml, D3DApp.theApp.View.Assembly) as FileSelectorPane;
				if ( fileSelectorPane != null ) {
					fileSelectorPane.FileSelectorType = _setting.SelectorType;
					fileSelectorPane.Title = _setting.SelectorTitle;
					fileSelectorPane.Description = _setting.SelectorDescription;
					fileSelectorPane.DefaultLocation = _setting.DefaultDirectory;
					fileSelectorPane.AllowMultiSelect = _setting.EnableMutlifileSelected;
					
					fileSelectorPane.OKButtonText = _setting.OKButtonText;
					fileSelectorPane.OKButtonDescription = _setting.OKButtonDescription;
					fileSelectorPane.CancelButtonText = _setting.CancelButtonText;
					fileSelectorPane.CancelButtonDescription = _setting.CancelButtonDescription;

					if ( (fileSelectorPane.AnimatedImage != null ) && (D3DApp.theApp.View.CurrentPane != null))
						D3DApp.theApp.View.SetAnimatedImg(objectImg, strOld, iOldAssembly);

					nReturn = internal_message_bump_for_FileSelector (fileSelectorPane);
					fsResult.Result = nReturn;
					if ( nReturn == 1 )
					{
						fsResult.CurrentFolder = fileSelectorPane.CurrentDirectory;
						fsResult.SelectedFile = fileSelectorPane.SelectedFile;
						fsResult.SelectedFiles = fileSelectorPane.SelectedFiles;
					}
				}
			}
			D3DApp.theApp.IgnoreAutorun = false;
			return nReturn;
		}

		/// <summary>
		/// Try to pickup the full path name of the CSIDL folder.
		/// If it failed, use the user's Desktop folder as the default.
		/// </summary>
		private string GetSpecialFolderPath (Named_Folder_CSIDL clsid)
		{
			// 260 characters is MAX_PATH, the buffer size SHGetSpecialFolderPath expects for its
			// output.
			StringBuilder _builder = new StringBuilder(260);
			GetSpecialPath.SHGetSpecialFolderPath (
				IntPtr.Zero, 
				_builder, 
				(int)clsid, 
				true);

			if ( _builder.Length == 0 ) 
				_builder.Append( Environment.GetFolderPath(Environment.SpecialFolder.Desktop) );
			return _builder.ToString();
		}

		/// <summary>
		/// Marks the view as showing a modal dialog and loops until the pane's SelectorResultValue
		/// is nonzero, pumping engine events through D3DApp.GoEvents. Sleep(0) gives up the rest of
		/// the time slice between checks. Any result except 3 then fires the "toolbar.back" button
		/// event on the view. An exception is swallowed and the last value read is returned, which
		/// is 0 if none was read.
		/// </summary>
		private	int internal_message_bump_for_FileSelector (FileSelectorPane fileSelectorPane)
		{
			int returnVal = 0;
			try {
				if ( fileSelectorPane != null ) 
				{
					D3DApp.theApp.View.IsShowModelDialog = true;
					D3DApp.theApp.Cursor = System.Windows.Forms.Cursors.Default;
					while (returnVal == 0) 
					{
						D3DApp.GoEvents();
						returnVal = fileSelectorPane.SelectorResultValue;
						System.Threading.Thread.Sleep(0);
					}
					if (returnVal != 3)
						D3DApp.theApp.View.FireTransPaneButtonEvents ("toolbar.back");
					D3DApp.theApp.View.IsShowModelDialog = false;
				}
			}
			catch(Exception)
			{
			}
			return returnVal;
		}

		private IntPtr _hwndParent;

		/// <summary>
		/// Markup file name passed to SetActivePanePlugin to activate the selector pane.
		/// </summary>
		private const string FileSelector_Xml = "FileSelector.xml";
	}
	#endregion Windows File Selector

}
