/*
 * Collects up to a maximum number of digits into a hidden password, while the control's Name holds
 * an equal-length run of asterisks as the visible mask. OnKeyPress edits the digits and then
 * rebuilds the mask, and OnKeyDown and the mask length are used to keep both in step. Reset clears
 * both. Gaining focus shows tips read from optional XML attributes.
 */
using System;
using CommonUIManaged.UIObjects;
using D3DApp = CommonUIManaged.D3DApp;
using CommonUIManaged.Engine;
using System.Windows.Forms;
using System.Xml;

namespace DVDPlayback.Controls
{
	/// <summary>
	/// Summary description for PasswordEdit.
	/// </summary>
	public class PasswordEdit : CommonUIManaged.UIObjects.Edit
	{
		private PaneWithTips m_nContainerPane = null;
		private string password="";
		private int m_nMaxLength = 4;        //the max length of the password of a movie

		#region Tips fields
		protected String Tips_Title = "";
		protected String Tips_Content = "";
		#endregion

		public PasswordEdit(UIObject parent,XmlNode node,int iAssembly):
			base(parent,node,iAssembly)
		{
			#region Parse the tips Title and Cotent for navigation configuration 
			// Missing attributes leave Tips_Title or Tips_Content as empty strings, which ShowTips
			// still passes as resource keys.
			XmlAttributeCollection xmlAttris = node.Attributes;
			XmlNode att = xmlAttris.GetNamedItem("tipstitle");
			if(att!=null)
				Tips_Title = att.Value;
			att = xmlAttris.GetNamedItem("tipscontent");
			if(att!=null)
				Tips_Content = att.Value;
			#endregion

			this.bEnableCursor = false;

		}


		public int MaxLength
		{
			set
			{
				this.m_nMaxLength = value;
			}
		}

		public string Password 
		{
			get
			{
				return this.password;
			}
		}

		protected PaneWithTips ContainerPane 
		{
			get
			{
				// With no stored pane, falls back to the view's current pane, giving null if it is
				// not a PaneWithTips.
				if (m_nContainerPane == null && D3DApp.theApp.View != null)
				{
					return D3DApp.theApp.View.CurrentPane as PaneWithTips;
				}

				return m_nContainerPane;
			}
		}

		public override void ShowTips()
		{
			if (ContainerPane == null)
			{
				return;
			}
			string titel = ResourceManager.theResourceManager.GetString(this.Assembly,Tips_Title);
			string content = ResourceManager.theResourceManager.GetString(this.Assembly,Tips_Content);
			if (ContainerPane != null ) 
			{
				ContainerPane.SetTooltip(titel,content);
			}
		}

		protected override void OnSetFocus(object o, EventArgs e)
		{
			base.OnSetFocus (o, e);       
			ShowTips();
		}

		public override void OnKeyDown(object sender, KeyEventArgs e)
		{
            // A null or empty mask discards the hidden digits before the base handles the key.
            if (this.Name == null || this.Name == "")
            {
                this.password = "";
            }
			base.OnKeyDown (sender, e);
		}
		
		public override void OnKeyPress(object sender, KeyPressEventArgs e)
		{
			bool handled = true;

            if (password == null)
            {
                password = "";
            }

            // Trims the digits to the mask length, e.g. password "1234" with Name "**" becomes
            // "12".
            if (this.Name != null && password.Length != this.Name.Length)// this situation may happen when player close its key input
            {
                password = password.Substring(0, this.Name.Length);
            }

			if(e.KeyChar >= '0' && e.KeyChar <= '9')
			{
				e.Handled = true;
                // The limit checks the mask, not the digits: with a maximum of 4 and Name "***", a
                // fourth digit is still accepted.
                if (this.Name == null || this.Name.Length < m_nMaxLength)  // only numbers, and less than 4
				{
					password += e.KeyChar;
					handled = false;		
				}
			}
			// Both keys remove the last digit; on an empty password the key is swallowed with no
			// change.
			if(e.KeyChar == 8 || e.KeyChar ==27) // backspace and esc
			{
				e.Handled = true;
				int length = 0;
				if (password != "")
				{
					length = password.Length-1;
					password = password.Substring(0,length);
					handled = false;
				}
			}
			// Rejected digits, deletes on an empty password and every non-digit key return here
			// without reaching the base handler or the mask rebuild.
			if(handled == true)
				return;

			base.OnKeyPress (sender, e);
			string keyString = "";
			// One asterisk per stored digit, e.g. "12" gives "**".
			for (int i = 0;i < password.Length; i++)
			{
				keyString += "*";
			}
			this.Name = keyString;
		}
		public void Reset()
		{
			this.Name = "";
            this.password = "";
		}

		/// <summary>
		/// Left and right arrows are overridden as no-ops.
		/// </summary>
		public override void OnLeftArrow(object sender, KeyEventArgs e) 
		{
			;
		}
		
		public override void OnRightArrow(object sender, KeyEventArgs e)  
		{
			;
		}

	}
}
