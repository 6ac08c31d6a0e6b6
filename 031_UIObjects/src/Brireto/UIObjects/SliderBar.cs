/*
 * Builds a horizontal slider from three named children: a plus step button, a minus step button
 * and a well that holds the draggable thumb. Loaded looks the children up, lays them out along the
 * right edge and registers for mouse, keyboard and navigation messages, so it must run before any
 * other member touches them. CurrentPos is the single clamped value. The children change it
 * through this class, and the well is told to move its thumb. Mouse events are hit-tested against
 * the children and raised again on them, and focus and arrow keys pass to whichever step button
 * holds focus.
 */
using System;
using System.Drawing;
using System.Xml;
using System.Windows.Forms;
using CommonUIManaged.Engine;

namespace CommonUIManaged.UIObjects
{
	/// <summary>
	/// Summary description for SliderBar.
	/// </summary>
	public class SliderBar : UIObject
	{
		#region 公开的属性列表
		public override bool Enabled
		{
			set
			{
				base.Enabled=value;
				// Relies on Loaded having found the children; the well's Active flag, not Enabled,
				// is what gates its mouse handling.
				m_plusButton.Enabled=value;
				m_minusButton.Enabled=value;
				m_sliderWell.Active=value;
			}
			get
			{
				return base.Enabled;
			}
		}
		public int CurrentPos
		{
			set
			{
				// Clamps into [SliderMin, SliderMax] before moving the thumb: with the defaults,
				// setting 130 stores 100 and setting -5 stores 0.
				m_nCurrentPos=value;
				if(m_nCurrentPos>m_nSliderMax)
					m_nCurrentPos=m_nSliderMax;
				if(m_nCurrentPos<m_nSliderMin)
					m_nCurrentPos=m_nSliderMin;	
				m_sliderWell.SetSliderPos(m_nCurrentPos);
			}
			get
			{
				return m_nCurrentPos;
			}
		}
		public int SliderMax
		{
			set
			{
				// Changing a bound does not clamp CurrentPos again or move the thumb; SliderWell
				// divides by SliderMax - SliderMin, so the two must differ.
				m_nSliderMax=value;
			}
			get
			{
				return m_nSliderMax;
			}
		}
		public int SliderMin
		{
			set
			{
				m_nSliderMin=value;
			}
			get
			{
				return m_nSliderMin;
			}
		}
		public int GrossStep
		{
			set
			{
				m_nGrossStep=value;
			}
			get
			{
				return m_nGrossStep;
			}
		}
		public int FineStep
		{
			set
			{
				m_nFineStep=value;
			}
			get
			{
				return m_nFineStep;
			}
		}
		#endregion
		#region 私有的成员
		/// <summary>
		/// Resource keys read from the tipstitle and tipscontent attributes, which ShowTips turns
		/// into text.
		/// </summary>
		protected string Tips_Title = "";
		protected string Tips_Content = "";
		private int m_nCurrentPos=0;
		private int m_nSliderMax=100;
		private int m_nSliderMin=0;
		private int m_nGrossStep=10;
		private int m_nFineStep=1;
		private SliderStepButton m_plusButton;
	    private SliderStepButton m_minusButton;
		private SliderWell m_sliderWell;
		/// <summary>
		/// Last child the pointer was over, used to raise a leave event when the pointer moves to
		/// another child.
		/// </summary>
		private UIObject mPrevMouseHitItem = null;
		/// <summary>
		/// Child that received the last mouse-down; mouse-up is routed to it while it holds
		/// capture.
		/// </summary>
		private UIObject mSelectedItem = null;
		#endregion
		#region SliderBar相关函数
		public SliderBar(UIObject parent,System.Xml.XmlNode node,int iAssembly):base(parent,node,iAssembly)
		{
			m_szStyle="Sliderbars";
			XmlAttributeCollection attributes = node.Attributes;

			XmlNode attrNode = attributes.GetNamedItem("tipstitle");
			if(attrNode != null)
				this.Tips_Title = attrNode.Value;

			attrNode = attributes.GetNamedItem("tipscontent");
			if(attrNode != null)
				this.Tips_Content = attrNode.Value;
		}
		private void ClearToolTips()
		{
			// Tooltips exist only when the current pane is a PaneWithTips; otherwise nothing
			// happens.
			PaneWithTips pane = D3DApp.theApp.View.CurrentPane as CommonUIManaged.UIObjects.PaneWithTips;
			if(pane != null)
				pane.SetTooltip(null, null);
		}
		public override void ShowTips()
		{
			PaneWithTips pane = D3DApp.theApp.View.CurrentPane as CommonUIManaged.UIObjects.PaneWithTips;
			if(pane != null)
			{
				String strTitle = ResourceManager.theResourceManager.GetString(Assembly, Tips_Title);
				String strContent = ResourceManager.theResourceManager.GetString(Assembly, Tips_Content);

				pane.SetTooltip(strTitle, strContent );
			}
		}
		public override void Loaded()
		{
			m_sliderWell=this["slider.well"] as SliderWell;
			m_plusButton=this["plus.button"] as SliderStepButton;
			// Each step button's direction comes from its role here, not from its XML.
			m_plusButton.SliderType=SliderStepButton.Type.Plus;
			m_minusButton=this["minus.button"] as SliderStepButton;
			m_minusButton.SliderType=SliderStepButton.Type.Minus;
			// Layout runs before message registration, so hit tests use the final rectangles.
			ReLayout();
			RegisterForMouseMessages();
			RegisterForKeyboardMessages();
			RegisterForNavigationMessages();
			base.Loaded();
		}
		protected override void    OnMouseEnter(object sender, EventArgs e)
		{
			MouseEventArgs args = e as MouseEventArgs;
			if(args == null)
				return;

			base.OnMouseEnter(sender, e);
		}
		public override UIObject FindObjectHit(Point p)
		{
			UIObject item = FindElementHit(p);
			// Any point inside the bar's own rectangle reports the bar itself, so the bar receives
			// the events and dispatches them to children in its own handlers; outside that
			// rectangle, the hit child or null is returned.
			if(item != this && m_itemRect.Contains(p))
			{
				item = this;
			}

			return item;
		}
		public UIObject FindElementHit(Point p)
		{
			UIObject item = null;

			// Checks run in order and a later match wins, so where rectangles overlap the well
			// takes precedence over minus, and minus over plus.
			if(m_plusButton.ItemRect.Contains(p))
			{
				item = m_plusButton;
			}
			if(m_minusButton.ItemRect.Contains(p))
			{
				item = m_minusButton;
			}
			if(m_sliderWell.ItemRect.Contains(p))
			{
				item = m_sliderWell;
			}
			return item;
		}

		protected override void OnMouseMove(object sender, MouseEventArgs e)
		{
			UIObject item = FindElementHit( new Point(e.X, e.Y) );
			// A point over no child leaves mPrevMouseHitItem unchanged, so no leave event is
			// raised until another child is hit.
			if(item == null)
				return;

			if(item != mPrevMouseHitItem)
			{
				if(mPrevMouseHitItem != null)
					RaiseMouseLeaveEvent(mPrevMouseHitItem, e);

				mPrevMouseHitItem = item;

				// A child that holds capture or is disabled gets no enter event but still gets the
				// move event.
				if(!item.Capture && item.Enabled)
					RaiseMouseEnterEvent(item, e);
			}

			RaiseMouseMoveEvent(item, e);
		}
		protected override void OnMouseDown(object sender, MouseEventArgs e)
		{
			UIObject item = FindElementHit(new Point(e.X, e.Y) );
			if(item == null)
				return;

			if(item != this)
				RaiseMouseDownEvent(item, e);

			if(item != this.mSelectedItem)
				mSelectedItem = item;

			base.OnMouseDown(sender, e);
		}
		protected override void OnMouseUp(object sender, MouseEventArgs e)
		{
			UIObject item = null;

			if(mSelectedItem == null)
				return;

			// While a child holds capture the release goes to it even if the pointer has left it;
			// otherwise it goes to the child under the pointer, if any.
			if(mSelectedItem.Capture)
			{
				item = mSelectedItem;
			}
			else
			{
				item = FindElementHit(new Point(e.X, e.Y));
			}

			if(item != null)
				if(item != this)
					RaiseMouseUpEvent(item, e);
		}
		#endregion

		#region 处理键盘及其它消息的接口函数
		public override void SetFocus()
		{
			if(!Enabled) return;

			ShowTips();
			Point p = Cursor.Position;
			p = D3DApp.theApp.PointToClient(p);

			// Focus goes to the minus button only when the cursor is over it; otherwise it goes to
			// the plus button, or to the bar itself when plus is disabled.
			if(m_minusButton.Enabled)
				if( m_minusButton.OriginalRect.Contains( p ) )
				{
					m_minusButton.SetFocus();
					return;
				}
			if(m_plusButton.Enabled)
					m_plusButton.SetFocus();
			else
				base.SetFocus();
		}
		public override void KillFocus()
		{
			// A disabled bar keeps its tooltip and focus state.
			if(!Enabled) return;
			ClearToolTips();
			if(m_plusButton.HasFocus)
				m_plusButton.KillFocus();
			else if(m_minusButton.HasFocus)
				m_minusButton.KillFocus();
			else
				base.KillFocus();
		}
		public override void OnSelectionKey(Object sender,KeyEventArgs e)
		{
			UIObject item;
			// The minus button gets the key whenever plus lacks focus, even if neither has it.
			if(m_plusButton.HasFocus)
				item=m_plusButton;
			else
				item=m_minusButton;
			item.RaiseSelectionKeyEvent(item, e);
		}
		/// <summary>
		/// Left arrow key was pressed.
		/// </summary>
		/// <param name="e">event arguments</param>
		public override void OnLeftArrow(Object sender,KeyEventArgs e)
		{
			if(e.Handled)return;
			if( m_plusButton.HasFocus )
			{
				m_plusButton.RaiseLeftArrowEvent(m_plusButton, e);
				return;
			}
			else if( m_minusButton.HasFocus )
			{
				m_minusButton.RaiseLeftArrowEvent(m_minusButton, e);
				return;
			}
			base.OnLeftArrow(sender,e);
		}
		/// <summary>
		/// Right arrow key was pressed.
		/// </summary>
		/// <param name="e">event arguments</param>
		public override void OnRightArrow(Object sender,KeyEventArgs e)
		{
			if(e.Handled)return;
			if( m_plusButton.HasFocus )
			{
				m_plusButton.RaiseRightArrowEvent(m_plusButton, e);
				return;
			}
			else if( m_minusButton.HasFocus )
			{
				m_minusButton.RaiseRightArrowEvent(m_minusButton, e);
				return;
			}
			base.OnRightArrow(sender,e);
		}

		public override void OnChildNotifyLostFocus(UIObject child, UIObject initiator)
		{
			// Child focus changes are reported upward as the bar's own, and the bar's visual state
			// follows them.
			SetStateNormal();
			base.OnChildNotifyLostFocus(this, initiator);
		}
		public override void OnChildNotifyGainFocus(UIObject child, UIObject initiator)
		{
			SetStateFocus();
			base.OnChildNotifyGainFocus(this, initiator);
		}
		#endregion

		#region 手动布局用的私有函数
		private void ReLayout()
		{
			//手动控制位置
			if(m_plusButton!=null)
			{
				int iX,iY;
				// The plus button is right-aligned in its parent's rectangle and bottom-aligned
				// with OffsetTop added: a parent at X 0, width 300, Y 0, height 30 with a 20 by 20
				// button and OffsetTop 0 gives (280, 10).
				iX=m_plusButton.UIParent.OriginalRect.X+m_plusButton.UIParent.OriginalRect.Width-m_plusButton.OriginalRect.Width;
				iY=m_plusButton.UIParent.OriginalRect.Y+m_plusButton.UIParent.OriginalRect.Height+m_plusButton.OffsetTop-m_plusButton.OriginalRect.Height;
				m_plusButton.OriginalRect=new Rectangle(iX,iY,m_plusButton.OriginalRect.Width,m_plusButton.OriginalRect.Height);
			}
			if(m_minusButton!=null)
			{
				int iX,iY;
				// Minus sits directly left of plus and reads plus's new X, so the plus block must
				// run first; the same example puts it at X 260.
				iX=m_plusButton.OriginalRect.X-m_minusButton.OriginalRect.Width;
				iY=m_minusButton.UIParent.OriginalRect.Y+m_minusButton.UIParent.OriginalRect.Height+m_minusButton.OffsetTop-m_minusButton.OriginalRect.Height;
				m_minusButton.OriginalRect=new Rectangle(iX,iY,m_minusButton.OriginalRect.Width,m_minusButton.OriginalRect.Height);
			}
			if(m_sliderWell!=null)
			{
				// The well stretches to the minus button's left edge, less OffsetRight minus both
				// button widths: OffsetRight 40 with two 20-wide buttons gives 0, so a well at X
				// 10 gets width 250.
				int iOffsetR=m_sliderWell.OffsetRight-(m_minusButton.OriginalRect.Width+m_plusButton.OriginalRect.Width);
                m_sliderWell.OriginalRect=new Rectangle(m_sliderWell.OriginalRect.X,m_sliderWell.OriginalRect.Y,m_minusButton.OriginalRect.X-m_sliderWell.OriginalRect.X-iOffsetR,m_sliderWell.OriginalRect.Height);
				// The well itself is made unfocusable, yet it still takes mouse input while
				// Active.
				m_sliderWell.Enabled=false;
				m_sliderWell.KillFocus();
			}
		}
		#endregion
	}
}
