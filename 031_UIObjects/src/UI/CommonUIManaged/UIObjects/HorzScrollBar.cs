/*
 * Implements a horizontal scroll bar control that keeps a position within a min to max range and
 * passes mouse input on to its child elements. Range and position changes go to the child stored
 * under "scroll.well", which resizes and moves the thumb using the per-step size. Mouse move, down
 * and up events are routed through FindElementHit to the child under the cursor. m_selectedItem
 * remembers the last entered or pressed child, so leave events and captured moves reach it. Page
 * keys move the position by PageSize and the wheel moves it by one.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using CommonUIManaged.Engine;
using Microsoft.DirectX.Direct3D;

namespace CommonUIManaged.UIObjects
{
	public class HorzScrollBar:UIObject
	{
		/// <summary>
		/// Child that last got a mouse enter or mouse down. It receives leave events when the
		/// cursor moves to another child, and moves while it holds capture. OnMouseLeave resets it
		/// to null.
		/// </summary>
		private UIObject m_selectedItem = null;
		private int  m_nScrollMax = 100;
		private int  m_nScrollMin = 0;
		private int  m_nScrollPos = 0;
		private bool m_bIsVertical = false;
		private int  m_PerStepSize = 2;
		/// <summary>
		/// Step size read from the "perstepsize" attribute, default 2. SetScrollRange copies it
		/// back into PerStepSize on every call, so a value set through the property lasts only
		/// until the next range change.
		/// </summary>
		private int Define_SetpSize = 2;
		/// <summary>
		/// Distance DoPageDown and DoPageUp move the position; SetScrollPageSize caps it at the
		/// range width.
		/// </summary>
		private int m_PageSize = 10; 
		public int Width_PDBtn = 0;
		public int Width_PUBtn = 0;
		

		public	int		ScrollMax
		{
			get	{ return m_nScrollMax; }
			set { m_nScrollMax = value; }
		}
		
		public	int		ScrollMin
		{
			get	{ return m_nScrollMin; }
			set { m_nScrollMin = value; }
		}
		
		public	int	ScrollPos
		{
			get	{ return m_nScrollPos; }
			// Checks max first, then min: with range 0–100, 150 becomes 100 and -5 becomes 0. If
			// min exceeds max, the min bound wins.
			set
			{
				int newValue = value;
				
				if( newValue > this.ScrollMax )
				{
					newValue = this.ScrollMax;
				}
				
				if( newValue < this.ScrollMin )
				{
					newValue = this.ScrollMin;
				}
				
				m_nScrollPos = newValue;
			}
		}
		
		public	int		PerStepSize
		{
			get { return m_PerStepSize; }
			set { m_PerStepSize = value; }
		}

		public	int		PageSize
		{
			get	{ return m_PageSize; }
		}
		
		public	bool	IsVertical
		{
			get	{ return m_bIsVertical; }
		}
		
		/// <summary>
		/// Swaps reversed bounds, so (100, 0) stores min 0 and max 100. It then resets the step
		/// size and has the well size the thumb for max-min steps. The current position is not
		/// re-clamped here.
		/// </summary>
		public	void	SetScrollRange(int min, int max)
		{
			if( min > max )
			{
				int temp = min;
				min = max;
				max = temp;
			}

			this.ScrollMax = max;
			this.ScrollMin = min;

			this.PerStepSize =	Define_SetpSize;
			HorzScrollWell well = m_children["scroll.well"] as HorzScrollWell;
			well.resetscrollbuttonsize(max-min, this.PerStepSize);
		}

		/// <summary>
		/// Clamps through the ScrollPos setter, then gives the well the offset from ScrollMin: with
		/// range 10–50 and nPos 30, the well gets 20 steps.
		/// </summary>
		public	void SetScrollPos(int	nPos)
		{
			this.ScrollPos = nPos;
			HorzScrollWell well = m_children["scroll.well"] as HorzScrollWell;
			well.resetscrollbuttonPosition(m_nScrollPos - this.ScrollMin, PerStepSize);
		}

		/// <summary>
		/// Uses the range as it is at call time: with range 0–100, a request of 150 stores 100.
		/// </summary>
		public	void SetScrollPageSize( int nPageSize )
		{
			if( nPageSize > (m_nScrollMax - m_nScrollMin) )
			{
				m_PageSize = ( m_nScrollMax - m_nScrollMin );
			}
			else
			{
				m_PageSize = nPageSize;
			}
		}

		/// <summary>
		/// Show and hide Scrollbar
		/// </summary>
		public void SetScrollVisible(bool bVisible)
		{
			this.Visible = bVisible;
		}

		#region IndexerMethods
		/// <summary>
		/// Turns the integer into its decimal string for the string indexer, so index 3 reaches the
		/// child whose ID CreateChild set to "3".
		/// </summary>
		public UIObject	this[int	nIndex] 
		{
			get {return this[nIndex.ToString()];}
			set {this[nIndex.ToString()] = value;}
		}

		public	int	Count
		{
			get	{ return m_children.Count; }
		}
		#endregion
		
		public	HorzScrollBar( UIObject parent, XmlNode node, int iAssembly
			):base(parent , node, iAssembly)
		{
			// Read in resize attributes
			XmlAttributeCollection attrs = node.Attributes;

			// Reads "perstepsize" as an integer and "isvertical" as a boolean. A zero width later
			// takes the parent's width, and a zero height becomes 50.
			XmlNode attr = attrs.GetNamedItem("perstepsize");
			m_szStyle = "HorzScrollbars";
			if( attr != null )
			{
				Define_SetpSize = Convert.ToInt32(attr.Value);
				PerStepSize = Define_SetpSize;
			}

			attr = attrs.GetNamedItem("isvertical");
			if( attr != null )
				m_bIsVertical = Convert.ToBoolean(attr.Value);

			// Verify we have a valid width and height
			if( OriginalRect.Width == 0 )
				m_originalRect.Width = UIParent.OriginalRect.Width;
			if( OriginalRect.Height == 0)
				m_originalRect.Height = 50;


			RegisterForMouseMessages();
			RegisterForNavigationMessages();
			RegisterForKeyboardMessages();
		}

		
		/// <summary>
		/// Create	a child UIObject using the Item Node Definition
		/// </summary>
		/// <param name="xmlID">An	ID for	the item to create</param>
		/// <returns>Created object</returns>
		public	UIObject CreateChild( string xmlID)
		{
			// Selects the first descendant of this control's XML definition whose id attribute
			// equals xmlID.
			string strXPath = string.Format("descendant::*[@id='{0}']", xmlID);
			XmlNode node = m_node.SelectSingleNode(strXPath);

			UIObject child = ResourceManager.theResourceManager[Assembly].ObjectFactory(this, node);
			if( child != null )
			{
				// IDs follow the child count: with three children, the new one is "3" and the
				// previous one is "2". The new child's X is set to the previous child's right
				// edge, so items line up left to right.
				string	strPrevID	= (m_children.Count-1).ToString();
				string  strIndex		= (m_children.Count).ToString();
				child.ID = strIndex;
				child.KeepFocusOnNavAway = true;
				UIObject uiobj_prev;
				System.Drawing.Rectangle	rectChild, rectPrev;
				
				if ( m_children.Count>0 && m_children[strPrevID] is UIObject )
				{	uiobj_prev = m_children[strPrevID] as UIObject;
					rectPrev = uiobj_prev.OriginalRect;
					rectChild = child.OriginalRect;
					rectChild.X = rectPrev.Right;
					child.OriginalRect = rectChild;
				}
				
				m_children.Add(child.ID, child);
				child.Loaded();
			}
			
			return	child;
		}
		
		public override void RenderClient(Device device)
		{
			// Reapplies the current range before every draw, which also resets PerStepSize and
			// resizes the thumb each frame.
			this.SetScrollRange( this.ScrollMin, ScrollMax);
			base.RenderClient( device );
		}

		public	UIObject FindElementHit(System.Drawing.Point p)
		{
			// A hit on the bar itself, rather than on a child, is reported as null.
			UIObject	root = base.FindObjectHit(p);
			if( root == this )
				return	null;
			else
				return	root;
		}

		public	override UIObject FindObjectHit(System.Drawing.Point p)
		{
			// FindElementHit never returns this, so the check always passes. Any point inside
			// m_itemRect yields the bar itself, and only points outside it return the hit child or
			// null.
			UIObject	rootobj = this.FindElementHit(p);
			if( rootobj!=this )
			{
				if( m_itemRect.Contains(p) )
					rootobj = this;
			}
			return rootobj;
		}
		
		protected override	void OnMouseMove(object sender, MouseEventArgs e)
		{
			// Find the object at the current mouse position
			UIObject	item = this.FindElementHit(new System.Drawing.Point(e.X, e.Y));
			
			if( !m_bFocus )
				return;
			if( item == null )
				return;
			
			if( m_selectedItem != null && m_bFocus)
			{
				if( m_selectedItem.Capture || (m_selectedItem == item && m_selectedItem != this) )
				{
					RaiseMouseMoveEvent(m_selectedItem, e);
					return;
				}
			}
			
			if( item != m_selectedItem )
			{
				if( m_selectedItem != null && m_bFocus && m_bFocus)
				{
					RaiseMouseLeaveEvent( m_selectedItem, e );
				}
			}
			
			if( item != null &&  !item.Capture)
			{
				if( item != m_selectedItem )
				{
					System.EventArgs newEvent;
					newEvent = e;
					
					if(m_bFocus)
					{
						RaiseMouseEnterEvent( item, newEvent );
						m_selectedItem = item;
					}
				}
			}
		}
		
		protected override void OnMouseDown(object sender, MouseEventArgs e)
		{
			// Passes the press to the hit child and makes it the selection, so a later mouse up
			// can reach it through capture.
			UIObject	item = this.FindElementHit(new System.Drawing.Point(e.X, e.Y)); 
			if( item == null )
				return;
			
			if( item != this )
			{
				RaiseMouseDownEvent( item, e );
			}

			if( item != m_selectedItem )
				m_selectedItem = item;
			
			base.OnMouseDown(sender, e);
		}
		
		protected override void OnMouseUp(object sender, MouseEventArgs e)
		{
			UIObject item = null;
			// No mouse up is forwarded unless an earlier enter or press selected a child.
			if( m_selectedItem == null ) return;

			// If this item had the capture then it is getting the MouseUp
			//	even though the mouse is not over it!
			if( m_selectedItem.Capture == true )
			{
				item = m_selectedItem;
			}
			else
			{
				item = this.FindElementHit( new System.Drawing.Point(e.X, e.Y) );
			}

			if( item != null && item != this )
			{
				RaiseMouseUpEvent( item, e );
			}
		}

		protected	override void OnMouseWheel(object sender, MouseEventArgs e)
		{
			// A negative delta moves one unit toward ScrollMax, and a positive delta moves one
			// unit toward ScrollMin.
			if(e.Delta < 0)
			{
				SetScrollPos(this.ScrollPos + 1);				
			}
			else if(e.Delta > 0)
			{
				SetScrollPos(this.ScrollPos - 1);			
			}
		}
		
		/// <summary>
		/// Clears all items
		/// </summary>
		public void Clear()
		{
			// Disposes each child before emptying the table, so IDs from CreateChild start again
			// at "0".
			foreach (System.Collections.DictionaryEntry entry in m_children)
			{
				UIObject child = entry.Value as UIObject;
				
				child.Dispose();
			}
			
			m_children.Clear();
		}
		
		public void DoPageDown()
		{
			int temp = this.ScrollPos;
			// Adds PageSize capped at ScrollMax: position 95, page 10 and max 100 give 100.
			// Already at the limit, nothing is updated.
			temp = ( this.ScrollPos + this.PageSize > this.ScrollMax )? this.ScrollMax : this.ScrollPos + this.PageSize;
			
			if( temp != this.ScrollPos )
				this.SetScrollPos(temp);
		}
		
		public void DoPageUp()
		{
			
			int temp = this.ScrollPos;
			temp = ( this.ScrollPos - this.PageSize < this.ScrollMin )? this.ScrollMin : this.ScrollPos - this.PageSize;

			if( temp != this.ScrollPos )
				this.SetScrollPos( temp );
		}

		public override void OnKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Handles only PageDown and PageUp, but always passes the event on to the base
			// handler.
			if (e.KeyCode == Keys.PageDown)
			{
				DoPageDown();
				e.Handled = true;
			}
			else if (e.KeyCode == Keys.PageUp)
			{
				DoPageUp();
				e.Handled = true;
			}
			
			base.OnKeyDown(sender, e);
		}

		protected override void OnMouseLeave(object sender, EventArgs e)
		{
			// Sends a leave event to every child and clears the selection, so the next move starts
			// fresh.
			foreach (System.Collections.DictionaryEntry entry in m_children)
			{
				UIObject child = entry.Value as UIObject;
				RaiseMouseLeaveEvent(child, e);
			}
			m_selectedItem = null;
		}
	}
}
