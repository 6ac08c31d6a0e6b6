/*
 * Browses the file system as a thumbnail list. Setting CurrentPath checks the folder, rebuilds the
 * directory and file lists, and turns them into child buttons in Refresh. Refresh then starts a
 * DrawThumbThread that fills in thumbnails from a ThumbCache. The pseudo-root "My Computer" is not
 * a real directory; it lists the desktop, the SpecialFolders entries and the drives. Extension
 * patterns in mFilters choose which files appear, and optional filter, named-type and DVD
 * callbacks let the host drop or classify items. Selection is kept both as buttons in
 * SelectItemlist and as path strings in selectstring, and the select, delete and rename helpers
 * update both.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Drawing;
using System.IO;
using System.Text;
using System.Xml;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;


using CommonUIManaged.Engine;
using CommonUIManaged.Utility;

namespace CommonUIManaged.UIObjects
{
	public class FileBrowser : ListBoxWS
	{
		/// <summary>
		/// When false, Refresh creates no folder buttons, and SortAction skips the folder range.
		/// </summary>
		protected bool									b_NeedFolder = true;
		protected bool									b_NeedFile = true;
		/// <summary>
		/// Refresh recomputes this from IsNeedUpWard, so setting it only lasts until the next
		/// rebuild. It decides whether slot 0 holds the parent-folder button, which shifts every
		/// later index used by sorting.
		/// </summary>
		protected bool									b_NeedUpWard = true;
		protected string								m_currentpath;
		/// <summary>
		/// The default top is the pseudo-root, so the parent button is hidden only while "My
		/// Computer" itself is listed.
		/// </summary>
		protected string								m_toppath = "My Computer";
		/// <summary>
		/// Set to "My Computer" whenever the pseudo-root is listed. OnItemClicked falls back to it
		/// when the current folder has no parent, such as a drive root. It stays null until the
		/// pseudo-root has been listed once.
		/// </summary>
		protected string								m_specialPath;
		/// <summary>
		/// Holds the DirectoryInfo entries for the current folder, rebuilt by
		/// GenerateDirectoryList. DVD folders stay in this list even though they get their own
		/// buttons.
		/// </summary>
		protected ArrayList								m_nDirctoryList;
		protected ArrayList								m_nFileList;
		/// <summary>
		/// Holds the buttons in display order, and this same list is handed to each
		/// DrawThumbThread. SortForFile rewrites a span of it so the thread follows the sorted
		/// order.
		/// </summary>
		protected ArrayList								m_ButtonList;
		/// <summary>
		/// Wildcard patterns such as "*.jpg". The single entry "*.*" means every file, and a
		/// non-empty collection is needed by GetSupportExt.
		/// </summary>
		protected StringCollection						mFilters = new StringCollection();
		/// <summary>
		/// Separator between patterns in the resource strings; the constructor reads it from
		/// resources and falls back to a backslash.
		/// </summary>
		protected string								m_strDelimiter;

		private const int CSIDL_COMMON_MUSIC = 53;
		private const int CSIDL_COMMON_PICTURES = 54;
		private const int CSIDL_COMMON_VIDEO = 55;

		/// <summary>
		/// A public delegate field rather than an event, invoked after every successful path change
		/// with null arguments.
		/// </summary>
		public EventHandler CurrentPathChanged;
		public delegate void NoDirectoryExistHandler(string name);
		/// <summary>
		/// Raised by InValidPath with the missing path each time a requested folder does not exist.
		/// </summary>
		public event NoDirectoryExistHandler NoDirectoryExist =null;
		public delegate bool FiltDVDHandler(DirectoryInfo dir);
		/// <summary>
		/// Folders for which this returns true get a "dvd.button", placed after all ordinary folder
		/// buttons.
		/// </summary>
		public event FiltDVDHandler IsDVDFolder=null;

		/// <summary>
		/// When null, every non-hidden item passes; otherwise ProcessFileItem and
		/// ProcessDirectoryItem decide what gets listed.
		/// </summary>
		protected  IFileBrowserEnumItemsFilter _enumfilter=null;
		/// <summary>
		/// When set, it assigns NamedFileType to each folder and file button as Refresh creates it.
		/// </summary>
		protected IFileNamedTypeSupported _namedType_processor=null;
		public IFileBrowserEnumItemsFilter EnumItemFilter
		{
			set
			{
				_enumfilter=value;
			}
		}
		public IFileNamedTypeSupported NamedTypeProcessor
		{
			set
			{
				_namedType_processor=value;
			}
		}
		/// <summary>
		/// A filter that accepts every file and every directory.
		/// </summary>
		protected class DefFileBrowserEnumItemsFilter : IFileBrowserEnumItemsFilter
		{
			private FileBrowser _container;
			public bool ProcessFileItem(FileInfo f)
			{
				return true;
			}
			public bool ProcessDirectoryItem(DirectoryInfo d)
			{
				return true;
			}
			public DefFileBrowserEnumItemsFilter(FileBrowser container)
			{
				_container=container;
			}
		}

		FILE_TYPE_SUPPORTED m_type = FILE_TYPE_SUPPORTED.ALL;
		/// <summary>
		/// Sets the type without touching mFilters, unlike the Type setter.
		/// </summary>
		public FILE_TYPE_SUPPORTED TypeOnly
		{
			set
			{
				m_type = value;
			}
		}

		public FILE_TYPE_SUPPORTED Type
		{
			get
			{
				return m_type;
			}
			// Setting IMAGE, VIDEO or MUSIC replaces all filters with the extension list read from
			// the matching resource string. Any other value keeps the current filters.
			set
			{
				m_type = value;
				//add custom supported extension here
				switch (m_type)
				{
					case FILE_TYPE_SUPPORTED.IMAGE:
						RemoveSupportExt();
						AddSupportedExt("picture.files.extensions");
						break;
					case FILE_TYPE_SUPPORTED.VIDEO:
						RemoveSupportExt();
						AddSupportedExt("video.files.extensions");
						break;
					case FILE_TYPE_SUPPORTED.MUSIC:
						RemoveSupportExt();
						AddSupportedExt("music.files.extensions");
						break;
				}
			}
		}

		public bool NeedFolder
		{
			get
			{
				return b_NeedFolder;
			}
			set
			{
				b_NeedFolder = value;
			}
		}
		
		public bool NeedFile
		{
			get
			{
				return b_NeedFile;
			}
			set
			{
				b_NeedFile = value;
			}
		}

		public bool NeedUpWard
		{
			get
			{
				return b_NeedUpWard;
			}
			set
			{
				b_NeedUpWard = value;
			}
		}

		public virtual string CurrentPath
		{
			// Empty or null values are ignored. So is a real path that does not exist, which
			// InValidPath also reports through NoDirectoryExist. Setting the same path again still
			// rebuilds when the parent-button state would change, for example after TopPath moved.
			set
			{
				if (value == null || value == "")
					return;
				if (!value.Equals("My Computer") && InValidPath( value ))
					return;
				if (m_currentpath == value && IsNeedUpWard() == b_NeedUpWard)
					return;
				string oldpath = m_currentpath;
				try
				{
					if (m_execObject != null )
					{
						// The old thumbnail thread is stopped before the lists are rebuilt,
						// because it works on the button list that Refresh is about to clear.
						m_execObject.Terminate();
					}

					if( m_currentpath != value )
					{
						// The desktop path shares the "My Computer" cache. Any other new folder
						// gets a cache of its own, and re-setting the same path keeps the existing
						// cache.
						string desktop = System.Environment.GetFolderPath( System.Environment.SpecialFolder.Desktop );
						if ( value == desktop )
						{
							cache.CreateCache( "My Computer" );
						}
						else
							cache.CreateCache( value );
					}

					m_currentpath = value;

					FileBrowserPane pane = this.UIParent as FileBrowserPane;
					if( pane != null )
					{
						pane.CurrentPath = m_currentpath;
					}
					GenerateDirectoryList();
					GenerateFileList();


					Refresh();
					// After a rebuild the first item is selected, which is the parent button
					// whenever one exists.
					SelectedIndex = 0;
					SetFocus();

					if (CurrentPathChanged != null)
					{
						CurrentPathChanged(this, null);
					}

					//Folder History
					if (m_FolderHistory != null)
					{
						// Going to the entry just before the last one counts as a step back. For
						// history [A,B], moving to A calls Remove with B, giving [A]. Moving to C
						// instead gives [A,B,C].
						if( m_FolderHistory.Count >= 2 )
						{
							string former_str = m_FolderHistory[(m_FolderHistory.Count - 2)] as string;
							if (former_str == m_currentpath)
							{
								string last_str = m_FolderHistory[(m_FolderHistory.Count - 1)] as string;
								m_FolderHistory.Remove(last_str);
							}
							else
							{
								m_FolderHistory.Add( m_currentpath );
							}
						}
						else
						{
							m_FolderHistory.Add( m_currentpath );
						}
					}
				}
				catch( Exception ex )
				{
					// If a step throws, the error is shown and the path field is restored. The
					// lists and buttons keep whatever state they reached.
					ErrorMessageBox.ShowError( ex );
					m_currentpath = oldpath;
				}
			}
			get
			{
				return m_currentpath;
			}
		}

		/// <summary>
		/// Changing it takes effect at the next rebuild, when IsNeedUpWard compares against it.
		/// </summary>
		public string TopPath
		{
			get
			{
				return m_toppath;
			}
			set
			{
				if (m_toppath != value)
				{
					m_toppath = value;
				}
			}
		}

		/// <summary>
		/// Returns the ascending flag last stored by SortAction or SetSortOption.
		/// </summary>
		public bool GetOrder
		{
			get
			{
				return b_SortAscending;
			}
		}

		#region DRAW THUMB TASK

		/// <summary>
		/// The thumbnail worker. Refresh replaces it on each rebuild, and the resize, resource and
		/// Destroy handlers stop or restart it.
		/// </summary>
		protected DrawThumbThread	 m_execObject;

		#endregion

		#region CACHE

		/// <summary>
		/// Thumbnail cache keyed by full file path. GetBtnResource reads it, and path changes
		/// re-create it through CreateCache.
		/// </summary>
		public ThumbCache cache;

		#endregion

		#region FOLDER HISTORY
				
		/// <summary>
		/// Stack-like list of visited paths maintained by the CurrentPath setter.
		/// </summary>
		public ArrayList	m_FolderHistory;
	
		#endregion

		
		public int FileCount
		{
			get
			{
				return m_nFileList.Count;
			}
		}

		/// <summary>
		/// Joins every pattern with the delimiter. With patterns "*.jpg" and "*.png" and delimiter
		/// d, the result is "*.jpg" d "*.png". Element 0 is read first, so at least one pattern is
		/// expected.
		/// </summary>
		public string GetSupportExt()
		{
			string ext = mFilters[0];
			string exts = ext;
			for (int i = 1; i < mFilters.Count; i++)
			{
				exts += m_strDelimiter;
				ext = mFilters[i];
				exts += ext;
			}
			return exts;
		}
		
		public void AddSupportedExt(string stringID)
		{
			// A missing resource string leaves the filters unchanged.
			string extension = ResourceManager.theResourceManager.GetString(Assembly, stringID);
			if (extension == null)
				return;
			// Passing the string's length as the split count means the count never limits how many
			// pieces come out.
			AddSupportedExt(extension, extension.Length);
		}

		public void AddSupportedExt(string extension, int numb)
		{
			char[] split = m_strDelimiter.ToCharArray();
			string [] list = null;
			// Empty pieces from doubled or trailing delimiters are skipped below, and AddOneExt
			// drops duplicates. Adding "*.jpg" twice therefore keeps one entry.
			list = extension.Split(split, numb);
			for (int i = 0; i < list.Length; i++)
			{
				if (list[i].Length > 0) {
					AddOneExt( list[i] );
				}
			}
		}

		/// <summary>
		/// Returns false when the pattern is already present, so mFilters never holds duplicates.
		/// </summary>
		private bool AddOneExt( string ext)
		{
				if (mFilters.Contains(ext))
				{
					return false;
				}
				else
				{
					mFilters.Add( ext );
				}
			return true;
		}

		public void DeleteSupportExt(string extension, int numb)
		{
			char[] split = m_strDelimiter.ToCharArray();
			string [] list = null;
			// Unlike the add path, empty pieces are passed on, and DeleteOneExt simply returns
			// false for any pattern it does not hold.
			list = extension.Split(split, numb);
			for (int i = 0; i < list.Length; i++)
			{
				DeleteOneExt(list[i]);
			}
		}

		private bool DeleteOneExt( string ext)
		{
			if (mFilters.Contains(ext))
			{
				mFilters.Remove( ext );
				return true;
			}
			return false;
		}

		public void RemoveSupportExt()
		{
			mFilters.Clear();
		}

		/// <summary>
		/// Adds a folder without checking that it exists. GenerateDirectoryList clears the list, so
		/// the entry lasts only until the next path change or Redraw.
		/// </summary>
		public void AddFolder(string folder)
		{
			DirectoryInfo dirInfo = new DirectoryInfo(folder);
			m_nDirctoryList.Add( dirInfo );
		}
		private void AddFolders(StringCollection folders)
		{
			foreach (string folder in folders)
			{
				DirectoryInfo dirInfo = new DirectoryInfo(folder);
				m_nDirctoryList.Add( dirInfo );
			}
		}

		/// <summary>
		/// Rebuilds the directory list for m_currentpath. It must run before Refresh, which builds
		/// the buttons from this list.
		/// </summary>
		private void GenerateDirectoryList()
		{
			m_nDirctoryList.Clear();
	
			if( m_currentpath == "My Computer" )
			{
				// The pseudo-root lists, in order: the desktop, SpecialFolders, fixed drives,
				// available CD drives, network drives, then camera drives.
				string s = System.Environment.GetFolderPath(  System.Environment.SpecialFolder.Desktop );
				m_nDirctoryList.Add( new DirectoryInfo(s) );
				AddFolders( SpecialFolders );
				DriverInfo driver = new DriverInfo();
				AddFolders( driver.GetAllFixedDrivers() );
				AddFolders( driver.GetAllAvailableCDDrivers() );
				AddFolders( driver.GetAllNetworkDrives() );
				AddFolders(driver.GetDigitalCamara());
				m_specialPath = m_currentpath;
			}
			else
			{
				DirectoryInfo dirInfo = new DirectoryInfo(m_currentpath);
				// A folder that has vanished yields an empty list rather than an exception.
				if (!dirInfo.Exists)
				{
					return;
				}

				DirectoryInfo[] dirInfoList = dirInfo.GetDirectories();
				foreach (DirectoryInfo dir in dirInfoList)
				{
					// Hidden folders are never listed.
					FileAttributes att = dir.Attributes & FileAttributes.Hidden;
					if (att.Equals(FileAttributes.Hidden))
						continue;

					//skip mytv's history folders
					string dirname="";
					// Folders ending in "_ses" are skipped only when they lie under the user's
					// pictures folder or under the personal-documents subfolder named by the
					// "myvideos.home.default" resource.
					dirname=ResourceManager.theResourceManager.GetString(Assembly, "myvideos.home.default");
					string dirname1 = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyPictures);
					string dirname2 = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal)+"\\"+dirname;

					string dirname3=dir.FullName;
					if(dirname3.StartsWith(dirname1) || dirname3.StartsWith(dirname2))
					{
						string dirname4=dir.Name;

						if(dirname4.EndsWith("_ses"))
							continue;
					}

					if ( _enumfilter == null || _enumfilter != null && _enumfilter.ProcessDirectoryItem( dir ) )
					{
						m_nDirctoryList.Add( dir );
					}
				}
			}
		}

		/// <summary>
		/// Files are listed only for real folders; the pseudo-root shows drives and folders alone.
		/// </summary>
		private void GenerateFileList()
		{
			m_nFileList.Clear();

			if( m_currentpath == "My Computer" )
				return;
			
			DirectoryInfo dirInfo = new DirectoryInfo(m_currentpath);
			if (!dirInfo.Exists)
			{
				return;
			}

			// With "*.*", every non-hidden file passes the optional filter, and the other patterns
			// are ignored.
			if( mFilters.Contains( "*.*" ) )
			{
				FileInfo[] fileInfoList = dirInfo.GetFiles();
				foreach (FileInfo fileInfo in fileInfoList)
				{
					FileAttributes att = fileInfo.Attributes & FileAttributes.Hidden;
					if (att.Equals(FileAttributes.Hidden))
						continue;
	
					if ( _enumfilter == null || _enumfilter != null && _enumfilter.ProcessFileItem( fileInfo ) )
					{
						m_nFileList.Add( fileInfo );
					}
				}
				return;
			}

			// Files are grouped by pattern order: all matches of the first pattern come first,
			// then those of the next, and so on.
			foreach( string ext in mFilters )
			{
				FileInfo[] fileInfoList = dirInfo.GetFiles(ext);

				foreach (FileInfo fileInfo in fileInfoList)
				{
					FileAttributes att = fileInfo.Attributes & FileAttributes.Hidden;
					if (att.Equals(FileAttributes.Hidden))
						continue;

					// GetFiles with a three-letter pattern can also return longer extensions; for
					// example "*.xls" matches "book.xlsx". Comparing the file's Extension
					// case-insensitively with the pattern minus its leading "*" (".xls") keeps
					// exact matches only.
					if( 0 == String.Compare( fileInfo.Extension, ext.Substring(1),true ) )
					{
						if ( _enumfilter == null || _enumfilter != null && _enumfilter.ProcessFileItem( fileInfo ) )
						{
							m_nFileList.Add( fileInfo );
						}
					}
				}
			}
		}

		/// <summary>
		/// The parent button appears everywhere except at TopPath.
		/// </summary>
		protected virtual bool IsNeedUpWard()
		{
			return m_currentpath != m_toppath;
		}

		private bool NeedSpecialDesc()
		{
			return m_currentpath == "My Computer";
		}

		/// <summary>
		/// On the pseudo-root, drive buttons are renamed to their drive name, or to a localized
		/// kind label if the name is empty, followed by the original name.
		/// </summary>
		protected virtual void AddSpecialDesc(ThumbButton button)
		{
			string name = button.Name;
			DriverInfo.DriveType type = DriverInfo.GetType(name);
			string desc = "";
			string driveName = DriverInfo.GetDriveName(name);
			switch (type)
			{
				case DriverInfo.DriveType.REMOVABLE_DISK:
					desc = ResourceManager.theResourceManager.GetString(Assembly, "button.view.removable.drive");
					break;
				case DriverInfo.DriveType.NETWORK_DISC:
					desc = ResourceManager.theResourceManager.GetString(Assembly, "button.view.network.drive");
					break;
				case DriverInfo.DriveType.LOCAL_DISK:
					desc = ResourceManager.theResourceManager.GetString(Assembly, "button.view.local.drive");
					break;
				case DriverInfo.DriveType.CD_DRIVE:
					desc = ResourceManager.theResourceManager.GetString(Assembly, "button.view.cdrom.drive");
					break;
				default:
					// Non-drive entries are looked up in SpecialFolders. SpecialFolderDescs must
					// be parallel to it, so entry i of each describes the same folder; folders not
					// found keep their name.
					string fullName = button.DirectoryInfo.FullName;
					int index = SpecialFolders.IndexOf(fullName);
					if (index >= 0)
					{
						button.Name = SpecialFolderDescs[index];
					}
					return;
			}
			button.Name = (driveName == "" ? desc : driveName) + " " + name;
		}

		/// <summary>
		/// Picks the button template from the drive type. Anything that is not a drive becomes a
		/// content folder button that receives this browser's filter collection.
		/// </summary>
		private ThumbButton CreateSpecialButton(string dirName)
		{
			DriverInfo.DriveType type = DriverInfo.GetType(dirName);
			switch (type)
			{
				case DriverInfo.DriveType.REMOVABLE_DISK:
					return CreateChild( "removable.disk.button" ) as ThumbButton;
				case DriverInfo.DriveType.NETWORK_DISC:
					return CreateChild( "network.button" ) as ThumbButton;
				case DriverInfo.DriveType.LOCAL_DISK:
					return CreateChild( "local.disk.button" ) as ThumbButton;
				case DriverInfo.DriveType.CD_DRIVE:
					return CreateChild( "cd.button" ) as ThumbButton;
				default:
					ContentFolderButton folder = CreateChild( "folder.button" ) as ContentFolderButton;
					folder.Filters = this.mFilters;
					return folder;
			}
		}

		/// <summary>
		/// Several names alias the same three values, so None, Null, ByName, Name, ByDate, Time and
		/// the rest compare equal in pairs of meaning.
		/// </summary>
		public enum SortType 
		{
			None,
			ByName,
			ByDate,
			Null = None,
			Name = ByName, DISPLAYNAME = ByName, SortName = ByName, Ascend = ByName,
			Time = ByDate, INDATE = ByDate, SortTime = ByDate
		}

		///////////////////////////////////////////////////////////////
		public SortType sort_type = SortType.None;
		public bool b_SortAscending = true;

		/// <summary>
		/// Sorts the folder buttons, starting at index 1 when slot 0 holds the parent button. The
		/// count covers all directory entries, including DVD ones.
		/// </summary>
		protected virtual void SortForFolder( SortType type, bool b_Ascending )
		{
			int begin = 0;
			if( NeedUpWard )
				begin = 1;
			SortThumb( type, begin, m_nDirctoryList.Count, b_Ascending );
		}

		protected virtual void SortForFile( SortType type, bool b_Ascending )
		{
			// File buttons start after the parent button and all folder buttons. With a parent
			// button, 3 folders and 5 files, begin is 4 and the range is 4 to 8.
			int begin = 0;
			if( NeedUpWard )
				begin ++;
			if( NeedFolder )
				begin += m_nDirctoryList.Count;
			SortThumb( type, begin, m_nFileList.Count, b_Ascending );

			// Rebuilds that span of m_ButtonList from the items now at the same positions, so the
			// list given to the thumbnail thread matches the sorted display order.
			m_ButtonList.RemoveRange( begin, m_nFileList.Count );
			UIObject[]	tempFolderButton = new UIObject[m_nFileList.Count];
			for( int i = begin; i < begin+m_nFileList.Count; i++ )
			{
				tempFolderButton[i-begin] = this[i];
			}
			m_ButtonList.InsertRange( begin, tempFolderButton );
		}

		protected void SortThumb( SortType type, int begin, int count, bool b_Ascending )
		{
			// SortType.None and any other value leave the order untouched.
			IComparer comparer;
			switch( type )
			{
				case SortType.ByName:
					comparer = new NameComparerClass();
					Sort( comparer, begin, count, b_Ascending );
					break;
				case SortType.ByDate:
					comparer = new DateComparerClass();
					Sort( comparer, begin, count, b_Ascending );
					break;
			}
		}
		
		/// <summary>
		/// Folders and files are sorted as separate ranges, so folders stay ahead of files whatever
		/// the key.
		/// </summary>
		public void SortAction( SortType type, bool b_Ascending )
		{
			sort_type = type;
			b_SortAscending = b_Ascending;

			if(NeedFolder == true)
				this.SortForFolder( type, b_Ascending );

			if(NeedFile == true)
			this.SortForFile( type, b_Ascending );
		}
		///////////////////////////////////////////////////////////////

		public StringCollection SpecialFolders = new StringCollection();
		public StringCollection SpecialFolderDescs = new StringCollection();

		public FileBrowser( UIObject parent, XmlNode node, int iAssembly)
			: base( parent, node, iAssembly)
		{
			if (m_nDirctoryList == null)
				m_nDirctoryList = new ArrayList();

			if (m_nFileList == null)
				m_nFileList = new ArrayList();
				
			if (m_ButtonList == null)
				m_ButtonList = new ArrayList();

			if( cache == null )
				cache = new ThumbCache();


			// A missing "extension.delimiter" resource falls back to a single backslash.
			m_strDelimiter = ResourceManager.theResourceManager.GetString(Assembly, "extension.delimiter");
			if( m_strDelimiter == null )
				m_strDelimiter = "\\";

			if( m_FolderHistory == null )
				 m_FolderHistory = new ArrayList();

			// Clicks on parent and "direct" buttons are turned into navigation by OnItemClicked.
			ItemClicked += new EventHandler( OnItemClicked );
		}

		/// <summary>
		/// True performs a full Redraw, which also starts thumbnail drawing. False rebuilds the
		/// lists and buttons through Refresh(false) without starting the thread.
		/// </summary>
		public void Redraw(bool bShow)
		{
			if (bShow == true)
				this.Redraw();
			else
			{
				if (m_currentpath != "My Computer" && InValidPath(m_currentpath))return;
				GenerateDirectoryList();
				GenerateFileList();
				Refresh(false);
			}
		}

		public void SetSortOption( SortType type, bool b_Ascending )
		{
			sort_type = type;
			b_SortAscending = b_Ascending;
		}

		private void ResetSortOption()
		{
			sort_type = SortType.None;
			b_SortAscending = true;
		}

		public void Redraw()
		{
			if (m_currentpath != "My Computer" && InValidPath(m_currentpath))return;
			GenerateDirectoryList();
			GenerateFileList();
			Refresh();
		}

		/// <summary>
		/// A browser that never received a filter lists every file, since "*.*" is added as one
		/// pattern. The app resize events are hooked here and unhooked in Destroy.
		/// </summary>
		public override void Loaded ()
		{
			if (mFilters.Count == 0)
			{
				AddSupportedExt("*.*", 1);
			}

			D3DApp.theApp.OnSizeChangeBegin += new EventHandler( OnAppSizeChangeBegin );
			D3DApp.theApp.OnSizeChangeEnd += new EventHandler( OnAppSizeChangEnd );

			base.Loaded ();

			m_nTipsGenerator = new FileBrowserTips();
		}

		public void StopDrawThumb()
		{
			if (m_execObject != null)
			{
				m_execObject.Abort();
			}
		}

		public void StartDrawThumb()
		{
			if (m_execObject != null)
			{
				m_execObject.Start();
			}
			
		}

		public override void AttemptRecovery()
		{
			Refresh();
		}

		/// <summary>
		/// False builds the buttons only; true replaces the thumbnail thread for the current
		/// buttons. Refresh() does both at once. Unlike Refresh(), this version skips the folder
		/// and file loops when their lists are empty.
		/// </summary>
		public virtual void Refresh( bool bShow )
		{
			if (bShow == false)
			{
				Clear();
				m_ButtonList.Clear();

				PreRefresh();

				ThumbButton button = null;
				// Button order is fixed here: parent, ordinary folders, DVD folders, then files.
				// SortForFolder and SortForFile compute their ranges from this layout.
				b_NeedUpWard = IsNeedUpWard();
				if (b_NeedUpWard)
				{
					button = CreateChild( "parentfolder.button" ) as ThumbButton;
					button.Type = "parent";
					m_ButtonList.Add(button);
				}


				if( b_NeedFolder && (m_nDirctoryList.Count!=0))
				{
					ArrayList dvds=new ArrayList();
					foreach (DirectoryInfo dir in m_nDirctoryList)
					{
						if(IsDVDFolder!=null && IsDVDFolder(dir))//if this folder is isoimage(dvd content),add it into another button list
							dvds.Add(dir);
						else//other folders,add them into filebrowser
						{
							if (NeedSpecialDesc() == true)
								button = CreateSpecialButton(dir.Name);
							else
							{
								button = CreateChild( "folder.button" ) as ThumbButton;
								ContentFolderButton folder = button as ContentFolderButton;
								folder.Filters = this.mFilters;
							}
							if (button != null) button.DirectoryInfo = dir;
							if (NeedSpecialDesc() == true)
								AddSpecialDesc(button);

							if( _namedType_processor!= null )
							{
								button.NamedFileType = (FILE_TYPE_SUPPORTED)(_namedType_processor.ProcessDirectoryNamedType( button ));
							}


							m_ButtonList.Add(button);
						}
					}
					foreach (DirectoryInfo dvd in dvds)
					{
						button = CreateChild( "dvd.button" ) as ThumbButton;		
						if(button!=null)
						{
							button.DirectoryInfo = dvd;
							button.Type = "DVD";
							m_ButtonList.Add(button);
						}

					}
				}

				if( b_NeedFile  && m_nFileList.Count!=0)
				{
					foreach (FileInfo file in m_nFileList)
					{
						button = CreateChild( "thumb.button" ) as ThumbButton;
						if (button != null)	button.FileInfo = file;
						UIObject bt = button as UIObject;
						SetItemSelectState(bt);
						if( _namedType_processor!= null )
						{
							button.NamedFileType = (FILE_TYPE_SUPPORTED)(_namedType_processor.ProcessFileNamedType( button ));
						}

						m_ButtonList.Add(button);
					}
				}

				CreateScrbar("List.scrollbar");
			}
			else//Refresh the children when visible true
			{
				// The previous worker is terminated before a new one is built on the same button
				// list.
				if (m_execObject != null)
				{
					m_execObject.Terminate();	
				}

				m_execObject = new DrawThumbThread(m_ButtonList, Assembly, cache, Type);

				// Creates a cache only when none has been set up yet, and never for the desktop
				// path.
				if( cache.CurrentPath == null )
				{
					
					string desktop = System.Environment.GetFolderPath( System.Environment.SpecialFolder.Desktop );
					if ( m_currentpath != desktop )
					{
						cache.CreateCache( m_currentpath );
					}
				}
				m_execObject.CachePath = m_currentpath;

				m_execObject.Start();
			}
		}

		/// <summary>
		/// Rebuilds every button from the current lists, then restarts the thumbnail thread on the
		/// new button list. It does not re-read the disk; callers regenerate the lists first when
		/// the folder may have changed.
		/// </summary>
		public virtual void Refresh()
		{
			Clear();
			m_ButtonList.Clear();

			PreRefresh();

			ThumbButton button = null;
			b_NeedUpWard = IsNeedUpWard();
			if (b_NeedUpWard)
			{
				button = CreateChild( "parentfolder.button" ) as ThumbButton;
				button.Type = "parent";
				m_ButtonList.Add(button);
			}


			if( b_NeedFolder )
			{
				ArrayList dvds=new ArrayList();
				foreach (DirectoryInfo dir in m_nDirctoryList)
				{
					if(IsDVDFolder!=null && IsDVDFolder(dir))//if this folder is isoimage(dvd content),add it into another button list
						dvds.Add(dir);
					else//other folders,add them into filebrowser
					{
						if (NeedSpecialDesc() == true)
							button = CreateSpecialButton(dir.Name);
						else
						{
							button = CreateChild( "folder.button" ) as ThumbButton;
							ContentFolderButton folder = button as ContentFolderButton;
							folder.Filters = this.mFilters;
						}
						if (button != null) button.DirectoryInfo = dir;
						if (NeedSpecialDesc() == true)
							AddSpecialDesc(button);

						if( _namedType_processor!= null )
						{
							button.NamedFileType = (FILE_TYPE_SUPPORTED)(_namedType_processor.ProcessDirectoryNamedType( button ));
						}


						m_ButtonList.Add(button);
					}
				}
				foreach (DirectoryInfo dvd in dvds)
				{
					button = CreateChild( "dvd.button" ) as ThumbButton;		
					if(button!=null)
					{
						button.DirectoryInfo = dvd;
						button.Type = "DVD";
						m_ButtonList.Add(button);
					}

				}
			}

			if( b_NeedFile)
			{
				foreach (FileInfo file in m_nFileList)
				{
					button = CreateChild( "thumb.button" ) as ThumbButton;
					if (button != null)	button.FileInfo = file;
					UIObject bt = button as UIObject;
					SetItemSelectState(bt);
					if( _namedType_processor!= null )
					{
						button.NamedFileType = (FILE_TYPE_SUPPORTED)(_namedType_processor.ProcessFileNamedType( button ));
					}

					m_ButtonList.Add(button);
				}
			}

			CreateScrbar("List.scrollbar");

			if (m_execObject != null)
			{
				m_execObject.Terminate();
			}

			m_execObject = new DrawThumbThread(m_ButtonList, Assembly, cache, Type);

			m_execObject.CachePath = m_currentpath;
			
			m_execObject.Start();
		}

		protected virtual void PreRefresh()
		{
		}

		#region Event handler

		/// <summary>
		/// Thumbnail drawing pauses while the application window resizes and resumes afterwards,
		/// but only for a visible browser.
		/// </summary>
		private void OnAppSizeChangeBegin( object sender, EventArgs e )
		{
			if (Visible)
			{
				StopDrawThumb();
			}
		}

		private void OnAppSizeChangEnd( object sender, EventArgs e )
		{
			if (Visible)
			{
				StartDrawThumb();
			}
		}

		/// <summary>
		/// Static, so one read position for GetFirstSelectedFile and GetNextSelectedFile is shared
		/// by every FileBrowser.
		/// </summary>
		static int nGetSel_Index = -1;
		protected virtual void OnItemClicked(object sender, EventArgs e)
		{
			ThumbButton btn = sender as ThumbButton;
			if( btn == null )
				return;

			// Ignores clicks from buttons that are not part of the current listing.
			if( !m_ButtonList.Contains( btn ) )
				return;
			
			if( btn.Type == "parent" )
			{
				// The back action is created before the path changes, so it records the folder
				// being left.
				BackManager.theBackManager.Add( new FileBackAction( this ) );
				DirectoryInfo dir = new DirectoryInfo(m_currentpath);
				// At a root such as "C:\" there is no parent, so navigation goes to m_specialPath.
				// If that is still null, the CurrentPath setter ignores it.
				if( dir.Parent != null )
					CurrentPath = dir.Parent.FullName;
				else
					CurrentPath = m_specialPath;
			}

			if( btn.Type == "direct" )
			{
				BackManager.theBackManager.Add( new FileBackAction( this ) );
				CurrentPath = btn.DirectoryInfo.FullName;
			}
		}
		#endregion

		/// <summary>
		/// Undo entry for one navigation: it remembers the path current when it was created and
		/// restores it when the back manager runs it.
		/// </summary>
		private class FileBackAction : BackAction
		{
			private string mOldPath;
			private FileBrowser mFile;

			public FileBackAction( FileBrowser file )
			{
				mFile = file;
				mOldPath = mFile.CurrentPath;
			}

			public bool ExecuteBack()
			{
				// Does nothing while the back manager is jumping home, but still reports success.
				if( !BackManager.theBackManager.IsJumpToHome )
					mFile.CurrentPath = mOldPath;
				return true;
			}
			/// <summary>
			/// Without bForceShow this is a no-op that returns true.
			/// </summary>
			public bool ExecuteBack( bool bForceShow )
			{
				if( bForceShow )
					ExecuteBack();
				return true;
			}

			public void Commit()
			{

			}

			/// <summary>
			/// The remembered path doubles as the action's identifier.
			/// </summary>
			public string ActionID()
			{
				return mOldPath;
			}
		}

		protected override void OnMouseEnter(object sender, EventArgs e)
		{
			FileBrowserPane pane = this.UIParent as FileBrowserPane;
			if( pane != null )
			{
				pane.Mouse_Enter( sender, e );
			}

			base.OnMouseEnter (sender, e);
		}

		/// <summary>
		/// From OS version 5.1 on, queries the shell for the common pictures folder into a
		/// 260-character buffer; earlier versions fall back to the user's pictures folder.
		/// </summary>
		static public string SharedPictures_Path
		{
			get
			{
				System.Version osversion = Environment.OSVersion.Version;
				if (osversion.Major > 5 || (osversion.Major == 5 && osversion.Minor >= 1))
				{
					StringBuilder path = new StringBuilder(260);
					GetSpecialPath.SHGetSpecialFolderPath(IntPtr.Zero, path, CSIDL_COMMON_PICTURES, true);
					string sSAHRED_PICTURES_DIR = path.ToString();
					return sSAHRED_PICTURES_DIR;
				}
				else
				{
					string sSAHRED_PICTURES_DIR = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
					return sSAHRED_PICTURES_DIR;
				}
			}
		}

		/// <summary>
		/// On older versions the fallback is a subfolder of the personal-documents folder named by
		/// the "myvideos.home.default" resource, read with assembly index 0.
		/// </summary>
		static public string SharedVideo_Path
		{
			get
			{
				System.Version osversion = Environment.OSVersion.Version;
				if (osversion.Major > 5 || (osversion.Major == 5 && osversion.Minor >= 1))
				{
					StringBuilder path = new StringBuilder(260);
					GetSpecialPath.SHGetSpecialFolderPath(IntPtr.Zero, path, CSIDL_COMMON_VIDEO, true);
					string sSHARED_VIDEO_DIR = path.ToString();
					return sSHARED_VIDEO_DIR;
				}
				else
				{
					string dirname=ResourceManager.theResourceManager.GetString(0, "myvideos.home.default");
					string sSHARED_VIDEO_DIR = Environment.GetFolderPath(Environment.SpecialFolder.Personal)+"\\"+dirname;
					return sSHARED_VIDEO_DIR;
				}
			}
		}

		/// <summary>
		/// Same version test as the other shared paths, falling back to the user's music folder.
		/// </summary>
		static public string SharedMusic_Path
		{
			get
			{
				System.Version osversion = Environment.OSVersion.Version;
				if (osversion.Major > 5 || (osversion.Major == 5 && osversion.Minor >= 1))
				{
					StringBuilder path = new StringBuilder(260);
					GetSpecialPath.SHGetSpecialFolderPath(IntPtr.Zero, path, CSIDL_COMMON_MUSIC, true);
					string sSAHRED_PICTURES_DIR = path.ToString();
					return sSAHRED_PICTURES_DIR;
				}
				else
				{
					string sSAHRED_PICTURES_DIR = Environment.GetFolderPath(Environment.SpecialFolder.MyMusic);
					return sSAHRED_PICTURES_DIR;
				}
			}
		}

        protected override void OnMouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
			// Tracks the item under the pointer as m_selectedItem and raises enter and leave
			// events when it changes.
			UIObject FirstItemHit = FindElementHit(new Point(e.X, e.Y));
		
			if (FirstItemHit == null)
                return;	

			//
            // If the user is dragging the mouse strip out that
            // is already hot
            //
            if (m_selectedItem != null 
					&& m_bFocus == true )
			{
				// While the hot item holds capture, or the pointer is still over it, moves go only
				// to that item.
				if( m_selectedItem.Capture == true ||
					FirstItemHit == m_selectedItem && m_selectedItem != this )
				{
					RaiseMouseMoveEvent(m_selectedItem, e);
					return;
				}
			}

			if( FirstItemHit != m_selectedItem && m_selectedItem != null && m_bFocus && m_bFocus)
				RaiseMouseLeaveEvent(m_selectedItem, e);

			if ( FirstItemHit != null )
			{
				if ( FirstItemHit.Capture == false  )
				{
					if( FirstItemHit != m_selectedItem)
					{
						EventArgs arg = e;
						// Without focus no enter event is raised and the hot item is not updated.
						if ( m_bFocus == true )
						{
							RaiseMouseEnterEvent( FirstItemHit, arg ); 
							m_selectedItem = FirstItemHit;
						}
					}
				}
			}
		}

	/////////////////////////////////
		public override void ResizeRelative( ResizeEngine scaler )
		{
			base.ResizeRelative( scaler );
		}

		/// <summary>
		/// Returns true when the directory is missing, raising NoDirectoryExist first. Callers
		/// exempt the "My Computer" pseudo-root before calling.
		/// </summary>
		bool InValidPath( string path)
		{
			bool fail = !System.IO.Directory.Exists( path );
			if( fail && NoDirectoryExist != null ) NoDirectoryExist( path );
			return fail;
		}
	
		/// <summary>
		/// Wraps a rendered image in a texture, assigns it to the target surface, then releases
		/// this reference. Any exception is caught and discarded.
		/// </summary>
		private void OnComplete(object sender, EventArgs e)
		{
			try
			{
				RenderThumbArgments args = e as RenderThumbArgments;
				if (args.Image != null)
				{
					DirectUITexture texture = new DirectUITexture(args.Path, args.Image);
					if( args.Surface != null)
					{
						args.Surface.Texture = texture;
						args.Surface.Texture.Release();
					}
				}
			}
			catch(Exception ex)
			{
				string str = ex.Message;
				str = null;
			}
		}

		/// <summary>
		/// For file buttons, fills the "thumb" surface from the cached thumbnail of the file's full
		/// path; files with no cached entry are left as they are.
		/// </summary>
		public override void GetBtnResource(ThumbButton b)
		{
			if( b != null && b.Type == "file" )
			{	
				Bitmap b_surface = b["thumb"] as Bitmap;

				System.Drawing.Bitmap image = this.cache.GetCacheThumb( b.FileInfo.FullName );
				if( image != null )
				{	
					DirectUITexture texture = new DirectUITexture(b.FileInfo.FullName, image);
					b_surface.Texture = texture;
				}
			}

			ContentFolderButton contentbtn = b as ContentFolderButton;
			if( contentbtn != null )
			{
				// ContentFiles and BitmapList are paired by index, so the cached thumbnail of
				// content file j goes to bitmap j.
				ArrayList bitlist = contentbtn.BitmapList;
				StringCollection contntlist = contentbtn.ContentFiles;
				for( int j = 0; j < contntlist.Count; j++ )
				{
					Bitmap folderbt_b = bitlist[j] as Bitmap;
					
					System.Drawing.Bitmap image = this.cache.GetCacheThumb( contntlist[j] );
					
					if( image != null )
					{
						DirectUITexture texture = new DirectUITexture(contntlist[j], image);
						folderbt_b.Texture = texture; 
					}
				}
			}
		}

		#region resource manager
		/// <summary>
		/// Both resource hooks only stop or restart the thumbnail thread; the buttons and lists
		/// stay as they are.
		/// </summary>
		public override void ReleaseAllResource()
		{
			this.StopDrawThumb();
		}

		public override void RecoverResource()
		{
			this.StartDrawThumb();
			}
		#endregion

        /// <summary>
        /// change the First Visible Row status, will change the status of drawthumbnail thread
        /// </summary>
        protected override void FirstVisibleRowChanged(int val)
        {
            // Passes the first visible row to the thumbnail thread as its current position.
            if (m_execObject != null)
            {
                m_execObject.CurrentPos = val;
            }
        }

		/// <summary>
		/// Counts selected buttons, whereas GetSelectedCount counts selected path strings.
		/// </summary>
		public int GetSelectedFileCount()
		{
			if( this.SelectItemlist != null)
			{
				return this.SelectItemlist.Count;
			}
			return 0;
		}

		/// <summary>
		/// Must be called before GetNextSelectedFile, because it resets the shared index to 0. With
		/// three selected buttons, First returns item 0, Next returns items 1 and 2, then null.
		/// </summary>
		public virtual string GetFirstSelectedFile()
		{
			if( this.SelectItemlist == null )
				return null;
			if( SelectItemlist.Count == 0)
				return null;
			nGetSel_Index = 0;
			ThumbButton btn = this.SelectItemlist[nGetSel_Index] as ThumbButton;
			if( btn != null )
			{
				return btn.FileInfo.FullName;
			}
			return null;
		}

		public string GetNextSelectedFile()
		{
			if( this.SelectItemlist == null )
				return null;
			nGetSel_Index++;
			if( nGetSel_Index >= this.SelectItemlist.Count )
				return null;
			ThumbButton btn = this.SelectItemlist[nGetSel_Index] as ThumbButton;
			if( btn != null )
			{
				return btn.FileInfo.FullName;
			}
			return null;
		}

		/// <summary>
		/// Lists exactly the files in selectstring with no folders, keeping the NeedUpWard value
		/// the caller had.
		/// </summary>
		public override void ShowSelectItems()
		{
			bool isNeedUp = NeedUpWard;
			NeedUpWard = false;
			m_nDirctoryList.Clear();
			m_nFileList.Clear();
			for( int i=0; i<selectstring.Count; i++)
			{					
				FileInfo info = new FileInfo( selectstring[i] );
				m_nFileList.Add( info );
			}

			this.Refresh();
			NeedUpWard = isNeedUp;
		}

		/// <summary>
		/// The old selection strings are cleared first; then the caller's collection itself becomes
		/// selectstring, so later changes to it affect this browser.
		/// </summary>
		public void CreateByFileList( StringCollection namelist)
		{
			this.SelectItemlist.Clear();
			m_nDirctoryList.Clear();
			m_nFileList.Clear();
			selectstring.Clear();

			selectstring = namelist;
			for( int i=0; i<selectstring.Count; i++)
			{					
				FileInfo info = new FileInfo( selectstring[i] );
				m_nFileList.Add( info );
			}

			this.Refresh();
		}

		/// <summary>
		/// Lists the given files but leaves the selection empty, and does not keep a reference to
		/// namelist.
		/// </summary>
		public void CreateByFileListEx( StringCollection namelist)
		{
			bool isNeedUp = NeedUpWard;
			this.SelectItemlist.Clear();
			m_nDirctoryList.Clear();
			m_nFileList.Clear();
			selectstring.Clear();
			
			for( int i=0; i<namelist.Count; i++)
			{					
				FileInfo info = new FileInfo( namelist[i] );
				m_nFileList.Add( info );
			}

			this.Refresh();
			NeedUpWard = isNeedUp;
		}

		/// <summary>
		/// Clears the previous collection, then adopts the caller's collection as the selection.
		/// </summary>
		public void Setselectstring( StringCollection namelist )
		{
			this.selectstring.Clear();
			this.selectstring = namelist;
			this.Refresh();
		}

		/// <summary>
		/// Returns a copy, so callers can change it without touching the browser's selection.
		/// </summary>
		public StringCollection Getselectstring()
		{
			StringCollection names = new StringCollection();
			foreach( string name in selectstring)
			{
				names.Add(name);	
			}
			return names;
		}

		public override int GetSelectedCount()
		{
			if (this.selectstring != null)
			{
				return this.selectstring.Count;
			}
			return 0;
		}

		/// <summary>
		/// Removes selected buttons, then deletes every path in selectstring from disk and empties
		/// it. Files selected by path but not shown are deleted as well.
		/// </summary>
		public void DeleteSelecteFiles()
		{
			if( SelectItemlist.Count > 0)
			{
				// Walks the index-keyed children from the highest key down, so shifting the keys
				// above a removed item never disturbs items not yet visited.
				for (int i = m_children.Count - 1; i >= 0; i--)
				{
					UIObject p = m_children[i.ToString()] as UIObject;
					if (p != null && SelectItemlist.Contains( p ) == true)
					{					
						ThumbButton p_thumb = p as ThumbButton;
						if(p_thumb!=null)
							m_nFileList.Remove(p_thumb.FileInfo);
						int index = System.Convert.ToInt32(p.ID);
						p.Dispose();

						ListScr scr = m_children["List.scrollbar"] as ListScr;
						if (scr == null)
						{
							// Each later child moves down one key and takes that key as its ID,
							// and the now-duplicate last key is removed, keeping keys contiguous
							// from "0".
							while (index < m_children.Count - 1)
							{
								UIObject o = this[index + 1];
								Children.Remove(index.ToString());
								Children.Add(index.ToString(), o);
								o.ID = index.ToString();
								index++;
							}
						
							Children.Remove(index.ToString());
						}
						else
						{
							while (index < m_children.Count - 2)
							{
								UIObject o = this[index + 1];
								Children.Remove(index.ToString());
								Children.Add(index.ToString(), o);
								o.ID = index.ToString();
								index++;
							}

							// With a scrollbar, the shift stops one entry earlier, and the
							// scrollbar is removed and re-added under its own key after the
							// buttons.
							UIObject ob = scr;
							Children.Remove(index.ToString());
							Children.Remove("List.scrollbar");
							Children.Add("List.scrollbar", ob);
						}
					}
				}

				this.SelectItemlist.Clear();
			}

			// Layout and scroll range are recomputed once, after all removals.
			RecalcLayout(ResourceManager.theResourceManager.ResizeEngine, -1, false);
			SetScrollInfo();

			//
			// delete file form memory...and from disk
			foreach (string name in selectstring)
			{
				FileInfo file = new FileInfo( name );
				file.Delete();
			}
			this.selectstring.Clear();
		}

		public override void RecalcLayout( CommonUIManaged.Utility.ResizeEngine scaler, int nIndex, bool bForResize )
		{
			base.RecalcLayout( scaler, nIndex, bForResize );
		}
		public override void RecalcLayout( CommonUIManaged.Utility.ResizeEngine scaler, int nIndex, bool bForResize, int begin, int length )
		{
			base.RecalcLayout( scaler, nIndex, bForResize, begin, length );
		}

		public void SelecteAllFilesinFolder()
		{
			this.SelectItemlist.Clear();
			int length = 0;
			// Child keys run from "0" upward, and the scrollbar is one extra child, so it is left
			// out of the count.
			UIObject scrollbar = m_children["List.scrollbar"] as UIObject;
			if( scrollbar == null )
				length = m_children.Count;
			else
				length = m_children.Count - 1;
			for ( int i=0; i<length; i++)
			{
				ThumbButton theObj = m_children[i.ToString()] as ThumbButton;
				if (theObj != null && theObj.b_CanSelected() == true)
				{
					this.SelectItemlist.Add(theObj);
					string selstring = theObj.GetItemSelectString();
					// A select string is added only if missing, so repeated select-all calls do
					// not duplicate entries.
					if( !this.selectstring.Contains( selstring ) )
						this.selectstring.Add( selstring );
					theObj.Selected = true;
				}
			}
			if (ItemSelectChanged != null)
			{
				ItemSelectChanged(this, null);
			}
		}

		/// <summary>
		/// Clears both the selection strings and the flags of the selected buttons, then notifies
		/// listeners once.
		/// </summary>
		public void DeselectAllFilesinFolder()
		{
			foreach (UIObject o in SelectItemlist)
			{
				ThumbButton theObj = o as ThumbButton;
				if ( theObj != null )
				{
					string selstring = theObj.GetItemSelectString();
					if( this.selectstring.Contains( selstring ) )
						this.selectstring.Remove( selstring );
					theObj.Selected = false;
				}
			}
			this.SelectItemlist.Clear();
			if (ItemSelectChanged != null)
			{
				ItemSelectChanged(this, null);
			}
		}

		/// <summary>
		/// Rename file.
		/// </summary>
		/// <param name="oldname">
		/// The old file name(FullName) that will be modifed.
		/// </param>
		/// <param name="newname">
		/// The new file name(FullName) that will be modified to.
		/// </param>
		/// <returns>
		/// Return false if cannot find the file.
		/// </returns>
		public bool RenameFile(string oldname, string newname)
		{
			bool isSuccess = false;
			int length = 0;
			ListScr scrollbar = m_children["List.scrollbar"] as ListScr;
			if (scrollbar == null)
				length = m_children.Count;
			else
				length = m_children.Count - 1;
			for (int i = 0; i < length; i++)
			{
				ThumbButton theObj = m_children[i.ToString()] as ThumbButton;
				
				if (theObj != null && theObj.FileInfo != null && theObj.FileInfo.FullName.Equals(oldname))
				{
					// MoveTo renames the file on disk and points the FileInfo at the new path; any
					// error it throws reaches the caller. Every listed button with the old path is
					// updated.
					theObj.FileInfo.MoveTo(newname);
					theObj.Name = theObj.FileInfo.Name;
                    isSuccess = true;
				}
			}
			// The selection string is updated even when no listed button matched, although the
			// method then returns false.
			if (this.selectstring.Contains(oldname))
			{
				this.selectstring.Remove(oldname);
			    this.selectstring.Add(newname);
			}
            return isSuccess;
		}

		/// <summary>
		/// Returns null when the current folder does not exist or is a root.
		/// </summary>
		public string GetParentPath()
		{
			DirectoryInfo dir = new DirectoryInfo( CurrentPath );
			if( dir.Exists )
			{
				DirectoryInfo parent = dir.Parent;
				if( parent != null )
				{
					return parent.FullName;
				}
			}
			return null;
		}

		/// <summary>
		/// Aborts the thumbnail thread and unhooks the app resize handlers added in Loaded before
		/// the base teardown.
		/// </summary>
		protected override void Destroy()
		{
			if ( m_execObject != null )
			{
				m_execObject.Abort();
			}
			D3DApp.theApp.OnSizeChangeBegin -= new EventHandler( OnAppSizeChangeBegin );
			D3DApp.theApp.OnSizeChangeEnd -= new EventHandler( OnAppSizeChangEnd );
			base.Destroy ();
		}
	}
}
