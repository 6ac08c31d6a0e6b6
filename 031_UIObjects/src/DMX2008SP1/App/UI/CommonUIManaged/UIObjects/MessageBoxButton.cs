/*
 * A button drawn from images that change on mouse enter, leave, hover, press and release. Among
 * the visible MessageBoxButton siblings in one parent it also keeps a keyboard-style focus, stored
 * as a flag on each button. The IsFocusedLable setter unflags the previous holder, GetFocusedLabel
 * finds the current one, and SwitchToNextLabel moves the flag by TabIndex. DialogResultValue
 * carries a result for the button's owner.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace CommonUIManaged.UIObjects
{
	
	/// <summary>
	/// Summary description for MessageBoxButton.
	/// </summary>
	public class MessageBoxButton : System.Windows.Forms.Button
	{
		//this is the local event that we expose to clients!
        public delegate void SelectLabelEvent(object sender, EventArgs e);
        /// <summary>
        /// Raised from the mouse-down handler after the button has taken the focus flag, with the
        /// original sender and mouse arguments.
        /// </summary>
        public event SelectLabelEvent OnLableSelectedByMouse;
		
        #region Font

        private Font txtFont = new Font(new FontFamily("Tahoma"), 10f, FontStyle.Bold, GraphicsUnit.Pixel);
        private StringFormat strFormat = new StringFormat();

        #endregion Font

        public MessageBoxButton()
        {
            this.MouseEnter += new EventHandler(MessageBoxButton_MouseEnter);
            this.MouseLeave += new EventHandler(MessageBoxButton_MouseLeave);
            this.MouseHover += new EventHandler(MessageBoxButton_MouseHover);
            this.MouseDown += new MouseEventHandler(MessageBoxButton_MouseDown);
			this.MouseUp += new MouseEventHandler(MessageBoxButton_MouseUp);
            // Centering both ways places the text in the middle of the rectangle OnPaint draws
            // into.
            strFormat.Alignment=StringAlignment.Center;
            strFormat.LineAlignment = StringAlignment.Center;
        }

        private Image _enterImage = null;
		public Image EnterImage
		{
			set
			{
				_enterImage = value;
			}
		}

		private Image _leaveImage = null;
		public Image LeaveImage
		{
			set
			{
				_leaveImage = value;
			}
		}

        private Image _hoverImage = null;
        public Image HoverImage
        {
            set
            {
                _hoverImage = value;
            }
        }
		
		private Image _upImage = null;
		public Image UpImage
		{
			set
			{
				_upImage = value;
			}
		}

		private Image _downImage = null;
		public Image DownImage
		{
			set
			{
				_downImage = value;
			}
		}

		private bool _bFocused = false;
		public bool IsFocusedLable
		{	
			get
			{ 
				return _bFocused;
			}
			set
			{
				// The sibling that GetFocusedLabel returns gets its leave image and loses its flag
				// before this button's flag is stored. That sibling is the flagged one, or the
				// lowest TabIndex when none is flagged. This happens whether the new value is true
				// or false.
				MessageBoxButton preLabel = GetFocusedLabel();
				if(preLabel!=null && !preLabel.Equals(this))
					preLabel.ClearFocusAppearence();
				_bFocused = value;
			}
		}

		private DialogResult _dialogResult = DialogResult.None;
		public DialogResult DialogResultValue
		{
			set 
			{
				_dialogResult = value;
			}
			get 
			{
				return _dialogResult;
			}
		}
		
		public void PressLabel()
		{
			if(_downImage!=null)
				this.Image = _downImage;
			IsFocusedLable = true;
		}

		public void DefaultEventLabelAppearance()
		{
			if(_leaveImage!=null)
				this.Image = _leaveImage;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="bForward"></param>
		public void SwitchToNextLabel(bool bForward)
		{
			if(this.Parent!=null && this.Parent.Controls.Count>0)
			{
				MessageBoxButton preFormat = GetFocusedLabel();
				if(preFormat==null)
					return;

				int iCurrentIndex = preFormat.TabIndex;
				// Starting from the extreme value lets the first qualifying button win, after
				// which only a closer TabIndex replaces it.
				int iTargetValue	  = (bForward)?int.MinValue:int.MaxValue;
				MessageBoxButton targetLbale =null;
				if(this.Parent != null)
				{
					foreach(Control control in this.Parent.Controls)
					{
						MessageBoxButton label = control as MessageBoxButton;
						if(label!=null && label.Visible)
						{
							int iTabIndex = label.TabIndex;
							if(bForward)
							{							
								if(iTabIndex < iCurrentIndex && iTabIndex > iTargetValue)
								{
									iTargetValue = iTabIndex;
									targetLbale	 = label;
								}
							}
							else
							{
								if(iTabIndex > iCurrentIndex && iTabIndex < iTargetValue)
								{
									iTargetValue = iTabIndex;
									targetLbale	 = label;
								}
							}
						}
					}
				}
				if(targetLbale!=null)
					targetLbale.SetFocusAppearence();
			}
		}

		/// <summary>
		/// Returns the first visible flagged sibling in Controls order. If none is flagged, it
		/// falls back to the visible sibling with the lowest TabIndex, where the first one wins a
		/// tie. It returns null when there is no parent or no visible MessageBoxButton.
		/// </summary>
		public MessageBoxButton GetFocusedLabel()
		{
			MessageBoxButton retVal = null;
			if(this.Parent!=null && this.Parent.Controls.Count>0)
			{
				foreach(Control control in this.Parent.Controls)
				{
					MessageBoxButton label = control as MessageBoxButton;
					if(label!=null && label.Visible)
					{
						if(label.IsFocusedLable)
						{
							retVal = control as MessageBoxButton;
							break;
						}
					}
				}
				if(retVal==null)
				{
					int iBottomIndex = int.MaxValue;
					if(this.Parent != null)
					{
						foreach(Control control in this.Parent.Controls)
						{
							MessageBoxButton label = control as MessageBoxButton;
							if(label!=null && label.Visible)
							{
								if(label.TabIndex < iBottomIndex)
								{
									iBottomIndex = label.TabIndex;
									retVal = label;
								}
							}
						}
					}
				}
			}
			return retVal;
		}

		private void ClearFocusAppearence()
		{
			if(_leaveImage!=null)
				this.Image = _leaveImage;
			IsFocusedLable = false;
		}

		private void SetFocusAppearence()
		{
			if(_enterImage!=null)
				this.Image = _enterImage;
			IsFocusedLable = true;
		}

		#region event handler

		protected void MessageBoxButton_MouseEnter(object sender, EventArgs e)
		{
			if(_enterImage!=null)
				((System.Windows.Forms.Button)(sender as System.Windows.Forms.Button)).Image = _enterImage;
		}

		/// <summary>
		/// While the button holds the focus flag, leaving shows the hover image so it still looks
		/// selected; otherwise it returns to the leave image.
		/// </summary>
		protected void MessageBoxButton_MouseLeave(object sender, EventArgs e)
		{
			if(IsFocusedLable && _hoverImage != null)
				((System.Windows.Forms.Button)(sender as System.Windows.Forms.Button)).Image = _hoverImage;
			else if(_leaveImage!=null)
				((System.Windows.Forms.Button)(sender as System.Windows.Forms.Button)).Image = _leaveImage;
		}

		protected void MessageBoxButton_MouseHover(object sender, EventArgs e)
		{
			if(_hoverImage != null)
				((System.Windows.Forms.Button)(sender as System.Windows.Forms.Button)).Image = _hoverImage;
		}

        protected void MessageBoxButton_MouseUp(object sender, MouseEventArgs e)
        {
            if (_upImage != null)
                ((System.Windows.Forms.Button)(sender as System.Windows.Forms.Button)).Image = _upImage;
        }

		
		protected void MessageBoxButton_MouseDown(object sender, MouseEventArgs e)
		{
			if(_downImage!=null)
				((System.Windows.Forms.Button)(sender as System.Windows.Forms.Button)).Image = _downImage;
			IsFocusedLable = true;
			if(OnLableSelectedByMouse != null)
				OnLableSelectedByMouse(sender,e);
		}
        #endregion event handler

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // The image is stretched over the clip rectangle, and the text is then drawn in white
            // on top, centred by strFormat.
            if (Image != null)
                e.Graphics.DrawImage(Image, e.ClipRectangle);
            e.Graphics.DrawString(Text, txtFont, Brushes.White, e.ClipRectangle, strFormat);
        }
	}
}
