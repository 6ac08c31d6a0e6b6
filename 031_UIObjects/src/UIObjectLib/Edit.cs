using System;
using System.Drawing;
using System.Reflection;
using System.Xml;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using RemoteCtrl;

using CommonUIManaged.Engine;
using System.Windows.Forms;

namespace CommonUIManaged.UIObjects
{
	/// <summary>
	/// Text field fed by keyboard and by multi-tap remote keys. CurChar is the caret index and
	/// FirstVisibleChar the first drawn character; the Substring calls below rely on CurChar never
	/// exceeding the text length.
	/// </summary>
	public class Edit : Text
	{
		public virtual int CurChar {get{return m_curchar;} set{m_curchar = value;}} //current input char
		public virtual int MaxChar {get{return m_MaxChar;} set{m_MaxChar = value;} } //max chars allowed for this edit

		private RemoteCtrl.Remote m_remote;
		private int FirstVisibleChar; //The first Visible char in the text
		
		private int	m_nRemoteCount = 0;		//Using the remote, incremented when press same key, reset when change key.
		private int m_curchar;				//the current char postion when the remote pressed key

		private bool m_bTimedOut = false;		//remote timed out after pressing same key
		private DateTime m_lastTimeRemoteKeyPressed;

		protected bool bEnableCursor = true;
		private	bool bNeedDrawCursor = true; //Decide if we should draw cursor under frame
		private	char  m_lastRemoteKeyPressed = 'm';
		private int m_MaxChar;
		
		private	int m_FrameCount = 10;
		private	int m_CurrentFrame = 0;

		private bool mControlPressed = false;
		private bool mAltPressed = false;

		public Edit(UIObject parent, System.Xml.XmlNode node, int iAssembly) :base(parent, node, iAssembly) {
			m_szStyle = "Edit.Controls";
			m_remote = D3DApp.theApp.RemoteControl;
			RegisterForKeyboardMessages();
			RegisterForMouseMessages();
			RegisterForNavigationMessages();
			CurChar = 0;
			MaxChar = 0;
			FirstVisibleChar = 0;
			m_lastTimeRemoteKeyPressed = DateTime.Now;
			
			m_accessibleObject.SetDescription("A EditText object");
			m_accessibleObject.SetRole(AccessibleRole.Text);
			m_accessibleObject.SetState(AccessibleStates.Selectable);
		}

		#region Cursor Support
		protected override void Destroy()
		{
			D3DApp.theApp.Timer.Tick -= new EventHandler(OnAnimate);	
			base.Destroy ();
		}
		#endregion

		#region Base Class Member 
		public override string Name 
		{ 
			get 
			{ 
				return m_szText;
			}
			set
			{
				// The first assignment (old text null) puts the caret at the end and scrolls until
				// the text up to the caret fits. Later assignments only clamp caret and scroll
				// start to the new length.
				bool	FirstTimeSetting = (m_szText == null);
				m_szText = value;
				if ( FirstTimeSetting )
				{
					CurChar = 0;
					if ( value != null )
					{
						CurChar = Name.Length;
					}
					FirstVisibleChar = 0;

					while (bOutofBound(Name))
						FirstVisibleChar++;
				}
				else
				{
					int len = (value == null) ? 0 : value.Length;
					if (CurChar > len)
						CurChar = len;
					if (FirstVisibleChar > CurChar)
						FirstVisibleChar = CurChar;
				}
			} 
		}

		public override void OnKeyPress(Object sender, KeyPressEventArgs e)
		{
			string szText = Name;

			if (!Enabled)
				return;

			// Ctrl alone blocks character input; Ctrl together with Alt still lets characters
			// through.
			if ( mControlPressed && !mAltPressed ) return;

			// Tab returns unhandled so focus navigation can use it.
			if (e.KeyChar == '\t')
				return;
			
			// no point input if reach end of the string
			if ( CurChar <= EditableLength() && e.KeyChar != '\r' ) // disallow Enter key to be input into the edit text.
			{
				// Escape (27) is excluded here so that it reaches the erase branch below.
				if ( m_remote != null && m_remote.RemotePressed && e.KeyChar != 27) // this must be [A-Z] or [0-9] with a remote
				{
					TimeSpan elapsedTime;

					//Add the condition to reset charactor-mode:
					//1. press the tab key to cycle through Buttons or switch UIScreen
					//2. timeout (default 3 seconds)
					//3. OR press a different key
					if (m_lastRemoteKeyPressed != e.KeyChar)
						m_bTimedOut = true;
					else 
					{
						// Pressing the same remote key within 3 seconds cycles through that key's
						// letters in place; a different key or a longer pause starts a new
						// character.
						elapsedTime = DateTime.Now.Subtract(m_lastTimeRemoteKeyPressed);
						m_bTimedOut = (elapsedTime.TotalSeconds >= 3.0);//If the delay time is more than 3 seconds, 
					}
					
					m_lastTimeRemoteKeyPressed = DateTime.Now;

					if (szText==null)
						szText = "";								                // Just a convenience. Instead of handling "" and null
								
					//get the remote special codes for the char just pressed.
					string remoteChars = ResourceManager.theResourceManager.GetRemoteChars(Assembly, e.KeyChar.ToString());
					// if returns null, we just skip further steps
					if (remoteChars == null)
						return;
					// if max already input, return 
					if ( m_bTimedOut && MaxChar > 0 && szText.Length >= MaxChar )
					{
						m_lastRemoteKeyPressed = '\0';	// a refused press starts no cycle
						return;
					}

					if (!m_bTimedOut)
					{
						// Wraps the cycle: with remoteChars "abc", a fourth quick press shows 'a'
						// again.
						if ( m_nRemoteCount == remoteChars.Length)
						{
							m_nRemoteCount = 0;
						}
					}
					else
						m_nRemoteCount = 0; // reset the key-input index
					
					string charToDisplay = remoteChars[m_nRemoteCount].ToString();
					if (szText.Length==0)
					{
						szText = charToDisplay;
					}
					else
					{
						string	a = szText.Substring(0, CurChar);
						string	b = szText.Substring(CurChar, szText.Length - CurChar);
						//Handling the condition when press different key within the time limit
						if (!m_bTimedOut && a.Length > 0) //charToDispaly has overwritten the m_pLastKeyChar
						{
							a = a.Remove(a.Length-1, 1);
						}
						a += charToDisplay;
						szText = a + b;
					}
					// timed Out, we need to increase CurChar
					if ( m_bTimedOut )
					{
						// Only a new character advances the caret.
						m_bTimedOut = false;
						CurChar += 1;
					}

					m_lastRemoteKeyPressed = e.KeyChar;
					m_nRemoteCount++;
					RefreshFV(szText);
				}
				else if (e.KeyChar == (char)Keys.Back || (e.KeyChar == (char)Keys.Escape && m_remote != null && m_remote.RemotePressed ) ) // backspace
				{
					OnClear(ref szText);
				}
				// cannot input too many chars ,ignore the key events
				else if ( MaxChar <= 0 || szText == null || szText.Length < MaxChar )
				{
					if (szText==null || szText=="")
						szText += e.KeyChar.ToString();
					else
					{
						string	a = szText.Substring(0, CurChar);
						string	b = szText.Substring(CurChar, szText.Length - CurChar);

						a += e.KeyChar.ToString();
						szText = a + b;
					}
					// Stored before Name is assigned at the end, so the setter sees a non-null old
					// text and only clamps the caret instead of moving it to the end.
					m_szText = szText;
					CurChar += 1;
					RefreshFV(szText);
				}
			}
			// set the name to actual
			Name = szText;
			e.Handled = true;
			base.OnKeyPress(sender, e);
		}
		#endregion
		public virtual int EditableLength()
		{
			if ( Name != null )
				return Name.Length;
			return 0;
		}
		//
		// Helper ----------------------
		//
		private void OnClear(ref string szText)
		{
			if (szText != null && szText != "")
			{
				string pre;
				string post;
				
				// Erases the character before the caret; does nothing when the caret is at 0.
				pre = szText.Substring(0, CurChar);
				post = szText.Substring(CurChar, szText.Length - CurChar);

				if (pre != null && pre != "")
				{
					pre = pre.Substring(0, pre.Length - 1);
					szText = pre + post;
					CurChar -= 1;
					m_szText = szText;
					RefreshFV(szText);
				}
			}
		}
		public override void OnKeyDown(Object sender, KeyEventArgs e) 
		{
			string sz = Name;
			
			if (!Enabled)
				return;
			// get the max char editable
			int max = EditableLength();
			Keys	key = e.KeyCode;
			if (m_remote != null && m_remote.RemotePressed ) // this must be [A-Z] or [0-9] with a remote
			{
				if (e.KeyCode == Keys.Delete)
					OnClear(ref sz);
			}
			else
			{
				// erase chars
				if (e.KeyCode == Keys.Delete)
				{
					// Delete removes the character after the caret; does nothing at the end of the
					// text.
					if (sz != null && sz != "" && CurChar < max)
					{
						string	a = sz.Substring(0, CurChar);
						string	b = sz.Substring(CurChar, sz.Length - CurChar);

						if (b != null && b != "")
						{
							b = b.Substring(1, b.Length - 1);
							sz = a + b;
							m_szText = sz;
							RefreshFV(sz);
						}
					}
				}
				// end char not by key 
				if (e.KeyCode == Keys.End)
				{
					if (sz != null && sz != "")
					{
						CurChar = EditableLength();
						RefreshFV(sz);
					}
				}
				// head char not by key 
				if ( e.KeyCode == Keys.Home )
				{
					if (sz != null && sz != "")
					{
						CurChar = 0;
						FirstVisibleChar = 0;
						RefreshFV(sz);
					}
				}
				// Ctrl and Alt state is kept for OnKeyPress and cleared in OnKeyUp.
				if ( e.KeyCode == Keys.ControlKey )
				{
					mControlPressed = true;
				}
				if ( e.KeyCode == Keys.Menu )
				{
					mAltPressed = true;
				}
			}
			Name = sz;
			// do not capture tab
			if (key != Keys.Tab)
				e.Handled = true;
			base.OnKeyDown(sender, e);
		}
		
		public override void OnKeyUp(Object sender, KeyEventArgs e) 
		{
			if ( e.KeyCode == Keys.ControlKey )
			{
				mControlPressed = false;
			}
			if ( e.KeyCode == Keys.Menu )
			{
				mAltPressed = false;
			}
			base.OnKeyUp(sender, e);
		}

		///
		/// Helper
		/// 
		
		#region Cursor Rendering
		private	void HideCursor()
		{
			ColorRect	cursor = this.Children["cursor"] as ColorRect;
			
			if (cursor != null)
				cursor.Visible = false;
		}

		private	void RenderCursor(DrawTextFormat format)
		{
			ColorRect	cursor = this.Children["cursor"] as ColorRect;
			
			if ( m_bFocus )
			{
				if( bNeedDrawCursor )
				{
					Point	start = new Point(1);
					int		width = 2;
					int		HeightOffset = 0;
					string	strVisible = actualstr;
					
					if ( actualstr != null )
					{
						int	cursorpos = 0;
						if ( CurChar - FirstVisibleChar >= 0 )
							cursorpos = CurChar - FirstVisibleChar;
						if (cursorpos > Name.Length)
							cursorpos = Name.Length;
						strVisible = Name.Substring(FirstVisibleChar, cursorpos);
					}
					System.Drawing.Rectangle	visible = m_p3DFont.MeasureString(null, strVisible, format, CurrentColor);
					// Trailing spaces add count times one space width to the measured width.
					int extraLen = ExtraLenForSpace(strVisible);
					// Empty text measures zero height; half the rect height keeps the caret
					// visible.
					if (visible.Height<=0)
					{
						visible.Height = CurrentRect.Height/2;
					}
					int	x = (CurrentRect.Left + m_clientOffset.Width) + visible.Width + HeightOffset + extraLen;
					// Centres the caret vertically in the rect.
					int	y = CurrentRect.Top + ((CurrentRect.Height - visible.Height)/2);
					int	height = visible.Height;

					if (cursor != null)
					{
						cursor.Position = new Rectangle(x, y, width, height);
						cursor.Visible = true;
					}
				}
				else
				{
					if (cursor != null)
						cursor.Visible = false;
				}
			}
			else
			{ 
				if (cursor != null) 
					cursor.Visible = false;
			}
		}
		#endregion

		public override void RenderClient(Device device)
		{
			VerifyFont(device);

			string	szText		= Name; 
			// Drops the characters scrolled off the left.
			string	sEditText	= (szText == null)?null:szText.Remove(0, FirstVisibleChar);

			if (!m_visible)
				return;

			DrawTextFormat	format		= ConvertFormat(m_sf);	

			// Draw first segment
			if (sEditText != null && !m_itemRect.IsEmpty)
			{
				actualstr = sEditText;
				// Draw errors are swallowed so the cursor is still rendered.
				try
				{
					m_p3DFont.DrawText(null, actualstr, ClientRect, format, CurrentColor);
				}
				catch (System.Exception ) {	}
			}
			// Draw Cursor
			if (bEnableCursor)
				RenderCursor(format);
			else 
				HideCursor();
		}

		// Helper --  avoid frame overlap
		public bool bOutofBound(string str)
		{
			// True when the text from FirstVisibleChar up to the caret, plus trailing spaces, is
			// at least as wide as ClientRect.
			bool		result	= false;
			string		tem	    = str;
			string		temStr	= (tem == null)?null:tem.Substring(FirstVisibleChar, 
				(CurChar - FirstVisibleChar >= 0)?(CurChar - FirstVisibleChar):0); 

			VerifyFont(D3DApp.theApp.theDevice);
			DrawTextFormat format = ConvertFormat(m_sf);
			System.Drawing.Rectangle	frame = m_p3DFont.MeasureString(null,  temStr, format, CurrentColor);
		
			// Get how many spaces at the end of the string
			int extraLen = ExtraLenForSpace(temStr);

			if (frame.Width + extraLen >=  ClientRect.Width)
				result = true;
			return result;
		}

		//
		// Private
		//
		private void RefreshFV(string str)
		{
			if (str == null || str == "")
				return;

			// Try no scrolling first; if everything up to the caret fits, the scroll start stays
			// at 0.
			int		initFV	= FirstVisibleChar;
			FirstVisibleChar = 0;
			if (!bOutofBound(str))
				return;

			FirstVisibleChar = initFV;
			// reset FirstVisibleChar to zero
			if (str.Length <= FirstVisibleChar)
			{
				FirstVisibleChar = str.Length - 1;
				return;
			}

			// The caret moved left of the visible start, so scrolling jumps back to the caret.
			if (CurChar < FirstVisibleChar)
				FirstVisibleChar = CurChar;

			while (bOutofBound(str))
			{
				FirstVisibleChar++;
			}
		}

		public override void OnLeftArrow(Object sender, KeyEventArgs e) 
		{
			if (e.Handled)
				return;
			
			if (CurChar > 0)
			{
				CurChar -= 1;
				// Scrolls back one character once the caret reaches the visible start.
				if (CurChar <= FirstVisibleChar && FirstVisibleChar > 0)
					FirstVisibleChar--;

				e.Handled = true;
			}
		}
		
		public override void OnRightArrow(Object sender, KeyEventArgs e) 
		{
			if (e.Handled)
				return;
			
			if (Name!=null)
			{
				if ( CurChar >= Name.Length )
					return;
			}
			if (Name != null) 
			{
				CurChar += 1;
				while (bOutofBound(Name))
					FirstVisibleChar++;
				e.Handled = true;
			}
		}

		public override	bool CanReceiveFocus()
		{
			return Enabled && Visible;
		}

		public override void Loaded()
		{
			base.Loaded();
			// Subscribed here and removed in Destroy; the two must stay paired or the handler
			// keeps running after destruction.
			D3DApp.theApp.Timer.Tick += new EventHandler(OnAnimate);
		}
		
		// Animation, cursor need to blink..
		protected void OnAnimate(object sender, EventArgs arg)
		{
			// Blinks the caret: visibility toggles every m_FrameCount (10) ticks.
			m_CurrentFrame ++;
			if (m_CurrentFrame >= m_FrameCount)
			{
				m_CurrentFrame = 0;
				bNeedDrawCursor = (!bNeedDrawCursor);
			}
		}

		//Test for the count of space
		private int m_spacesize =0;
		private int SingSpaceSize
		{
			get
			{
				if (m_spacesize == 0)
				{
					VerifyFont(D3DApp.theApp.theDevice);
					DrawTextFormat format = ConvertFormat(m_sf);
					// Space width is the width of " b" minus that of "b". A result of 0 is
					// measured again on every call.
					Rectangle s1 = m_p3DFont.MeasureString(null, " b", format, CurrentColor);
					Rectangle s2 = m_p3DFont.MeasureString(null, "b", format, CurrentColor);
					m_spacesize = s1.Width -s2.Width;
				}
				return m_spacesize;
			}
		}

		private int ExtraLenForSpace(string s1)
		{
			//Get how many spaces at the end of the string
			if (s1== null || s1.Equals(""))
				return 0;

			int count = 0;
			int maxlen = s1.Length;
			// Counts spaces from the end: "ab  " gives 2 * SingSpaceSize.
			for (int i=0; i<maxlen; i++)
			{
				if(s1[maxlen-i-1] != ' ')
					break;
				count++;
			}
			return (count*SingSpaceSize);
		}
	}
}
