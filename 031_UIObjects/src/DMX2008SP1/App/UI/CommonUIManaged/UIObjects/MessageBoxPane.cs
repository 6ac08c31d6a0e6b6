/*
 * A message-box pane that finds its title, body, text area, four standard buttons and check button
 * among its children by name. It shows and lays out a chosen set of buttons and records which one
 * was clicked. SetAvailableButtons picks the buttons from flag bits and custom captions, stamps
 * each shown button's Tag with its value and stacks them. OnButtonClicked turns the clicked Tag
 * into m_result, and SetTimer can end the wait with Abort. Loaded must run first, because the
 * other members use the fields it fills.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Xml;
using CommonUIManaged.Engine;
using System.Windows.Forms;
using System.Threading;

namespace CommonUIManaged.UIObjects
{
	/// <summary>
	/// Summary description for MessageBoxPane.
	/// </summary>
	public class MessageBoxPane : Pane
	{
		#region Controls

		private System.Threading.Timer m_timer;

		protected Text m_title;
		protected Text m_body;
		protected Bitmap m_icon;
		protected Bitmap m_textBackground;
		protected Button m_Yes;
		protected Button m_No;
		protected Button m_OK;
		protected Button m_Cancel;
		protected CheckButton m_Check;
		/// <summary>
		/// Custom captions get Tags counting up from here (100, 101 and so on), which keeps them
		/// apart from the flag values 0x1 to 0x8.
		/// </summary>
		private const int CUSTOM_BUTTON_VALUE = 100;
		#endregion

		public string Title
		{
			set
			{
				m_title.Name = value;
			}
		}
		public bool BackgroundAlpha
		{
			set
			{
				if(m_textBackground!=null)
					m_textBackground.AlphaBlendEnable = value;
			}
		}

		public string Body
		{
			set
			{
				m_body.Name = value;
			}
		}

		public DialogResult Result 
		{
			get 
			{
				// Only values from None (0) to No (7) map to a DialogResult. A custom Tag such as
				// 100 reads here as None and must be taken from IntResult.
				if(m_result>=(int)DialogResult.None && m_result<=(int)DialogResult.No)
					return (DialogResult)m_result;
				else
					return DialogResult.None;
			}
		}

		public int IntResult 
		{
			get 
			{
				return m_result;
			}
		}

		public bool CheckEnable 
		{
			get 
			{
				bool retVal = false;
				if(m_Check!=null)
					retVal = m_Check.GetSelectionState();
				return retVal;
			}
		}

		protected int m_result = (int)DialogResult.None;
		protected MessageBox.DMXMessageBoxButtons m_msgButons = MessageBox.DMXMessageBoxButtons.OK;

		public MessageBoxPane(UIObject parent, XmlNode node, int iAssembly)
			: base(parent, node, iAssembly) 
		{
			_aButtons = new ArrayList(4);
		}

		protected int m_OneTop = 0;
		protected int m_TwoTop = 0;
		protected int m_ThreeTop = 0;
		protected int m_FourTop = 0;
		/// <summary>
		/// Holds the four standard buttons in slot order OK, Cancel, Yes, No. After
		/// SetAvailableButtons drops the unused ones, it lists only the shown buttons.
		/// </summary>
		protected ArrayList _aButtons = null;
		protected System.Drawing.Rectangle _rectBase;
		public override void Loaded()
		{
			m_title = this["box.title"] as Text;
			m_body = this["box.body"] as Text;
			m_textBackground = this["box.textarea"] as Bitmap;
			m_Yes = this["yes.button"] as Button;
			m_No = this["no.button"] as Button;
			m_OK = this["ok.button"] as Button;
			m_Cancel = this["cancel.button"] as Button;
			m_Check = this["check.button"] as CheckButton;
			_rectBase = m_OK.OriginalRect;
			RegisterButtons();
		}

		public void Reset()
		{
			m_result = (int)DialogResult.None;
		}

		/// <summary>
		/// Disposing a pending timer here stops it from setting Abort after the box is done.
		/// </summary>
		public void Commit()
		{
			if(m_timer != null)
			{
				m_timer.Dispose();
				m_timer = null;
			}
		}

		/// <summary>
		/// Hides all four buttons, marks each slot free with Tag 0 and wires its click to
		/// OnButtonClicked. This runs only at load, and SetAvailableButtons relies on that wiring
		/// without adding handlers.
		/// </summary>
		private void RegisterButtons()
		{
			// clear every buttons down
			m_OK.Visible  = false;
			m_Cancel.Visible = false;
			m_Yes.Visible = false;
			m_No.Visible = false;

			_aButtons.Clear();
			_aButtons.Add(this["ok.button"]);
			_aButtons.Add(this["cancel.button"]);
			_aButtons.Add(this["yes.button"]);
			_aButtons.Add(this["no.button"]);
			Button temp = null;
			foreach(object item in _aButtons)
			{
				temp = item as Button;
				temp.Visible = false;
				temp.Tag = 0;
				temp.Click += new EventHandler(this.OnButtonClicked);
			}
		}

		public void SetIcon(DirectUITexture icon)
		{
		}

		/// <summary>
		/// Fills the first free slot (Tag 0), in _aButtons order, with the caption and tag and
		/// shows it. It returns false when every slot is taken; the caller ignores that, so
		/// captions beyond the free slots are dropped.
		/// </summary>
		private bool SetCustomButtonValues(string buttonText, int buttonTag)
		{
			bool bSucceed = false;
			Button temp = null;
			foreach(object item in _aButtons)
			{
				temp = item as Button;
				if(temp.Tag == 0)
				{
					temp.Tag = buttonTag;
					temp.Name = buttonText;
					temp.Visible = true;
					bSucceed = true;
					break;
				}
			}
			return bSucceed;
		}

		public void SetAvailableButtons(MessageBox.DMXMessageBoxButtons lButtons, string[] customButtons)
		{
			_aButtons.Clear();
			m_OK.Visible  	= false;
			m_OK.Tag = 0;
			m_Cancel.Visible	= false;
			m_Cancel.Tag = 0;
			m_Yes.Visible 	= false;
			m_Yes.Tag = 0;
			m_No.Visible  	= false;
			m_No.Tag = 0;
			
			_aButtons.Add(this["ok.button"]);
			_aButtons.Add(this["cancel.button"]);
			_aButtons.Add(this["yes.button"]);
			_aButtons.Add(this["no.button"]);

			Rectangle baseRect = m_OK.OriginalRect;
			if(m_Check!=null)
				m_Check.Visible = false;
			// Bits pick the slots: 0x1 OK, 0x2 Cancel, 0x4 Yes, 0x8 No. Bit 0x10 shows the check
			// button unselected.
			int value = (int)lButtons;
			if((value & 0x1) == 0x1)
			{
				Button temp = _aButtons[0] as Button;
				temp.Tag = 0x1;
				temp.Visible = true;
			}

			if((value & 0x2) == 0x2)
			{
				Button temp = _aButtons[1] as Button;
				temp.Tag = 0x2;
				temp.Visible = true;
			}

			if((value & 0x4) == 0x4)
			{
				Button temp = _aButtons[2] as Button;
				temp.Tag = 0x4;
				temp.Visible = true;
			}
			
			if((value & 0x8) == 0x8)
			{
				Button temp = _aButtons[3] as Button;
				temp.Tag = 0x8;
				temp.Visible = true;
			}
			if((value & 0x10)==0x10 && m_Check!=null)
			{
				m_Check.Visible = true;
				m_Check.Selected = false;
			}
			int iButtonValue = CUSTOM_BUTTON_VALUE;
			if(customButtons != null)
			{
				foreach(string buttonCaption in customButtons)
				{
					// Example: flag 0x1 with captions "A" and "B" leaves Cancel and Yes free, so
					// they become "A" with Tag 100 and "B" with Tag 101.
					SetCustomButtonValues(buttonCaption, iButtonValue++);
				}
			}

			// i advances only when nothing was removed, so the item that shifts down is not
			// skipped. Afterwards _aButtons holds only the shown buttons, in slot order.
			for (int i = 0; i < _aButtons.Count; )
			{
				Button visBut = _aButtons[i] as Button;
				
			if(visBut.Tag == 0)
					_aButtons.Remove(visBut);
				else
					++i;
			}
			// Reposition the visible buttons now

			// Start at a bottom quarter of the base button, and position them in four equallly spaced
			// places
			int quarter = _rectBase.Height * 4 + 15;
			// quarter is the height of four buttons plus three 5-pixel gaps, and separation is
			// half of the space left over, which centres the stack. With height 30 and two
			// buttons, quarter is 135 and the stack 65, so separation is 35 and the tops sit at
			// the base top plus 35 and plus 70.
			int separation = (quarter - (_rectBase.Height * _aButtons.Count + ((int) _aButtons.Count - 1) * 5)) / 2;
			int iTop = _rectBase.Top + separation;
			foreach(object item in _aButtons)
			{
				Button temp = item as Button;
				temp.OriginalRect = new Rectangle(_rectBase.Left, iTop, _rectBase.Width, _rectBase.Height);
				iTop += _rectBase.Height +5;
			}
		}

		public void SetAvailableButtons(MessageBox.DMXMessageBoxButtons lButtons)
		{
			SetAvailableButtons(lButtons, null);
		}
		/// <summary>
		/// call back
		/// </summary>
		/// <param name="stateInfo"></param>
		private void TimerProc(Object stateInfo)
		{
			m_result  = (int)DialogResult.Abort;
			if(m_timer!=null)
				m_timer.Dispose();
			m_timer = null;
		}

		public void SetTimer(long timeout)
		{
			System.Threading.AutoResetEvent autoEvent = new System.Threading.AutoResetEvent(false);
			System.Threading.TimerCallback timerDelegate = new System.Threading.TimerCallback(TimerProc);
			// timeout is in seconds and is converted to milliseconds. A period of Timeout.Infinite
			// makes the timer fire once; TimerProc then runs on a thread-pool thread, sets Abort
			// and disposes the timer.
			m_timer = new System.Threading.Timer(timerDelegate, autoEvent, timeout*1000, Timeout.Infinite);
		}

		public string GetButtonText(MessageBox.DMXMessageBoxButtons buttonID)
		{
			string retVal = null;
			switch(buttonID)
			{
				case MessageBox.DMXMessageBoxButtons.OK:
					retVal = m_OK.Name;
					break;
				case MessageBox.DMXMessageBoxButtons.Cancel:
					retVal = m_Cancel.Name;
					break;
				case MessageBox.DMXMessageBoxButtons.Yes:
					retVal = m_Yes.Name;
					break;
				case MessageBox.DMXMessageBoxButtons.No:
					retVal = m_No.Name;
					break;
				case MessageBox.DMXMessageBoxButtons.Check:
					retVal = m_Check.Name;
					break;
				default:
					// Any other ID is looked up by Tag among the buttons still in _aButtons, so a
					// custom value such as 100 is found only if SetAvailableButtons kept that
					// button.
					foreach(object item in _aButtons)
					{
						if((item as Button).Tag == (int)buttonID)
						{
							retVal = (item as Button).Name;
							break;
						}
					}
					break;
			}
			return retVal;
		}

		public void SetButtonText(MessageBox.DMXMessageBoxButtons buttonID, string strText)
		{
			// Only the five single IDs change text; combined or custom IDs are ignored.
			switch(buttonID)
			{
				case MessageBox.DMXMessageBoxButtons.OK:
					m_OK.Name = strText;
					break;
				case MessageBox.DMXMessageBoxButtons.Cancel:
					m_Cancel.Name = strText;
					break;
				case MessageBox.DMXMessageBoxButtons.Yes:
					m_Yes.Name = strText;
					break;
				case MessageBox.DMXMessageBoxButtons.No:
					m_No.Name = strText;
					break;
				case MessageBox.DMXMessageBoxButtons.Check:
					m_Check.Name = strText;
					break;
				case MessageBox.DMXMessageBoxButtons.OKCancel:
				default:
					break;
			}
	}

		private void OnYes()
		{
			m_result = (int)DialogResult.Yes;
		}

		private void OnNo()
		{
			m_result = (int)DialogResult.No;
		}

		private void OnOK()
		{
			m_result = (int)DialogResult.OK;
		}
		
		private void OnCancel()
		{
			m_result = (int)DialogResult.Cancel;
		}

		public void OnYesClick(Object sender, EventArgs e)
		{
			OnYes();
		}

		public void OnNoClick(Object sender, EventArgs e)
		{
			OnNo();
		}

		public void OnOKClick(Object sender, EventArgs e)
		{
			OnOK();
		}

		public void OnCancelClick(Object sender, EventArgs e)
		{
			OnCancel();
		}

		private void OnButtonClicked(Object sender, EventArgs e)
		{
			Button temp = sender as Button;
			if(temp != null)
			{
				switch (temp.Tag)
				{	
					case 0x1:
						m_result = (int)DialogResult.OK;
						break;
					case 0x2:
						m_result = (int)DialogResult.Cancel;
						break;
					case 0x4:
						m_result = (int)DialogResult.Yes;
						break;
					case 0x8:
						m_result = (int)DialogResult.No;
						break;
					default:
						m_result = temp.Tag;
						break;
				}
			}
		}

		/// <summary>
		/// Looks for a kept button whose Tag equals the ID. If it is visible, the pane's current
		/// FocusItem loses focus and that button takes it; otherwise nothing changes.
		/// </summary>
		public void SetDefaultButton(MessageBox.DMXMessageBoxButtons buttonID)
		{
			Button targetButton = null;
			foreach(object item in _aButtons)
			{
				if((item as Button).Tag == (int)buttonID)
				{
					targetButton = item as Button;
					break;
				}
			}
			if(targetButton!=null && targetButton.Visible)
			{
				if(FocusItem!=null)
					FocusItem.KillFocus();
				targetButton.SetFocus();
			}
		}
	}
}
