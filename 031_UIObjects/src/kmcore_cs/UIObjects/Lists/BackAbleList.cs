using System;

namespace CommonUIManaged.UIObjects
{
	public class BackAbleList : ListBoxWS
	{
	    public bool NeedSort = true;
	    protected bool mContentIsChanged = true;
	    /// <summary>
	    /// Items at the front that Sort leaves in place.
	    /// </summary>
	    protected int mSpecialChild = 0;  // make sure these don't get sorted

		public BackAbleList(UIObject parent, System.Xml.XmlNode node, int iAssembly) : base(parent, node, iAssembly)
		{
		}

		/// <summary>
		/// Rebuilds only when the content has changed. This method never resets mContentIsChanged,
		/// so a subclass has to clear it to get the refresh-only path.
		/// </summary>
		public void Create()
		{
		    if (!mContentIsChanged)
		    {
		        Refresh();
		        return;
		    }

            Clear();
            CreateContent();
		    CreateScrbar("List.scrollbar");
		    // Sorting runs after the content is created and before Refresh, so the screen shows
		    // the sorted order.
		    if (NeedSort)
		    {
		        DefaultSort();
		    }
		    Refresh();
		}

		public void DeSelectAll()
		{
			for(int i=0;i<Count;i++)
			{
				Button aButton = this[i] as Button;
				if(aButton != null)
					SetItemNormalState(aButton);
			}			
            // Raised once after the loop with null args, even when no item changed.
            if (ItemSelectChanged != null)
            {
                ItemSelectChanged(this, null);
            }
		}

		public void SelectAll()
		{
			for(int i=0;i<Count;i++)
			{
				Button aButton = this[i] as Button;
				if (aButton != null)
				{
				    string aStr = ((Button) aButton).GetItemSelectString();
				    // Items already in selectstring are skipped, so repeated calls add no
				    // duplicates.
				    if (!selectstring.Contains(aStr))
				    {
				        selectstring.Add(aStr);
				        SetItemSelectState(aButton);
				    }
				}
			}			
            if (ItemSelectChanged != null)
            {
                ItemSelectChanged(this, null);
            }
		}

        /// <summary>
        ///  Callback to add items to list box
        /// </summary>
        protected virtual void CreateContent()
        {
        }

        /// <summary>
        ///  Callback to sort default
        /// </summary>
        protected virtual void DefaultSort()
        {
        }

        /// <summary>
        ///  Callback to update this list on the screen
        /// </summary>
        protected virtual void Refresh()
        {
        }

        /// <summary>
        /// Callback to sort this list in an order
        /// </summary>
        /// <param name="comparer">sort method</param>
        /// <param name="isAscending">Flag denotes whether sort order is ascending</param>
        protected void Sort(System.Collections.IComparer comparer, bool isAscending)
        {
            // With Count 10 and mSpecialChild 2, this passes 2 and 7.
            Sort(comparer, mSpecialChild, (Count - 1 - mSpecialChild), isAscending);
        }
	}
}
