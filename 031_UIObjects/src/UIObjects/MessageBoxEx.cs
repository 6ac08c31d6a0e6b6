using System;
using System.Drawing;
using System.Windows.Forms;
using CommonUIManaged.Engine;

namespace CommonUIManaged.UIObjects
{
	/// <summary>
	/// The texts and look MessageBox gives its window box before showing it.
	/// </summary>
	public class MessageBoxExParam
	{
		public static long m_timeout;
		public static System.Drawing.Image m_background;
		public static string m_ok = "OK", m_yes = "Yes", m_no = "No", m_cancel = "Cancel", m_doNotShowAgain = "";

		/// <summary>Takes the box's background from the main skin (image messagebox.background), if it has one.</summary>
		public static void GetBackGround()
		{
			if (m_background == null && ResourceManager.theResourceManager != null)
				m_background = ResourceManager.theResourceManager.GetBitmappedImage(0, "messagebox.background");
		}

		public static void SetBtnTexts(string ok, string yes, string no, string cancel, string doNotShowAgain)
		{
			m_ok = ok;
			m_yes = yes;
			m_no = no;
			m_cancel = cancel;
			m_doNotShowAgain = doNotShowAgain;
		}
	}

	/// <summary>
	/// The window form of the program's message box: shown modeless over the main window while
	/// MessageBox pumps the program's frames until Result is set by a button (an EventLabel carrying
	/// its DialogResultValue), the keyboard, the timeout, or a cancel.
	/// </summary>
	public class MessageBoxEx : Form
	{
		public const int CUSTOM_BUTTON_VALUE = 100;	// as MessageBoxPane numbers its custom buttons

		private DialogResult m_result = DialogResult.None;
		private readonly Label m_label = new Label();
		private readonly FlowLayoutPanel m_buttons = new FlowLayoutPanel();
		private readonly CheckBox m_check = new CheckBox();
		private Timer m_timer;

		public MessageBoxEx()
		{
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			ShowInTaskbar = false;
			MinimizeBox = false;
			MaximizeBox = false;
			KeyPreview = true;
			ClientSize = new Size(420, 160);
			if (MessageBoxExParam.m_background != null)
				BackgroundImage = MessageBoxExParam.m_background;
			m_label.SetBounds(12, 12, 396, 80);
			m_check.SetBounds(12, 92, 396, 20);
			m_check.Visible = false;
			m_buttons.SetBounds(12, 118, 396, 32);
			m_buttons.FlowDirection = FlowDirection.RightToLeft;
			Controls.Add(m_label);
			Controls.Add(m_check);
			Controls.Add(m_buttons);
		}

		public DialogResult Result { get { return m_result; } set { m_result = value; } }

		/// <summary>Whether "do not show this again" was ticked.</summary>
		public bool Checked { get { return m_check.Selected; } }

		/// <summary>Shows the text with the buttons the flags name (and the custom ones), and returns at once.</summary>
		public void Show(string text, string caption, MessageBox.DMXMessageBoxButtons buttons, string[] customButtons, ref bool bCheck)
		{
			Text = caption;
			m_label.Text = text;
			if ((buttons & MessageBox.DMXMessageBoxButtons.Check) != 0)
			{
				m_check.Content = MessageBoxExParam.m_doNotShowAgain;
				m_check.Selected = false;	// unticked at each box, as MessageBoxPane shows its check
				m_check.CheckedUpImage = ResourceManager.theResourceManager.GetBitmappedImage(0, "check.mark");	// the skin's tick, left of the text
				m_check.ImageAlign = ContentAlignment.MiddleLeft;
				m_check.Visible = true;
			}
			// right to left: the last added stands leftmost; the tab order runs left to right
			int tab = 100;
			if (customButtons != null)
			{
				for (int i = customButtons.Length - 1; i >= 0; i--)
					AddButton(customButtons[i], (DialogResult)(CUSTOM_BUTTON_VALUE + i), tab--);
			}
			if ((buttons & MessageBox.DMXMessageBoxButtons.Cancel) != 0)
				AddButton(MessageBoxExParam.m_cancel, DialogResult.Cancel, tab--);
			if ((buttons & MessageBox.DMXMessageBoxButtons.No) != 0)
				AddButton(MessageBoxExParam.m_no, DialogResult.No, tab--);
			if ((buttons & MessageBox.DMXMessageBoxButtons.Yes) != 0)
				AddButton(MessageBoxExParam.m_yes, DialogResult.Yes, tab--);
			if ((buttons & MessageBox.DMXMessageBoxButtons.OK) != 0)
				AddButton(MessageBoxExParam.m_ok, DialogResult.OK, tab--);
			if (MessageBoxExParam.m_timeout > 0)
			{
				m_timer = new Timer();
				m_timer.Interval = (int)(MessageBoxExParam.m_timeout * 1000);
				m_timer.Tick += delegate(object sender, EventArgs e) { m_timer.Stop(); m_result = DialogResult.Abort; };
				m_timer.Start();
			}
			D3DApp.theApp.Capture = false;	// a box opened by a click: the click's capture ends, as Windows cancels it (WM_CANCELMODE), so the box takes the next click
			Show(D3DApp.theApp);
		}

		private void AddButton(string caption, DialogResult result, int tabIndex)
		{
			EventLabel button = new EventLabel();
			button.Text = caption;
			button.AutoSize = true;
			button.TextAlign = ContentAlignment.MiddleCenter;
			button.BorderStyle = BorderStyle.FixedSingle;
			button.TabIndex = tabIndex;
			button.DialogResultValue = result;
			button.OnLableSelectedByMouse += delegate(object sender, EventArgs e) { m_result = ((EventLabel)sender).DialogResultValue; };
			m_buttons.Controls.Add(button);
		}

		private EventLabel AnyButton()
		{
			return m_buttons.Controls.Count > 0 ? m_buttons.Controls[0] as EventLabel : null;
		}

		/// <summary>Escape answers only what the box offers: Cancel, else No, else OK when it stands alone; else nothing.</summary>
		private DialogResult EscapeResult()
		{
			DialogResult answer = DialogResult.None;
			foreach (Control c in m_buttons.Controls)
			{
				DialogResult r = ((EventLabel)c).DialogResultValue;
				if (r == DialogResult.Cancel || (r == DialogResult.No && answer != DialogResult.Cancel))
					answer = r;
			}
			if (answer == DialogResult.None && m_buttons.Controls.Count == 1 && AnyButton().DialogResultValue == DialogResult.OK)
				answer = DialogResult.OK;
			return answer;
		}

		/// <summary>Left/Right move between the buttons, Enter presses the focused one, Escape answers as the box offers.</summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			EventLabel any = AnyButton();
			if (e.KeyCode == Keys.Escape)
				m_result = EscapeResult();
			else if (any != null && (e.KeyCode == Keys.Left || e.KeyCode == Keys.Right))
				any.SwitchToNextLabel(e.KeyCode == Keys.Left);
			else if (any != null && e.KeyCode == Keys.Enter)
			{
				EventLabel focused = any.GetFocusedLabel();
				focused.PressLabel();
				m_result = focused.DialogResultValue;
			}
			base.OnKeyDown(e);
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			if (m_result == DialogResult.None)
				m_result = DialogResult.Cancel;
			base.OnFormClosing(e);
		}

		public void BringDialogForeGround()
		{
			if (Visible && !ContainsFocus)
				BringToFront();
		}

		public void BringAppForeGround()
		{
			if (D3DApp.theApp != null)
			{
				D3DApp.theApp.Activate();
				D3DApp.theApp.Focus();	// the keys come back to the window: Activate alone leaves them with no one where no window manager hands them on
			}
		}

		/// <summary>Lets the waiting caller go: the box closes, as cancelled when no button was pressed.</summary>
		public void ReleaseThread(bool bClose)
		{
			if (m_result == DialogResult.None)
				m_result = DialogResult.Cancel;
			if (bClose)
				EndDialog();
		}

		public void EndDialog()
		{
			if (m_timer != null)
				m_timer.Dispose();
			m_timer = null;
			if (!IsDisposed)
				Close();
		}
	}
}
