/*
 * Specializes the file browser as a thumbnail list that counts files and selected files, sorts by
 * name or by date, and reports whether the folder is empty and when a file is missing. Refresh
 * drives the cycle: it redraws or refreshes, recounts through StatInFolder, applies the current
 * sort, refreshes again and then raises FolderChanged. Selection state lives in the base's
 * selectstring and SelectItemlist together with m_nSelectedNumber, and SelectAll, DeselectAll and
 * the item-selection handler keep these in step. A click on a button whose file is not valid
 * raises NoFileExist with the path instead of reaching the base.
 */
namespace  VelmeNix.Controls{

	using System;
	using System.Collections.Specialized;
	using System.IO;
	using System.Collections;
	using System.Xml;

	using CommonUIManaged.Engine;
	using CommonUIManaged.PlugIn;
	using CommonUIManaged.UIObjects;
	using CommonUIManaged;

	public class DMXThumbList : FileBrowser
	{
		protected DMXThumbList.ThumbListSortType m_nSortType;
		public enum ThumbListSortType
		{
			SortNameAscend = 0 ,
			SortDateDescend,
			/// <summary>
			/// Name and DateTime carry the same values as SortNameAscend and SortDateDescend, so
			/// the switch in SortList handles them as well.
			/// </summary>
			Name = SortNameAscend, DateTime = SortDateDescend,
		}
		protected bool m_nFolderEmpty;
		public event NoFileExistHandler NoFileExist;
		public delegate void FolderChangedDelegate(bool Empth);
		public delegate void NoFileExistHandler(string name);

		public bool NeedRedraw
		{
			get
			{
				return b_Redraw;
			}
			set
			{
				b_Redraw = value;
			}
		}
		public bool Needsort
		{
			get
			{
				return m_bNeedSort;
			}
		}
		public ThumbListSortType ThumbSortType
		{
			get
			{
				return m_nSortType;
			}
			set
			{
				// Only a real change marks the list as needing a sort; SortList clears the flag
				// again.
				if (m_nSortType != value)
				{
					m_bNeedSort = true;
				}
				m_nSortType = value;
			}
		}

		public string NumberInFolder
		{
			get
			{
				string str;
				str = ResourceManager.theResourceManager.GetString(Assembly, "title.Of");
				// Fills the resource format with the selected count first and the total second,
				// e.g. 3 selected of 10 files passes "3" and "10". The counts are those left by
				// the last StatInFolder and any later selection changes.
				str = string.Format(str, m_nSelectedNumber.ToString(), m_nTotalNumber.ToString());
				return str;
			}
		}

		public DMXThumbList( UIObject parent,XmlNode node,int iAssembly ) : base( parent, node,iAssembly )
		{
		}
		public override void  Loaded()
		{
			base.Loaded() ;
			ItemSelectChanged += new EventHandler(OnItemSelectedChanged);
		}
		protected void SetFolderChanged()
		{
			// The folder counts as empty when the list holds at most one item, or at most two when
			// NeedUpWard is set.
			int i = 1;
			if (base.NeedUpWard)
			{
				i =2;
			}

			if (base.Count <= i)
			{
				m_nFolderEmpty = true;
			}
			else
			{
				m_nFolderEmpty = false;
			}
			//
			//  tree pane delegate
			//
			if (FolderChanged != null)
			{
				this.FolderChanged(m_nFolderEmpty);
			}
		}
		public void SortList(ThumbListSortType type)
		{
			ThumbListSortType EType = type;
			switch (EType)
			{
				case ThumbListSortType.SortNameAscend:
					base.SortAction(SortType.SortName, true);
					break;

				case ThumbListSortType.SortDateDescend:
					base.SortAction(SortType.SortTime, false);
					break;
			}
			m_bNeedSort = false;
		}
		public override StringCollection GetSelectedStrings()
		{
			StringCollection selectedlist = new StringCollection();
			// Drops any selected path whose file no longer exists on disk, so callers receive only
			// existing files.
			foreach (string str in selectstring)
			{
				if (File.Exists(str))
				{
					selectedlist.Add(str);
				}
			}
			return selectedlist;
		}

		/// <summary>
		/// Show the child area to controlc
		/// </summary>
		public override void Refresh()
		{
			if (b_Redraw)
			{
                b_Redraw = false;
                Redraw(false);
			}
            else
            {
                Refresh(false);
            }
			// Counts are rebuilt before sorting and before the second refresh, and FolderChanged
			// fires last so listeners see the refreshed item count.
			StatInFolder();
			SortList(m_nSortType);
			Refresh(true);
			SetFolderChanged();
		}
		public void SelectAll()
		{
			try
			{
				// The count is taken from the file list up front, not from the loop. Only file
				// buttons whose path is not yet selected are added, so repeated calls add no
				// duplicates.
				m_nSelectedNumber = m_nFileList.Count;
				foreach (DictionaryEntry entry in m_children)
				{
					ThumbButton button = entry.Value as ThumbButton;
					if ((button != null) && button.IsFile)
					{
						if (!selectstring.Contains(button.FileInfo.FullName))
						{
							selectstring.Add(button.FileInfo.FullName);
							SelectItemlist.Add(button);
							button.Selected = true;
						}
					}
				}
			}
			catch (Exception exception)
			{
				throw exception;
			}
		}
		public void DeselectAll()
		{
			try
			{
				// There is nothing to clear when the counter is zero. Otherwise the counter is
				// reset, and each selected file button is removed from both selection lists and
				// unmarked.
				if (m_nSelectedNumber == 0)
					return;
				m_nSelectedNumber = 0;
				foreach (DictionaryEntry entry in m_children)
				{
					ThumbButton button = entry.Value as ThumbButton;
					if ((button != null) && button.IsFile)
					{
						if (selectstring.Contains(button.FileInfo.FullName))
						{
							selectstring.Remove(button.FileInfo.FullName);
							SelectItemlist.Remove(button);
							button.Selected = false;
						}
					}
				}
			}
			catch (Exception exception)
			{
				throw exception;
			}
		}
		protected virtual void OnItemSelectedChanged(object sender, EventArgs e)
		{
			ThumbButton ibtn = base[base.SelectedIndex] as ThumbButton;
			if ((ibtn != null) && ibtn.IsFile)
			{
				// Moves the counter by one, up or down, depending on whether the path at
				// SelectedIndex is in selectstring when the event is handled. Non-file items leave
				// the counter unchanged.
				if (selectstring.Contains(ibtn.FileInfo.FullName))
				{
					m_nSelectedNumber++;
				}
				else
				{
					m_nSelectedNumber--;
				}
			}
		}
		#region Members
		protected int m_nSelectedNumber = 0;
		protected int m_nTotalNumber = 0;

		public FolderChangedDelegate FolderChanged = null;
		protected bool b_Redraw=false;
		protected bool m_bNeedSort = false;
		#endregion

		private void StatInFolder()
		{
			m_nSelectedNumber = 0;
			m_nTotalNumber = 0;
			for (int i = 0; i < base.Count; i++)
			{
				ThumbButton ibtn = base[i] as ThumbButton;
				if ((ibtn != null) && ibtn.IsFile)
				{
					m_nTotalNumber++;
					if (ibtn.Selected)
					{
						m_nSelectedNumber++;
					}
				}
			}
		}

		public StringCollection GetAllThumbInFolder()
		{
			StringCollection list = new StringCollection();
			GetAllThumbInCurrentFolder(CurrentPath, list);
			return list;
		}

		private void GetAllThumbInCurrentFolder(string path, StringCollection list)
		{
			DirectoryInfo curdir = new DirectoryInfo(path);
			string ext = base.GetSupportExt();
			// The supported extensions arrive as one string split on backslashes. A file matches
			// when "*" plus its lowercased extension equals one piece, e.g. photo.JPG gives
			// "*.jpg". The search then recurses into every subdirectory.
			string[] supportType = ext.Split('\\');
			FileInfo[] files = curdir.GetFiles();
			foreach (FileInfo fi in files)
			{
				foreach (string s in supportType)
				{
					if ("*" + fi.Extension.ToLower() == s)
					{
						list.Add(fi.FullName);
						break;
					}
				}
			}

			DirectoryInfo[] dirs = curdir.GetDirectories();
			foreach (DirectoryInfo di in dirs)
			{
				GetAllThumbInCurrentFolder(di.FullName, list);
			}
		}
		protected override void Destroy()
		{
			base.Destroy();
		}

		protected override void OnClick(object sender, EventArgs e)
		{
			ThumbButton button = sender as ThumbButton;
			if (button == null)
			{
				return;
			}

			if (button.IsValid)
			{
				base.OnClick(sender, e);
			}
			else
			{
				// An invalid button's click never reaches the base; listeners get the file's full
				// path instead.
				if (NoFileExist != null)
				{
					this.NoFileExist(button.FileInfo.FullName);
				}
			}
		}
	}
}
