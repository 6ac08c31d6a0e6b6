/*
 * Builds a vertical scroll bar from child objects: page-up and page-down buttons, a well holding
 * the draggable thumb, and horizontal-list variants that copy the scroll position into a
 * HorizontalListBox. ScrollBar keeps a clamped position within a range. It pushes range and
 * position changes to the "scroll.well" child, which sizes and places its "scroll.button" thumb
 * using a per-step size in pixels. On press, the buttons and the well step or page the bar once.
 * They then start a System.Threading.Timer that, after one second, fires every 50 ms and hands
 * each tick to the UI thread through D3DApp.theApp.BeginInvoke until mouse up stops it.
 */
namespace CommonUIManaged.UIObjects
{
	using CommonUIManaged;
	using CommonUIManaged.Engine;
	using Microsoft.DirectX.Direct3D;
	using System;
	using System.Drawing;
	using System.Threading;
	using System.Windows.Forms;
	using System.Xml;
	using Timer = System.Threading.Timer;
	
	public class ScrollBar : UIObject
	{
		/// <summary>
		/// Child that last got a mouse enter or press. It receives leave events and captured moves,
		/// and OnMouseLeave resets it to null.
		/// </summary>
		private UIObject m_selectedItem = null;
		private int  m_nScrollMax = 100;
		private int  m_nScrollMin = 0;
		private int  m_nScrollPos = 0;
		private bool m_bIsVertical = true;
		/// <summary>
		/// Pixels the thumb moves per scroll unit. It is a double so the well can shrink it to a
		/// fraction when a long range must fit.
		/// </summary>
		private double m_PerStepSize = 2;
		/// <summary>
		/// Base step from "perstepsize", default 2, and SetPerStepSize can only raise it.
		/// SetScrollRange copies it into PerStepSize before the well may shrink that again.
		/// </summary>
		private double Define_SetpSize = 2;
		private int m_PageSize = 10;
		/// <summary>
		/// Heights recorded by the page buttons' constructors. They serve as fallbacks below, and
		/// the well uses the up height to offset itself.
		/// </summary>
		public int Height_PDBtn = 0;
		public int Height_PUBtn = 0;

		public int Height_PDBtn_ItemRect
		{
			get
			{
				ScrollPageDownButton pagedown;
				int returnvalue;

				try
				{
					// Reads the live height of the "down.button" child. Any exception, such as
					// from a missing child, falls back to the height stored at construction.
					pagedown = m_children["down.button"] as ScrollPageDownButton;
					returnvalue = pagedown.ItemRect.Height;
				}
				catch
				{
					returnvalue = Height_PDBtn;
				}
				return returnvalue;
			}
		}

		public int Height_PUBtn_ItemRect
		{
			get
			{
				ScrollPageUpButton pageup;
				int returnvalue;

				try
				{
					// Same lookup for "up.button", falling back to Height_PUBtn.
					pageup = m_children["up.button"] as ScrollPageUpButton;
					returnvalue = pageup.ItemRect.Height;
				}
				catch
				{
					returnvalue = Height_PUBtn;
				}
				return returnvalue;
			}
		}

		public int ScrollMax
		{
			get
			{
				return m_nScrollMax;
			}
			set
			{
				m_nScrollMax = value;
			}
		}
		
		public int ScrollMin
		{
			get
			{
				return m_nScrollMin;
			}
			set
			{
				m_nScrollMin = value;
			}
		}
		
		public int ScrollPos
		{
			get
			{
				return m_nScrollPos;
			}
			set
			{
				// Checks max first, then min: with range 0–100, 150 becomes 100 and -5 becomes 0.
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

		public double PerStepSize
		{
			get
			{
				return m_PerStepSize;
			}
			set
			{
				m_PerStepSize = value;
			}
		}

		public int PageSize
		{
			get
			{
				return m_PageSize;
			}
		}
		
		public bool IsVertical
		{
			get
			{
				return m_bIsVertical;
			}
		}

		public void	SetPerStepSize(int nTotal)
		{
			// Divides the well height by the item count and keeps the result only if it is larger:
			// a 300-pixel well and 10 items give 30, replacing a base of 2. Integer division drops
			// the remainder. The new value applies from the next SetScrollRange.
			ScrollWell well = m_children["scroll.well"] as ScrollWell;
			
			if(well != null && nTotal > 0)
			{
				int tempsize = well.OriginalRect.Height/nTotal;
				if ( tempsize > Define_SetpSize)
					Define_SetpSize = tempsize;
			}
		}
		
		public void	SetScrollRange(int min, int max)
		{
			// Swaps reversed bounds and restores the base step. The well may then shrink
			// PerStepSize so the range fits. Without a well, only the range is stored.
			if( min > max )
			{
				int temp = min;
				min = max;
				max = temp;
			}

			this.ScrollMax = max;
			this.ScrollMin = min;

			this.PerStepSize =	Define_SetpSize;

			ScrollWell well = m_children["scroll.well"] as ScrollWell;
			if( well != null )
			{
				well.resetscrollbuttonsize(max-min, this.PerStepSize);
			}
		}

		public	void SetScrollPos(int	nPos)
		{
			// Clamps here and again in the ScrollPos setter. The well gets the offset in steps
			// from ScrollMin and multiplies it by PerStepSize: with range 0–20, step 7.5 and
			// position 4, the thumb sits 30 pixels down.
			if ( nPos < this.ScrollMin)
				nPos = this.ScrollMin;
			else if ( nPos > this.ScrollMax)
				nPos = this.ScrollMax;

			this.ScrollPos = nPos;

			ScrollWell well = m_children["scroll.well"] as ScrollWell;
			well.resetscrollbuttonPosition(m_nScrollPos - this.ScrollMin, PerStepSize);
		}

		public	void SetScrollPageSize( int nPageSize )
		{
			// Caps the page at the range width as it is now: with range 0–100, a request of 150
			// stores 100.
			if( nPageSize > (m_nScrollMax - m_nScrollMin) )
			{
				m_PageSize = ( m_nScrollMax - m_nScrollMin );
			}
			else
			{
				m_PageSize = nPageSize;
			}
		}

		public void SetScrollVisible(bool bVisible)
		{
			this.Visible = bVisible;
		}

		public UIObject this[int nIndex]
		{
			get {return this[nIndex.ToString()];}
			set {this[nIndex.ToString()] = value;}
		}

		public int	Count
		{
			get	{ return m_children.Count; }
		}
		
		public ScrollBar(UIObject parent, XmlNode node, int iAssembly) :base(parent, node, iAssembly)
		{
			// Read in resize attributes
			XmlAttributeCollection attrs = node.Attributes;


			// Reads "perstepsize" as a double and "isvertical" as a boolean. A zero width becomes
			// 23 and a zero height takes the parent's height.
			XmlNode attr = attrs.GetNamedItem("perstepsize");
			m_szStyle = "Scrollbars";
			if( attr != null )
			{
				Define_SetpSize = System.Convert.ToDouble(attr.Value);

				this.PerStepSize = Define_SetpSize;	
			}

			attr = attrs.GetNamedItem("isvertical");
			if( attr != null )
				m_bIsVertical = System.Convert.ToBoolean(attr.Value);


			// Verify we have a valid width and height
			if ( OriginalRect.Width == 0 )
				m_originalRect.Width = 23;
			if( OriginalRect.Height == 0)
				m_originalRect.Height = UIParent.OriginalRect.Height;


			RegisterForMouseMessages();
			RegisterForNavigationMessages();
			RegisterForKeyboardMessages();

		}
		
		public override void ResizeSelf( CommonUIManaged.Utility.ResizeEngine scaler )
		{
			base.ResizeSelf(scaler);
		}

		public override void	ResizeRelative( CommonUIManaged.Utility.ResizeEngine scaler )
		{
			// Turns AlwaysStretch on before every relative resize, so the bar stretches with its
			// parent.
			if( !AlwaysStretch )
			{
				AlwaysStretch=true;
			}

			base.ResizeRelative ( scaler );
		}
		public	UIObject CreateChild( string xmlID)
		{
			// Selects the first descendant of this control's XML definition whose id attribute
			// equals xmlID.
			string strXPath = string.Format("descendant::*[@id='{0}']", xmlID);
			XmlNode node = m_node.SelectSingleNode(strXPath);

			UIObject child = ResourceManager.theResourceManager[Assembly].ObjectFactory(this, node);
			if( child != null )
			{
				// IDs follow the child count. Each new child's Y is set to the previous child's
				// bottom, so children stack downward.
				string	strPrevID	= (m_children.Count-1).ToString();
				string  strIndex		= (m_children.Count).ToString();
				child.ID = strIndex;
				child.KeepFocusOnNavAway = true;
				UIObject uiobj_prev;
				Rectangle	rectChild, rectPrev;

				if ( m_children.Count>0 && m_children[strPrevID] is UIObject )
				{	uiobj_prev = m_children[strPrevID] as UIObject;
					rectPrev = uiobj_prev.OriginalRect;
					rectChild = child.OriginalRect;
					rectChild.Y = rectPrev.Bottom;
					child.OriginalRect = rectChild;
				}
				
				m_children.Add(child.ID, child);
				child.Loaded();
			}
			
			return child;
		}
		
		public override void RenderClient(Device device)
		{
			base.RenderClient( device );
		}

		public UIObject FindElementHit(Point p)
		{
			// A hit on the bar itself is reported as null, so only children count.
			UIObject root = base.FindObjectHit(p);
			if(root == this)
				return null;
			else
				return root;
		}

		public override UIObject FindObjectHit(Point p)
		{
			// FindElementHit never returns this, so any point inside m_itemRect yields the bar
			// itself. Only points outside it return the hit child or null.
			UIObject rootobj = FindElementHit(p);
			if(rootobj != this)
			{
				if( m_itemRect.Contains(p) )
					rootobj = this;
			}
			return rootobj;
		}

		protected override void OnMouseMove(object sender, MouseEventArgs e)
		{
			// Returns early without focus or when no child is hit. Otherwise the selected child
			// keeps getting moves while captured or hovered, or the selection changes through
			// leave and enter events.
			UIObject item = FindElementHit(new Point(e.X, e.Y));
			if(!m_bFocus)
				return;
 
			if(item == null)
				return;

			if( m_selectedItem != null && m_bFocus)
			{
				if( m_selectedItem.Capture || (m_selectedItem == item && m_selectedItem != this) )
				{
					RaiseMouseMoveEvent(m_selectedItem, e);
					return;
				}
			}

			if(item != m_selectedItem)
			{
				if(m_selectedItem != null && m_bFocus && m_bFocus)
				{
					RaiseMouseLeaveEvent(m_selectedItem, e);
				}
			}
			
			if(item != null && item.Capture == false)
			{
				if( item != m_selectedItem )
				{
					EventArgs newEvent;
					newEvent = e;

					if(m_bFocus)
					{
						RaiseMouseEnterEvent(item, newEvent);
						m_selectedItem = item;
					}
				}
			}
		}

		protected override void OnMouseDown(object sender, MouseEventArgs e)
		{
			// Passes the press to the hit child and selects it, so OnMouseUp can route the release
			// to it.
			UIObject item = FindElementHit(new Point(e.X, e.Y)); 
			if( item == null )
				return;

			if( item != this )
			{
				RaiseMouseDownEvent(item, e);
			}

			if( item != m_selectedItem )
					m_selectedItem = item;
			
			base.OnMouseDown(sender, e);
		}

		protected override void OnMouseUp(object sender, MouseEventArgs e)
		{
			UIObject item = null;
			if( m_selectedItem == null )
				return;

			// A captured child gets the release even when the cursor has left it.
			if( m_selectedItem.Capture == true )
			{
				item = m_selectedItem;
			}
			else
			{
				item = this.FindElementHit(new Point(e.X, e.Y));
			}

			if( item != null && item != this )
			{
				RaiseMouseUpEvent(item, e);
			}
		}
		
		protected override void OnMouseWheel(object sender, MouseEventArgs e)
		{
			// A negative delta steps one unit toward ScrollMax, and a positive delta steps one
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
		
		public void Clear()
		{
			// Disposes each child and empties the table, so IDs from CreateChild restart at "0".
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
			temp = ( this.ScrollPos + this.PageSize > this.ScrollMax )? this.ScrollMax : this.ScrollPos + this.PageSize;
			
			if( temp != this.ScrollPos )
				this.SetScrollPos(temp);
		}
		
		public void DoPageUp()
		{
			
			int temp = this.ScrollPos;
			// Subtracts PageSize, floored at ScrollMin: position 4 with page 10 gives 0.
			temp = ( this.ScrollPos - this.PageSize < this.ScrollMin )? this.ScrollMin : this.ScrollPos - this.PageSize;

			if( temp != this.ScrollPos )
				this.SetScrollPos( temp );
		}

		public override void OnKeyDown(object sender, KeyEventArgs e)
		{
			// Handles PageDown and PageUp, and always calls the base handler afterward.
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
			// Sends a leave event to every child and clears the selection.
			foreach (System.Collections.DictionaryEntry entry in m_children)
			{
				UIObject child = entry.Value as UIObject;
				RaiseMouseLeaveEvent(child, e);
			}
			m_selectedItem = null;
		}
		public override bool CanReceiveFocus()
		{
			// Reports that the bar itself cannot receive focus.
			return false;
		}
	}

	/// <summary>
	/// Scroll bar whose parent must be a HorizontalListBox; ScrollPos serves as the list's first
	/// visible column.
	/// </summary>
	public class	HorzListScr : ScrollBar
	{
		public	HorzListScr(UIObject parent, XmlNode node, int iAssembly) :base(parent, node, iAssembly)
		{
			// Tells the parent list the bar's height right after construction.
			HorizontalListBox listbox = this.UIParent as HorizontalListBox;
			listbox.ScrBarHeight = this.OriginalRect.Height;
		}

		public override void RenderClient(Device device)
		{
			// Copies the position into the list before every draw, so the list follows any change
			// by the next frame.
			int nNewIndex = this.ScrollPos;
			HorizontalListBox listbox = this.UIParent as HorizontalListBox;
			listbox.FirstVisibleColumn = nNewIndex;

			base.RenderClient(device);
		}
	}

	/// <summary>
	/// Button that steps the parent ScrollBar down one unit on press and keeps stepping while held.
	/// </summary>
	public class ScrollPageDownButton : Button
	{
		private Timer stateTimer;
		private bool m_bStartScroll = false;

		public ScrollPageDownButton(UIObject parent, XmlNode node, int iAssembly) :base(parent, node, iAssembly)
		{
			// A zero width stretches to the parent's right edge, less the right offset. A zero
			// height becomes 40. The height is reported to the parent, which must be a ScrollBar.
			if( OriginalRect.Width == 0)
				m_originalRect.Width = this.UIParent.OriginalRect.Right - m_offsetRight - m_originalRect.X;
			if( OriginalRect.Height == 0 )
				m_originalRect.Height = 40;
			ScrollBar bar = this.UIParent as ScrollBar;
			bar.Height_PDBtn = m_originalRect.Height;
		}

		private void StepDownFunc()
		{
			ScrollBar bar = this.UIParent as ScrollBar;
			bar.SetScrollPos(bar.ScrollPos+1);	
		}
		private void TimerProc(Object stateInfo) 
		{
			// Runs on a thread-pool thread, so it only queues OnTimerTick onto the UI thread
			// instead of touching the bar.
			D3DApp.theApp.BeginInvoke(new MethodInvoker(OnTimerTick));
		}
		private void OnTimerTick()
		{
			// A tick queued before mouse up can still arrive afterward; the flag check makes it do
			// nothing.
			if(m_bStartScroll)
				StepDownFunc();
			else
				return;
		}
		public override void RenderClient(Device device)
		{
			// While the button still shares the parent's top, it is moved to the bottom: a
			// 200-pixel bar and a 40-pixel button give an offset of 160. After the move the tops
			// differ, so this runs once.
			if( this.OriginalRect.Top == this.UIParent.OriginalRect.Top)
			{
				Rectangle rect = this.OriginalRect;
				int offset_y = 0;
				offset_y = this.UIParent.OriginalRect.Height - m_originalRect.Height;
				rect.Offset(0, offset_y );
				m_offsetTop = offset_y;
				this.OriginalRect = rect;
			}

			base.RenderClient ( device );
		}

		protected override void OnMouseDown(object sender, MouseEventArgs e)
		{
			// Steps once at once, then starts a timer that waits 1000 ms and repeats every 50 ms.
			// The AutoResetEvent is only passed as timer state.
			m_bStartScroll = true;
			StepDownFunc();
			base.OnMouseDown(sender,e);
			//start timer thread
			AutoResetEvent autoEvent = new AutoResetEvent(false);
			TimerCallback tcb= new TimerCallback(this.TimerProc);
			stateTimer = new Timer( tcb, autoEvent, 1000, 50);
		}
		protected override void OnMouseUp(object sender, MouseEventArgs e)
		{
			base.OnMouseUp (sender, e);
			// Clearing the flag and disposing the timer ends the repeated stepping.
			m_bStartScroll = false;
			if(stateTimer != null)
			{
				stateTimer.Dispose();
				stateTimer = null;
			}
		}
		protected override void OnMouseLeave(object sender, System.EventArgs e)
		{
			// Keeps the pressed look while the button holds capture; otherwise it goes back to
			// "normal".
			if ( !Capture )
			{
				SetState("normal");
			}
		}
		public override void SetFocus()
		{
			// Focusing the button also focuses the parent bar.
			base.SetFocus ();
			ScrollBar bar = this.UIParent as ScrollBar;
			bar.SetFocus();
		}
	}
	public class HorzListScrDB : ScrollPageDownButton
	{
		public HorzListScrDB(UIObject parent, XmlNode node, int iAssembly) :base(parent, node, iAssembly)
		{

		}

		protected override void OnMouseDown(object sender, MouseEventArgs e)
		{
			// After the base step, copies the new position into the list at once. The parent must
			// be a HorzListScr inside a HorizontalListBox.
			base.OnMouseDown( sender, e);
			HorzListScr scrbar = this.UIParent as HorzListScr;
			int nNewIndex = scrbar.ScrollPos;
			HorizontalListBox listbox = scrbar.UIParent as HorizontalListBox;
			listbox.FirstVisibleColumn = nNewIndex;
		}
	}

	/// <summary>
	/// Mirror of the page-down button that steps up by one. Here the base press handler runs before
	/// the first step.
	/// </summary>
	public class ScrollPageUpButton : Button
	{
		private Timer stateTimer;
		private bool m_bStartScroll = false;
		public ScrollPageUpButton(UIObject parent, XmlNode node, int iAssembly) :base(parent, node, iAssembly)
		{
			if( OriginalRect.Width == 0)
				m_originalRect.Width = this.UIParent.OriginalRect.Right - m_offsetRight - m_originalRect.X;
			if( OriginalRect.Height == 0 )
				m_originalRect.Height = 40;
			ScrollBar bar = this.UIParent as ScrollBar;
			bar.Height_PUBtn = m_originalRect.Height;
		}

		private void StepUpFunc()
		{
			ScrollBar bar = this.UIParent as ScrollBar;
			bar.SetScrollPos(bar.ScrollPos-1);	
		}
		/// <summary>
		/// Hands the tick to the UI thread, as the page-down button does.
		/// </summary>
		public void TimerProc(Object stateInfo) 
		{
			D3DApp.theApp.BeginInvoke(new MethodInvoker(OnTimerTick));
		}
		private void OnTimerTick()
		{
			if(m_bStartScroll)
				StepUpFunc();
		}
		protected override void OnMouseDown(object sender, MouseEventArgs e)
		{
			base.OnMouseDown( sender, e);
			m_bStartScroll = true;
			StepUpFunc();

			//start timer thread
			AutoResetEvent autoEvent = new AutoResetEvent(false);
			TimerCallback tcb= new TimerCallback(this.TimerProc);
			// Waits 1000 ms, then repeats every 50 ms until mouse up.
			stateTimer = new Timer( tcb, autoEvent, 1000, 50);
		}
		protected override void OnMouseUp(object sender, MouseEventArgs e)
		{
			base.OnMouseUp (sender, e);
			m_bStartScroll = false;
			if(stateTimer != null)
			{
				stateTimer.Dispose();
				stateTimer = null;
			}
		}
		protected override void OnMouseLeave(object sender, System.EventArgs e)
		{
			if ( !Capture )
			{
				SetState("normal");
			}
		}
		public override void SetFocus()
		{
			base.SetFocus ();
			ScrollBar bar = this.UIParent as ScrollBar;
			bar.SetFocus();
		}
	}

	public class HorzListScrUB : ScrollPageUpButton
	{
		public HorzListScrUB(UIObject parent, XmlNode node, int iAssembly) :base(parent, node, iAssembly)
		{
			
		}

		protected override void OnMouseDown(object sender, MouseEventArgs e)
		{
			base.OnMouseDown( sender, e);
			// Copies the position into the HorizontalListBox right after stepping.
			HorzListScr scrbar = this.UIParent as HorzListScr;
			int nNewIndex = scrbar.ScrollPos;
			HorizontalListBox listbox = scrbar.UIParent as HorizontalListBox;
			listbox.FirstVisibleColumn = nNewIndex;
		}
	}
	/// <summary>
	/// Track between the page buttons. It sizes and places the "scroll.button" thumb and pages the
	/// bar when clicked above or below the thumb.
	/// </summary>
	public class ScrollWell : Pane
	{
		public ScrollWell(UIObject parent, System.Xml.XmlNode node, int iAssembly) : base(parent, node, iAssembly)
		{
		}

		/// <summary>
		/// Y of the press. Timer ticks compare it with the thumb's current rectangle to tell when
		/// paging has reached the click.
		/// </summary>
		Point pClick;
		private bool m_bStartScroll;
		private Timer stateTimer;
		protected override void OnMouseEnter(object sender, System.EventArgs e)
		{
			// On mouse enter, takes focus from whichever sibling the parent reports as focused.
			UIObject child = UIParent.FindObjectWithFocus(this);
			if(child != null)
			{
				if(child != this)
					child.KillFocus();
			}
			this.SetFocus();
		}
		/// <summary>
		/// Thumb height is the well height minus the pixels needed to travel Distance steps. If
		/// that travel exceeds the well, the step shrinks to leave 10 pixels. If the thumb would be
		/// under 64 pixels, the step shrinks to give exactly 64. Example: well 300, Distance 100,
		/// step 2 gives 100. With step 5, the step becomes 2.9 and the height 10, then the step
		/// becomes 2.36 and the height 64.
		/// </summary>
		public bool	resetscrollbuttonsize(int Distance, double perstepsize)
		{
			ScrollBar scrollbar = this.UIParent as ScrollBar;
			double newperstepsize = perstepsize;

			if ( ( (double) Distance * perstepsize ) > (double) OriginalRect.Height )
			{
				scrollbar.PerStepSize = ((double)OriginalRect.Height - 10.0) / (double) Distance;
				newperstepsize = scrollbar.PerStepSize;
			}
			
			int newheight = (int) ((double)OriginalRect.Height - ((double)Distance * newperstepsize));

			if( newheight < 64)
			{
				scrollbar = this.UIParent as ScrollBar;
				newperstepsize = scrollbar.PerStepSize = ((double)OriginalRect.Height - 64.0) / (double) Distance;
				newheight = 64;
			}

			ScrollButton thisobj = m_children["scroll.button"] as ScrollButton;
			if(thisobj != null)
			{
				thisobj.SetNewHeight(newheight);
			}
			return true;
		}
		public bool resetscrollbuttonPosition(int PageDistance, double perstepsize)
		{
			// Offset is steps times pixels per step, truncated: 7 steps at 2.36 give 16 pixels.
			int newposition = (int)(perstepsize * (double)PageDistance);
			ScrollButton thisobj = m_children["scroll.button"] as ScrollButton;
			if(thisobj != null)
			{
				thisobj.SetNewPositonWithValue(newposition);
			}				
			return true;
		}
		private void PageDownFunc()
		{
			ScrollBar bar = this.UIParent as ScrollBar;
			bar.DoPageDown();
		}
		private void PageUpFunc()
		{
			ScrollBar bar = this.UIParent as ScrollBar;
			bar.DoPageUp();
		}
		public void DownTimerProc( Object stateInfo) 
		{
			D3DApp.theApp.BeginInvoke(new MethodInvoker(OnDownTimerTick));
		}
		private void OnDownTimerTick()
		{
			// Keeps paging down while the click point is still below the thumb. Once the thumb
			// reaches it, the flag clears and the timer is disposed.
			if(m_bStartScroll)
			{
				ScrollButton bar = m_children["scroll.button"] as ScrollButton;
				if ( bar == null )
					return;

				Rectangle buttonrect = bar.CurrentRect;
				if ( pClick.Y > buttonrect.Bottom )
					PageDownFunc();
				else
				{
					m_bStartScroll = false;
					stateTimer.Dispose();
				}
			}
		}
		public void UpTimerProc( Object stateInfo) 
		{
			D3DApp.theApp.BeginInvoke(new MethodInvoker(OnUpTimerTick));
		}
		private void OnUpTimerTick()
		{
			// Keeps paging up while the click point is above the thumb, then stops and disposes
			// the timer.
			if(m_bStartScroll)
			{
				ScrollButton bar = m_children["scroll.button"] as ScrollButton;
				if ( bar == null )
					return;
				
				Rectangle buttonrect = bar.CurrentRect;
				if ( pClick.Y < buttonrect.Top )
					PageUpFunc();
				else
				{
					m_bStartScroll = false;
					stateTimer.Dispose();
				}
			}
		}
		protected override void OnMouseDown(object sender, MouseEventArgs e)
		{
			base.OnMouseDown( sender, e);
			// A click below the thumb pages down and one above pages up, once at once and then
			// after 1000 ms every 50 ms. A click on the thumb starts no timer.
			m_bStartScroll = true;

			ScrollButton bar = m_children["scroll.button"] as ScrollButton;
			if ( bar == null )
				return;
			Rectangle buttonrect = bar.CurrentRect;
			pClick.Y = e.Y;

			if ( pClick.Y > buttonrect.Bottom )
			{
				PageDownFunc();
				//start timer thread
				AutoResetEvent downEvent = new AutoResetEvent(false);
				TimerCallback tcb= new TimerCallback(this.DownTimerProc);
				stateTimer = new Timer( tcb, downEvent, 1000, 50);
			}
			
			if ( pClick.Y < buttonrect.Top )
			{
				PageUpFunc();
				//start timer thread
				AutoResetEvent upEvent = new AutoResetEvent(false);
				TimerCallback tcb = new TimerCallback(this.UpTimerProc);
				stateTimer = new Timer( tcb, upEvent, 1000, 50);
			}
		}
		protected override void OnMouseUp(object sender, MouseEventArgs e)
		{
			base.OnMouseUp (sender, e);
			// Stops any repeat paging when the press ends.
			if ( m_bStartScroll )
			{
				m_bStartScroll = false;
				if ( stateTimer != null )
					stateTimer.Dispose();
			}
		}
		protected override void OnMouseLeave(object sender, EventArgs e)
		{
			foreach(System.Collections.DictionaryEntry entry in m_children)
			{
				UIObject child = entry.Value as UIObject;
				RaiseMouseLeaveEvent(child, e);
			}
		}
		public override void RenderClient(Device device)
		{
			// While the well still shares the parent's top, it is shifted down by the up button's
			// recorded height, such as 40, so it starts below that button. With a height of 0, the
			// check passes again each frame.
			if( this.OriginalRect.Top == this.UIParent.OriginalRect.Top)
			{
				Rectangle rect = this.OriginalRect;
				int offset_y = 0;
				ScrollBar bar = this.UIParent as ScrollBar;
				if(bar != null)
				{
					offset_y = bar.Height_PUBtn;
				}
				
				rect.Offset(0, offset_y );
				m_offsetTop = offset_y;
				this.OriginalRect = rect;
			}

			base.RenderClient ( device );
		}

		public override void Loaded()
		{
			//Kill the focus of ScrollButton

			base.Loaded ();

			// Any child still focused after loading loses focus, so the well starts with nothing
			// focused inside.
			if ( FocusItem != null )
				FocusItem.KillFocus();
			
		}
		public override void SetFocus()
		{
			// Focusing the well also focuses the parent bar.
			base.SetFocus ();
			ScrollBar bar = this.UIParent as ScrollBar;
			bar.SetFocus();
		}
		public override void KillFocus()
		{
			// Clears the flag and the focused child directly, without calling the base KillFocus.
			m_bFocus = false;
			m_focusItem = null;				
		}
	}
	public class HorzListScrWell : ScrollWell
	{
		public HorzListScrWell( UIObject parent, XmlNode node, int iAssembly) : base (parent, node, iAssembly)
		{

		}

		protected override void OnMouseDown(object sender, MouseEventArgs e)
		{
			// After the base paging, copies the new position into the HorizontalListBox.
			base.OnMouseDown ( sender, e);
			HorzListScr scrbar = this.UIParent as HorzListScr;
			int nNewIndex = scrbar.ScrollPos;
			HorizontalListBox listbox = scrbar.UIParent as HorizontalListBox;
			listbox.FirstVisibleColumn = nNewIndex;
		}
	}
}
