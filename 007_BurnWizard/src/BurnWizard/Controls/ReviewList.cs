/*
 * List of thumbnail buttons for reviewing media files, built on FileBrowser. It adds total
 * selected size, sorting by name or date, and selected entries returned in displayed order.
 */
using System;

using System.IO;
using System.Collections;
using System.Collections.Specialized;
using System.Xml;
using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;

namespace BurnWizard.Controls
{
	/// <summary>
	/// This class extends FileBrowser to hold the media files to be reviewed.
	/// </summary>
	public class ReviewList : FileBrowser
	{
		public ReviewList(UIObject parent, XmlNode node,int iAssembly)
            : base(parent, node, iAssembly)
		{}

    	/// <summary>
		/// Gets the total size of files selected.
		/// </summary>
		/// <returns>returns the total size.</returns>
		public long GetSelectedFilesSize()
		{
			long totalsize=0;
			int selected=GetSelectedCount();
			// Sums FileInfo.Length over the first GetSelectedCount entries of SelectItemlist;
			// entries that are not ThumbButtons add nothing, and an empty selection gives 0.
			for (int i=0;i<selected;i++)
			{
				ThumbButton temp = this.SelectItemlist[i] as ThumbButton;
				if (temp!=null)
					totalsize+=temp.FileInfo.Length;
			}
			return totalsize;
		}

		public virtual void SortByName(bool bAscending)
		{
			SortAction(SortType.DISPLAYNAME,bAscending);
		}

		public virtual void SortByDate(bool bAscending)
		{
			SortAction(SortType.INDATE,bAscending);			
		}

		public StringCollection GetSelectedStringsAfterSorting()
		{
			StringCollection returnString = new StringCollection();
			// Keeps each button's select string found in selectstring, so the result follows the
			// children's enumeration order, not selection order.
			foreach(DictionaryEntry de in m_children)
			{
				ThumbButton button = de.Value as ThumbButton;
				if (button != null)
				{
					String str = button.GetItemSelectString();
					if (selectstring.Contains(str))
					{
						returnString.Add(str);
					}
				}
			}
			return returnString;
		}
	}
}
