/*
 * A WinForms label that swaps its Image as the mouse enters, hovers, leaves, presses and releases.
 * It also tracks keyboard-style focus among its sibling EventLabels under the same parent. Focus
 * is a per-label flag: the IsFocusedLable setter and SwitchToNextLabel both use the sibling scan
 * in GetFocusedLabel to find the current label and clear it before a new one is marked. A mouse
 * down focuses the label and then raises OnLableSelectedByMouse, and DialogResultValue only stores
 * a value for callers to read.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace CommonUIManaged.UIObjects
{
    public class EventLabel : Label
    {
        public delegate void SelectLabelEvent(object sender, EventArgs e);

        public event SelectLabelEvent OnLableSelectedByMouse;

        /// <summary>
        /// The handlers are wired once here. Images assigned later through the write-only
        /// properties therefore take effect on the next mouse event without re-subscribing.
        /// </summary>
        public EventLabel()
        {
            this.MouseEnter += new EventHandler(EventLabel_MouseEnter);
            this.MouseLeave += new EventHandler(EventLabel_MouseLeave);
            this.MouseHover += new EventHandler(EventLabel_MouseHover);
            this.MouseDown += new MouseEventHandler(EventLabel_MouseDown);
            this.MouseUp += new MouseEventHandler(EventLabel_MouseUp);
        }

        /// <summary>
        /// Each image property is write-only. A null image means that state leaves the current
        /// Image unchanged.
        /// </summary>
        public Image EnterImage
        {
            set { _enterImage = value; }
        }

        public Image HoverImage
        {
            set { _hoverImage = value; }
        }

        public Image LeaveImage
        {
            set { _leaveImage = value; }
        }

        public Image UpImage
        {
            set { _upImage = value; }
        }

        public Image DownImage
        {
            set { _downImage = value; }
        }

        public bool IsFocusedLable
        {
            get
            {
                return _bFocused;
            }
            set
            {
                // Before this label's flag is set, the first visible flagged sibling is reset to
                // its leave image and unflagged, unless it is this label. If no sibling is
                // flagged, the visible one with the lowest TabIndex is reset instead. This happens
                // for both true and false.
                EventLabel lable = GetFocusedLabel();
                if (lable != null && !lable.Equals(this))
                {
                    lable.ClearFocusAppearence();
                }
                _bFocused = value;
            }
        }

        public DialogResult DialogResultValue
        {
            get { return _dialogResult; }
            set { _dialogResult = value; }
        }

        /// <summary>
        /// Has the same effect as a mouse down on the label, but does not raise
        /// OnLableSelectedByMouse.
        /// </summary>
        public void PressLabel()
        {
            if (_downImage != null) 
            {
                Image = _downImage;
            }
            IsFocusedLable = true;
           
        }

        public void DefaultEventLabelAppearance()
        {
            if (_leaveImage != null)
            {
                Image = _leaveImage;
            }
        }

        /// <summary>
        /// Moves focus by TabIndex among visible sibling EventLabels: bForward picks the nearest
        /// lower TabIndex, otherwise the nearest higher one. Example: with tabs 1, 3 and 5 and 3
        /// focused, forward gives 1 and backward gives 5. At 1, forward finds nothing and focus
        /// stays put.
        /// </summary>
        public void SwitchToNextLabel(bool bForward)
        {
            if (Parent != null && Parent.Controls.Count > 0)
            {
                EventLabel estLabel = GetFocusedLabel();
                if (estLabel == null)
                {
                    return;
                }

                int idx = estLabel.TabIndex;
                // The sentinel starts at the far end of the range, so the first candidate on the
                // correct side of idx replaces it and later ones must be closer to idx.
                int idxNext = bForward ? Int32.MinValue : Int32.MaxValue;
                EventLabel labelNext = null;

                foreach (Control c in Parent.Controls)
                {
                    EventLabel estCmp = c as EventLabel;
                    if (estCmp != null && estCmp.Visible)
                    {
                        int tmp = estCmp.TabIndex;
                        if (bForward)
                        {
                            if (tmp < idx && tmp > idxNext)
                            {
                                idxNext = tmp;
                                labelNext = estCmp;
                            }
                        }
                        else
                        {
                            if (tmp > idx && tmp < idxNext)
                            {
                                idxNext = tmp;
                                labelNext = estCmp;
                            }
                        }
                    }
                }
                if (labelNext != null)
                {
                    // Focusing through IsFocusedLable also clears the previously focused label, so
                    // no separate clear step is needed here.
                    labelNext.SetFocusAppearence();
                }
            }
        }

        /// <summary>
        /// Returns null when there is no parent, no child controls, or no visible EventLabel among
        /// them. This label itself is included in the scan.
        /// </summary>
        public EventLabel GetFocusedLabel()
        {
            EventLabel focusedLabel = null;
            if (Parent != null && Parent.Controls.Count > 0)
            {
                foreach (Control c in Parent.Controls)
                {
                    EventLabel estCmp = c as EventLabel;
                    if (estCmp != null && estCmp.Visible && estCmp.IsFocusedLable)
                    {
                        focusedLabel = c as EventLabel;
                        break;
                    }
                }

                // The fallback returns the visible label with the lowest TabIndex but does not set
                // its flag, so callers treat it as focused without it being marked.
                if (focusedLabel == null)
                {
                    //set the first label to be focused
                    int idx = Int32.MaxValue;
                    foreach (Control c in Parent.Controls)
                    {
                        EventLabel estCmp = c as EventLabel;
                        if (estCmp != null && estCmp.Visible && estCmp.TabIndex < idx)
                        {
                            idx = estCmp.TabIndex;
                            focusedLabel = estCmp;
                        }
                    }
                }
            }
            return focusedLabel;
        }

        private void ClearFocusAppearence()
        {
            if (_leaveImage != null)
            {
                Image = _leaveImage;
            }
            IsFocusedLable = false;
        }

        private void SetFocusAppearence()
        {
            if (_enterImage != null)
            {
                Image = _enterImage;
            }
            IsFocusedLable = true;
        }

        protected void EventLabel_MouseEnter(object sender, EventArgs e)
        {
            if (_enterImage != null)
            {
                ((Label)sender).Image = _enterImage;
            }
        }

        protected void EventLabel_MouseLeave(object sender, EventArgs e)
        {
            // A focused label keeps the hover image after the pointer leaves, which marks it as
            // current. Without a hover image it falls back to the leave image like any other
            // label.
            if (IsFocusedLable)
            {
                if (_hoverImage != null)
                {
                    ((Label)sender).Image = _hoverImage;
                    return;
                }
            }
            if (_leaveImage != null)
            {
                ((Label)sender).Image = _leaveImage;
            }
        }

        protected void EventLabel_MouseHover(object sender, EventArgs e)
        {
            if (_hoverImage != null)
            {
                ((Label)sender).Image = _hoverImage;
            }
        }

        protected void EventLabel_MouseUp(object sender, MouseEventArgs e) 
        {
            if (_upImage != null)
            {
                ((Label)sender).Image = _upImage;
            }
        }

        /// <summary>
        /// The image changes first and the event is raised last, so subscribers see this label
        /// already flagged as focused and its siblings already cleared.
        /// </summary>
        protected void EventLabel_MouseDown(object sender, MouseEventArgs e) 
        {
            if (_downImage != null)
            {
                ((Label)sender).Image = _downImage;
            }
            IsFocusedLable = true;

            if (OnLableSelectedByMouse != null)
            {
                OnLableSelectedByMouse(sender, e);
            }
        }

        private Image _enterImage = null;
        private Image _leaveImage = null;
        private Image _hoverImage = null;
        private Image _downImage = null;
        private Image _upImage = null;

        private bool _bFocused = false;
        /// <summary>
        /// Stays None until a caller sets DialogResultValue; the label itself never reads it.
        /// </summary>
        private DialogResult _dialogResult = DialogResult.None;
    }
}
