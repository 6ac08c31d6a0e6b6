/*
 * Image list that shows thumbnails grouped into slideshows of at most MAXSLIDESPERSLIDESHOW
 * slides, with a header before each group. Refresh rebuilds every child from selectstring first
 * and then any unselected entries of m_nFileList. It then restarts the background thumbnail
 * drawing. The sort methods reorder m_nFileList and rebuild selectstring in the new order before
 * refreshing. A click moves the clicked thumbnail within the children according to sort_type and
 * b_SortAscending.
 */
using System;
using System.Xml;
using System.Collections;
using System.Collections.Specialized;
using System.IO;

using CommonUIManaged.UIObjects;
using CommonUIManaged.Engine;
using BurnWizard.Controls;


namespace BurnWizard.Controls
{
	public class SlideList : ReviewList
	{					
		public const int MAXSLIDESPERSLIDESHOW = 999;
		public SlideList(UIObject parent, XmlNode node, int iAssembly) : base(parent ,node, iAssembly )
		{
			ItemClicked += new EventHandler(SlideList_ItemClicked);
			Type = FILE_TYPE_SUPPORTED.FILE_TYPE_IMAGE;			
		}
				
		public override void Refresh()
		{	
			Clear();
			m_ButtonList.Clear();	
			ThumbButton  button = null;
			b_NeedUpWard = false;
			b_NeedFolder = false;
			int iCounter = 0;
			string strSlideShowGroup = ResourceManager.theResourceManager.GetString(Assembly, "slideshow.group.name");
             
			string[] unSelectList = null;
			// The unselected array is sized as the file count minus the selected count, and filled
			// in file-list order.
			if (selectstring.Count < m_nFileList.Count )
			{
				unSelectList = new string[m_nFileList.Count - selectstring.Count];
				int nIndex = 0;
				foreach(FileInfo fileInfo in m_nFileList)
				{
					if ( !selectstring.Contains(fileInfo.FullName) )
					{
						unSelectList[nIndex++] = fileInfo.FullName;
					}
				}
			}
			StringCollection pathSelectList = null;
            if (unSelectList != null && unSelectList.Length > 0)
			{
				string[] selectString = new string[selectstring.Count];
				selectstring.CopyTo(selectString, 0);
				pathSelectList = new StringCollection();
				pathSelectList.AddRange(selectString);
				pathSelectList.AddRange(unSelectList);
			}
			else
			{
				// With no unselected entries, the selection itself is the display order.
				pathSelectList = selectstring;
			}
			
			foreach(String dirstring in pathSelectList)
			{						
				//the selectstring and the slide number
				if (iCounter % MAXSLIDESPERSLIDESHOW == 0)
				{
					Text HeaderText = CreateChild("slide.number") as Text;
					if (strSlideShowGroup != null)
					{
						HeaderText.Name = String.Format(strSlideShowGroup, (((iCounter/MAXSLIDESPERSLIDESHOW) + 1)).ToString());												
					}
				}
				button = CreateChild("thumb.button") as ThumbButton;
				if( button != null)
				{
					button.FileInfo = new FileInfo( dirstring );
				}				
              							
				if( selectstring.Contains(dirstring))
				{				
					// Only paths in selectstring get the selected state. Unselected files appended
					// above stay unselected.
					SetItemSelectState(button);					
				}
			
				m_ButtonList.Add(button);
				iCounter++;
			}				
			
			//create scroll bar
			CreateScrbar("List.scrollbar");
			
			// Any earlier drawing thread is terminated before a new one starts over the rebuilt
			// button list.
			if(m_execObject != null)
			{
				m_execObject.Terminate();
			}
			m_execObject = new DrawThumbThread(m_ButtonList, Assembly, cache, Type);
			m_execObject.CachePath = m_currentpath;
			m_execObject.Start();
		}
		
		public override void SortByName(bool bAscending)
		{
			SortSlides(FileBrowser.SortType.Name, bAscending);
			Refresh();
		}		

		public override void SortByDate(bool bAscending)
		{
			SortSlides(FileBrowser.SortType.Time, bAscending);
			Refresh();			
		}
						
		public void SortBySelected(StringCollection selectedstringlist)
		{	
			// The Null sort type leaves SlideList_ItemClicked without a comparer.
			sort_type = FileBrowser.SortType.Null; 
			StringCollection newSelectedList = null;
			if (selectstring.Count < m_nFileList.Count )
			{
				string[] unSelectList = new string[m_nFileList.Count - selectstring.Count];
				newSelectedList = new StringCollection();
				int nIndex = 0;
				// Of the given list, only names already selected are kept, in the given order. The
				// new selection is therefore limited to what was selected before.
				foreach(string fileName in selectedstringlist)
				{
					if ( selectstring.Contains(fileName) )
					{
						newSelectedList.Add(fileName);
					}else
					{
						unSelectList[nIndex++] = fileName;
					}
				}
				selectstring = newSelectedList;
			}
			else
			{
				// When every file is selected, the given list replaces the selection outright,
				// order included.
				string[] newSelection = new string[selectedstringlist.Count];
				selectedstringlist.CopyTo(newSelection, 0);
				selectstring.Clear();
				selectstring.AddRange(newSelection);
			}
			Refresh();			
		}

		private void SortSlides(FileBrowser.SortType type, bool b_Ascending)
		{
			b_SortAscending	= b_Ascending;
			int iBegin		= 0;
			IComparer comparer = null;

			if (type == FileBrowser.SortType.Name)				
			{
				comparer    = new FileNameComparer();
				sort_type   = FileBrowser.SortType.Name;
				
			}
			else if ( type ==FileBrowser.SortType.Time )
			{
				sort_type   = FileBrowser.SortType.Time;
				comparer    = new FileDateComparer();
			}
			
			// An unknown sort type leaves the file list and selection unchanged, except for the
			// stored direction.
			if ( comparer != null )
			{
				SortFiles(comparer, iBegin, m_nFileList.Count, b_Ascending);
				StringCollection selectedFileList = new StringCollection();
				for(int i=0; i<m_nFileList.Count; i++)
				{
					FileInfo fileInfo = m_nFileList[i] as FileInfo;
					if ( fileInfo != null && selectstring.Contains(fileInfo.FullName) )
					{
						selectedFileList.Add(fileInfo.FullName);
					}
				}
				// The selection is rebuilt in the new file order and keeps only selected names
				// that are in m_nFileList.
				selectstring = selectedFileList;
			}
		}

		/// <summary>
		/// Binary insertion sort over m_nFileList: each element is inserted into the sorted prefix
		/// in front of it.
		/// </summary>
		private void SortFiles(IComparer comparer,int begin, int length, bool b_Ascending)

        
		{            
			for (int i = begin; i < ( begin+length ); i++)
			{
				object x = m_nFileList[i];
				int lo=begin, hi=i;
				if ( b_Ascending )
				{
					while(lo < hi)
					{
						int mid = (lo+hi)/2;
						// Ascending: a move to the right happens on equal or greater, so equal
						// items keep their order. For example, inserting 4 into [1,3,5] gives
						// lo=2, and swapping down produces [1,3,4,5].
						if(comparer.Compare(x, m_nFileList[mid]) >= 0)
						{
							lo = mid+1;
						}
						else
						{
							hi = mid;
						}
					}
					// Adjacent swaps move element i down to position lo.
					for(int j = i; j > lo; j--)
					{
						object temp = m_nFileList[j-1];
						object temp2 = m_nFileList[j];                        
						m_nFileList[j] = temp;
						m_nFileList[j-1] = temp2;
					}
				}
				else
				{
					while(lo < hi)
					{
						int mid = (lo+hi)/2;
						// Descending: a move to the right happens only past items that x is less
						// than, so x lands before items that compare equal.
						if(comparer.Compare(x, m_nFileList[mid]) < 0)
						{
							lo = mid+1;
						}
						else
						{
							hi = mid;
						}
					}
					for(int j = i; j > lo; j--)
					{
						object temp = m_nFileList[j-1];
						object temp2 = m_nFileList[j];                        
						m_nFileList[j] = temp;
						m_nFileList[j-1] = temp2;
					}
				}
			}
            // The layout is recalculated after the reorder.
            RecalcLayout(ResourceManager.theResourceManager.ResizeEngine, -1, false);
		}		
		
		
		private void SlideList_ItemClicked(object sender, EventArgs e)
		{
			ThumbButton button = sender as ThumbButton;
			if(button == null)
				return;
											
			int iCount = 0;
			ListScr scrbar = m_children["List.scrollbar"] as ListScr ;
			// The scroll bar is a child too, so it is left out of the count of items to walk.
			if( scrbar != null)
				iCount = m_children.Count-1;
			else
				iCount = m_children.Count;

			int iSelIndex = SelectedIndex;
            IComparer comparer = null;
            if ( sort_type == FileBrowser.SortType.Name )
            {
                comparer = new FileNameComparer();
            }
            else if ( sort_type == FileBrowser.SortType.Time )
            {
                comparer = new FileDateComparer();
            }


			if (!button.Selected)
			{
				
				// The clicked item moves forward past every later item that is selected or sorts
				// before it. Without a comparer it never moves.
				for (int i = iSelIndex +1; i < iCount; i++)
				{
					ThumbButton tempbutton = this[i] as ThumbButton;
					if(tempbutton != null)
					{
                        // Swapping exchanges both the positions and the IDs, so each ID matches
                        // its new index.
                        if ( tempbutton.Selected || comparer == null ||
                             comparer.Compare( tempbutton.FileInfo, button.FileInfo) < 0)
                            continue;
						else
						{
							tempbutton.ID = button.ID;
							button.ID = i.ToString();
							this[i] = button;
							this[iSelIndex] = tempbutton;
							iSelIndex = i;
						}
					}
				}					
			}
			else			
			{
                // Moving back toward the start happens only for an ascending sort.
                if  ( !b_SortAscending )
                    return;

				// The walk stops before index 0. The item moves back until it meets a selected
				// item that sorts before it. Without a comparer, it moves all the way to index 1.
				for (int i = iSelIndex -1; i > 0; i--)
				{
					ThumbButton tempbutton = this[i] as ThumbButton;
					if( tempbutton != null)
					{
                        if( tempbutton.Selected && comparer != null &&
                            comparer.Compare( tempbutton.FileInfo, button.FileInfo) < 0 )
                            break;
                        else
						{
							tempbutton.ID = button.ID;
							button.ID = i.ToString();
							this[i] = button;
							this[iSelIndex] = tempbutton;
							iSelIndex = i;
						}
					}
				}
			}
			// The property is assigned again so its setter runs after the reorder.
			SelectedIndex = SelectedIndex;
			RecalcLayout(ResourceManager.theResourceManager.ResizeEngine, -1, false);
		}

		public override void SetFocus()
		{
			base.SetFocus ();
			// A selection of 0 or less is raised to 1, matching the lowest index the click handler
			// moves items to.
			if ( SelectedIndex <= 0 ) SelectedIndex = 1;
			SwapSelection(SelectedIndex);
		}
	}	
}
