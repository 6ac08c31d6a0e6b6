/*
 * Implements the draggable thumb and the clickable track of a horizontal scroll bar.
 * HorzScrollButton moves only along X, clamped to its parent's rectangle, which it re-reads at
 * each render. While dragged, it converts mouse movement into unscaled coordinates and writes the
 * resulting step index to the HorzScrollBar two levels up. HorzScrollWell is that parent track: a
 * click left or right of the thumb pages once, then repeats through a timer every 50 ms after one
 * second, until the thumb passes the click point or the mouse is released. The well also sizes and
 * places the thumb, its "scroll.button" child, from step counts given by the scroll bar.
 */
using System;
using System.Xml;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using CommonUIManaged.Engine;
using CommonUIManaged.Utility;

namespace CommonUIManaged.UIObjects
{
	/// <summary>
	/// HorzScrollBar Button behavior
	/// </summary>
	public class HorzScrollButton : Button
	{
		/// <summary>
		/// the moving area of scrollButton
		/// </summary>
		protected System.Drawing.Rectangle movionarea;
		/// <summary>
		/// X of the mouse at the last drag step that moved the thumb without clamping; later moves
		/// are measured from it.
		/// </summary>
		private int MousePositionX;

		public HorzScrollButton(UIObject parent, XmlNode node, int iAssembly)
			: base(parent, node, iAssembly)
		{
			// A zero width or height from the layout is replaced: width falls back to 40 and
			// height stretches to the parent's bottom less m_offsetBottom.
			if (OriginalRect.Width == 0)
			{
				m_originalRect.Width = 40;
			}

			if (OriginalRect.Height == 0)
			{
				// Example: parent bottom 60, m_offsetBottom 4 and Y 10 give a height of 46.
				m_originalRect.Height = UIParent.OriginalRect.Bottom - m_offsetBottom - m_originalRect.Y;
			}
		}

		/// <summary>
		/// Returns true when the moved rectangle lies wholly inside movionarea; otherwise it is
		/// pushed back against the nearer edge and false is returned. Example: area 100..300, thumb
		/// 250..290 and offset +30 give 280..320, which is shifted by -20 to 260..300 and returns
		/// false.
		/// </summary>
		private bool SetNewPostionbyOffset(int xoffset)
		{
			System.Drawing.Rectangle r = this.OriginalRect;
			r.Offset(xoffset, 0);
			if (r.Left >= movionarea.Left && r.Right <= movionarea.Right)
			{
				OriginalRect = r;
				return true;
			}
			else
			{
				if (r.Left < movionarea.Left)
				{
					r.Offset(movionarea.Left - r.Left, 0);
				}
				else if (r.Right > movionarea.Right)
				{
					r.Offset(movionarea.Right - r.Right, 0);
				}
				OriginalRect = r;
				return false;

			}
		}

		/// <summary>
		/// resetposition by click one pageUp or pageDown 
		/// </summary>
		/// <param name="xpos"></param>
		public void SetNewPositonWithValue(int xpos)
		{
			// xpos is relative to the left of movionarea, so 0 puts the thumb at the start of the
			// track; an out-of-range value is clamped to the nearer edge as in
			// SetNewPostionbyOffset.
			System.Drawing.Rectangle r = this.OriginalRect;
			r.X = xpos + movionarea.Left;
			if (r.Left >= movionarea.Left && r.Right <= movionarea.Right)
			{
				OriginalRect = r;
				return;
			}
			else
			{
				if (r.Left < movionarea.Left)
				{
					r.Offset(movionarea.Left - r.Left, 0);
				}
				else if (r.Right > movionarea.Right)
				{
					r.Offset(movionarea.Right - r.Right, 0);
				}
				OriginalRect = r;
			}
		}

		/// <summary>
		/// Changes only the width and keeps the left edge; no clamping to movionarea is done here.
		/// </summary>
		public void SetNewWidth(int newwidth)
		{
			System.Drawing.Rectangle r = this.OriginalRect;
			r.Width = newwidth;
			OriginalRect = r;
		}

		protected override void OnMouseDown(object sender, MouseEventArgs e)
		{
			if (!Enabled)
			{
				return;
			}
			// Only the left button starts a drag: Capture is set, which OnMouseMove requires
			// before moving the thumb, and the start X is recorded.
			if (e.Button == System.Windows.Forms.MouseButtons.Left)
			{
				this.Capture = true;
				this.SetState("down");
				this.MousePositionX = e.X;
			}
		}

		protected override void OnMouseMove(object sender, MouseEventArgs e)
		{
			if (!Enabled)
			{
				return;
			}
			if (this.Capture && e.Button == System.Windows.Forms.MouseButtons.Left)
			{
				int mouseX = e.X;
				this.SetState("down");
				// Mouse deltas are in scaled pixels while OriginalRect is unscaled, so the delta
				// is multiplied by the ratio of the two widths. Example: original width 40,
				// current width 80 and a 10 pixel move give an offset of 5; integer division
				// truncates.
				int xoffset = (mouseX - MousePositionX) * this.OriginalRect.Width / CurrentRect.Width;
				// The anchor stays put on a clamped move, so the next delta is still measured from
				// the last unclamped point.
				if (this.SetNewPostionbyOffset(xoffset))
				{
					MousePositionX = mouseX;
				}
				// The scroll bar is the grandparent, with the well in between. ScrollPos is the
				// thumb's distance from the track start divided by PerStepSize, e.g. left 130,
				// track left 100 and step 6 give 5; a PerStepSize of zero leaves ScrollPos
				// unchanged.
				HorzScrollBar horz=this.UIParent.UIParent as HorzScrollBar;
				if (horz.PerStepSize != 0)
				{
					horz.ScrollPos=(this.OriginalRect.Left-movionarea.Left)/horz.PerStepSize;
				}
			}
		}

		protected override void OnMouseUp(object sender, MouseEventArgs e)
		{
			base.OnMouseUp(sender, e);
		}

		protected override void OnMouseLeave(object sender, System.EventArgs e)
		{
			base.OnMouseLeave(sender, e);
			// While captured for a drag, the thumb keeps its "down" look even when the pointer
			// leaves it.
			if (!this.Capture)
			{
				this.SetState("normal");
			}
		}

		protected override void OnMouseEnter(object sender, System.EventArgs e)
		{
			System.EventArgs e1 = e;
			// The enter is passed on to the parent well before the thumb's own handling.
			RaiseMouseEnterEvent(UIParent, e1);
			base.OnMouseEnter(sender, e);

		}

		public override void RenderClient(Device device)
		{
			// Refreshed on every render, so the drag limits follow any change to the well's
			// rectangle.
			this.movionarea = this.UIParent.OriginalRect;
			base.RenderClient(device);
		}
	}

	/// <summary>
	/// the HorzScrollModal
	/// </summary>
	public class HorzScrollWell : Pane
	{
		public HorzScrollWell(UIObject parent, System.Xml.XmlNode node, int iAssembly) : base(parent, node, iAssembly)
		{
		}

		/// <summary>
		/// records the positon which a user click
		/// </summary>
		Point pClick;
		/// <summary>
		/// True from a mouse-down on the well until release or until repeat paging stops; the timer
		/// ticks check it before paging.
		/// </summary>
		private bool m_bStartScroll;
		/// <summary>
		/// when user hold down the mouse, the time is 1 second
		/// </summary>
		private System.Threading.Timer stateTimer;

		protected override void OnMouseEnter(object sender, System.EventArgs e)
		{
			// Focus moves to the well, first clearing it from the object UIParent reports as
			// focused, unless that is the well itself.
			UIObject focusObj = UIParent.FindObjectWithFocus(this);
			if (focusObj != null && focusObj != this)
				focusObj.KillFocus();
			SetFocus();
		}

		/// <summary>
		/// resetsize
		/// </summary>
		/// <param name="Distance"></param>
		/// <param name="perstepsize"></param>
		/// <returns></returns>
		public bool resetscrollbuttonsize(int Distance, int perstepsize)
		{
			// Distance steps must fit in the well; if Distance * perstepsize exceeds its width,
			// the scroll bar's PerStepSize drops to (width - 5) / Distance and the thumb gets the
			// width left over. Example: width 200, Distance 50, step 5 gives 250 > 200, so the
			// step becomes 195 / 50 = 3 and the thumb 200 - 150 = 50; Distance 10 with step 5
			// gives a thumb 150 wide.
			int oldstep = perstepsize;
			if (Distance * perstepsize > this.OriginalRect.Width)
			{
				HorzScrollBar horzscrollbar = UIParent as HorzScrollBar;
				horzscrollbar.PerStepSize = (int)(OriginalRect.Width - 5) / Distance;
				oldstep = horzscrollbar.PerStepSize;
			}

			int buttonWidth = this.OriginalRect.Width - Distance * oldstep;
			HorzScrollButton scrollbutton = m_children["scroll.button"] as HorzScrollButton;
			scrollbutton.SetNewWidth(buttonWidth);
			return true;
		}
		/// <summary>
		/// reset position
		/// </summary>
		/// <param name="PageDistance"></param>
		/// <param name="perstepsize"></param>
		/// <returns></returns>
		public bool resetscrollbuttonPosition(int PageDistance, int perstepsize)
		{
			// The offset is relative to the track start; SetNewPositonWithValue adds the track's
			// left and clamps.
			int xpos = perstepsize * PageDistance;
			HorzScrollButton scrollbutton = m_children["scroll.button"] as HorzScrollButton;
			scrollbutton.SetNewPositonWithValue(xpos);
			return true;
		}
		private void PageDownFunc()
		{
			HorzScrollBar horzscrollbar = UIParent as HorzScrollBar;
			horzscrollbar.DoPageDown();
		}
		private void PageUpFunc()
		{
			HorzScrollBar horzscrollbar = UIParent as HorzScrollBar;
			horzscrollbar.DoPageUp();
		}
		/// <summary>
		/// when user hold down the mouse, call the function 
		/// </summary>
		/// <param name="stateInfo"></param>
		public void DownTimerProc(object stateInfo)
		{
			// The timer calls this on a thread-pool thread, so the page step is posted to the UI
			// thread with BeginInvoke rather than run here.
			D3DApp.theApp.BeginInvoke(new MethodInvoker(OnDownTimerTick));
		}
		private void OnDownTimerTick()
		{
			// Paging repeats while the original click point still lies right of the thumb; once
			// the thumb reaches or passes it, repeating stops and the timer is disposed.
			if (this.m_bStartScroll)
			{
				HorzScrollButton scrollbutton = m_children["scroll.button"] as HorzScrollButton;
				Rectangle Rectbtn = scrollbutton.CurrentRect;
				if (this.pClick.X > Rectbtn.Right)
				{
					PageDownFunc();
				}
				else
				{
					this.m_bStartScroll = false;
					stateTimer.Dispose();
				}
			}

		}
		/// <summary>
		/// when user hold down the mouse, call the function 
		/// </summary>
		/// <param name="stateInfo"></param>
		public void UpTimerProc(object stateInfo)
		{
			D3DApp.theApp.BeginInvoke(new MethodInvoker(OnUpTimerTick));
		}
		private void OnUpTimerTick()
		{
			// Mirror of OnDownTimerTick for clicks left of the thumb.
			if (this.m_bStartScroll)
			{
				HorzScrollButton scrollbutton = m_children["scroll.button"] as HorzScrollButton;
				Rectangle Rectbtn = scrollbutton.CurrentRect;
				if (this.pClick.X < Rectbtn.Left)
				{
					PageUpFunc();
				}
				else
				{
					this.m_bStartScroll = false;
					stateTimer.Dispose();
				}
			}
		}
		/// <summary>
		/// Only X is compared with the thumb's current rectangle, so a click on the thumb itself
		/// does neither. One page step happens at once; the timer starts repeating after 1000 ms
		/// and then fires every 50 ms.
		/// </summary>
		protected override void OnMouseDown(object sender, MouseEventArgs e)
		{
			base.OnMouseDown(sender, e);
			m_bStartScroll = true;
			HorzScrollButton scrollbutton = m_children["scroll.button"] as HorzScrollButton;
			Rectangle Rectbtn = scrollbutton.CurrentRect;
			this.pClick.X = e.X;
			if (this.pClick.X > Rectbtn.Right)
			{
				PageDownFunc();
				AutoResetEvent autoEvent = new AutoResetEvent(false);
				TimerCallback tsCallback = new TimerCallback(DownTimerProc);

				stateTimer = new System.Threading.Timer(tsCallback,
									autoEvent, 1000, 50);
			}
			if (this.pClick.X < Rectbtn.Left)
			{
				PageUpFunc();
				AutoResetEvent autoEvent = new AutoResetEvent(false);
				TimerCallback tsCallback = new TimerCallback(UpTimerProc);

				stateTimer = new System.Threading.Timer(tsCallback,
									autoEvent, 1000, 50);
			}
		}
		protected override void OnMouseUp(object sender, MouseEventArgs e)
		{
			base.OnMouseUp(sender, e);
			// Release stops repeat paging by clearing the flag and disposing the timer, if one was
			// created.
			if (this.m_bStartScroll)
			{
				this.m_bStartScroll = false;
				if (stateTimer != null)
				{
					stateTimer.Dispose();
				}
			}
		}
		protected override void OnMouseLeave(object sender, System.EventArgs e)
		{
			// Mouse-leave goes to every child instead of the base handling, so each child, such as
			// the thumb, runs its own leave logic.
			foreach (System.Collections.DictionaryEntry d in m_children)
			{
				UIObject pObject = d.Value as UIObject;
				RaiseMouseLeaveEvent(pObject, e);
			}
		}
		public override void RenderClient(Device device)
		{
			// When the well's left edge coincides with the scroll bar's, it is moved right by
			// Width_PUBtn and m_offsetLeft records that amount; after the shift the edges differ,
			// so this happens once per alignment.
			if (OriginalRect.Left == this.UIParent.OriginalRect.Left)
			{
				HorzScrollBar hadjustPane = this.UIParent as HorzScrollBar;
				System.Drawing.Rectangle paneRect = this.OriginalRect;
				paneRect.Offset(hadjustPane.Width_PUBtn, 0);
				this.m_offsetLeft = hadjustPane.Width_PUBtn;
				this.OriginalRect = paneRect;
			}
			base.RenderClient(device);
		}

		public override void Loaded()
		{
			base.Loaded();

			// Any item that took focus during loading is unfocused.
			if (this.FocusItem != null)
			{
				this.FocusItem.KillFocus();
			}
		}
	}
}
