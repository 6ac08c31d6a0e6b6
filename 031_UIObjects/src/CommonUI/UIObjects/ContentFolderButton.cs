/*
 * Builds a preview list for a folder button: up to four files from the button's folder whose
 * extensions match the filter list. Setting Filters marks the list stale, and BitmapList and
 * ContentFiles rebuild it on demand through Update. Both report the same count, so bitmap i pairs
 * with file i.
 */
using System;
using System.Xml;
using System.Collections;
using System.Collections.Specialized;
using System.IO;
using System.Text;
using CommonUIManaged.Engine;
using CommonUIManaged.Utility;
using Microsoft.DirectX.Direct3D;
using Microsoft.DirectX;

namespace CommonUIManaged.UIObjects
{
	/// <summary>
	/// Summary description for ContentFolderButton.
	/// </summary>
	public class ContentFolderButton : ThumbButton
	{
		private StringCollection mFileList = new StringCollection();
		private StringCollection mFilters;
		protected string m_strDelimiter;
		/// <summary>
		/// Starts true so the first read of BitmapList or ContentFiles scans the folder.
		/// </summary>
		private bool mDirty = true;

		public ContentFolderButton(UIObject parent, XmlNode node, int iAssembly)
			:base(parent, node, iAssembly)
		{
			// Separator written after each filter by FilterString; a backslash when the resource
			// lookup gives null.
			m_strDelimiter = ResourceManager.theResourceManager.GetString(Assembly, "extension.delimiter");
			if(m_strDelimiter == null)
				m_strDelimiter = "\\";
		}

		public string FilterString
		{
			get
			{
				// Each filter is lowercased and followed by the delimiter, e.g. {"*.JPG","*.png"}
				// with "\" gives "*.jpg\*.png\".
				StringBuilder sb = new StringBuilder(50);
				foreach(string s in mFilters)
				{	
					sb.Append(s.ToLower()).Append(m_strDelimiter);
				}
				return sb.ToString();
			}
		}
		public StringCollection Filters
		{
			set
			{
				mFilters = value;
				mDirty = true;
			}
		}
		//methods

		public ArrayList BitmapList
		{
			get
			{
				if(mDirty)
					Update();
				ArrayList flist = new ArrayList(mFileList.Count);
				for(int i = 0; i < mFileList.Count; i++)
				{
					// Bitmap i is found by the name "image" plus its index, so at most "image0" to
					// "image3" are asked for.
					flist.Add(this["image" + i.ToString()] as Bitmap);
				}
				return flist;
			}
		}
	
		public StringCollection ContentFiles
		{
			get
			{
				if(mDirty)
					Update();
				// Returns a copy, so callers can change it without touching mFileList.
				string[] temp = new string[mFileList.Count];
				mFileList.CopyTo(temp, 0);
				StringCollection sc = new StringCollection();
				sc.AddRange(temp);
				return sc;
			}
		}

		private void Update()
		{
			mFileList.Clear();

			//collect the files that match the filters
			ArrayList theFiles = ArrayList.Synchronized(new ArrayList(4));

			//	the folder of this button
			DirectoryInfo theFolder = this.DirectoryInfo;

			//	file system information for the folder
			FileInfo[] theFileInfos;
			try
			{
				theFileInfos = theFolder.GetFiles();
			}
			catch(System.UnauthorizedAccessException)
			{
				// For a refused folder the list stays empty and mDirty stays true, so the next
				// read tries again.
				return;
			}
			//	populate array with file info
			foreach ( FileInfo currentFile in theFileInfos)
			{
				FileAttributes attributes = (currentFile.Attributes & FileAttributes.System);

				if(attributes.Equals(FileAttributes.System) || currentFile.Extension == "")
					continue;
				bool add = false;
				foreach(string ext in mFilters)
				{
					// A filter matches when it ends with the file's extension, ignoring case:
					// "*.jpg" matches "photo.JPG".
					if(ext.ToLower().EndsWith(currentFile.Extension.ToLower()))
					{
						add = true;
						break;
					}
				}

				if(add)
				{
					theFiles.Add(currentFile.FullName);
					// Scanning stops at the fourth match, and later files are never looked at.
					if(theFiles.Count == 4)
						break; //Put only 4 files into the list

				}
			}

			for(int i = 0; i < theFiles.Count; i++)
			{
				mFileList.Add(theFiles[i].ToString());
			}
			mDirty = false;
		}
	}
}
