/*
 * Shows a fixed-size form with a masked text box limited to 4 characters and OK and Cancel
 * buttons, whose DialogResult values close the form. The caller reads Password after it closes.
 * Setting ParentRect centres the form over a given rectangle.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DVDPlayback.Controls
{
	/// <summary>
	/// Summary description for Password.
	/// </summary>
	/// 
	public class PasswordDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label passwordLabel;
		private System.Windows.Forms.TextBox passwordText;
		private System.Windows.Forms.Button OK_Button;
		private System.Windows.Forms.Button Cancel_Button;

		private System.Drawing.Point m_nLocation = new Point(0, 0);

		private string dialogName = "";
		private string passwordLabelText = "";

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public PasswordDialog()
		{
			InitializeComponent();
		}

		public string Password
		{
			get {return this.passwordText.Text;}
		}

		public System.Drawing.Rectangle ParentRect
		{
			set
			{
				// Centres the form using its client size, e.g. a parent at (100,50) sized 800x600
				// gives X = (800-292)/2+100 = 354 and Y = (600-168)/2+50 = 266.
				this.m_nLocation.X = (value.Width - this.ClientRectangle.Width) / 2
					+ value.X;
				this.m_nLocation.Y = (value.Height - this.ClientRectangle.Height)/ 2
					+ value.Y;
				this.SetDesktopLocation(this.m_nLocation.X, this.m_nLocation.Y);
			}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.passwordLabel = new System.Windows.Forms.Label();
			this.passwordText = new System.Windows.Forms.TextBox();
			this.OK_Button = new System.Windows.Forms.Button();
			this.Cancel_Button = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// passwordLabel
			// 
			this.passwordLabel.Location = new System.Drawing.Point(56, 48);
			this.passwordLabel.Name = "passwordLabel";
			this.passwordLabel.Size = new System.Drawing.Size(176, 32);
			this.passwordLabel.TabIndex = 0;
			this.passwordLabel.Text = "Enter Password:";

			// 
			// passwordText
			// 
			this.passwordText.Location = new System.Drawing.Point(64, 72);
			this.passwordText.Name = "passwordText";
			this.passwordText.PasswordChar = '*';
			this.passwordText.Size = new System.Drawing.Size(168, 20);
			this.passwordText.TabIndex = 1;
			this.passwordText.MaxLength = 4;
			this.passwordText.Text = "";
			// 
			// OK_Button
			// 
			this.OK_Button.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OK_Button.Location = new System.Drawing.Point(56, 120);
			this.OK_Button.Name = "OK_Button";
			this.OK_Button.Size = new System.Drawing.Size(48, 24);
			this.OK_Button.TabIndex = 2;
			this.OK_Button.Text = "OK";
			// 
			// Cancel_Button
			// 
			this.Cancel_Button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Cancel_Button.Location = new System.Drawing.Point(176, 120);
			this.Cancel_Button.Name = "Cancel_Button";
			this.Cancel_Button.Size = new System.Drawing.Size(48, 24);
			this.Cancel_Button.TabIndex = 3;
			this.Cancel_Button.Text = "Cancel";
			// 
			// PasswordDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 168);
			this.Controls.Add(this.Cancel_Button);
			this.Controls.Add(this.OK_Button);
			this.Controls.Add(this.passwordText);
			this.Controls.Add(this.passwordLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "PasswordDialog";
			this.Text = "Enter Password";
			this.StartPosition = FormStartPosition.CenterParent;

			this.ResumeLayout(false);

		}
		#endregion
	}
}
