/*
 * Shows child UIObjects as a grid of fixed-size cells inside a list rectangle, scrolls that grid
 * one row or one page at a time, and tracks which items are selected. Item children are keyed by
 * their position as a string, and an optional scrollbar child is kept under the key
 * "List.scrollbar". CreateChild, RecalcLayout, the selection code and Sort all convert between an
 * integer index and that key with ToString. Keyboard, wheel, hover and page input go through
 * SelectUp or SelectDown. These compute a new first visible row, assign FirstVisibleRow, which
 * hides the old page and tells derived classes, and then call SwapSelection, which moves focus and
 * raises SelectedIndexChanged. Selection is held twice, as item objects in SelectItemlist and as
 * item strings in selectstring, and the click and select-by-index paths update both together.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Specialized;
using System.Windows.Forms;
using DirectX = Microsoft.DirectX;
using Direct3D = Microsoft.DirectX.Direct3D;
using System.Xml;

namespace CommonUIManaged.UIObjects
{
	/// <summary>
	/// Summary description for ListBoxWS.
	/// </summary>
	/// 
	public class ListBoxWS : UIObject
	{
		/// <summary>
		/// Starts equal to the original rect. With IntegralHeight its height is reset to 0, and
		/// CreateChild then adds one cell height for each new row that fits.
		/// </summary>
		private Rectangle                      m_clipRect;
		/// <summary>
		/// Holds the GetItemSelectString values of the selected items. It survives Clear, so
		/// SetItemSelectState can mark recreated items as selected again.
		/// </summary>
		public StringCollection                selectstring;
		protected Engine.ITipsGenerator        m_nTipsGenerator;
		/// <summary>
		/// Holds the selected item objects. In single-select mode, OnClick and SelectItemByIndex
		/// reset it to just the chosen item, and in multi-select mode they toggle membership.
		/// </summary>
		protected ArrayList                    SelectItemlist;

		private Boolean                        m_integralHeight = true;
		/// <summary>
		/// Filled again by RefreshThumb on every render with the items on the current page, keyed
		/// by item ID. It is returned as VisibleChildren.
		/// </summary>
		protected ListDictionary               m_visibleButtons = new ListDictionary();
		/// <summary>
		/// Holds the index of the selected child, or -1 when nothing is selected. Clear resets it
		/// to -1.
		/// </summary>
		private Int32                          m_nSelectedIndex = -1;
		/// <summary>
		/// Set when the columns attribute is "fill". The column count then comes from the list
		/// width divided by the cell width, and ResizeRelative lays the list out again instead of
		/// using the base resize.
		/// </summary>
		private Boolean                        m_bFillWithColumns = false;
		protected UIObject                     m_selectedItem = null;
		private Size                           m_cellSize = Size.Empty;
		/// <summary>
		/// Holds the cell width divided by the cell height, and stays 0 unless both are known. A
		/// nonzero ratio makes RecalcLayout and CreateScrbar derive a scaled cell width from the
		/// scaled height.
		/// </summary>
		private float                          m_cellRatio = 0f;
		private Int32                          m_nColumns = 1;
		private Int32                          m_nSelectedRow = 0;
		/// <summary>
		/// Only the cellHeight attribute sets this value. Without that attribute it stays 0, so no
		/// row counts as inside the page.
		/// </summary>
		private Int32                          m_nRowsPerPage = 0;
		private Int32                          m_nFirstVisibleRow = 0;
		/// <summary>
		/// When the scrollbar is visible, this width is taken off the list width in the column
		/// count and in the width of single-column items.
		/// </summary>
		private Int32                          m_ScrBarWidth = 0;
		/// <summary>
		/// When true, KillFocus leaves focus on the scrollbar and on the selected item.
		/// </summary>
		private Boolean                        m_bKeepFocusAnyway = false;
		protected Boolean                      b_ShowTips = true;
		protected Boolean                      b_SupportMultiSel = true;

		public ListBoxWS(UIObject parent, XmlNode node, Int32 iAssembly) : base(parent, node, iAssembly)
		{
			// Reads three optional attributes: columns, cellHeight and cellWidth. Each one is
			// either the word "fill" or an integer, and Convert.ToInt32 throws on any other text.
			XmlAttributeCollection     attribs = node.Attributes;
			XmlNode                    colAttrib = attribs.GetNamedItem("columns");
			XmlNode                    cellHgtAttrib = attribs.GetNamedItem("cellHeight");
			XmlNode                    cellWdtAttrib = attribs.GetNamedItem("cellWidth");
			
			m_szStyle = "Listboxes";

			if(colAttrib != null)
			{
				// "fill" postpones the column count until the cell width is known. Any other value
				// is parsed as a fixed number of columns.
				m_bFillWithColumns = (colAttrib.Value == "fill");
				if(!m_bFillWithColumns)
					m_nColumns = System.Convert.ToInt32(colAttrib.Value);
			}

			if(cellHgtAttrib != null)
			{
				// A "fill" height makes one cell cover the whole list height, so exactly one row
				// is shown per page.
				if(cellHgtAttrib.Value == "fill")
				{
					m_cellSize.Height = OriginalRect.Height;
					m_nRowsPerPage = 1;
				}
				else
				{
					m_cellSize.Height = System.Convert.ToInt32(cellHgtAttrib.Value);
					// The division is an integer division. For example, a height of 300 with
					// cellHeight 40 gives 7 rows, and the last 20 pixels go unused. A cellHeight
					// of "0" makes this division throw.
					m_nRowsPerPage = m_originalRect.Height / m_cellSize.Height;
				}
			}
			if(cellWdtAttrib != null)
			{
				if(cellWdtAttrib.Value == "fill")
					m_cellSize.Width = OriginalRect.Width;
				else
					m_cellSize.Width = System.Convert.ToInt32(cellWdtAttrib.Value);
			}

			// For example, cells of 120 by 40 give a ratio of 3.0.
			if(m_cellSize.Width != 0 && m_cellSize.Height != 0)
				m_cellRatio = ((float) m_cellSize.Width) / ((float) m_cellSize.Height);

			// compute the number of columns 
			if(m_bFillWithColumns && m_cellSize.Width > 0)
				m_nColumns = m_originalRect.Width / m_cellSize.Width;

			// we must initialize the clipping rect to the original clip rect
			m_clipRect = m_originalRect;

			// With integral height the clip rect begins empty, and CreateChild grows it one row at
			// a time.
			if(m_integralHeight)
				m_clipRect.Height = 0;

			RegisterForMouseMessages();
			RegisterForNavigationMessages();
			RegisterForKeyboardMessages();
			if(SelectItemlist == null)
			{
				SelectItemlist = new ArrayList();
			}
			if(selectstring == null)
			{
				selectstring = new StringCollection();
			}

			// Every change of selected index then refreshes the parent's tooltip through
			// OnSelectedItemChanged.
			SelectedIndexChanged += new EventHandler(OnSelectedItemChanged);
		}

		public event EventHandler SelectedIndexChanged;
		public event EventHandler ItemClicked;
		public event EventHandler ItemRightClicked;
		public event EventHandler ItemDoubleClicked;
		/// <summary>
		/// This is a public delegate field rather than an event, so outside code can assign it
		/// directly as well as subscribe to it. It is raised after a click or a select-by-index
		/// changes the selected set.
		/// </summary>
		public EventHandler ItemSelectChanged;

		public Boolean bShowTips
		{
			get
			{
				return b_ShowTips;
			}
			set
			{
				b_ShowTips = value;
			}
		}

		public Boolean KeepFocusAnyway
		{
			get 
			{ 
				return this.m_bKeepFocusAnyway; 
			}
			set			
			{ 
				this.m_bKeepFocusAnyway = value; 
			}
		}

		public Int32 RowsPerPage
		{
			get { return m_nRowsPerPage; }
		}

		public Int32 ScrBarWidth
		{
			get { return m_ScrBarWidth; }
			set { m_ScrBarWidth = value; }
		}

		public Int32 nColumns 
		{ 
			get { return m_nColumns; }
		}

		public Boolean bSupportMultiSel
		{
			get { return b_SupportMultiSel; }
		}

		public void EnableMultiSel(Boolean bSupported)
		{
			b_SupportMultiSel = bSupported;
		}

		public Int32 FirstVisibleRow
		{
			get
			{
				return m_nFirstVisibleRow;
			}
			set
			{
				// Does nothing when the value is unchanged. Otherwise it updates the scrollbar,
				// hides the Buttons of the old page, and passes the first index of the new page to
				// derived classes.
				Int32 nPreFirstVisibleRow = m_nFirstVisibleRow;
				m_nFirstVisibleRow = value;

				if( nPreFirstVisibleRow != m_nFirstVisibleRow )
				{
					if(bWithScrollBars == true)
					{
						this.SetScrollInfo();
					}

					this.UpdateVisibleRegion(nPreFirstVisibleRow, false);

					FirstVisibleRowChanged(value * nColumns);

					// If the selected item's row is no longer on the page, the selection moves to
					// the same column in the new first row, capped at the last child. For example,
					// with 3 columns, index 10 (row 3, column 1) and a new first row of 6, the
					// selection becomes 19, or 14 when there are 15 children. Only the stored
					// index changes here, with no focus move and no event.
					Int32 selItemRow = m_nSelectedIndex / nColumns;
					Int32 selItemColumn = m_nSelectedIndex % nColumns;
				
					if(selItemRow < m_nFirstVisibleRow || selItemRow > (m_nFirstVisibleRow + this.RowsPerPage))
					{
						m_nSelectedIndex = m_nFirstVisibleRow * nColumns + selItemColumn;
					
						if(m_nSelectedIndex >= m_children.Count)
							m_nSelectedIndex = m_children.Count - 1;
					}
				}
			}
		}
		
		/// <summary>
		/// Does the same work as the FirstVisibleRow setter except for the scrollbar update. It
		/// hides the old page's Buttons before storing the new row, so the old value is still
		/// available for UpdateVisibleRegion.
		/// </summary>
		public void SetFirstVisibleRow(Int32 val)
		{	
			if(m_nFirstVisibleRow != val)
			{						
				// update the widgets that need to become [in]visible
				this.UpdateVisibleRegion(m_nFirstVisibleRow, false);	
			
				// set the first visible row
				m_nFirstVisibleRow = val;

				FirstVisibleRowChanged(val * nColumns);

				// when first visible row changes it can happen that currently select index is outside the visible area after jump
				// select first visible in the view port in that case
				Int32 selItemRow = m_nSelectedIndex / nColumns;
				Int32 selItemColumn = m_nSelectedIndex % nColumns;
				
				if(selItemRow < m_nFirstVisibleRow || selItemRow > (m_nFirstVisibleRow + this.RowsPerPage))
				{
					m_nSelectedIndex = m_nFirstVisibleRow * nColumns + selItemColumn;
					
					if(m_nSelectedIndex >= m_children.Count)
						m_nSelectedIndex = m_children.Count - 1;
				}
			}
		}

		/// <summary> 
		/// This virtual method is used to notify any derived class that FirstVisibleRow has been changed.
		/// That is useful for derived classes if they want to resynch some information at that time.
		/// </summary>
		protected virtual void FirstVisibleRowChanged(int val)
		{		
		}

		/// <summary>
		/// Scrolls as little as possible so that the given row is on the page. For example, with 5
		/// rows per page and a first row of 2, row 9 makes the first row 5, and row 1 makes it 1.
		/// </summary>
		public void FitVisibleRow(Int32 index)
		{
			if(index < this.FirstVisibleRow)
			{
				FirstVisibleRow = index;
				return;
			}

			if(index >= (FirstVisibleRow + this.m_nRowsPerPage))
				FirstVisibleRow = index - this.m_nRowsPerPage + 1;
		}
	
		public override ListDictionary VisibleChildren
		{
			get
			{
				ListDictionary returnList;
				
				// The lock only guards reading the reference. Callers get the live dictionary,
				// which RefreshThumb clears and fills again under the same lock.
				lock(this)
				{
					returnList = this.m_visibleButtons;
				}				
				return returnList;
			}
		}

		public override void AttemptRecovery()
		{
			//nothing
		}

		public override void RenderChildren(Direct3D.Device device)
		{
			string              strID;

			try       
			{
				// The visible set is rebuilt from FirstVisibleRow before anything is drawn, so
				// each frame draws the current page.
				this.RefreshThumb();

				// Each item draws its background, then its client area, then its children. An
				// exception from any item ends the item loop silently, but the scrollbar is still
				// drawn afterwards.
				foreach(DictionaryEntry d in m_visibleButtons)
				{
					UIObject  obj = d.Value as UIObject;
					if(obj != null)
					{
						obj.AcquireUIResource();
						obj.RenderBackground(device);
						obj.RenderClient(device);
						obj.RenderChildren(device); // draw thumb on top of anything else in button
					}
				}
			}
			catch(Exception)
			{
			}

			// The scrollbar is drawn after every item so that it appears on top of them. It is not
			// in m_visibleButtons because its key is not an index.
			strID = "List.scrollbar";
			{
				ListScr   thumb = this[strID] as ListScr;
				if(thumb != null && thumb.Visible == true)
				{
					thumb.AcquireUIResource();
					thumb.RenderBackground(device);
					thumb.RenderClient(device);
					thumb.RenderChildren(device);			
				}
			}
		}
		
		// draws Visible Children
		private void RefreshThumb()		// its actually similar to FirstVisibleRow's setter
		{
			// Walks the page row by row from the first visible index, moving each item's Y to the
			// top of the list plus its row times the cell height, and marking it visible. Items
			// outside the page are not hidden here. The column loop breaks once the next index
			// plus one reaches ChildrenCount. For example, with 5 children, 1 column and a first
			// row of 0, indices 0 to 3 are added.
			if(ChildrenCount < 1)
				return;
			
			int n, nFirstIdx = this.FirstVisibleRow * nColumns;

			lock(this)
			{
				m_visibleButtons.Clear();
				for(n = 0; n < RowsPerPage; n++)
				{
					for(int k = 0; k < nColumns; k++)
					{
						if(ChildrenCount <= (nFirstIdx + 1))
							break;
						
						UIObject obj = this[nFirstIdx];
						Rectangle rc = obj.OriginalRect;
						rc.Y = m_originalRect.Y + CellSize.Height * n;
						obj.OriginalRect = rc;
						obj.Visible = true;
						m_visibleButtons.Add(obj.ID, obj);
						nFirstIdx++;
					}
				}
			}
		}

		public Boolean IntegralHeight
		{
			get
			{
				return m_integralHeight;
			}
			set
			{
				m_integralHeight = value;
			}
		}

		public Int32 SelectedIndex
		{
			get
			{
				return m_nSelectedIndex;
			}
			set
			{
				// A smaller index goes through SelectUp and a larger one through SelectDown, and
				// both scroll and then call SwapSelection.
				if(value < m_nSelectedIndex)
				{
					this.SelectUp(false, value);
					return;
				}
			
				if(value > m_nSelectedIndex)
				{
					this.SelectDown(false, value);
					return;
				}

				// With an unchanged index, focus is applied again. The tracked item loses focus,
				// and the item under that key regains it only if the list had focus. HasFocus is
				// read before KillFocus so that this check uses the state from before the kill.
				Boolean m_bCurrentlyFocused = HasFocus;

				if(m_selectedItem != null)
					m_selectedItem.KillFocus();
				
				UIObject obj = this.m_children[value.ToString()] as UIObject;
				if(obj != null)
				{
					if(m_bCurrentlyFocused == true)
						obj.SetFocus();
				}
			}
		}

		/// <summary>
		/// Maps an integer position to the string key that items are stored under.
		/// </summary>
		public UIObject this[Int32 nIndex]
		{
			get
			{
				return this[nIndex.ToString()];
			}
			set
			{
				this[nIndex.ToString()] = value;
			}
		}

		public Size CellSize
		{
			get
			{
				return m_cellSize;
			}
			set
			{
				// A zero width or height keeps the previous ratio. Every item is then laid out
				// again from index 0.
				m_cellSize = value;
				if(m_cellSize.Width != 0 && m_cellSize.Height != 0)
				{
					m_cellRatio = ((float) m_cellSize.Width) / ((float) m_cellSize.Height);
				}

				RecalcLayout(Engine.ResourceManager.theResourceManager.ResizeEngine, -1, false);
			}
		}

		public Int32 Count
		{
			get{return m_children.Count;}
		}

		/// <summary>
		/// Counts the rows of items, rounding up and leaving the scrollbar child out. For example,
		/// 10 items plus a scrollbar with 3 columns gives (11 - 1) / 3 = 3 with a remainder, so 4
		/// rows.
		/// </summary>
		public Int32 RowCount
		{
			get
			{
				string              strID;
				int nRows;

				strID = "List.scrollbar";
				ListScr thumbPart = m_children[strID] as ListScr;
				if(thumbPart == null)
				{
					nRows = m_children.Count / m_nColumns;
					if(m_children.Count % m_nColumns > 0)
						nRows++;
					return nRows;
				}
				else
				{
					nRows = (m_children.Count - 1) / m_nColumns;
					if((m_children.Count - 1) % m_nColumns > 0)
						nRows++;
					return nRows;
				}
			}
		}

		public bool bWithScrollBars
		{
			get
			{
				// Reports whether the scrollbar child exists, not whether it is currently visible.
				if(m_children.Count > 0)
				{
					ListScr thumbPart = m_children["List.scrollbar"] as ListScr;
					if(thumbPart != null)
						return true;
					else
						return false;
				}
				return false;
			}
		}

		public UIObject CreateChild(string xmlID)
		{
			// we only want the child node of our node with the given XML ID
			string                                   xpath = string.Format("descendant::*[@id='{0}']", xmlID);

			// The style node is searched for any descendant whose id attribute equals xmlID, so
			// all items built from the same id share one template.
			XmlNode childFromStyle    = m_styleNode.SelectSingleNode(xpath);
			// The cell is computed from the count before the new child is added. For example, with
			// 3 columns and 7 existing children, the new child goes in column 1 of row 2.
			int currColumn = m_children.Count % m_nColumns;
			int currRow = m_children.Count / m_nColumns;

			UIObject nuChild = Engine.ResourceManager.theResourceManager[Assembly].ObjectFactory(this, childFromStyle);
			if(nuChild != null)
			{
				string currChildStr = m_children.Count.ToString();
				string prevChildStr = (m_children.Count - 1).ToString();
				int currCount = m_children.Count;
				// The ID is the current child count, which makes the ID equal to the key. Because
				// the count includes the scrollbar once it exists, items need to be created before
				// CreateScrbar. RecalcLayout only looks for the scrollbar in the last position,
				// and RowCount and SelectDown subtract it as the final child.
				nuChild.ID = currCount.ToString();
				nuChild.KeepFocusOnNavAway = true;
				
				// The first child keeps the rect from its style. Later children are moved into
				// their cell. In a single column with no cell height, each child is stacked under
				// the previous child's bottom edge instead.
				if(m_children.Count > 0)
				{
					UIObject prevBtn = m_children[prevChildStr] as UIObject;
					Rectangle prevRect = prevBtn.OriginalRect;
					Rectangle currRect = nuChild.OriginalRect;

					// For example, with 120 by 40 cells, an origin of (10, 20) and item 7 in
					// column 1 of row 2, X becomes 130 and Y becomes 100. In column 0, the X from
					// the style is kept.
					if(m_cellSize.Width > 0 && currColumn > 0)
						currRect.X = m_originalRect.X + m_cellSize.Width * currColumn;
					if(m_cellSize.Height > 0 && currRow > 0)
						currRect.Y = m_originalRect.Y + m_cellSize.Height * currRow;
					else if(m_nColumns == 1 && currColumn == 0)
						currRect.Y = prevRect.Bottom;
					nuChild.OriginalRect = currRect;
				}
				
				// A child that fits inside the list rect grows the clip rect by one row when it
				// starts a new row. A child that does not fit starts hidden.
				if(m_integralHeight == true)
				{
					if(m_originalRect.Contains(nuChild.OriginalRect) == true)
					{
						if(currColumn % m_nColumns == 0)
						{
							if(m_cellSize.Height > 0)
								m_clipRect.Height += m_cellSize.Height;
							else
								m_clipRect.Height += nuChild.OriginalRect.Height;
						}
					}
					else
					{
						nuChild.Visible = false;
					}
				}
				nuChild.MouseEnter += new EventHandler(OnItemMouseEnter);
				nuChild.Click += new EventHandler(OnClick);
				nuChild.RightClick += new EventHandler(OnItemRightClick);
				nuChild.DoubleClick += new EventHandler(OnItemDblClick);
				// RecalcLayout turns this flag off again for single-column layouts.
				if(m_bFillWithColumns)
					nuChild.KeepAspectRatio = true;
				m_children.Add(nuChild.ID, nuChild);

				// Loaded is called only after the child is registered under its key.
				nuChild.Loaded();
			}

			return nuChild;
		}

		//返回的item 的 String是否用选择的，当创建listItem的时候
		public void SetItemSelectState(UIObject obj)
		{
			String strselected;
			strselected = obj.GetItemSelectString();
			if(strselected != null &&
				selectstring.Count > 0 &&
				selectstring.Contains(strselected))
			{
				obj.Selected = true;
				SelectItemlist.Add(obj);
			}
		}
		/// <summary>
		/// Reverses SetItemSelectState and also forgets the item's string, so a later
		/// SetItemSelectState will no longer select the item.
		/// </summary>
		public void SetItemNormalState(UIObject obj)
		{
			String strselected;
			strselected = obj.GetItemSelectString();
			if(strselected != null &&
				selectstring.Count > 0 &&
				selectstring.Contains(strselected))
			{
				obj.Selected = false;
				SelectItemlist.Remove(obj);
				selectstring.Remove(strselected);
			}
		}
		public UIObject CreateScrbar(string xmlID)
		{
			// we only want the child node of our node with the given XML ID
			string                                   xpath = string.Format("descendant::*[@id='{0}']", xmlID);

			XmlNode childFromStyle    = m_styleNode.SelectSingleNode(xpath);

			UIObject nuChild = Engine.ResourceManager.theResourceManager[Assembly].ObjectFactory(this, childFromStyle);
			if(nuChild != null)
			{
				string currChildStr = m_children.Count.ToString();
				string prevChildStr = (m_children.Count - 1).ToString();
				int currCount = m_children.Count;
				// The scrollbar is stored under xmlID. Every other lookup in this class uses
				// "List.scrollbar", so that is the id this method has to receive.
				nuChild.ID = xmlID;
				m_children.Add(nuChild.ID, nuChild);
				
				nuChild.Loaded();

				// create the thumb
				
				Size thumbSize = m_cellSize;
				Utility.ResizeEngine scaler = Engine.ResourceManager.theResourceManager.ResizeEngine;
				if( m_cellRatio != 0 )
				{
					thumbSize.Height = (int)(m_cellSize.Height*scaler.ScalingFactorY);
					thumbSize.Width = (int)((float)thumbSize.Height*m_cellRatio/scaler.ScalingFactorX);
				}
				
				
				Rectangle rc = nuChild.OriginalRect;
				// Aligns the scrollbar's right edge with the right edge of the list.
				rc.X = OriginalRect.Right - rc.Width;

				nuChild.OriginalRect = rc;

				// The scrollbar is only shown when there are more rows than fit on one page.
				if(this.RowCount > m_nRowsPerPage)
				{
					nuChild.Visible = true;
				}
				else
				{
					nuChild.Visible = false;
				}
				// Relaying out from index 0 recomputes the column count now that the scrollbar
				// width may apply, and SetScrollInfo then sets the range.
				this.RecalcLayout(Engine.ResourceManager.theResourceManager.ResizeEngine, 0, false);
				SetScrollInfo();

			}
			
			return nuChild;
		}

		public void SetScrollInfo()
		{
			string	strID;
			int nPageNum;		

			// The child under "List.scrollbar" is used as a ScrollBar without a null check, so
			// this method must only be called once that child exists. When every row fits, the
			// range is collapsed to 0 and the bar is hidden.
			if(this.RowCount <= m_nRowsPerPage)
			{
				strID = "List.scrollbar";
				ScrollBar thumbPart = m_children[strID] as ScrollBar;
				thumbPart.SetScrollRange(0, 0);
				thumbPart.Visible = false;
			}
			else
			{
				strID = "List.scrollbar";
				ScrollBar thumbPart = m_children[strID] as ScrollBar;

				// For example, 12 rows with 5 rows per page give a range of 0 to 7, a page size of
				// 5, and a position equal to the first visible row.
				thumbPart.SetPerStepSize( this.RowCount );

				thumbPart.SetScrollRange(0, this.RowCount - m_nRowsPerPage);

				nPageNum = m_nRowsPerPage;

				thumbPart.SetScrollPageSize(nPageNum);
				thumbPart.SetScrollPos(m_nFirstVisibleRow);
				thumbPart.Visible = true;
			}
		}

		public override void RenderClient(Direct3D.Device device)
		{
			Engine.ResourceManager.theResourceManager.ResizeEngine.ScaleRect( m_clipRect);
			string                                   strID;
			bool changed = false;
			// The scrollbar's visibility is checked against the row count on every frame. When it
			// flips, the column count can change because of m_ScrBarWidth, so the layout is
			// rebuilt with bForResize set and the scroll range is refreshed.
			if(this.RowCount <= m_nRowsPerPage)
			{
				strID = "List.scrollbar";
				ScrollBar thumbPart = m_children[strID] as ScrollBar;
				if(thumbPart != null && thumbPart.Visible == true)
				{
					changed = true;
					thumbPart.Visible = false;
				}

			}
			else
			{
				strID = "List.scrollbar";
				ScrollBar thumbPart = m_children[strID] as ScrollBar;
				if(thumbPart != null && thumbPart.Visible == false)
				{
					changed = true;
					thumbPart.Visible = true;
				}
			}
			if(changed)
			{
				this.RecalcLayout(Engine.ResourceManager.theResourceManager.ResizeEngine, -1, true);
				SetScrollInfo();
				
			}
			base.RenderClient (device);
		}

		protected void OnItemMouseEnter(Object sender, System.EventArgs e)
		{
			UIObject obj = sender as UIObject;
			if(obj != null)
			{
				// Hovering selects the item. Its ID is parsed back to an index, which throws if
				// the ID is not numeric. Only children from CreateChild are wired to this handler.
				Int32   itemID = System.Convert.ToInt32(obj.ID);

				SelectedIndex = itemID;
			}
		}

		protected virtual void OnClick(Object sender, System.EventArgs e)
		{
			UIObject _sender = sender as UIObject;
			if(_sender == null)
			{
				return;
			}
			// An item that is clicked while unfocused first gets a mouse-enter event, which
			// selects it through OnItemMouseEnter.
			if (!_sender.HasFocus)
			{
				RaiseMouseEnterEvent(_sender, e);
			}
			
			if(_sender.b_CanSelected())
			{
				// In single-select mode the first recorded item is unselected and its string
				// forgotten, then the clicked item is selected and its string recorded. When the
				// clicked item is the one already selected, it ends up selected, with its string
				// removed and added again.
				if(!bSupportMultiSel)
				{
					if(SelectItemlist.Count > 0)
					{
						UIObject objitem = SelectItemlist[0] as UIObject;
						objitem.Selected = false;
						String strans = objitem.GetItemSelectString();
						if(strans != null && selectstring.Count > 0)
						{
							selectstring.Remove(strans);
						}
					}
					_sender.Selected = true;
					String _strans = _sender.GetItemSelectString();
					if(_strans != null)
					{
						selectstring.Add(_strans);
					}
				}
				else
				{
					// In multi-select mode the item's selected flag is toggled, and its string is
					// added or removed to match.
					_sender.Selected = !_sender.Selected;
					String _strans = _sender.GetItemSelectString();
					if(_strans != null)
					{
						if(selectstring.Contains(_strans))
						{
							selectstring.Remove(_strans);
						}
						else
						{
							selectstring.Add(_strans);
						}
					}
				}
			}

			//生成 SelectItemlist mulit or single
			if(_sender != null && _sender.b_CanSelected())
			{
				if(!bSupportMultiSel)
				{
					if(SelectItemlist != null)
					{
						SelectItemlist.Clear();					
						SelectItemlist.Add(_sender);
					}
				}
				else	
				{
					if(SelectItemlist.Contains(_sender))
					{
						SelectItemlist.Remove(_sender);
					}
					else
					{
						SelectItemlist.Add(_sender);
					}
				}
				if(ItemSelectChanged != null)
				{
					EventArgs e1 = new EventArgs();
					ItemSelectChanged(this, e1);
				}
			}
			// Forward the click event.
			if(ItemClicked != null)
				ItemClicked(sender, e);
		}

		public override UIObject DeeplyFindObjectHit(Point p)
		{
			// A hidden list reports no hit. Otherwise it reports an element under the point, or
			// the list itself when the point is inside m_itemRect but over no element.
			if(Visible == false)
				return null;

			UIObject hit= FindElementHit(p);
			if(hit == null && m_itemRect.Contains(p))
			{
				hit = this;
			}

			return hit;
		}

		public UIObject FindElementHit(Point p)
		{
			UIObject    hit = null;
			String              strID;

			strID = "List.scrollbar";

			{
				// The scrollbar is tested first, against its client rect, so it wins over any item
				// lying under it.
				ScrollBar thumbPart = m_children[strID] as ScrollBar;
				if(thumbPart != null && thumbPart.Visible == true)
				{
					if(thumbPart.ClientRect.Contains(p) == true)
						hit = thumbPart;
				}
			}

			if(hit == null)
				hit = base.FindObjectHit(p);

			// The list itself is reported as null, so callers of this method only ever see
			// elements.
			if(hit == this)
				return null;

			return hit;
		}

		public override UIObject FindObjectHit(Point p)
		{
			UIObject    hit = null;
			

			hit = FindElementHit(p);
			// FindElementHit never returns this, so this check always passes. Any point within
			// m_itemRect reports the list itself, even over an item, and outside that rect the
			// element hit or null is returned.
			if(hit != this)
			{
				if(m_itemRect.Contains(p))
				{
					hit = this;
				}
			}
			return hit;
		}

		protected override void OnMouseMove(Object sender, MouseEventArgs e)
		{
			UIObject    hit = FindElementHit(new Point(e.X, e.Y));

			if(hit == null)
				return;
			
			// While the list has focus, moves go to the tracked item if it holds capture or is
			// still under the pointer.
			if(m_selectedItem != null && this.m_bFocus == true)
			{
				if(this.m_selectedItem.Capture == true ||
					(this.m_selectedItem == hit && this.m_selectedItem != this))
				{
					this.RaiseMouseMoveEvent(m_selectedItem, e);
					return;
				}
			}
			
			// When the pointer reaches a different element, the old tracked item gets a
			// mouse-leave event first.
			if(hit != m_selectedItem && m_selectedItem != null && this.m_bFocus == true && m_bFocus == true)
			{
				this.RaiseMouseLeaveEvent(m_selectedItem, e);
			}
			
			// Elements that hold capture do not get a mouse-enter event. Otherwise the new element
			// gets one and becomes the tracked item, and this also happens when the list is
			// unfocused.
			if(hit != null && (! hit.Capture) )
			{
				if(hit != m_selectedItem || !this.HasFocus)
				{
					System.EventArgs emptyEvent = e;

					RaiseMouseEnterEvent(hit, emptyEvent);

					m_selectedItem = hit;
				}
			}
		}
		
		protected override void OnMouseDown(Object sender, MouseEventArgs e)
		{
			// After a wheel event, the first press raises one mouse move on the list at the press
			// coordinates and clears the flag, so each wheel event causes at most one such move.
			if(this.MouseWheelReceivedBeforeClick == true)
			{
					this.RaiseMouseMoveEvent(this, e);
				MouseWheelReceivedBeforeClick = false;
			}
	
			UIObject    hit = FindElementHit(new Point(e.X, e.Y));
			if(hit == null)
				return;
			
			if(hit != this)
				this.RaiseMouseDownEvent(hit, e);

			// The pressed element becomes the tracked item, so OnMouseUp delivers the release to
			// it.
			if(hit != m_selectedItem)
			{
				m_selectedItem = hit;
			}			
			base.OnMouseDown (sender, e);
		}

		protected override void OnMouseUp(Object sender, MouseEventArgs e)
		{
			UIObject    hit = null;
		
			if(m_selectedItem == null)
				return;

			// An item that holds capture gets the release even when the pointer has left it.
			if(this.m_selectedItem.Capture == true)
				hit = this.m_selectedItem;
			else
				hit = this.FindElementHit(new Point(e.X, e.Y));
		
			if(hit != null && hit != this)
				RaiseMouseUpEvent(hit, e);
		}
		
		protected bool MouseWheelReceivedBeforeClick
		{
			get { return mMouseWheelReceivedBeforeClick; }
			set { mMouseWheelReceivedBeforeClick = value; }
		}

		private bool mMouseWheelReceivedBeforeClick = false;

		protected override void OnMouseWheel(Object sender, MouseEventArgs e)
		{
				// The flag is set even when the list is not focused, so the next OnMouseDown
				// always sees it.
				this.MouseWheelReceivedBeforeClick = true;

			if(HasFocus == false)
				return;

			// When the tracked item is the scrollbar, the wheel scrolls the bar instead of
			// changing the selection.
			if(m_selectedItem == this.m_children["List.scrollbar"])		// so that the scrollbar will work, anyway
			{
			// send it directly to the scrollbar
			this.m_selectedItem.RaiseMouseWheelEvent(m_selectedItem, e);
				return;
			}
			// A negative delta moves the selection one row down, and a positive delta moves it one
			// row up.
			if(e.Delta < 0)
				SelectDown(false, -1);
			else if(e.Delta > 0)
				SelectUp(false, -1);
			
			// The selected index is then set again from the ID of the focused object. A
			// non-numeric ID throws and is ignored.
			UIObject obj = this.FindObjectWithFocus();
			if(obj != null)
			{
				if(obj == this)
					return;
				
				try
				{
					this.SelectedIndex = System.Convert.ToInt32(obj.ID);
				}
				catch(Exception)
				{
				}
			}
		}

		public override void OnSelectionKey(Object sender, KeyEventArgs e)
		{
			String              strID;

			strID = m_szID;
			strID += ":Listbox OnSelectionKey";

			// The selection key is passed on to the tracked item.
			if(m_selectedItem != null)
				RaiseSelectionKeyEvent(m_selectedItem, e);
		}

		public override void OnUpArrow(Object sender, KeyEventArgs e)
		{
			String              strID;
			if( m_bFocus == false )
				return;
			
			// C# integer division truncates toward zero, so an index of -1 counts as row 0.
			this.m_nSelectedRow = this.SelectedIndex / this.m_nColumns;

			strID = m_szID;
			strID += ": listbox OnUpArrow";

			// Outside the top row the selection moves up one row. In the top row, the key goes to
			// the tracked item or to the base class, which lets navigation leave the list.
			if(this.m_nSelectedRow != 0)
			{
				SelectUp(false, -1);
				return;
			}

			if(m_selectedItem != null)
				m_selectedItem.RaiseUpArrowEvent(m_selectedItem, e);
			else
				base.OnUpArrow(sender, e);

		}

		public override void OnDownArrow(Object sender, KeyEventArgs e)
		{
			String              strID;

			strID = m_szID;
			strID += ": listbox OnDownArrow";

			if( m_bFocus == false )
				return;

			this.m_nSelectedRow = this.SelectedIndex / this.m_nColumns;

			// Outside the last row the selection moves down one row. In the last row, the key is
			// passed on the same way as for the up arrow.
			if(m_nSelectedRow != this.RowCount - 1)
			{
				SelectDown(false, -1);
				return;
			}

			if(m_selectedItem != null)
				m_selectedItem.RaiseDownArrowEvent(m_selectedItem, e);
			else
				base.OnDownArrow(sender, e);

		}

		public override void OnLeftArrow(Object sender, KeyEventArgs e)
		{
			if( m_bFocus == false )
				return;

			// Left and right never move the selection themselves. Unhandled keys are forwarded to
			// the tracked item, or to the base class when there is none.
			if( e.Handled == true)
				return;

			String              strID;

			strID = m_szID;
			strID += ":listbox OnLeftArrow";

			if(m_selectedItem != null)
				m_selectedItem.RaiseLeftArrowEvent(m_selectedItem, e);
			else
				base.OnLeftArrow(sender, e);
		}
		public override void OnRightArrow(Object sender, KeyEventArgs e)
		{
			if( m_bFocus == false )
				return;

			if( e.Handled == true)
				return;

			String              strID;

			strID = m_szID;
			strID += ":listbox OnRightArrow";

			if(m_selectedItem != null)
				m_selectedItem.RaiseRightArrowEvent(m_selectedItem, e);
			else
				base.OnRightArrow(sender, e);
		}
		//指定开始item，重新Recalc
		public virtual void RecalcLayout(Utility.ResizeEngine scaler, int nIndex, bool bForResize)
		{
			//check whether to display the listscroll bar
			bool bExistListScroll = false;
			// Recomputes the column count from the scaled cell size and clamps the first visible
			// row. Then, from nIndex to the end (-1 means from 0), it puts each item into its cell
			// relative to the first visible row, and hides rows that fall outside the page.
			bool bListScrollVisible = false;

			
			ListScr listscroll_scrollerbutton = m_children["List.scrollbar"] as ListScr;
			if(listscroll_scrollerbutton == null)
			{
				bExistListScroll = false;
			}
			else
			{
				bExistListScroll = true;
				bListScrollVisible = listscroll_scrollerbutton.Visible;
			}
		

			// Only the height is scaled directly; the width is derived from it through the ratio
			// and divided by the X factor. For example, 120 by 40 cells with both factors at 1.5
			// give a height of 60 and a width of 60 * 3 / 1.5 = 120. A zero X factor sets the
			// height to 0 and leaves the width unscaled.
			Size cellsizScan = m_cellSize;
			if( m_cellRatio != 0 )
			{
				cellsizScan.Height = (int)(m_cellSize.Height*scaler.ScalingFactorY);
				if(scaler.ScalingFactorX == 0)
					cellsizScan.Height = 0;
				else
					cellsizScan.Width = (int)((float)cellsizScan.Height*m_cellRatio/scaler.ScalingFactorX);
			}
			// The width is divided by the cell width, minus the scrollbar width when the bar is
			// shown, with a minimum of one column. For example, 400 wide, a 20-pixel bar and
			// 120-pixel cells give (400 - 20) / 120 = 3 columns.
			int nCols = 0;
			if(cellsizScan.Width > 0)
			{
				if(bExistListScroll == false || bListScrollVisible == false)
				{
					nCols = m_originalRect.Width / cellsizScan.Width;
				}
				else
				{
					//relative to the windows resizing
					nCols = (m_originalRect.Width - this.m_ScrBarWidth) / cellsizScan.Width;
				}

			}
			if(nCols == 0)
			{
				nCols++;
			}
			m_nColumns = nCols;

			int n_SumRows = 0;

			//get n_SumRows
			if(bExistListScroll)
			{
				// This is a ceiling division that leaves the scrollbar out. For example, 10 items
				// plus a scrollbar with 3 columns give (11 - 1 + 2) / 3 = 4 rows.
				n_SumRows = (m_children.Count - 1 + (m_nColumns - 1) ) / m_nColumns;	//including the scrollbar
			}
			else
			{
				n_SumRows = (m_children.Count + (m_nColumns - 1) ) / m_nColumns;
			}

			//handle when lose SumRows after resize
			if(m_nFirstVisibleRow > (n_SumRows - m_nRowsPerPage) ) 
			{
				m_nFirstVisibleRow = n_SumRows - m_nRowsPerPage;
			}
			if(m_nFirstVisibleRow < 0)
			{
				m_nFirstVisibleRow = 0;
			}

			for(int i = (nIndex == -1) ?  0 : nIndex; i < m_children.Count; ++i)
			{
				UIObject    iter=null;

				// The last position is tried as the scrollbar first, and the scrollbar is then
				// skipped by the ListScr test. Any missing key ends the whole layout at that
				// point.
				if(i == m_children.Count - 1)
				{	//for list scrollbar button
					iter = m_children["List.scrollbar"] as UIObject;
					if(iter == null)
					{
						iter = m_children[i.ToString()] as UIObject;
					}
				}
				else	
				{

					iter = m_children[i.ToString()] as UIObject;
				}

				if(iter == null)
					return;

				ListScr list_ScrollButton = iter as ListScr;

				//not for list scrollbar
				if(list_ScrollButton == null)
				{				

					// For example, with 3 columns, i = 7 is in column 1 of row 2. With a first
					// visible row of 1, it is drawn in page row 1.
					int     itemColumn = i % m_nColumns ;
					int     itemRow = i / m_nColumns;

					int     itemRowOffset = itemRow - this.m_nFirstVisibleRow;
					if(itemRowOffset < 0 || itemRowOffset >= m_nRowsPerPage)
					{
						iter.Visible = false;
						// During a resize, hidden items keep their old rects. Otherwise they are
						// still placed at their offset, which can be negative or beyond the page.
						if(bForResize) //for resizing, hide those item lines (outside)
							continue;
					}
					else
						iter.Visible = true;

					{
						Rectangle rc = iter.OriginalRect;

						// Single-column items span either the scaled cell width or the list width
						// minus the bar, adjusted by the gap between the cell height and the
						// item's own height. For example, 400 - 20 - (40 - 36) = 376.
						if(m_nColumns == 1)
						{
							if(m_ScrBarWidth == 0)
								rc.Width = cellsizScan.Width;
							else
								rc.Width = Math.Abs(this.m_originalRect.Width - this.m_ScrBarWidth - (m_cellSize.Height - rc.Height));
							if(iter.KeepAspectRatio)
								iter.KeepAspectRatio = false;
						}

						// X uses the scaled cell width, while Y uses the unscaled cell height.
						rc.X = cellsizScan.Width * itemColumn + OriginalRect.X;
						rc.Y = m_cellSize.Height * itemRowOffset + OriginalRect.Y;
						iter.OriginalRect = rc;
					}
				}//end if(list_ScrollButton == null)
			}//end for(
		}
		
		
		
		public virtual void RecalcLayout(Utility.ResizeEngine scaler, int nIndex, bool bForResize, int begin, int length)
		{
			//check whether to display the listscroll bar
			bool bExistListScroll = false;
			// Follows the same steps as the other overload, but only lays out positions from begin
			// to begin + length and ignores nIndex. Sort uses it for the range it reordered.
			bool bListScrollVisible = false;

			
			ListScr listscroll_scrollerbutton = m_children["List.scrollbar"] as ListScr;
			if(listscroll_scrollerbutton == null)
			{
				bExistListScroll = false;
			}
			else
			{
				bExistListScroll = true;
				bListScrollVisible = listscroll_scrollerbutton.Visible;
			}
		

			Size cellsizScan = m_cellSize;
			if( m_cellRatio != 0 )
			{
				cellsizScan.Height = (int)(m_cellSize.Height*scaler.ScalingFactorY);
				if(scaler.ScalingFactorX == 0)
					cellsizScan.Height = 0;
				else
					cellsizScan.Width = (int)((float)cellsizScan.Height*m_cellRatio/scaler.ScalingFactorX);
			}
			int nCols = 0;
			if(cellsizScan.Width > 0)
			{
				if(bExistListScroll == false || bListScrollVisible == false)
				{
					nCols = m_originalRect.Width / cellsizScan.Width;
				}
				else
				{
					//relative to the windows resizing
					nCols = (m_originalRect.Width - this.m_ScrBarWidth) / cellsizScan.Width;
				}

			}
			if(nCols == 0)
			{
				nCols++;
			}
			m_nColumns = nCols;

			int n_SumRows = 0;

			//get n_SumRows
			if(bExistListScroll)
			{
				n_SumRows = (m_children.Count - 1 + (m_nColumns - 1) ) / m_nColumns;	//including the scrollbar
			}
			else
			{
				n_SumRows = (m_children.Count + (m_nColumns - 1) ) / m_nColumns;
			}

			//handle when lose SumRows after resize
			if(m_nFirstVisibleRow > (n_SumRows - m_nRowsPerPage) ) 
			{
				m_nFirstVisibleRow = n_SumRows - m_nRowsPerPage;
			}
			if(m_nFirstVisibleRow < 0)
			{
				m_nFirstVisibleRow = 0;
			}

			for(int i = begin; i < begin + length; ++i)
			{
				UIObject    iter=null;

				// The same check for the last position applies here, so a range that reaches the
				// final child treats it as the scrollbar.
				if(i == m_children.Count - 1)
				{	//for list scrollbar button
					iter = m_children["List.scrollbar"] as UIObject;
					if(iter == null)
					{
						iter = m_children[i.ToString()] as UIObject;
					}
				}
				else	
				{

					iter = m_children[i.ToString()] as UIObject;
				}

				if(iter == null)
					return;

				ListScr list_ScrollButton = iter as ListScr;

				//not for list scrollbar
				if(list_ScrollButton == null)
				{				

					int     itemColumn = i % m_nColumns ;
					int     itemRow = i / m_nColumns;

					int     itemRowOffset = itemRow - this.m_nFirstVisibleRow;
					if(itemRowOffset < 0 || itemRowOffset >= m_nRowsPerPage)
					{
						iter.Visible = false;
						if(bForResize) //for resizing, hide those item lines (outside)
							continue;
					}
					else
						iter.Visible = true;

					{
						Rectangle rc = iter.OriginalRect;

						if(m_nColumns == 1)
						{
							if(m_ScrBarWidth == 0)
								rc.Width = cellsizScan.Width;
							else
								rc.Width = Math.Abs(this.m_originalRect.Width - this.m_ScrBarWidth - (m_cellSize.Height - rc.Height));
							if(iter.KeepAspectRatio)
								iter.KeepAspectRatio = false;
						}

						rc.X = cellsizScan.Width * itemColumn + OriginalRect.X;
						rc.Y = m_cellSize.Height * itemRowOffset + OriginalRect.Y;
						iter.OriginalRect = rc;
					}
				}//end if(list_ScrollButton == null)
			}//end for(
		}

		
		private void ResizeListScrl(Utility.ResizeEngine scaler )
		{
			UIObject    iter = m_children["List.scrollbar"] as UIObject;
			if(iter != null)
			{
				// Only the scrollbar is resized here. The items are placed afterwards by
				// RecalcLayout.
				iter.ResizeRelative(scaler);	
			}
		}

		public override void ResizeRelative(Utility.ResizeEngine scaler)
		{
			// Lists with a fixed column count use the base resize. Fill-with-columns lists resize
			// themselves and their scrollbar, and then lay the items out again so the column count
			// follows the new size.
			if(!m_bFillWithColumns)
				base.ResizeRelative(scaler);


			if(m_bFillWithColumns)
			{
				this.ResizeSelf(scaler);
				ResizeListScrl(scaler);
				
				this.RecalcLayout(scaler, -1, false);

		
	
			}
		}
		
		
		public virtual void SwapSelection(int nIndex)
		{
			// Does nothing for the index that is already selected. Otherwise it stores the index
			// before moving focus, so the focus and event code below see the new value.
			if(m_nSelectedIndex == nIndex)
				return;
			
			Boolean m_bCurrentlyFocusedRegardingMyUsersGlobalBehaviorReg = HasFocus;

			m_nSelectedIndex = nIndex;

			// kill the focus from the previously focused one (if it's enabled)
			if(Enabled == true)
				if(m_selectedItem != null)
				{
					if(m_selectedItem.HasFocus)
						m_selectedItem.KillFocus();
				}

			// set the focus to this element (if it's enabled)
			m_selectedItem = m_children[m_nSelectedIndex.ToString()] as UIObject;
			if(Enabled)
				if(m_bCurrentlyFocusedRegardingMyUsersGlobalBehaviorReg == true && m_selectedItem != null)
					m_selectedItem.SetFocus();

			if(SelectedIndexChanged != null)
			{
				System.EventArgs    e = new System.EventArgs();
				SelectedIndexChanged(this, e);
			}
		}

		public override void KillFocus()
		{
			base.KillFocus ();

			// Unless KeepFocusAnyway is set, the scrollbar and the tracked item lose focus too.
			// m_selectedItem is kept, so SetFocus can give focus back to the same item.
			if(!KeepFocusAnyway)
			{
				ListScr listscroll_scrollerbutton = m_children["List.scrollbar"] as ListScr;
				if(listscroll_scrollerbutton != null)
				{
					listscroll_scrollerbutton.KillFocus();
				}
				if(m_selectedItem != null)
					m_selectedItem.KillFocus();
			}
		}
		
		public void Clear()
		{

			// Every child is disposed, including the scrollbar, before the dictionary is emptied.
			// selectstring is deliberately left as it is.
			foreach(DictionaryEntry d in m_children)
			{
				UIObject    obj = d.Value as UIObject;
				obj.Dispose();
			}

			m_nSelectedRow = 0;
			m_nFirstVisibleRow = 0;

			m_children.Clear();
			SelectItemlist.Clear();
			
			m_nSelectedIndex = -1;
			m_selectedItem = null;
		}

		private void UpdateVisibleRegion(Int32 firstRow, Boolean visible)
		{
			Button      button = null;

			// Sets the visibility of one page of items starting at firstRow, and only Buttons are
			// affected. For example, first row 2 with 3 columns and 5 rows per page covers indices
			// 6 to 20. The guard only returns when the product is exactly -1.
			Int32 n = firstRow * m_nColumns;

			if(n == -1) return;

			for(Int32 k = 0; k < m_nRowsPerPage; k++)
			{
				for(Int32 h = 0; h < m_nColumns; h++)
				{
					if(n < Count)
					{
						button = this[n] as Button;
                        
						if(button != null)
							button.Visible = visible;
					}

					n++;
				}
			}
		}
	
		public void SelectDown(Boolean bPage, Int32 nIndex)
		{
			int nOldSelectedRow = this.SelectedIndex / m_nColumns;
			int nOldSelectedIndex = this.SelectedIndex % m_nColumns;
			int nColumnInVisibleRow = this.SelectedIndex % m_nColumns;


			int nRowCount = this.RowCount;

			// The target row is one row down, a page down, or the row of nIndex, capped at the
			// last row.
			int nNewSelectedRow = nOldSelectedRow + 1;
			if(bPage)
				nNewSelectedRow = nOldSelectedRow + this.m_nRowsPerPage;
			else if(nIndex != -1)
				nNewSelectedRow = nIndex / m_nColumns;

			if(nNewSelectedRow > nRowCount - 1)
				nNewSelectedRow = nRowCount - 1;

			int nNewSelectedIndex = 0;
			// The target index is nIndex itself, or the same column in the target row, capped at
			// the last item, which is Count - 2 when a scrollbar child is last. For example, with
			// 3 columns, index 4 and 5 rows per page, paging gives row 6 and index 19, or 14 with
			// 15 items.
			if(nIndex != -1) 
				nNewSelectedIndex = nIndex;
			else
				nNewSelectedIndex = m_nColumns * nNewSelectedRow + nColumnInVisibleRow;

			int nFirstRowIdx = 0;
			UIObject    thumbObj = m_children["List.scrollbar"] as UIObject;
			if(thumbObj != null)
			{
				if(nNewSelectedIndex >= m_children.Count - 1)
					nNewSelectedIndex = m_children.Count - 2;
			}
			else
			{
				if(nNewSelectedIndex >= m_children.Count)
					nNewSelectedIndex = m_children.Count - 1;
			}

			UIObject selObj = m_children[nNewSelectedIndex.ToString()] as UIObject;

			// If the target item is already visible, the page stays where it is. Otherwise, line
			// steps and single columns scroll until the target row is the bottom row of the page,
			// and multi-column paging snaps to a page boundary. For example, with 5 per page, row
			// 7 gives 3 for a line step and 5 for a page.
			if(selObj != null && selObj.Visible)
				nFirstRowIdx= m_nFirstVisibleRow;
			else if( m_nColumns == 1 || bPage == false)
				nFirstRowIdx = nNewSelectedRow - m_nRowsPerPage + 1;
			else
				nFirstRowIdx = nNewSelectedRow - nNewSelectedRow % m_nRowsPerPage;

  			// The first row is kept within the last full page, with a floor of 0.
  			if(nFirstRowIdx > this.RowCount - m_nRowsPerPage)
			{
				nFirstRowIdx = this.RowCount - m_nRowsPerPage;
			}

			int restRowNum = this.RowCount - nFirstRowIdx;
			if(restRowNum < m_nRowsPerPage)
				nFirstRowIdx--;
			if(nFirstRowIdx < 0)
				nFirstRowIdx = 0;

			if(nNewSelectedIndex > Count - 1)
				nNewSelectedIndex = Count - 1;

			m_nSelectedRow = nNewSelectedRow;
			// The page is assigned before SwapSelection, so the new item is already laid out when
			// it gets focus.
			this.FirstVisibleRow = nFirstRowIdx;

			this.SwapSelection(nNewSelectedIndex);

		}

		public void SelectUp(Boolean bPage, Int32 nIndex)
		{
			int nOldSelectedRow = this.SelectedIndex / m_nColumns;
			int nOldSelectedIndex = this.SelectedIndex % m_nColumns;
			int nColumnInVisibleRow = this.SelectedIndex % m_nColumns;
			
			int nRowCount = this.RowCount;

			// Mirrors SelectDown: the target row is one up, a page up, or the row of nIndex, with
			// a floor of 0.
			int nNewSelectedRow = nOldSelectedRow - 1;
			if(bPage)
				nNewSelectedRow = nOldSelectedRow - this.m_nRowsPerPage;
			else if(nIndex != -1)
				nNewSelectedRow = nIndex / m_nColumns;
			if(nNewSelectedRow < 0)
				nNewSelectedRow = 0;

			int nNewSelectedIndex = 0;
			if(nIndex != -1) 
				nNewSelectedIndex = nIndex;
			else
				nNewSelectedIndex = m_nColumns * nNewSelectedRow + nColumnInVisibleRow;

			int nFirstRowIdx = 0;
					

			UIObject selObj = m_children[nNewSelectedIndex.ToString()] as UIObject;

			// A hidden target row becomes the top of the page, or multi-column paging snaps to a
			// page boundary. For example, with 5 per page, a first row of 6 and a target row of 4,
			// the first row becomes 4.
			if(selObj != null && selObj.Visible)
				nFirstRowIdx= m_nFirstVisibleRow;
			else if( m_nColumns == 1 || bPage == false)
				nFirstRowIdx = nNewSelectedRow;
			else
				nFirstRowIdx = nNewSelectedRow - nNewSelectedRow % m_nRowsPerPage;

  			if(nFirstRowIdx < 0)
			{
				nFirstRowIdx = 0;
			}

			if(nNewSelectedIndex < 0)
				nNewSelectedIndex = 0;

			m_nSelectedRow = nNewSelectedRow;
			this.FirstVisibleRow = nFirstRowIdx;

			this.SwapSelection(nNewSelectedIndex);
		}

		public override void OnKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			switch(e.KeyCode)
			{
				// Keys.Next is Page Down and Keys.Prior is Page Up. Both are marked handled here,
				// but the base handler still receives the event.
				case Keys.Next:
					PageDown();
					e.Handled = true;
					break;
				case Keys.Prior:
					PageUp();
					e.Handled = true;
					break;
			}
			base.OnKeyDown (sender, e);
		}

		private void PageUp()
		{
			this.SelectUp(true, -1);

		}

		private void PageDown()
		{
			this.SelectDown(true, -1);
		}

		public void Sort(IComparer comparer, int begin, int length, bool b_Ascending)
		{
			// The selected position is saved before sorting. Lists of zero or one item are left as
			// they are.
			int oldindex = this.SelectedIndex;
			if(length <= 1)
				return;
			
			UIObject[] objs = new UIObject[length];
			for(int i = begin; i < begin + length; ++i)
			{
				objs[i - begin] = this[i];
			}

			NotComparer notcomparer=null;

			// Descending order wraps the comparer in NotComparer instead of reversing the array.
			if(b_Ascending)
				Array.Sort(objs, 0, length, comparer);
			else
			{
				notcomparer = new NotComparer(comparer);
				Array.Sort(objs, 0, length, notcomparer);
			}

			//notify the visual objects some attributes has reordered
			for(int i = begin; i < begin +length; ++i)
			{
				this[i] = objs[i-begin];
				// Each item's ID is rewritten to its new position, so IDs and keys stay equal.
				this[i].ID = i.ToString();
			}
			// Because the stored index already equals oldindex, this takes the equal-value branch.
			// Focus goes again to whatever item now sits at the old position; the selection does
			// not follow the moved item.
			this.SelectedIndex = oldindex;	//keeped selected
			this.RecalcLayout(Engine.ResourceManager.theResourceManager.ResizeEngine, -1, false, begin, length);
		}

		private class NotComparer : IComparer
		{
			IComparer mComparer;
			public NotComparer(IComparer comparer)
			{
				mComparer = comparer;
			}
			#region IComparer Members

			public int Compare(object x, object y)
			{
				// Negating the result swaps which argument counts as smaller.
				return - mComparer.Compare(x, y);
			}

			#endregion
		}
		public virtual int GetSelectedCount()
		{
			if(SelectItemlist != null)
			{
				return SelectItemlist.Count;
			}
			return 0;
		}
		public UIObject GetFirstSelectedItem()
		{
			if(SelectItemlist == null)
			{
				return null;
			}
			if(SelectItemlist.Count == 0)
				return null;

			// The cursor is static, so every ListBoxWS shares it, and one enumeration has to
			// finish before another instance starts. The usual order is GetFirstSelectedItem, then
			// GetNextSelectedItem until it returns null.
			nGetSel_Index = 0;
			UIObject obj = SelectItemlist[nGetSel_Index] as UIObject;

			return obj;
		}
		static int nGetSel_Index = -1;
		public UIObject GetNextSelectedItem()
		{
			if(SelectItemlist == null)
			{
				return null;
			}
			// Without a first call the cursor starts at -1, so the first call here returns item 0.
			nGetSel_Index ++;	

			if(nGetSel_Index >= SelectItemlist.Count)
			{
				return null;
			}

			UIObject obj = SelectItemlist[nGetSel_Index] as UIObject;

			return obj;
		}
		public void OnItemRightClick(object send, System.EventArgs e)
		{
			if(ItemRightClicked != null)
			{
				ItemRightClicked(send, e);
			}
		}
		public void OnItemDblClick(object sender, System.EventArgs e)
		{
			UIObject obj = sender as UIObject;
			if(obj != null)
			{
				// A double-click releases the item's capture and moves focus to the item if it can
				// take focus and is not already tracked. The event is forwarded in every case.
				if(obj.Capture == true)
					obj.Capture = false;
				
				if(obj.CanReceiveFocus() == true && (m_selectedItem != obj))
				{
					if(m_selectedItem != null)
						m_selectedItem.KillFocus();

					obj.SetFocus();
				}
			}

			// Forward the click event.
			if(ItemDoubleClicked != null)
				ItemDoubleClicked(sender, e);
		}
		// 在Filemanager下边，获取选择项的目录是
		public virtual StringCollection GetSelectedStrings()
		{
			// A copy is returned, so callers can change it without altering the selection record.
			StringCollection sc = new StringCollection();
			foreach(string str in this.selectstring)
			{
				sc.Add(str);
			}
			return sc;
		}

		// 在filebrowser下
		public virtual void ShowSelectItems()
		{
		}
		protected override void OnMouseEnter(Object sender, System.EventArgs e)
		{
			// Only mouse arguments that have an element under their coordinates reach the base
			// handler. Plain EventArgs are dropped.
			MouseEventArgs me = e as MouseEventArgs;
			if(me == null)
				return;

			UIObject    hit = FindElementHit(new Point(me.X, me.Y));
			if(hit == null)
				return;
			base.OnMouseEnter (sender, e);
		}

		protected override void OnMouseLeave(Object sender, System.EventArgs e)
		{
			base.OnMouseLeave (sender, e);
		}


		public override void SetFocus()
		{
			base.SetFocus ();
			// Focus goes back to the tracked item. When there is none, index 0 is selected through
			// SwapSelection.
			if(m_selectedItem != null)
			{
				m_selectedItem.SetFocus();
			}
			else
				this.SwapSelection(0);
		}

		public virtual void	SelectItemByIndex(int index)
		{
			UIObject    _sender = m_children[index.ToString()] as UIObject;
			if(_sender == null)
			{
				return;
			}
			// Uses the same selection and SelectItemlist updates as OnClick, addressed by index.
			// It does not raise a mouse-enter event or forward ItemClicked.
			if(_sender.b_CanSelected())
			{
				if(!bSupportMultiSel)
				{
					if(SelectItemlist.Count > 0)
					{
						UIObject objitem = SelectItemlist[0] as UIObject;
						objitem.Selected = false;
						String strans = objitem.GetItemSelectString();
						if(strans != null && selectstring.Count > 0)
						{
							selectstring.Remove(strans);
						}
					}
					_sender.Selected = true;
					String _strans = _sender.GetItemSelectString();
					if(_strans != null)
					{
						selectstring.Add(_strans);
					}
				}
				else
				{
					_sender.Selected = !_sender.Selected;
					String _strans = _sender.GetItemSelectString();
					if(_strans != null)
					{
						if(selectstring.Contains(_strans))
						{
							selectstring.Remove(_strans);
						}
						else
						{
							selectstring.Add(_strans);
						}
					}
				}
			}

			//生成 SelectItemlist mulit or single
			if(_sender != null && _sender.b_CanSelected())
			{
				if(!bSupportMultiSel)
				{
					if(SelectItemlist != null)
					{
						SelectItemlist.Clear();					
						SelectItemlist.Add(_sender);
					}
				}
				else	
				{
					if(SelectItemlist.Contains(_sender))
					{
						SelectItemlist.Remove(_sender);
					}
					else
					{
						SelectItemlist.Add(_sender);
					}
				}
				if(ItemSelectChanged != null)
				{
					EventArgs e = new EventArgs();
					ItemSelectChanged(this, e);
				}
			}
		}
		public override void OnChannelUp(object sender, System.EventArgs e)
		{
			// Channel up and down page the list just like Page Up and Page Down.
			PageUp();
		}

		public override void OnChannelDown(object sender, System.EventArgs e)
		{
			PageDown();
		}
		// 当选择项变化时刷新tips
		protected void OnSelectedItemChanged(Object sender, System.EventArgs e)
		{
			// Tips are only shown when the parent is a PaneWithTips, tips are enabled, the tracked
			// item is a Button, and a generator has been set.
			PaneWithTips tipsPane = UIParent as PaneWithTips;
			if(tipsPane != null && this.bShowTips)
			{
				string szTips, szStatusBarTips;
				Button btn = m_selectedItem as Button;
				if(btn != null && m_nTipsGenerator != null)
				{
					m_nTipsGenerator.Generate(this.Assembly, btn, out szTips, out szStatusBarTips);
					tipsPane.SetTooltip(szTips, szStatusBarTips);
				}
			}
		}

		public void SetTipsGenerator(Engine.ITipsGenerator generator)
		{
			m_nTipsGenerator = generator;
		}

		/// <summary>
		/// Hierarchy Enhancements (UIParent report to Main UIParent on lost FOCUS)
		/// </summary>
		/// <param name="child"></param>
		/// <param name="initiator"></param>
		public override void OnChildNotifyLostFocus(UIObject child, UIObject initiator)
		{
			SetStateNormal();
			// The list reports itself as the child, so the parent sees the list losing focus
			// rather than one of its items.
			base.OnChildNotifyLostFocus (this, initiator);
		}

		/// <summary>
		/// Hierarchy Enhancements (UIParent report to Main UIParent on gain FOCUS)
		/// </summary>
		/// <param name="child"></param>
		/// <param name="initiator"></param>
		public override void OnChildNotifyGainFocus(UIObject child, UIObject initiator)
		{
			SetStateFocus();
			// The child that gained focus becomes the tracked item. A scrollbar child returns
			// early, so the index is not updated and the base handler is not called.
			m_selectedItem = child;
			
			try
			{
				ListScr listscroll_scrollerbutton = child as ListScr;
				if(listscroll_scrollerbutton != null)
				{
					return;
				}
				else
				{
					// An item's ID becomes the selected index and SelectedIndexChanged is raised.
					// A non-numeric ID throws here, is caught, and the base handler is still
					// called.
					int     nNuValue = System.Convert.ToInt32(child.ID);
			        m_nSelectedIndex = nNuValue;

					if(SelectedIndexChanged != null)
					{
						EventArgs e = new EventArgs();
						SelectedIndexChanged(this, e);
					}
				}
			}
			catch(Exception)
			{
			}

			base.OnChildNotifyGainFocus(this, initiator);
			
		}

		/// <summary>
		/// Hierarchy Enhancements (short cut for CanReceiveFocus for derivated classes who wants to override this
		/// convenient (no need to overwrite OnChilds...)
		/// </summary>
		/// <returns></returns>
		public override bool CanReceiveFocus()
		{
			// A hidden or disabled list refuses focus. Otherwise it accepts focus if any child can
			// take it, so an empty list refuses focus.
			if( Visible == false || Enabled == false)
				return false;

			bool returnResult = false;
			foreach ( DictionaryEntry d in this.Children)
			{
				UIObject o;

				o = d.Value as UIObject;
				if(o != null && o.CanReceiveFocus())
				{
					returnResult = true;
					break;
				}
			}
			return returnResult;
		}

		/// <summary>
		/// stop links from unrelated keyboard messages when not visible
		/// </summary>
		public override bool Visible
		{
			get
			{
				return  m_visible;
			}
			set
			{
				// Hiding the list takes focus away from the tracked item before the base class
				// changes visibility.
				if(m_selectedItem != null && value == false)
					m_selectedItem.KillFocus();

				base.Visible = value;
			}
		}

	}
}
