/*
 * A draggable scroll thumb that moves up and down inside its parent's rectangle and turns its
 * position into a scroll position on the grandparent ScrollBar. RenderClient refreshes the allowed
 * area from the parent on every draw. Mouse down records the grab point. Mouse move shifts the
 * thumb, clamps it to the area and pushes the resulting step index to the ScrollBar. Heights below
 * a minimum are enlarged, and the extra height is tracked so the scroll position can be corrected.
 */
using System;
using System.Xml;
using Microsoft.DirectX.Direct3D;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using CommonUIManaged.Engine;

namespace CommonUIManaged.UIObjects
{
	public class ScrollButton : Button
	{
		/// <summary>
		/// Vertical range the thumb may occupy; it is copied from the parent's rectangle on each
		/// render.
		/// </summary>
		protected Rectangle movionarea;
		private int MousePositionY;
		private int MinHeight = 64;
		/// <summary>
		/// How much taller the thumb is than SetNewHeight asked for; it is nonzero only when the
		/// minimum of 64 applied.
		/// </summary>
		private int HeightReduction = 0;
		public ScrollButton(UIObject parent, XmlNode node, int iAssembly) : base(parent, node, iAssembly)
		{
			// A zero width stretches the thumb to the parent's right edge minus the right offset;
			// a zero height defaults to 40.
			if (OriginalRect.Width == 0)
			{
				m_originalRect.Width = UIParent.OriginalRect.Right - m_offsetRight - m_originalRect.X;
			}

			if (OriginalRect.Height == 0)
			{
				m_originalRect.Height = 40;
			}

		}
		
		// true if not hit the boarder
		private bool SetNewPostionbyOffset(int yoffset)
		{
			Rectangle check = OriginalRect;
			check.Offset(0,yoffset);
			// A moved rectangle that fits is accepted. Otherwise it is pinned to the nearer edge,
			// and returning false tells the caller not to advance the grab point.
			if (check.Top >= movionarea.Top && check.Bottom <= movionarea.Bottom)
			{
				OriginalRect = check;
				return true;
			}
			else if (check.Top < movionarea.Top)
			{
				check.Offset(0, movionarea.Top - check.Top);
			}
			else if (check.Bottom > movionarea.Bottom)
			{
				check.Offset(0, movionarea.Bottom - check.Bottom);
			}
			OriginalRect = check;
			return false;
		}
		
		public void SetNewPositonWithValue(int ypos)
		{
			Rectangle check = OriginalRect;
			// ypos is measured from the top of the movement area and is then clamped the same way
			// as a drag.
			check.Y = ypos + movionarea.Top;
			if (check.Top >= movionarea.Top && check.Bottom <= movionarea.Bottom)
			{
				OriginalRect = check;
				return;
			}
			else if (check.Top < movionarea.Top)
			{
				check.Offset(0, movionarea.Top - check.Top);
			}
			else if (check.Bottom > movionarea.Bottom)
			{
				check.Offset(0, movionarea.Bottom - check.Bottom);
			}
			OriginalRect = check;
		}
		
		public void SetNewHeight(int newheight)
		{
			Rectangle check = OriginalRect;
			// E.g. a request of 40 gives height 64 and HeightReduction 24.
			check.Height = Math.Max(newheight, MinHeight);
			HeightReduction = check.Height - newheight;
			OriginalRect = check;
		}
		
		#region message handler functions
		protected override void OnMouseDown(object sender, MouseEventArgs e)
		{
			if ( !Enabled )
			{
				return;
			}

			if (e.Button == MouseButtons.Left)
			{
				Capture = true;
				SetState("down");
				MousePositionY = e.Y;
			}
		}

		protected override void OnMouseMove(object sender, MouseEventArgs e)
		{
			if ( !Enabled )
			{
				return;
			}
			
			if (Capture == true && e.Button == MouseButtons.Left)
			{
				int ypos = e.Y;
				SetState("down");

				//the real y length to move
				int actualmove = (ypos - MousePositionY) * OriginalRect.Height / CurrentRect.Height;

				if (SetNewPostionbyOffset(actualmove))	//if not hit the boarder
					MousePositionY = ypos;

				//ask the scrollbar --Father to move the children!
				ScrollBar sb = UIParent.UIParent as ScrollBar;
				int halfHeight = OriginalRect.Height / 2;
				int curMousePos = OriginalRect.Top + halfHeight;
				int oriMousePos = movionarea.Top + halfHeight;
				int movableScrollRange = movionarea.Height - OriginalRect.Height;
				// Spreads the extra thumb height over the travel so the top-based position still
				// reaches the end of the range. With HeightReduction 24, travel 200 and the thumb
				// centre 100 below its start, 12 is added.
				int heightChange = HeightReduction * (curMousePos - oriMousePos) / movableScrollRange;
				// The scroll position is the corrected offset from the area top divided by the
				// ScrollBar's step size.
				sb.ScrollPos = (int)(( OriginalRect.Top + heightChange - movionarea.Top ) / sb.PerStepSize);
			}
		}

		protected override void OnMouseUp(object sender, MouseEventArgs e)
		{
			base.OnMouseUp (sender, e);
		}
		
		protected override void OnMouseLeave(object sender, System.EventArgs e)
		{
			base.OnMouseLeave (sender, e);
			// While the mouse is captured, the thumb keeps its down look.
			if (Capture == false)
			{
				SetState("normal");
			}
		}
		//-----ACC Start
		protected override void OnMouseEnter(object sender, System.EventArgs e)
		{
			EventArgs args = e;
			RaiseMouseEnterEvent(UIParent,args);
			base.OnMouseEnter(sender,e);
		}
		//-----ACC End

		#endregion

		public override void RenderClient(Microsoft.DirectX.Direct3D.Device device)
		{
			movionarea = UIParent.OriginalRect;
			base.RenderClient (device);
		}
		
		public override void SetFocus()
		{
			base.SetFocus();
			// Focus is passed on to the owning ScrollBar as well.
			ScrollBar sb = UIParent.UIParent as ScrollBar;
			sb.SetFocus();
		}
	}
}
