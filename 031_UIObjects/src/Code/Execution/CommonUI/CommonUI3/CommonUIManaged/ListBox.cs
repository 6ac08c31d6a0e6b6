using System;
using System.Collections ;
using System.Drawing;
using System.Xml ;
using System.Windows.Forms;
using CommonUIManaged.Engine ;
using CommonUIManaged.Utility ;
using Microsoft.DirectX.Direct3D ;

namespace CommonUIManaged.UIObjects {
	/// <summary>
	/// Summary description for ListBox.
	/// </summary>
	public class ListBox : UIObject {
		/// <summary>
		/// Items are children keyed by their index as a string ("0", "1", ...). They are laid out
		/// row by row across m_nColumns columns, with m_nRowsPerPage rows shown at a time.
		/// </summary>
		public event EventHandler SelectedIndexChanged ;
		public event EventHandler ItemClicked ;
		public event EventHandler ItemSelected;
		public event EventHandler ItemDoubleClicked;

		/// <summary>
		/// Starts as the control's rect. With integral height it starts at 0 and grows by one row
		/// each time an item that begins a new row fits inside the control.
		/// </summary>
		Rectangle m_clipRect;
		private bool m_integralHeight = true;
		/// <summary>
		/// -1 means nothing is selected.
		/// </summary>
		private int m_nSelectedIndex = -1;
		private bool m_bFillWithColumns = false;
		protected UIObject m_selectedItem = null;

		private Size m_cellSize = Size.Empty;
		/// <summary>
		/// Width divided by height. It stays 0 until both dimensions are known, and while it is 0
		/// RecalcLayout does not scale cells.
		/// </summary>
		private float m_cellRatio = 0;
		private int m_nColumns = 1;

		public bool IntegralHeight
		{
			get {return m_integralHeight;}
			set {m_integralHeight = value;}
		}
        public int SelectedIndex {
			
			get {
				m_selectedItem = m_children[m_nSelectedIndex.ToString()] as UIObject;
				return m_nSelectedIndex ;
			}
            set
            {
				// A lower index goes through SelectUp and an equal or higher one through
				// SelectDown. Both adjust scrolling and raise SelectedIndexChanged.
				if (value < m_nSelectedIndex)
				{
					SelectUp(false, value);
				}
				else
				{
					SelectDown(false, value);
				}
			}
		}

		public UIObject this[int nIndex]
		{
			get { return this[nIndex.ToString()]; }
			set { this[nIndex.ToString()] = value; }
		}

        public Size CellSize
        {
            get { return m_cellSize; }
            set
            {
                m_cellSize = value;
                // The ratio is only updated when both dimensions are nonzero. Setting either
                // dimension to zero keeps the previous ratio.
                if (m_cellSize.Width != 0 && m_cellSize.Height != 0)
                {
                    m_cellRatio = (float)m_cellSize.Width / (float)m_cellSize.Height;
                }
                RecalcLayout(ResourceManager.theResourceManager.ResizeEngine, -1, false);
            }
        }
        public int Count
        {
            get { return m_children.Count; }
        }
        public int RowCount
        {
            get
            {
                // Rounds up for a partial last row. For example, 7 items in 3 columns gives 3
                // rows.
                int nRow = m_children.Count / m_nColumns;
                if (m_children.Count % m_nColumns > 0)
                    nRow++;
                return nRow;
            }
        }
        public ListBox(UIObject parent, XmlNode node, int iAssembly) : base(parent, node, iAssembly)
        {
            XmlAttributeCollection attrs = node.Attributes;
            XmlNode childNode;

			m_szStyle = "Listboxes";

			childNode = attrs.GetNamedItem("columns");
			if (childNode != null)
			{
				// "fill" means the column count is derived from the cell width further down, so it
				// needs a nonzero cellWidth. For example, width 400 with cellWidth 120 gives 3
				// columns.
				m_bFillWithColumns = (childNode.Value == "fill");
				if (!m_bFillWithColumns)
				{
					m_nColumns = Convert.ToInt32(childNode.Value);
				}
			}

            childNode = attrs.GetNamedItem("cellHeight");
            if (childNode != null)
            {
                if (childNode.Value == "fill")
                {
                    // A "fill" height makes one cell a whole page, so exactly one row is shown.
                    m_cellSize.Height = OriginalRect.Height;
                    m_nRowsPerPage = 1;
                }
                else
                {
                    m_cellSize.Height = Convert.ToInt32(childNode.Value);
                    // The number of whole rows that fit, for example height 300 with cellHeight 40
                    // gives 7. Without a cellHeight attribute this stays 0.
                    m_nRowsPerPage = m_originalRect.Height / m_cellSize.Height;
                }
            }
            childNode = attrs.GetNamedItem("cellWidth");
            if (childNode != null)
            {
                if (childNode.Value == "fill")
                {
                    m_cellSize.Width = OriginalRect.Width;
                }
                else
                {
                    m_cellSize.Width = Convert.ToInt32(childNode.Value);
                }
            }

            if (m_cellSize.Width != 0 && m_cellSize.Height != 0)
            {
                m_cellRatio = (float)m_cellSize.Width / (float)m_cellSize.Height;
            }

			if (m_bFillWithColumns)
			{
				m_nColumns = m_originalRect.Width / m_cellSize.Width;
			}

			m_clipRect = m_originalRect;
			if (m_integralHeight)
			{
				m_clipRect.Height = 0; // Will auto-resize itself when the first child is added
			}

			RegisterForMouseMessages();
			RegisterForNavigationMessages();
			RegisterForKeyboardMessages();

		}
		/// <summary>
		/// This function is used for adding a UIObject from an exisiting hierarchy tree
		/// </summary>		
		public UIObject CreateChild(string xmlID)
		{
			// Looks up a template by id among the style node's descendants and builds it through
			// the factory. The new child's ID is its index.
			string querystr =  String.Format("descendant::*[@id='{0}']", xmlID);
			XmlNode styleNode = m_styleNode.SelectSingleNode(querystr);

			// The column and row the new item will occupy, computed before it is added. For
			// example, 5 existing items in 2 columns puts it at column 1, row 2.
			int nColOld = m_children.Count % m_nColumns;
			int nRowOld = m_children.Count / m_nColumns;
			UIObject childView = ResourceManager.theResourceManager[Assembly].ObjectFactory(this, styleNode);

			if(childView != null)
			{
				string lastID = m_children.Count.ToString();
				string lastID2 = (m_children.Count-1).ToString();

				int nCount = m_children.Count;
				childView.ID = nCount.ToString();
				childView.KeepFocusOnNavAway = true;
				// The first item keeps its own rect. Later items are placed by cell size, or
				// stacked under the previous item in a single column.
				if(m_children.Count > 0)
				{
					UIObject childViewLast = m_children[lastID2] as UIObject ;
					Rectangle rectLast = childViewLast.OriginalRect;
					Rectangle rect = childView.OriginalRect;

                    // if the listbox defines column width we use that to position the cell elements.
                    if (m_cellSize.Width > 0)
                    {
                        if (nColOld > 0)
                            rect.X = m_originalRect.X + (m_cellSize.Width * nColOld);
                    }
                    // if the listbox defines row height we use that to position the cell elements.
                    if (m_cellSize.Height > 0 && nRowOld > 0)
                    {
                        rect.Y = m_originalRect.Y + (m_cellSize.Height * nRowOld);
					}
					else if (m_nColumns == 1 && nColOld == 0)
					{
						rect.Y = rectLast.Bottom;
					}
					childView.OriginalRect = rect;
				}
				if(m_integralHeight)
				{
					if (m_originalRect.Contains(childView.OriginalRect))
					{
						// Because nColOld is already below m_nColumns, this is true only when the
						// item starts a new row, so the clip grows once per row.
						if (nColOld % m_nColumns == 0)
						{
                            if (m_cellSize.Height > 0)
                            {
                                m_clipRect.Height += m_cellSize.Height;
                            }
                            else
                            {
							    m_clipRect.Height += childView.OriginalRect.Height;
                            }
						}
					}
					else
					{
						// hide the item as it is clipped
						childView.Visible = false ;
					}
				}
                childView.MouseEnter += new EventHandler(OnItemMouseEnter);
                childView.Click += new EventHandler(OnClick);
				childView.DoubleClick += new EventHandler(OnItemDoubleClicked);

				if(m_bFillWithColumns)
				{
					childView.KeepAspectRatio = true;
				}
				// The item is stored under its ID before Loaded and layout, so RecalcLayout from
				// nCount finds it and repositions only the new item.
				m_children.Add(childView.ID, childView);
				childView.Loaded();
                RecalcLayout(ResourceManager.theResourceManager.ResizeEngine, nCount, false);
			}

			return childView;
		}

		public override void RenderClient(Device device)
		{
            ResourceManager.theResourceManager.ResizeEngine.ScaleRect(m_clipRect);
            base.RenderClient(device);
        }

		protected void OnItemMouseEnter(object sender, EventArgs e)
		{
			UIObject child = sender as UIObject;
			if (child != null)
			{
				int nID = Convert.ToInt32(child.ID);
				// Hovering over an item selects it.
				SelectedIndex = nID;
			}	
		}

		protected void OnClick(object sender, EventArgs e)
		{
            if (null != ItemClicked)
            {
                ItemClicked(sender, e);
            }
		}

        public UIObject FindElementHit(Point p)
        {
            UIObject o = base.FindObjectHit(p);

            // if the hit-test find's us (the listbox) it assumes the mouse event happened over an item 1st.
            // we want to return null if we didn't really hit anything.
            if (o == this)
            {
                return null;
            }
            return o;
        }
        public override UIObject FindObjectHit(Point p)
        {
            UIObject child = FindElementHit(p);
            if (child != this)
            {
                if (m_itemRect.Contains(p))
                {
                    child = this;
                }
            }
            return child;
        }
        protected override void OnMouseMove(object sender, MouseEventArgs e)
        {
            UIObject newElement = FindElementHit(new Point(e.X, e.Y));

            // listbox would like to make sure the user is hovering over our item list first
            if (newElement == null)
            {
                return;
            }
			// While focused, move events go only to the selected item if it holds capture or is
			// the item under the pointer.
			if (m_selectedItem != null && m_bFocus)
			{
                // if this item is in capture we raise our mouse move event			
				if (m_selectedItem.Capture || m_selectedItem == newElement && m_selectedItem != this)
				{
                    RaiseMouseMoveEvent(m_selectedItem, e);
                    return;
				}
			}
			
			// The item hit is not selected
            if (newElement != m_selectedItem && m_selectedItem != null && m_bFocus && m_bFocus)
            {
                RaiseMouseLeaveEvent(m_selectedItem, e);
            }
            if (newElement != null)
            {
                if (!newElement.Capture)
                {
                    if (newElement != m_selectedItem)
                    {
                        EventArgs ev = (EventArgs)e;
                        // entering
                        if (m_bFocus)
                        {
                            RaiseMouseEnterEvent(newElement, ev);
                            m_selectedItem = newElement;
                        }
                    }
                }
            }
        }
        protected override void OnMouseDown(object sender, MouseEventArgs e)
        {
            UIObject newElement = FindElementHit(new Point(e.X, e.Y));

            // listbox would like to make sure the user is hovering over our item list first
            if (newElement == null)
            {
                return;
            }

			if (newElement != this)
			{
				RaiseMouseDownEvent(newElement, e);
			}

			// A click changes m_selectedItem directly without changing SelectedIndex.
			if (newElement != m_selectedItem)
			{
				m_selectedItem = newElement;
			}
            base.OnMouseDown(sender, e);
        }
        protected override void OnMouseUp(object sender, MouseEventArgs e)
        {
			UIObject newElement = null;

            // listbox would like to make sure the user is hovering over our item list first
            if (m_selectedItem == null)
            {
                return;
            }
			// Get a hit on the selected object first.  
			// Scroll bars, for example, will keep capture
			// even when the mouse is outside of their rect
			if (m_selectedItem.Capture)
			{
				newElement = m_selectedItem;
			}
			else
			{
				newElement = FindElementHit(new Point(e.X, e.Y));
			}

			if (newElement != null)
			{
				if (newElement != this)
				{
					RaiseMouseUpEvent(newElement, e);
				}
			}

        }

        protected override void OnMouseWheel(Object sender, MouseEventArgs e)
		{
			// A negative delta moves one row down and a positive delta one row up. Selection is
			// then re-synced to the focused child, or to the last item when scrolling down with
			// nothing focused.
			if (e.Delta < 0)
			{
				SelectDown(false, -1);
            }
            else if (e.Delta > 0)
            {
				SelectUp(false, -1);
            }
			UIObject obj = FindObjectWithFocus();
			if (e.Delta < 0 && obj == null)
			{
				obj = m_children[(m_children.Count-1).ToString()] as UIObject;
			}
			if (obj != null)
			{
				if (obj == this)
				{
                    return;
				}
				else
				{
					// Child IDs are index strings, so converting the ID gives the index.
					SelectedIndex = Convert.ToInt32(obj.ID);
				}
			}
		}

        public override void OnSelectionKey(object sender, KeyEventArgs e)
        {
            String.Concat(m_szID, ":Listbox OnSelectionKey");
            if (null != ItemSelected)
            {
                ItemSelected(sender, e);
                
            }
        }

		public override void OnUpArrow(object sender, KeyEventArgs e)
		{
			if (!m_bFocus)
				return;

			String.Concat(m_szID, ": listbox OnUpArrow");

			// On the top row the key is passed to the selected item instead of moving the
			// selection.
			if (m_nSelectedRow != 0)
			{
				SelectUp(false, -1);
			}
			else if (m_selectedItem != null)
			{
                m_selectedItem.RaiseUpArrowEvent(m_selectedItem, e);
            }
		}
		public override void OnDownArrow(object sender, KeyEventArgs e)
		{
			String.Concat(m_szID, ": listbox OnDownArrow");

			if (!m_bFocus)
				return;

            // On the last row the key is passed to the selected item instead of moving the
            // selection.
            if (m_nSelectedRow != (RowCount - 1))
			{
				SelectDown(false, -1);
			}
			else if (m_selectedItem != null)
			{
                m_selectedItem.RaiseDownArrowEvent(m_selectedItem, e);
            }
		}
        public override void OnLeftArrow(object sender, KeyEventArgs e)
        {
			if (!m_bFocus)
				return;
			if (e.Handled)
				return;

            String.Concat(m_szID, ":listbox OnLeftArrow");
			if (m_selectedItem == null)
				return;

            m_selectedItem.RaiseLeftArrowEvent(m_selectedItem, e);
				
			UIObject obj = FindObjectWithFocus();
			if (null != obj)
			{
				// A focused object whose ID is not a number makes the conversion throw, and
				// SelectedIndex is left as it was.
				try 
				{
					SelectedIndex = Convert.ToInt32(obj.ID);
				} 
				catch(System.Exception)
				{
				}
			}

		}
        public override void OnRightArrow(object sender, KeyEventArgs e)
        {
			if (!m_bFocus)
				return;
			if (e.Handled)
				return;
            String.Concat(m_szID, ":listbox OnRightArrow");
			if (m_selectedItem == null)
				return;

            m_selectedItem.RaiseRightArrowEvent(m_selectedItem, e);
				
			UIObject obj = FindObjectWithFocus();
			if (null != obj)
			{
				try 
				{
					SelectedIndex = Convert.ToInt32(obj.ID);
				} 
				catch(System.Exception)
				{
				}
			}
		}
		/// <summary>
		/// Row that holds the selection.
		/// </summary>
		private int m_nSelectedRow = 0;
		/// <summary>
		/// Computed from the cell height and 0 when no cell height is set. In that case
		/// RecalcLayout hides every item it visits.
		/// </summary>
		private int m_nRowsPerPage = 0;
		/// <summary>
		/// Topmost row currently shown, used to turn rows into on-screen positions.
		/// </summary>
		private int m_nFirstVisibleRow = 0;

        /// <summary>
        /// Recomputes the column count from the scaled cell width, then repositions items from
        /// nIndex onward (from 0 when nIndex is -1). Items outside the visible page are hidden.
        /// </summary>
        public virtual void RecalcLayout(ResizeEngine scaler, int nIndex, bool bForResize)
        {
            // recalc current cell size so we can recalc columns
            Size currCellSize = m_cellSize;
            if (m_cellRatio != 0)
            {
                // Example: a 100x50 cell (ratio 2) with scale Y 1.5 and X 1.2 gives height 75 and
                // width 75*2/1.2 = 125.
                currCellSize.Height = (int)(m_cellSize.Height * scaler.ScalingFactorY);
                currCellSize.Width = (int)((currCellSize.Height * m_cellRatio) / scaler.ScalingFactorX);
            }

            // reset columns
            int nNewColumns = (currCellSize.Width > 0) ? m_originalRect.Width / currCellSize.Width : m_nColumns;
            // Keeps at least one column so the index-to-row division stays valid.
            if (nNewColumns == 0) {
                nNewColumns++;
            }
            m_nColumns = nNewColumns;


            UIObject obj;
            int nIndexToUse = (nIndex == -1) ? 0 : nIndex;
            for (int idx = nIndexToUse; idx < m_children.Count; idx++)
            {
                int nCol = idx % m_nColumns;
                int nRow = idx / m_nColumns;

                int nVisRow = nRow - m_nFirstVisibleRow;
                if (nVisRow < 0 || nVisRow >= m_nRowsPerPage)
                {
                    // turn off anything that will not be visible even when resizing
                    obj = m_children[(idx).ToString()] as UIObject;
                    obj.Visible = false;
                    if (bForResize)
                        continue; // if we're resizing let the call to ResizeRelative handle adjustments for all elements
                }
                else
                {
                    // make sure not to hide anything we need to (e.g. things already hidden
                    // because they are scrolled outside the display area)
                    obj = m_children[(idx).ToString()] as UIObject;
                    obj.Visible = true;

                }

                Rectangle newRect = obj.OriginalRect;

                // do new positioning
                newRect.X = (currCellSize.Width * nCol) + OriginalRect.X;
                newRect.Y = (m_cellSize.Height * nVisRow) + OriginalRect.Y;
                obj.OriginalRect = newRect;
            }

        }
        public override void ResizeRelative(ResizeEngine scaler)
        {
            // Fill mode skips the base resize. It resizes itself and then relays out every item,
            // and with bForResize hidden rows are not repositioned.
            if (!m_bFillWithColumns)
            {
                base.ResizeRelative(scaler);
            }
            if (m_bFillWithColumns)
            {
                // Our cell width is not scaling the same as our cell height, 
                // so we add an extra RecalcLayout
                ResizeSelf(scaler);
                RecalcLayout(scaler, -1, true);
            }
        }
        protected virtual void SwapSelection(int nIndex)
        {
            // The index is stored first. Focus moves from the old item to the new one only if the
            // list is enabled and had focus, and that focus state is captured before the old item
            // loses focus. The event fires even when the index did not change.
            m_nSelectedIndex = nIndex;

            bool bFocus = HasFocus;
            if (Enabled)
            {
                if (m_selectedItem != null && m_selectedItem.HasFocus)
                {
                    m_selectedItem.KillFocus();
                }
            }

            m_selectedItem = m_children[m_nSelectedIndex.ToString()] as UIObject;
            if (Enabled)
            {
                if (bFocus)
                {
                    if (m_selectedItem != null)
                    {
                        m_selectedItem.SetFocus();
                    }
                }
            }
			if (null != SelectedIndexChanged)
			{
				EventArgs e = new EventArgs();
				SelectedIndexChanged(this, e);
			}
		}
		public void Clear() 
		{
			// Disposes every item, then resets selection and scrolling to the empty state. The
			// clip height returns to 0 so rows grow again as items are added.
			foreach ( System.Collections.DictionaryEntry kvp in m_children )
			{
				UIObject currObj = (kvp.Value) as UIObject;
				currObj.Dispose();
			}
			m_nSelectedRow = 0;
			m_nFirstVisibleRow = 0;
			m_nSelectedIndex = -1;
			m_selectedItem = null;
			if (m_integralHeight)
			{
				m_clipRect.Height = 0;
			}

			m_children.Clear();
		}
		/// <summary>
		/// With nIndex -1 this moves one row down, or one page when bPage is set, keeping the
		/// column. Otherwise it jumps to nIndex. Example: 3 columns, item 4 selected, 2 rows per
		/// page, paging down gives row 3 and index 10, which becomes 9 if only 10 items exist.
		/// </summary>
		public void SelectDown(bool bPage, int nIndex)
		{
			int nRow = SelectedIndex / m_nColumns;
			int nLeftOver = SelectedIndex % m_nColumns;
            int nRows = RowCount;

			int nRowToSelect = nRow + 1;

			// do pageDown
			if (bPage)
			{
				nRowToSelect = nRow + m_nRowsPerPage;
			}
			else if (nIndex != -1)
			{
				nRowToSelect = nIndex/m_nColumns;
			}

			// Reset to last row if we go outside the bounds
			if (nRowToSelect > (nRows - 1))
				nRowToSelect = nRows - 1;

			// We can support both PageUp and PageDown because we record the index of the first visible row
			// This allows is to show item 0 when we reach the end of the list on a page Down
			int nIndexToSelect = 0;
			if (nIndex != -1)
			{
				nIndexToSelect = nIndex;
			}
			else
			{
				nIndexToSelect = m_nColumns * nRowToSelect + nLeftOver;
			}

			int nFirstRowVisible = 0;

			UIObject itemUI = m_children[nIndexToSelect.ToString()] as UIObject;
			// A visible target keeps the current scroll. Otherwise a single step scrolls so the
			// target is the bottom row, for example row 7 with 5 rows per page gives first row 3.
			// A page step aligns to a page start, giving 5.
			if (itemUI != null && itemUI.Visible)
			{
				nFirstRowVisible = m_nFirstVisibleRow;
			}
			else if ((m_nColumns == 1) || (!bPage)) // for column 1 or non-page (item-by-item moves, we want to scrool an item at a time
			{
				nFirstRowVisible = nRowToSelect - (m_nRowsPerPage-1);
			}
			else // if we're doing a "page" we'll page and then lock the row that the hilight will be on
			{
				nFirstRowVisible = (nRowToSelect - (nRowToSelect % m_nRowsPerPage));
			}
			
			// The first visible row can't scroll past the ending point
            int nRowRemaning = RowCount - nFirstRowVisible;
			if (nRowRemaning < m_nRowsPerPage)
				nFirstRowVisible--;
			if (nFirstRowVisible < 0)
				nFirstRowVisible = 0;

			// Clamps into a partial last row. With no items the index becomes -1.
			if (nIndexToSelect > (Count - 1))
				nIndexToSelect = Count - 1;
			{
                if (nFirstRowVisible != m_nFirstVisibleRow)
                {
                    int nRowIdx = 0;
                    int nCntr = 0;
                    // Items are repositioned only when the scroll changes and there are more rows
                    // than fit. An item is visible only when its rect lies wholly inside the
                    // control.
                    if (nRows > m_nRowsPerPage)
                    {
                        // calculate number of rows that can be shown at one time
                        // find the last index to render
                        foreach (DictionaryEntry kvp in m_children)
                        {
                            UIObject currObj = (kvp.Value) as UIObject;

                            // find the right ypos and set it
                            int nVisRow = nRowIdx - nFirstRowVisible;

                            // find new rect
                            Rectangle newRect = currObj.OriginalRect;
                            newRect.Y = (m_cellSize.Height * nVisRow) + OriginalRect.Y;
                            currObj.OriginalRect = newRect;

                            currObj.Visible = OriginalRect.Contains(newRect);

                            nCntr++;
                            nRowIdx = (nCntr / m_nColumns);
                        }
                    }
                }
			}
			m_nSelectedRow = nRowToSelect;
			m_nFirstVisibleRow = nFirstRowVisible;

            SwapSelection(nIndexToSelect);
		}
		/// <summary>
		/// Mirrors SelectDown. A single step scrolls so the target becomes the top row, and rows
		/// are clamped at 0.
		/// </summary>
		public void SelectUp(bool bPage, int nIndex)
		{
			int nRow = SelectedIndex / m_nColumns;
			int nLeftover = SelectedIndex % m_nColumns;
            int nRows = RowCount;
			int nRowToSelect = nRow - 1;
			
			// do pageUp
			if (bPage)
			{
				nRowToSelect = nRow - m_nRowsPerPage;
			}
			else if (nIndex != -1)
			{
				nRowToSelect = nIndex/m_nColumns;
			}
			// Reset to first row if we go outside the bounds
			if (nRowToSelect < 0)
				nRowToSelect = 0;

			// We can support both PageUp and PageDown because we record the index of the first visible row
			// This allows is to show item 0 when we reach the end of the list on a page Down
			int nIndexToSelect = 0;
			if (nIndex != -1)
			{
				nIndexToSelect = nIndex;
			}
			else
			{
				nIndexToSelect = m_nColumns * nRowToSelect + nLeftover;
			}
			int nFirstRowVisible = 0;

			UIObject itemUI = m_children[nIndexToSelect.ToString()] as UIObject;
			if (itemUI != null && itemUI.Visible)
			{
				nFirstRowVisible = m_nFirstVisibleRow;
			}
			else if ((m_nColumns == 1) || (!bPage)) // for column 1 or non-page (item-by-item moves, we want to scroll an item at a time
			{
				nFirstRowVisible = nRowToSelect;
			}
			else // if we're doing a "page" we'll page and then lock the row that the hilight will be on
			{
				nFirstRowVisible = (nRowToSelect - (nRowToSelect % m_nRowsPerPage));
			}

			// The first visible row can't go past 0
			if (nFirstRowVisible < 0)
				nFirstRowVisible = 0;

			if (nIndexToSelect < 0)
				nIndexToSelect = 0;
			{
                if (nFirstRowVisible != m_nFirstVisibleRow)
                {
                    int nRowIdx = 0;
                    int nCntr = 0;
                    if (nRows > m_nRowsPerPage)
                    {
                        // calculate number of rows that can be shown at one time
                        // find the last index to render
                        foreach (DictionaryEntry kvp in m_children)
                        {
                            UIObject currObj = (kvp.Value) as UIObject;

                            // find the right ypos and set it
                            int nVisRow = nRowIdx - nFirstRowVisible;

                            // find new rect
                            Rectangle newRect = currObj.OriginalRect;
                            newRect.Y = (m_cellSize.Height * nVisRow) + OriginalRect.Y;
                            currObj.OriginalRect = newRect;

                            currObj.Visible = OriginalRect.Contains(newRect);

                            nCntr++;
                            nRowIdx = (nCntr / m_nColumns);
                        }
                    }
                }
			}


			m_nSelectedRow = nRowToSelect;
			m_nFirstVisibleRow = nFirstRowVisible;

            SwapSelection(nIndexToSelect);
		}
        public override void OnKeyDown(object sender, KeyEventArgs e)
        {
            // Page keys are handled here and marked handled before the base class sees the event.
            if (Keys.Next == e.KeyCode) // Page Down
            {
                SelectDown(true, -1);
                e.Handled = true;
            }
            else if (Keys.Prior == e.KeyCode) // Page Up
            {
                SelectUp(true, -1);
                e.Handled = true;
            }
            base.OnKeyDown(sender, e);
        }
        /// <summary>
        /// Binary insertion sort over the index slots. Each swap also swaps IDs so that every key
        /// still matches its item's ID, and the full layout is recomputed afterward.
        /// </summary>
        public void Sort(System.Collections.IComparer comparer)
        {
            int count = m_children.Count;

            for (int nextSortIndex = 1; nextSortIndex < count; nextSortIndex++)
            {
                UIObject currElem = (UIObject)this[nextSortIndex];
                int insertPointBelow = 0;
                int insertPointAbove = nextSortIndex;

                while (insertPointBelow < insertPointAbove)
                {
                    int middle = (insertPointBelow + insertPointAbove) / 2;

                    // Using >= places an element after equal ones, so equal items keep their
                    // relative order.
                    if (comparer.Compare(currElem, this[middle]) >= 0)
                    {
                        // Item must be inserted below the middle item.
                        insertPointBelow = middle + 1;
                    }
                    else
                    {
                        // Item must be inserted above the middle item.
                        insertPointAbove = middle;
                    }
                }

                // Insertion point has been determined.  Now push items down
                // to create a spot for the new item.
                for (int currPushIndex = nextSortIndex; currPushIndex > insertPointBelow; currPushIndex--)
                {
                    UIObject aboveElem = (UIObject)this[currPushIndex - 1];
                    UIObject belowElem = (UIObject)this[currPushIndex];
                    // Swap ID values        
                    aboveElem.ID = currPushIndex.ToString();
                    belowElem.ID = (currPushIndex - 1).ToString();
                    this[currPushIndex] = aboveElem;
                    this[currPushIndex - 1] = belowElem;
                }
            }
            RecalcLayout(ResourceManager.theResourceManager.ResizeEngine, -1, false);

        }
        public override void OnDoubleClick(Object send, EventArgs e)
        {
            if (m_selectedItem != null)
            {
                m_selectedItem.RaiseDoubleClickEvent(m_selectedItem, e);
            }
 		}
        protected virtual void OnItemDoubleClicked(object sender, EventArgs e)
        {
            if (null != ItemDoubleClicked)
            {
                ItemDoubleClicked(sender, e);
            }
        }
        protected override void OnMouseEnter(object sender, EventArgs e)
        {
            base.OnMouseEnter(sender, e);
        }
        public override void SetFocus() 
		{ 
			base.SetFocus();
            // Gaining focus always selects something, item 0 if nothing was selected.
            // SwapSelection raises SelectedIndexChanged again.
            if (SelectedIndex < 0)
            {
                SelectedIndex = 0;
            }
            SwapSelection(SelectedIndex);
        }
        public override void KillFocus()
        {
            base.KillFocus();
            // The selected item keeps focus when KeepFocusOnNavAway is set.
            if (m_selectedItem != null && !KeepFocusOnNavAway)
            {
                m_selectedItem.KillFocus();
            }
        }
		
		public override void OnChannelUp(Object sender, EventArgs e)
		{
			PageUp();
		}

		public override void OnChannelDown(Object sender, EventArgs e)
		{
			PageDown();
		}
		
		void PageUp()
        {
            SelectUp(true, -1);
        }
		void PageDown()
        {
            SelectDown(true, -1);
        }
	}

	public class ComboListBox : ListBox
	{
		public ComboListBox(UIObject parent, XmlNode node, int iAssembly) : base(parent, node, iAssembly)
		{
		}

        protected override void OnMouseLeave(object sender, EventArgs e)
        {
            base.OnMouseLeave (sender, e);
            // Lets the owning ComboBox refresh its appearance when the pointer leaves the list.
            ComboBox parent = m_parent as ComboBox;
            if (parent != null)
            {
                parent.UpdateAppearance();
            }
        }
        protected override void OnMouseEnter(object sender, EventArgs e)
        {
            base.OnMouseEnter (sender, e);
            // On enter, the ComboBox appearance is refreshed only when the parent is enabled.
            if (UIParent.Enabled)
            {
                ComboBox parent = m_parent as ComboBox;
                if (parent != null)
                {
                    parent.UpdateAppearance();
                }
            }
        }
        public override void ShowTips()
        {
            // Tips are delegated to the parent, and only shown when the parent is tip sensitive.
            if (UIParent.IsTipSensitive)
                UIParent.ShowTips();
        }
        public override bool IsTipSensitive
        {
            get{ return UIParent.IsTipSensitive;}
        }
    }
}
