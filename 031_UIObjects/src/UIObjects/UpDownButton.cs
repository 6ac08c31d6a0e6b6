/*
 * A tooltip button that flips between a down and an up state on each click, raising ClickDown or
 * ClickUp. It shows its "down" or "up" child bitmap to match the state. Loaded must run before any
 * toggle, because it fetches both bitmaps, sets the down state and hooks Click.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Xml;

namespace CommonUIManaged.UIObjects
{
	/// <summary>
	/// Summary description for UpDownButton.
	/// </summary>
	public class UpDownButton : ButtonWithTip
	{
		public EventHandler ClickDown;
		public EventHandler ClickUp;

		private bool mState;
		private Bitmap down;
		private Bitmap up;

		public UpDownButton(UIObject parent, XmlNode node, int iAssembly) : base(parent, node, iAssembly)
		{
		}

		public override void Loaded()
		{
			down = this.m_children["down"] as Bitmap;
			up = this.m_children["up"] as Bitmap;

			this.IsDown = true;
			this.Click += new EventHandler(this.OnClick);
		}

		private void ChangeBitmapAccordingState(bool inDown)
		{
			this.m_children["selected"] = this.down;
			this.m_children["normal"] = this.down;
			this.m_children["focus"] = this.down;
		}

		public void OnClick(object sender, EventArgs e)
		{
			this.IsDown = !this.IsDown;
		}

		private bool IsDown
		{
			get
			{
				return mState;
			}
			set
			{
				this.ChangeBitmapAccordingState(value);
				this.mState = value;

				if(IsDown && this.ClickDown != null)
				{
					this.ClickDown(this, null);
				}
				else if(this.ClickUp != null)
				{
					this.ClickUp(this, null);
				}

				// Only one of the two bitmaps is visible at a time, following the new state.
				this.down.Visible = this.IsDown;
				this.up.Visible = !this.IsDown;
			}
		}

		public override bool CanReceiveFocus()
		{
			return false;
		}
	}
}
