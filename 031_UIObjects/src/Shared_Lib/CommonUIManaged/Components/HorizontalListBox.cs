using System;
using System.Collections;
using System.Collections.Specialized;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using CommonUIManaged.Utility;
using CommonUIManaged.Engine;
using Microsoft.DirectX.Direct3D;

namespace CommonUIManaged.UIObjects
{
	/// <summary>
	/// Summary description for List.
	/// </summary>
	public class HorizontalListBox : UIObject
	{
		private System.Drawing.Rectangle		m_clipRect;
		private bool							m_integralHeight = true;
		private int								m_nSelectedIndex = -1;
		private bool							m_bFillWithColumns = false;

		private UIObject						m_selectedItem = null;
		private Size							m_cellSize = Size.Empty;
		private float							m_cellRatio = 0.0f;
		private int								m_nRows = 1;
		private int								m_nSelectedColumn = 0;
		private int								m_nColumnsPerPage = 0;
		private int								m_nFirstVisibleColumn = 0;

		private int	m_ScrBarHeight = 0;
		protected bool m_bSupportMultiSel = true;

		// events
		public event System.EventHandler		SelectedIndexChanged;
		public event System.EventHandler		ItemClicked;
		public event System.EventHandler		ItemRightClicked;
		public event System.EventHandler		ItemSelectChanged;
		public event System.EventHandler       ItemDoubleClicked;
		public StringCollection selectstring;
		protected ArrayList SelectItemlist;

		// public properties
		// get defined ColumnsPerPage
		public int ColumnsPerPage
		{
			get { return m_nColumnsPerPage; }
		}

		public int ScrBarHeight
		{
			get
			{
				return m_ScrBarHeight;
			}
			set
			{
				m_ScrBarHeight = value;
			}
		}
		public int Rows
		{
			get { return m_nRows; }
		}

		// multi selections support
		public bool		SupportMultiSel
		{
			get { return m_bSupportMultiSel; }
		}
		public void		EnableMultiSel(bool bSupported)
		{
			m_bSupportMultiSel = bSupported;
		}
		// multi selections support


		public int FirstVisibleColumn
		{
			get { return m_nFirstVisibleColumn; }
			set
			{
				int nOldFirstVisibleColumn = m_nFirstVisibleColumn;

				m_nFirstVisibleColumn = value;
				if (nOldFirstVisibleColumn != m_nFirstVisibleColumn)
				{
					if (this.bWithScrollBars)
					{
						SetScrollInfo();
					}

					RefreshThumb();


					//If the selected index not in this page,reset the selection
					//this is because the page layout changes when switching between menu.
					int R = m_nSelectedIndex / this.Rows;
					int nRow=m_nSelectedIndex%this.Rows;
					// Example: with 2 rows, index 9 is column 4, row 1. A first visible column of
					// 0 with 3 per page moves the selection to index 1, the same row in the first
					// visible column.
					if(R < this.m_nFirstVisibleColumn || R > this.m_nFirstVisibleColumn+ColumnsPerPage)
					{
						m_nSelectedIndex = this.m_nFirstVisibleColumn*this.Rows+nRow;
						if(m_nSelectedIndex >= m_children.Count)
							m_nSelectedIndex = m_children.Count-1;
					}


				}
			}
		}

		private void RefreshThumb()
		{
			int actualColumn = 0;
			int actualI = 0;
			foreach (DictionaryEntry cur in m_children)
			{
				UIObject child = cur.Value as UIObject;

				HorzListScr scrBar=child as HorzListScr;
				if(null == scrBar)
				{
					// The column offset counts from the first visible column. Items left of the
					// page get a negative X, and the containment test hides them.
					int nColumn = actualColumn - m_nFirstVisibleColumn;

					Rectangle rect = child.OriginalRect;
					rect.X = this.m_cellSize.Width*nColumn + this.OriginalRect.X;
					child.OriginalRect = rect;
					child.Visible = this.OriginalRect.Contains(rect);
					actualI++;
					// The column follows the enumeration position of non-scroll-bar children, not
					// their keys.
					actualColumn = actualI/this.Rows;
				}
			}

		}

		public bool IntegralHeight
		{
			get { return m_integralHeight; }
			set { m_integralHeight = value; }
		}
		// selected index
		public int SelectedIndex
		{
			get 
			{
				// The getter has a side effect: it reloads m_selectedItem from the child keyed by
				// the current index.
				m_selectedItem =  m_children[m_nSelectedIndex.ToString()] as UIObject;

				return m_nSelectedIndex; 
			}
			set 
			{ 
				// The direction decides which routine places the page. Both get value as an
				// explicit index, so the row is not preserved.
				if(value < m_nSelectedIndex)
					SelectLeft( false, value);
				else
				    SelectRight( false, value);
			}
		}



		public UIObject this[int nIndex]
		{
			get	{ return this[nIndex.ToString()]; }
			set	{ this[nIndex.ToString()] = value; }
		}

		// Information on the size of cells
		public Size	CellSize
		{
			get { return m_cellSize; }
			set 
			{
				m_cellSize = value; 
				// Both sides must be nonzero. Otherwise the ratio keeps its old value and no
				// division by zero occurs.
				if (m_cellSize.Width != 0 && m_cellSize.Height != 0)
				{
					m_cellRatio = ((float)m_cellSize.Width) / ((float)m_cellSize.Height);
				}
				// Index -1 lays out every child again.
				RecalcLayout(ResourceManager.theResourceManager.ResizeEngine, -1, false);
			}
		}

		public int Count
		{
			get	{ return m_children.Count; }
		}

		public int	ColumnCount
		{
			get
			{
				string	szScroll = "List.horzScrollBar";
				HorzListScr	scrollBar =  m_children[szScroll] as HorzListScr;

				int	nColCount;
				if (scrollBar == null)	// no scroll bar
				{
					// Ceiling division: 7 items in 2 rows give 4 columns.
					nColCount	= m_children.Count/this.Rows;
					if (m_children.Count%this.Rows>0)
						nColCount++; // fix the badly centered last cell

					return nColCount;
				}
				else
				{
					// The scroll bar is one of the children, so it is taken out before counting. 8
					// entries including the bar, in 2 rows, still give 4 columns.
					nColCount	= (m_children.Count - 1)/this.Rows;
					if ((m_children.Count-1)%this.Rows>0)
						nColCount++; // fix the badly centered last cell
					return nColCount;
				}


			}

		}

		public bool	bWithScrollBars
		{
			get 
			{ 
				if (m_children.Count > 0)
				{
					// Only the presence of the bar counts here, not its visibility.
					HorzListScr scrollBar = m_children["List.horzScrollBar"] as HorzListScr;
					if (scrollBar != null)
					{
						return true;
					}
					return false;
				}

				return false;
			}
		}
	#region Construct Destruct
		public HorizontalListBox(UIObject parent, XmlNode node, int iAssembly) : base(parent, node, iAssembly)
		{
			XmlAttributeCollection nodeAttributes = node.Attributes;

			XmlNode xmlTemp = nodeAttributes.GetNamedItem("columns");

			m_szStyle = "HorizontalListboxes";

			if (xmlTemp != null)
			{
				// columns="fill" switches to fill mode. Any other value must parse as an integer
				// and becomes the row count.
				if (xmlTemp.Value == "fill")
				{
					m_bFillWithColumns = true;
				}
				else
				{
					m_nRows = System.Convert.ToInt32(xmlTemp.Value);
				}
			}

			xmlTemp = nodeAttributes.GetNamedItem("cellHeight");
			if (xmlTemp != null)
			{
				if (xmlTemp.Value == "fill")
				{
					m_cellSize.Height = OriginalRect.Height;
				}
				else
				{
					m_cellSize.Height = System.Convert.ToInt32(xmlTemp.Value);
					// A numeric cellHeight overrides the row count from "columns": 120 high with
					// 40-pixel cells gives 3 rows.
					m_nRows = m_originalRect.Height / m_cellSize.Height;
				}
			}

			xmlTemp = nodeAttributes.GetNamedItem("cellWidth");
			if (xmlTemp != null)
			{
				if (xmlTemp.Value == "fill")
				{
					m_cellSize.Width = OriginalRect.Width;
				}
				else
				{
					m_cellSize.Width = System.Convert.ToInt32(xmlTemp.Value);
					// 300 wide with 100-pixel cells gives 3 columns per page. The integer division
					// drops partial columns.
					m_nColumnsPerPage = m_originalRect.Width / m_cellSize.Width;
					

				}
			}

			if (m_cellSize.Width != 0 && m_cellSize.Height != 0)
			{
				m_cellRatio = ((float)m_cellSize.Width) / ((float)m_cellSize.Height);
			}

			// Special case for column format oriented style
			if (m_bFillWithColumns)
			{
				// Fill mode needs a nonzero cell width by this point, otherwise this division
				// throws.
				m_nColumnsPerPage = m_originalRect.Width / m_cellSize.Width;
			}

			m_clipRect = m_originalRect;

			// if height is to be determined by integral height
			// we need to start the client size at 0
			// and we don't yet have any children
			if (m_integralHeight)
			{
				m_clipRect.Height = 0;
			}

			RegisterForMouseMessages();
			RegisterForNavigationMessages();
			RegisterForKeyboardMessages();

			// initialize the selected items
			if(SelectItemlist==null)
			{
				SelectItemlist=new ArrayList();
			}

			if(this.selectstring==null)
				this.selectstring = new StringCollection();

	
		}

		#endregion

	public UIObject CreateChild(string xmlID)	// move to List
	{
		//descendant::*Searches all descendants of the current context node for all XML nodes, in the current node list. 
		//i.e. This expression will select all nodes contained in all of the children belonging to the current node in the node-set.  
		//(Use this expression to find nodes that are more than one level deep.) 
		string xpath = string.Format("descendant::*[@id='{0}']", xmlID);
		XmlNode styleNode = m_styleNode.SelectSingleNode(xpath);

		// The position is taken from the count before the child is added. The same count becomes
		// its key, so keys run 0, 1, 2 in insertion order.
		int nTargetRow	  = m_children.Count%m_nRows;
		int targetColumn = m_children.Count/m_nRows;
		UIObject child = ResourceManager.theResourceManager[Assembly].ObjectFactory(this, styleNode);
		if (child != null)
		{
			string szID	= m_children.Count.ToString();
			string szPrevID	= (m_children.Count -1).ToString();
			/*we are using the indexed lists, so the ID := index*/
			child.ID = (m_children.Count).ToString();

			child.KeepFocusOnNavAway = true;


			int nPageWidth = m_originalRect.Width;

			// The first child keeps the rectangle from its style node. Later ones are placed
			// relative to the list and to the previous child.
			if (m_children.Count > 0)
			{
				UIObject prevChild = m_children[szPrevID] as UIObject;
				Rectangle prevRect = prevChild.OriginalRect;

				Rectangle childRect = child.OriginalRect;

				// determine cell position

				if (m_cellSize.Width > 0)
				{
					if (targetColumn > 0)
						childRect.X = this.m_originalRect.X + m_cellSize.Width*targetColumn;
				}
				if (m_cellSize.Height > 0 && nTargetRow > 0)
				{
					childRect.Y = this.m_originalRect.Y + m_cellSize.Height*nTargetRow;
				}
				else
				{
					// puts new element just below previous element
					if (this.ColumnsPerPage == 1 && targetColumn ==0)
					{
						childRect.Y = prevRect.Bottom;
					}
				}


				child.OriginalRect = childRect;
			}
			
			
			if (m_integralHeight)
			{
				// if we are on one of our sized areas, add height
				if (this.m_originalRect.Contains(child.OriginalRect))
				{
					// nTargetRow is already below m_nRows, so this holds only for the first row.
					// The clip height grows once per column that fits.
					if ((nTargetRow%this.m_nRows) == 0) 
					{
						if (m_cellSize.Height > 0)
						{
							m_clipRect.Height += m_cellSize.Height;
						}
						else
						{
							m_clipRect.Height += child.OriginalRect.Height;
						}
					}
				}
				else
				{
					// Children outside the list rectangle start hidden.
					child.Visible = false;
				}
			}

			child.MouseEnter += new EventHandler(OnItemMouseEnter);
			// listen to click & rightClick & dblclick
			child.Click += new EventHandler(OnClick);
			child.RightClick += new EventHandler(this.OnItemRightClick);
			child.DoubleClick += new EventHandler(this.OnItemDblClick);



			//Table.Cell don't support "FillWithRowInView"
			//so we use this hacker way
			if (m_bFillWithColumns)
			{
				child.KeepAspectRatio = true;
			}


			// The child is added last, so m_children.Count still described its slot while it was
			// being placed.
			m_children.Add(child.ID, child);
			child.Loaded();
		}


		return child;
	}

		/* set state item for this listbox type, we define "item" to be the child of the listbox here. */
		public void SetItemSelectState(UIObject obj)
		{

			// Marks obj selected only when its select string is already recorded in selectstring.
			string itemstr = obj.GetItemSelectString();
			if(itemstr != null && this.selectstring.Count >0)
			{
				if(selectstring.Contains(itemstr))
				{
					obj.Selected=true;
					SelectItemlist.Add(obj);
				}
			}
		}
		public void SetItemNormalState(UIObject obj)
		{
		
			string itemstr = obj.GetItemSelectString();
			if(itemstr != null && this.selectstring.Count >0)
			{
				// Unmarks obj and removes it and its string from both records.
				if(selectstring.Contains(itemstr))
				{
					obj.Selected=false;
					SelectItemlist.Remove(obj);
					selectstring.Remove(itemstr);
				}
			}
		}

		public UIObject CreateScrbar(string xmlID)	// move to List
		{
			
			//descendant::*Searches all descendants of the current context node for all XML nodes, in the current node list. 
			//i.e. This expression will select all nodes contained in all of the children belonging to the current node in the node-set.  
			//(Use this expression to find nodes that are more than one level deep.) 
			string xpath = string.Format("descendant::*[@id='{0}']", xmlID);
			XmlNode styleNode = m_styleNode.SelectSingleNode(xpath);

			UIObject child = ResourceManager.theResourceManager[Assembly].ObjectFactory(this, styleNode);
			if (child != null)
			{
				string szID	= m_children.Count.ToString();
				string szPrevID	= (m_children.Count -1).ToString();
				int iIndex		= m_children.Count;	
				// The bar is keyed by its XML id, not an index, so this[int] cannot reach it.
				child.ID = xmlID;
				
				
				m_children.Add(child.ID, child);
				child.Loaded();


				Size szIconSize = this.m_cellSize;
				CommonUIManaged.Utility.ResizeEngine scaler = ResourceManager.theResourceManager.ResizeEngine;
				// scale the icon size
				if (m_cellRatio != 0.0f)
				{
					szIconSize.Height = (int)(m_cellSize.Height * scaler.ScalingFactorY);
					szIconSize.Width = (int)(szIconSize.Height * m_cellRatio/ scaler.ScalingFactorX);
				}

				//Place the scrbar at the right edge
				Rectangle	scrbarRect	= child.OriginalRect;
				scrbarRect.X			= this.OriginalRect.Right - scrbarRect.Width;
				child.OriginalRect		= scrbarRect;

				// The bar is shown only when there are more columns than fit on one page.
				if(this.ColumnCount > this.ColumnsPerPage)
				{
					child.Visible			= true;
				}
				else
				{
					child.Visible			= false;
				}

				// Layout and scroll range are computed after the bar is added, since both count it
				// among the children.
				RecalcLayout(ResourceManager.theResourceManager.ResizeEngine, 0, false);
				SetScrollInfo();

			}
			return child;
			
		}



		/// <summary>
		/// Requires a HorzScrollBar keyed "List.horzScrollBar". Without one the cast yields null
		/// and the calls below throw.
		/// </summary>
		public void SetScrollInfo()
		{			 
			

			// no scroll bar
			if(this.ColumnCount <= this.ColumnsPerPage)
			{
				int nCont = m_children.Count;
				HorzScrollBar scrollBar =  m_children["List.horzScrollBar"] as HorzScrollBar;

				scrollBar.SetScrollRange(0,0);
				scrollBar.Visible	= false;
			}
			else
			{			
				int nCont = m_children.Count;
				HorzScrollBar scrollBar =  m_children["List.horzScrollBar"] as HorzScrollBar;

				// 10 columns with 4 per page give a range of 0 to 6 and a page size of 4.
				scrollBar.SetScrollRange(0,this.ColumnCount-this.ColumnsPerPage);
				scrollBar.SetScrollPageSize(this.ColumnsPerPage);
				scrollBar.SetScrollPos(m_nFirstVisibleColumn);
				scrollBar.Visible	= true;
			}			 
		}

		public override void RenderClient(Microsoft.DirectX.Direct3D.Device device)
		{
			// stretch the clip rect by the scaling factor
			ResourceManager.theResourceManager.ResizeEngine.ScaleRect(m_clipRect);

			// Layout is recalculated only when a bar's visibility actually flips, not on every
			// frame.
			bool	bRecal	= false;
			if(this.ColumnCount <= this.ColumnsPerPage)
			{
				int nCont = m_children.Count;
				ScrollBar scrollBar =  m_children["List.scrollbar"] as ScrollBar;

				if(scrollBar!=null && scrollBar.Visible)
				{
					bRecal=true;
					scrollBar.Visible	= false;
				}
			}
			else
			{
				int nCont = m_children.Count;
				HorzScrollBar scrollBar =  m_children["List.horzScrollBar"] as HorzScrollBar;

				if(scrollBar!=null && !scrollBar.Visible)
				{
					bRecal=true;
					scrollBar.Visible	= true;
				}
			}

			if(bRecal)
			{
				RecalcLayout(ResourceManager.theResourceManager.ResizeEngine, -1, true);
			}
			base.RenderClient (device);
		}

		protected void OnItemMouseEnter(object sender, EventArgs e)
		{
			UIObject child = sender as UIObject;
			if (child != null)
			{
				// Child IDs are their indices, so hovering over an item selects it.
				int nIndex = System.Convert.ToInt32(child.ID);
				this.SelectedIndex = nIndex;	// raises the event SelectedIndexChanged
			}

		}

		protected void OnClick(object sender, EventArgs e)
		{
			// shared implementation of list selection
			if(this.ItemClicked != null)
				this.ItemClicked( sender, e );

			// ItemClicked is raised before the selection changes, so handlers still see the old
			// selection.
			UIObject	target = sender as UIObject;

			if(target == null)
				return;


			if(target.b_CanSelected()) // don't count the items whose selected state is set directly by application
			{		
				if(!this.SupportMultiSel) //Clear former selection before update
				{
					if(SelectItemlist.Count > 0)
					{
						UIObject tobj = SelectItemlist[0] as UIObject;
						tobj.Selected = false;

						string message=tobj.GetItemSelectString();
						if(message != null && this.selectstring.Count >0)
						{
							this.selectstring.Remove(message);
						}
					}

					target.Selected = true;
					string message_t = target.GetItemSelectString();
					if(message_t != null)
						this.selectstring.Add(message_t);
				}
				else
				{
					// In multi-select mode a click toggles both the item and its string in
					// selectstring.
					target.Selected=!target.Selected;

					string message = target.GetItemSelectString();
					if(message != null)
					{
						if(this.selectstring.Contains(message))
							this.selectstring.Remove(message);
						else
							this.selectstring.Add(message);
					}
				}
			}

			// SelectItemlist is kept in step with selectstring. ItemSelectChanged fires only for
			// selectable items.
			if(target != null && target.b_CanSelected()) // don't count the items whose selected state is set directly by application
			{		
				if(!this.SupportMultiSel) //Clear former selection before update
				{
					if(SelectItemlist!=null)
					{
						SelectItemlist.Clear();
						SelectItemlist.Add(target);
					}
				}
				else
				{
					if(SelectItemlist.Contains(target))     //Avoid repeat add
					{
						SelectItemlist.Remove(target);
					}
					else
						SelectItemlist.Add(target);
				}
				if(this.ItemSelectChanged!=null)
				{
					EventArgs e1=new EventArgs();
					this.ItemSelectChanged((object)this,e1);
				}
			}
		}

		public UIObject FindElementHit(System.Drawing.Point p)
		{
			UIObject target = null;

			HorzScrollBar scrollBar =  m_children["List.horzScrollBar"] as HorzScrollBar;
			// The visible scroll bar is tested first, so it wins over any item beneath it. The
			// list itself is reported as null.
			if(scrollBar != null && scrollBar.Visible)
			{
				if(scrollBar.ClientRect.Contains(p))
				{
					target = scrollBar;
				}
			}

			if(target == null)
			{
				target = base.FindObjectHit(p);
			}

			if (target == this)
				return null;
			return target;


		}
		//
		// Overridings
		public override UIObject FindObjectHit(System.Drawing.Point p)
		{
			UIObject target = FindElementHit( p);
			// Any point inside m_itemRect reports the list itself. Mouse input there comes to this
			// object, which routes it to children through FindElementHit.
			if (target != this && m_itemRect.Contains(p) )
			{
				target = this;
			}
			return target;

		}


		protected override void OnMouseMove(object sender, MouseEventArgs e)
		{

			UIObject target = FindElementHit(new Point(e.X, e.Y));
			if (!m_bFocus)
				return;
			if(target == null)
				return;

			//m_selectedItem is the cell we last user selected

			if (m_selectedItem != null && m_bFocus)
			{
				// A captured item, or the one still under the pointer, keeps receiving moves
				// without enter or leave events.
				if (m_selectedItem.Capture || m_selectedItem == target && m_selectedItem !=this)
				{
					RaiseMouseMoveEvent(m_selectedItem, e);
					return;
				}
			}
			// 1. m_selectedItem != target, where target is the object hit with the current mouse pos,
			// 2. and user has selected one(m_selectedItem != null),

			if (target != m_selectedItem && m_selectedItem != null && m_bFocus && m_bFocus)
			{
				RaiseMouseLeaveEvent(m_selectedItem, e);
			}


			if (target != null && ! target.Capture && target != m_selectedItem)
			{
				EventArgs	mouseEventArgs = e;

				if (m_bFocus)
				{
					RaiseMouseEnterEvent(target, mouseEventArgs);
					m_selectedItem = target;
				}
			}

	

		}

		protected override void OnMouseDown(object sender, MouseEventArgs e)
		{
			UIObject target = FindElementHit(new Point(e.X, e.Y));

			if (target == null)
				return;
			// if we clicked on a child, we should change focus
			
			if (target != this)
			{
				RaiseMouseDownEvent(target, e);	// synthesize focus change ?
			}

			// this probably needs to be moved up in class hierarchy
			// but it is here for now because only the List actually sets
			if (target != m_selectedItem)
			{
				// Remembered so that OnMouseUp goes to the same item.
				m_selectedItem = target;
			}

			base.OnMouseDown(sender, e);	// safety in case we clicked on scroll buttons
		}

		protected override void OnMouseUp(object sender, MouseEventArgs e)
		{
			UIObject target = null;


			//Simulating Mouse Capture recreated in the architecture
			//must always send mouseUp to object that sent down.

			if (m_selectedItem == null)
				return;

			if (m_selectedItem.Capture)
			{
				target = m_selectedItem;
			}
			else
			{

				target = FindElementHit(new Point(e.X, e.Y));
			}

			if (target != null && target != this)
			{
				RaiseMouseUpEvent(target, e);
			}
		}

		protected override void OnMouseWheel(object sender, MouseEventArgs e)
		{
			Rectangle selectedRect = Rectangle.Empty;
			// Wheel down moves right, wheel up moves left.
			if ( e.Delta < 0 )
			{
				SelectRight( false,-1);
			}
			else if ( e.Delta > 0 )
			{
				SelectLeft( false,-1);
			}

			UIObject	target = FindObjectWithFocus();//display during mouse wheeling

			if(e.Delta < 0 && target == null)
			{
				// Fallback when no child has focus after wheeling down: the last item. One slot is
				// skipped when a "List.scrollbar" child is present.
				UIObject scrbar = m_children["List.scrollbar"] as UIObject;

				if(scrbar!=null)
				{
					target = m_children[(m_children.Count-2).ToString()] as UIObject;
				}
				else
				{
					target = m_children[(m_children.Count-1).ToString()] as UIObject;
				}
			}


			// prevents the propagation of clicking scroll button
			if(target != null)
			{
				if(target == this)
					return;

				SelectedIndex	= System.Convert.ToInt32(target.ID);
			}
		}

		
		// All key input gets fired on the object with current m_bFocus
		public override void  OnSelectionKey(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if ( m_selectedItem != null)
			{
				RaiseSelectionKeyEvent( m_selectedItem, e );
			}
		}



		public override void OnLeftArrow(object sender, KeyEventArgs e)
		{
			if(!this.m_bFocus)
				return;

			// Within the list, arrows move the selection. At the first or last column they pass to
			// the selected item, so navigation can leave the list.
			if (m_nSelectedColumn != 0)
			{
				SelectLeft(false, -1);
			}
			else if (m_selectedItem != null)
			{
				m_selectedItem.RaiseLeftArrowEvent( m_selectedItem, e );
			}
		}

		public override void OnRightArrow(object sender, KeyEventArgs e)
		{
			if(!this.m_bFocus)
				return;

			if (m_nSelectedColumn != this.ColumnCount - 1)
			{
				SelectRight(false,-1);
			}
			else if (m_selectedItem != null)
			{
				m_selectedItem.RaiseRightArrowEvent( m_selectedItem, e );
			}
		}

		public override void OnUpArrow(object sender, KeyEventArgs e)
		{
			if(!this.m_bFocus)
				return;

			if(e.Handled) return;
			if (m_selectedItem == null)
				return;
			// The item handles the key first. The selection then follows whatever object ended up
			// with focus.
			m_selectedItem.RaiseUpArrowEvent( m_selectedItem, e );

			UIObject target = FindObjectWithFocus();
			if (target != null)
			{
				SelectedIndex = System.Convert.ToInt32(target.ID);
			}
		}

		public override void OnDownArrow(object sender, KeyEventArgs e)
		{
			if(!this.m_bFocus)
				return;
			if(e.Handled) return;
			
			if (m_selectedItem == null)
				return;
			m_selectedItem.RaiseDownArrowEvent( m_selectedItem, e );

			UIObject target = FindObjectWithFocus();
			if (target != null)
			{
				ListScr	list	= target as ListScr;
				if (list != null)
				{
					// When focus lands on a ListScr, the index steps by one instead.
					SelectedIndex	+= 1;
				}
				else
				{
					SelectedIndex = System.Convert.ToInt32(target.ID);
				}
			}

		}


		//
		// Overridings
		//

		public virtual void RecalcLayout(CommonUIManaged.Utility.ResizeEngine scaler, int nIndex, bool bForResize)
		{
			bool bWithScrollBars		= false;
			bool bScrVisible		= false;//This varialble is used when changing skin between fullscreen and 512*384.
			HorzListScr scrollBar		= this.m_children["List.horzScrollBar"] as HorzListScr;
			if (scrollBar == null)
				bWithScrollBars			= false;
			else
			{
				bWithScrollBars			= true;
				bScrVisible = scrollBar.Visible;
			}

			// The cell height is scaled by the vertical factor, and the width follows from the
			// ratio. An 80x40 cell with both factors at 1.5 gives 60 high and 60*2/1.5 = 80 wide.
			Size szIconSize				= m_cellSize;

			// scale the icon size
			if (this.m_cellRatio != 0.0f)
			{
				szIconSize.Height = (int)(this.m_cellSize.Height * scaler.ScalingFactorY);
				szIconSize.Width = (int)(szIconSize.Height * m_cellRatio/ scaler.ScalingFactorX);
			}
			// row-column define
			int columnPerPage;
			// The number of cells that fit across the width, less ScrBarHeight when the bar is
			// visible, becomes m_nRows. It is at least one: width 300, bar 20 and cell width 70
			// give 4.
			if(bWithScrollBars && bScrVisible)
				columnPerPage=(this.m_originalRect.Width-this.ScrBarHeight)/szIconSize.Width;
			else
				columnPerPage=(this.m_originalRect.Width)/szIconSize.Width; //here assume the scroll bar we choose is horz scroll bar
			if(columnPerPage == 0)
				columnPerPage++;
			this.m_nRows =columnPerPage;

			// recalculate row count
			int nRowCount				= 0;
			if (bWithScrollBars)
			{
				nRowCount				= (m_children.Count - 1+2)/this.m_nRows;
			}
			else
			{
				nRowCount				= (m_children.Count+2)/this.m_nRows;
			}

			// The first visible column is clamped so it never goes below zero.
			if(m_nFirstVisibleColumn>nRowCount-ColumnsPerPage)
				m_nFirstVisibleColumn=nRowCount-ColumnsPerPage;
			if(m_nFirstVisibleColumn<0)
				m_nFirstVisibleColumn=0;

			// loop through all ojects in list
			for (int i = (nIndex == -1 ? 0 : nIndex); i < m_children.Count; ++i)
			{
				UIObject tmpChild			= null;
				// The last slot may hold the scroll bar, so its key is tried before the index key.
				if (i == this.m_children.Count - 1)
				{
					tmpChild					= this.m_children["List.scrollbar"] as UIObject;
					if (tmpChild == null)
						tmpChild				= this.m_children[i.ToString()] as UIObject;
				}
				else
				{
					tmpChild					= this.m_children[i.ToString()] as UIObject;
				}
				// A missing child ends the whole layout pass.
				if (tmpChild == null)
					return;

				ListScr listScr			= tmpChild as ListScr;
				if (listScr == null)
				{
					int nTargetRow		= i%this.m_nRows;
					int targetColumn			= i/this.m_nRows;
					int	targetColumnInView		= targetColumn - m_nFirstVisibleColumn;
					// With bForResize, cells off the page are only hidden and keep their old
					// rectangle.
					if(targetColumnInView<0 || targetColumnInView>=ColumnsPerPage)
					{
						tmpChild.Visible = false;
						if(bForResize)
							continue;
					}
					else
					{
						tmpChild.Visible = true;
					}
					Rectangle rect = tmpChild.OriginalRect;
					rect.X = szIconSize.Width*targetColumnInView+OriginalRect.X;
					rect.Y = this.m_cellSize.Height*nTargetRow+OriginalRect.Y;
					tmpChild.OriginalRect = rect;

				}
				else
				{
					// ListScr children keep their rectangle.
					Rectangle rect1				= listScr.OriginalRect;
					listScr.OriginalRect		= rect1;
				}
			}
		}


		// just means to call the base class which in turn resize this element
		// the former version always resizes the content manually with the scaling factor
		// modified it to be able to scale to the desired width
		public override void ResizeRelative(CommonUIManaged.Utility.ResizeEngine scaler)
		{
			// Fill mode resizes only this object, then lays out all children against the new size.
			if (!m_bFillWithColumns)
				base.ResizeRelative(scaler);
			
			if (m_bFillWithColumns)
			{
				ResizeSelf(scaler);
				RecalcLayout( scaler, -1, true);
			}
		}
		
		// allows the setting of the selected index of a list
		// this will select the item and raise a SelectedIndexChanges event
		// designated for use from inherited classes (FoldingList)
		// Only able to swap with i're visible in current page
		public void SwapSelection(int nIndex)
		{
			// Raises SelectedIndexChanged even when the index is unchanged. m_selectedItem moves
			// to the child keyed by nIndex.
			m_nSelectedIndex = nIndex;
			if (m_selectedItem != null)
			{
				m_selectedItem.KillFocus();
			}

			if (m_selectedItem != null)
			{
				m_selectedItem.KillFocus();
			}

			m_selectedItem = m_children[m_nSelectedIndex.ToString()] as UIObject;

			if (m_selectedItem != null)
			{
				m_selectedItem.SetFocus();
			}

			if (this.SelectedIndexChanged != null)
			{
				EventArgs e1 = new EventArgs();
				this.SelectedIndexChanged(this, e1);
			}
		}

		public void Clear()
		{
			UIObject child;
			foreach (DictionaryEntry cur in m_children)
			{
				child = cur.Value as UIObject;

				// Disposes every child, the scroll bar included, before the keys are dropped.
				child.Dispose();

			}
			m_nSelectedColumn		= 0;
			m_nFirstVisibleColumn		= 0;
			m_children.Clear();

			SelectItemlist.Clear();
		}

		public void SelectRight(bool bPage, int nIndex)
		{
			int selColumn = this.SelectedIndex/ this.m_nRows;
			int selRow			= this.SelectedIndex%this.m_nRows;
			int oldSelRow		= this.SelectedIndex%this.m_nRows;

			int ncolCount = this.ColumnCount;

			
			int newSelColumn		= selColumn + 1;
			if (bPage)
			{
				newSelColumn	= selColumn + this.ColumnsPerPage;
				
			}
			else if(nIndex != -1)
			{
				newSelColumn		= nIndex/ this.m_nRows;
			}

			if (newSelColumn > ncolCount-1)
				newSelColumn = ncolCount-1;

			int newSelectedIndex				=0;
			if(nIndex!=-1)
			{
				newSelectedIndex				= nIndex;
			}
			else
			{
				// Without an explicit index the row is kept and only the column changes. With 2
				// rows, index 5 (column 2, row 1) moving right becomes 2*3+1 = 7.
				newSelectedIndex				= this.m_nRows*newSelColumn + oldSelRow;
			}

			int newFirstVisibleRow				= 0;

			// specially dealing with scrbar
			UIObject tmpChild		= this.m_children["List.horzScrollBar"] as UIObject;
			if (tmpChild != null)
			{
				// The scroll bar takes one entry of m_children, so the last selectable index is
				// Count-2 when the bar is present.
				if(newSelectedIndex >= m_children.Count-1)
					newSelectedIndex	=this.m_children.Count-2;
			}
			else if(newSelectedIndex >= m_children.Count)
			{
				newSelectedIndex= this.m_children.Count-1;
			}

			UIObject target = m_children[newSelectedIndex.ToString()] as UIObject;
			//The new selected item is in current page
			if(target != null && target.Visible)
			{
				newFirstVisibleRow	= m_nFirstVisibleColumn;
			}
			//The new selected item is not in current page
			else
			{
				// partial rows in view, don't scroll up
				if (this.m_nRows == 1 || !bPage)
					newFirstVisibleRow = newSelColumn - m_nColumnsPerPage + 1;
				else	// Paging down
					newFirstVisibleRow = (newSelColumn - (newSelColumn) % (this.m_nColumnsPerPage));
			}


			// Keeps the page from scrolling past the last column. With 10 columns and 4 per page
			// the first visible column is capped at 6.
			if(newFirstVisibleRow > this.ColumnCount -this.ColumnsPerPage)
				newFirstVisibleRow = this.ColumnCount -this.ColumnsPerPage;              

			//last page is not full
			if((ncolCount-newFirstVisibleRow) < this.ColumnsPerPage)
			{
				newFirstVisibleRow--;
			}
			if(newFirstVisibleRow<0)
				newFirstVisibleRow=0;
			if(newSelectedIndex>Count-1)
			{
				newSelectedIndex=Count-1;
			}

			// Children are repositioned by their enumeration position, not their key. This happens
			// only when the page actually moves and there are more columns than fit on a page.
			if(newFirstVisibleRow != m_nFirstVisibleColumn)
			{
				int actualRow = 0;
				int actualI = 0;
				if(ncolCount > this.ColumnsPerPage)
				{
					foreach (DictionaryEntry cur in m_children)
					{
						UIObject			child		= cur.Value as UIObject;
						ListScr				scrollBar	= child as ListScr;
						if (scrollBar == null)
						{
							int nColumn		= actualRow - newFirstVisibleRow;

							Rectangle rect		= child.OriginalRect;

							rect.X				= this.m_cellSize.Width*nColumn+OriginalRect.X;
							child.OriginalRect	= rect;
							child.Visible		= this.OriginalRect.Contains(rect);
							
							actualI++;
							actualRow		= actualI/this.m_nRows;
						}
					}
				}

			}

			//Current selected state
			m_nSelectedColumn = newSelColumn;

			//Change the page
			FirstVisibleColumn=newFirstVisibleRow;

			//Change the selection
			SwapSelection(newSelectedIndex);
		}

		public void SelectLeft(bool bPage, int nIndex)
		{
			int selColumn = this.SelectedIndex/ this.m_nRows;
			int selRow			= this.SelectedIndex%this.m_nRows;
			int oldSelRow		= this.SelectedIndex%this.m_nRows;

			int ncolCount		= this.ColumnCount;

			int newSelColumn		= selColumn - 1;
			if (bPage)
			{
				newSelColumn	= selColumn - this.m_nColumnsPerPage;
			}
			else if(nIndex != -1)
			{
				newSelColumn		= nIndex/ this.m_nRows;
			}

			if (newSelColumn < 0)
				newSelColumn = 0;


			int newSelectedIndex				=0;
			if(nIndex!=-1)
			{
				newSelectedIndex				= nIndex;
			}
			else
			{
				newSelectedIndex				= this.m_nRows*newSelColumn + oldSelRow;
			}

			int newFirstVisibleRow				=0;

			UIObject target = m_children[newSelectedIndex.ToString()] as UIObject;
			//The new selected item is in current page
			if(target != null && target.Visible)
			{
				newFirstVisibleRow	= m_nFirstVisibleColumn;
			}
			//The new selected item is not in current page
			else
			{
				if (this.m_nRows == 1 || !bPage)
					newFirstVisibleRow = newSelColumn;
				else	// Paging up
					newFirstVisibleRow = (newSelColumn - (newSelColumn) % (this.m_nColumnsPerPage));
			}

			if(newFirstVisibleRow < 0)
				newFirstVisibleRow = 0;


			if(newSelectedIndex<0)
				newSelectedIndex=0;

			if(newFirstVisibleRow != m_nFirstVisibleColumn)
			{
				int actualRow = 0;
				int actualI = 0;
				if(ncolCount > this.ColumnsPerPage)
				{
					foreach (DictionaryEntry cur in m_children)
					{
						UIObject			child		= cur.Value as UIObject;
						HorzListScr			scrollBar	= child as HorzListScr;
						if (scrollBar == null)
						{
							int nColumn					= actualRow - newFirstVisibleRow;
							Rectangle rect				= child.OriginalRect;
							rect.X						= m_cellSize.Width*nColumn+OriginalRect.X;

							child.OriginalRect			= rect;
							child.Visible				= this.OriginalRect.Contains(rect);
							actualI++;
							actualRow		= actualI/this.m_nRows;
						}
					}
				}
			}



			//Current selected state
			m_nSelectedColumn = newSelColumn;

			//Change the page
			FirstVisibleColumn=newFirstVisibleRow;

			//Change the selection
			SwapSelection(newSelectedIndex);
		}

		public override void OnKeyDown(object sender, KeyEventArgs e)
		{
			// page down
			if (e.KeyCode == System.Windows.Forms.Keys.PageDown)
			{
				// PageDown and PageUp are marked handled before the base class sees them.
				this.SelectRight( true, -1);	
				e.Handled = true;
			}
			// page up
			else if (e.KeyCode == System.Windows.Forms.Keys.PageUp)
			{
				this.SelectLeft(true,-1);
				e.Handled = true;
			}
			base.OnKeyDown (sender, e);

		}

		// move to List
		public void Sort(IComparer comparer)
		{
			// don't sort the scrollbar
			int nSortLength;
			HorzListScr scrollBar		= this.m_children["List.horzScrollBar"] as HorzListScr;
			if (scrollBar != null)
			{
				// The bar is excluded by count, so items must occupy keys 0 to Count-2.
				nSortLength = m_children.Count - 1 ; 
			}
			else
			{
				nSortLength= m_children.Count; 
			}
			for (int i = 1; i < nSortLength; ++i)
			{
				UIObject		t	= this[i];			//Object to be sorted

				int				lo	= 0;				//initial range positions
				int				hi	= i;				//

				// Binary insertion sort. The >= test moves past equal elements, so equal items
				// keep their order.
				while (lo < hi)  //Binary sort loop operations
				{
					int m = (lo + hi) / 2;  //determined objectposition

					if  ( comparer.Compare(t, this[m]) >= 0)
						lo = m + 1;
					else
						hi = m;
				}

				//Change in location 
				//From the lo to i
				for (int j = i; j > lo; --j)
				{

					UIObject	first	= this[j-1];
					UIObject	second	= this[j];

					// IDs are rewritten with each swap, so every item's ID stays equal to its key
					// and its index.
					first.ID			= j.ToString();
					second.ID			= (j-1).ToString();

					this[j]				= first;
					this[j-1]			= second;
				}

			}
			// Positions follow the new keys only after this relayout.
			this.RecalcLayout(ResourceManager.theResourceManager.ResizeEngine,-1,false);
		}

		// the intent of this interface is to provide a view on the order of
		// the iems in the list
		/// <summary>
		/// Sorts the elements in a section of the List.with the given comparer.
		/// </summary>
		/// <param name="comparer">The IComparer implementation to use when comparing elements.</param>
		/// <param name="begin">The zero-based starting index of the range to sort.</param>
		/// <param name="length">The number of elements to sort.</param>
		public void Sort(IComparer comparer,int begin,int length,bool b_Ascending)
		{
			// begin and length must stay within the indexed items, because the scroll bar's key is
			// not an index.
			for (int i = begin; i < begin + length; ++i)
			{
				UIObject t = this[i];			//Object to be sorted

				int lo = begin;
				int hi = i;

				if (b_Ascending)
				{
					//Loop of seaching the target position
					while (lo < hi)
					{
						int m = (lo + hi) / 2;

						if (comparer.Compare(t, this[m]) >= 0)
							lo = m + 1;
						else
							hi = m;
					}
					for (int j = i; j > lo; --j)
					{
						UIObject first = this[j - 1];
						UIObject second = this[j];

						first.ID = j.ToString();
						second.ID = (j - 1).ToString();

						this[j] = first;
						this[j - 1] = second;
					}
				}
				else
				{
					//Loop of getting precise position
					while (lo < hi)
					{
						int m = (lo + hi) / 2;

						// Descending: t goes before the first element it is not less than.
						if (comparer.Compare(t, this[m]) < 0)
							lo = m + 1;
						else
							hi = m;
					}

					for (int j = i; j > lo; --j)
					{

						UIObject first = this[j - 1];
						UIObject second = this[j];

						first.ID = j.ToString();
						second.ID = (j - 1).ToString();

						this[j] = first;
						this[j - 1] = second;
					}
				}
			}
			this.RecalcLayout(ResourceManager.theResourceManager.ResizeEngine,-1,false);
		}

		public virtual int GetSelectedCount()
		{
			if(SelectItemlist!=null)
				return SelectItemlist.Count;
			else
				return 0;
		}

		#region GetSelected State
		public UIObject GetFirstSelectedItem()
		{
			if(SelectItemlist==null)
				return null;
			if(SelectItemlist.Count==0)
				return null;
			nGetSel_Index=0;
			UIObject tmp = SelectItemlist[nGetSel_Index] as UIObject;
			return tmp;
		}
		/// <summary>
		/// The cursor is static and shared by every instance. Iterate one list at a time, always
		/// starting with GetFirstSelectedItem.
		/// </summary>
		private static int nGetSel_Index=-1;
		public UIObject GetNextSelectedItem()
		{
			if(SelectItemlist==null)
				return null;

			nGetSel_Index+=1;
			if(nGetSel_Index>=SelectItemlist.Count)
				return null;
			else
			{
				UIObject tmp=SelectItemlist[nGetSel_Index] as UIObject;
				return tmp;
			}
		}

		public void OnItemRightClick(object send,EventArgs e)
		{
			if(this.ItemRightClicked != null)
				this.ItemRightClicked(send,e);
		}

		
		public void OnItemDblClick(object sender, EventArgs e)
		{
			UIObject target = sender as UIObject;
			// A double click clears only the item's Selected flag. SelectItemlist and selectstring
			// keep their entries.
			if(null != target)
				target.Selected = false;

			if(null != ItemDoubleClicked)
			{
				this.ItemDoubleClicked(sender,e);
			}
		}

		#endregion
		#region public interfaces for private members
		public StringCollection GetSelectedStrings()
		{
			// Returns a copy, so callers cannot change selectstring through it.
			StringCollection tmp=new StringCollection();
			foreach(string s in this.selectstring)
			{
				tmp.Add(s);
			}
			return tmp;
		}

		public virtual void ShowSelectItems()
		{
	
		}

		protected override void OnMouseLeave(object sender, EventArgs e)
		{
			base.OnMouseLeave (sender, e);
			HorzListScr scrollBar	= m_children["List.horzScrollBar"] as HorzListScr;

			if (scrollBar != null)
			{
				UIObject	target	= scrollBar;

				// The scroll bar gets a leave event whenever the list does.
				RaiseMouseLeaveEvent(target, e);
			}
		}
		#endregion

		/// <summary>
		/// Sets a value indicating whether this object has
		/// the current input focus.
		/// </summary>
		/// <value>True if this object has
		/// focus; False otherwise.</value>
		public override void SetFocus()
		{
			// The base runs first. An empty selection then becomes index 0, and SwapSelection
			// refocuses the item and raises SelectedIndexChanged.
			base.SetFocus();

			// select the first item when the list has focus
			if (SelectedIndex < 0)
				SelectedIndex = 0;

			// force an update to selection.
			SwapSelection(SelectedIndex);
		}

		public virtual void SelectItemByIndex(int index) 
		{
			// Same selection rules as a click, without raising ItemClicked.
			UIObject target = m_children[index.ToString()] as UIObject;
			if( target == null) return;
			if(target.b_CanSelected()) // don't count the items whose selected state is set directly by application
			{		
				if(!this.SupportMultiSel) //Clear former selection before update
				{
					if(SelectItemlist.Count > 0)
					{
						UIObject tobj = SelectItemlist[0] as UIObject;
						tobj.Selected = false;

						string message=tobj.GetItemSelectString();
						if(message != null && this.selectstring.Count >0)
						{
							this.selectstring.Remove(message);
						}
					}

					target.Selected = true;
					string message_t = target.GetItemSelectString();
					if(message_t != null)
						this.selectstring.Add(message_t);
				}
				else
				{
					target.Selected=!target.Selected;

					string message = target.GetItemSelectString();
					if(message != null)
					{
						if(this.selectstring.Contains(message))
							this.selectstring.Remove(message);
						else
							this.selectstring.Add(message);
					}
				}
			}

			if(target != null && target.b_CanSelected()) // don't count the items whose selected state is set directly by application
			{		
				if(!this.SupportMultiSel) //Clear former selection before update
				{
					if(SelectItemlist!=null)
					{
						SelectItemlist.Clear();
						SelectItemlist.Add(target);
					}
				}
				else
				{
					if(SelectItemlist.Contains(target))     //Avoid repeat add
					{
						SelectItemlist.Remove(target);
					}
					else
						SelectItemlist.Add(target);
				}
				if(this.ItemSelectChanged!=null)
				{
					EventArgs e1=new EventArgs();
					this.ItemSelectChanged((object)this,e1);
				}
			}
		}
	}
}
