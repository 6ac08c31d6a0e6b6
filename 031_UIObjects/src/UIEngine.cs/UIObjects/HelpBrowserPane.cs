/*
 * Hosts an embedded ActiveX web browser inside a UI pane, keeps it scaled to the current window
 * and clipped around overlapping panes, and maps key and remote events onto scrolling, focus moves
 * and back navigation. SetSize first parks the browser off-screen; ResizeRelative then scales its
 * bounds from the pane's basis rectangle and rebuilds the window region through ResetRegion and
 * SetWindowRegion. When a page finishes loading, WebBrowser_DocumentComplete strips the page
 * border, may call the page's Initialize script, marks the pane loaded, rescales, registers this
 * pane as the document's UI handler and focuses the document. Arrow keys scroll the page by 20 px
 * until it reaches an edge, then move focus to the neighbouring UI object through UIParent.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using System.Runtime.InteropServices;
using System.Xml;
using AxSHDocVw;
using SHDocVw;
using Microsoft.Win32;
using Microsoft.DirectX.Direct3D;

using CommonUIManaged.Utility;
using CommonUIManaged.Engine;
using MsHtmHstInterop;

namespace CommonUIManaged.UIObjects
{
	public class HelpBrowserPane : BrowserPane
	{
        /// <summary>
        /// Backing field for HelpTextCanBeSeen; it is only read and written through that property.
        /// </summary>
        private bool _mHelpTextCanBeSeen = false;
		public HelpBrowserPane( UIObject parent, XmlNode node, int iAssembly)
			: base( parent, node, iAssembly)
		{
			// The view's browser navigation buttons are hidden as soon as this pane is
			// constructed.
			D3DApp.theApp.View.SetBrowserNavigationButtons( false );
		}
		protected override void SetSize()
		{
			// The browser is moved above and to the left of its own size, out of view, until
			// ResizeRelative positions it with SetBounds.
			if(axWebBrowser1 != null)
			{
				axWebBrowser1.Anchor = AnchorStyles.None;
				axWebBrowser1.Location = new Point(-m_itemRect.Width, -m_itemRect.Height);
				axWebBrowser1.Size = new Size(m_itemRect.Width, m_itemRect.Height);
			}
		}

        protected override void WebBrowser_DocumentComplete(object sender, AxSHDocVw.DWebBrowserEvents2_DocumentCompleteEvent e)
         {
             mshtml.IHTMLDocument2 htmldoc = axWebBrowser1.Document as mshtml.IHTMLDocument2;
             htmldoc.body.style.border = "none";

             // The flag is read again on every page load, and the page's Initialize script
             // function is called only when it is set.
             m_bDMXEnabled = D3DApp.theApp.CurrentState.IsDMXEnabled();
             if (m_bDMXEnabled)
             {
                 string funName = "Initialize";
                 ExecuteScriptFunction(funName, null);
             }

             // m_bLoaded is set before ResizeRelative so that the scale event inside it is
             // forwarded for this page.
             m_bLoaded = true;


             ResizeRelative(CommonUIManaged.Engine.ResourceManager.theResourceManager.ResizeEngine);

             ICustomDoc customDoc = axWebBrowser1.Document as ICustomDoc;
             // Registers this pane with the loaded document's custom UI handler hook; this is
             // repeated for each new document.
             customDoc.SetUIHandler(this);

             mshtml.IHTMLDocument4 doc4 = axWebBrowser1.Document as mshtml.IHTMLDocument4;
             doc4.focus();


             ((Control)D3DApp.theApp).Cursor = Cursors.Default;

             this.Redraw = true;

             // Releases the COM references taken in this handler once it is done with them.
             Marshal.ReleaseComObject(htmldoc);
             Marshal.ReleaseComObject(customDoc);
             Marshal.ReleaseComObject(doc4);

             // Any earlier navigation error flag is cleared once a page completes.
             if (m_bNavigateError)
             {
                 m_bNavigateError = false;
             }
         }
        
        /// <summary>
        /// Scales this pane, then every child, then the browser itself.
        /// </summary>
        public override void ResizeRelative(ResizeEngine scaler)
		{
			this.ResizeSelf(scaler);

			if(this.m_children != null)
			{
				foreach( DictionaryEntry entry in m_children )
				{
					CommonUIManaged.UIObjects.UIObject temp = entry.Value as CommonUIManaged.UIObjects.UIObject;
					temp.ResizeRelative(scaler);
				}
			}
            if (this.axWebBrowser1 != null)
            {
                ResetRegion();
                // Each value is scaled by current size over basis size with integer division; for
                // example X 100 at basis width 1280 and current width 1920 gives 150.
                int left = m_itemRect.X * ResourceManager.theResourceManager.ResizeEngine.CurrentWndRect.Width / ResourceManager.theResourceManager.ResizeEngine.BasisRect.Width;
                int top = m_itemRect.Y * ResourceManager.theResourceManager.ResizeEngine.CurrentWndRect.Height / ResourceManager.theResourceManager.ResizeEngine.BasisRect.Height;
                int width = m_itemRect.Width * ResourceManager.theResourceManager.ResizeEngine.CurrentWndRect.Width / ResourceManager.theResourceManager.ResizeEngine.BasisRect.Width;
                int height = m_itemRect.Height * ResourceManager.theResourceManager.ResizeEngine.CurrentWndRect.Height / ResourceManager.theResourceManager.ResizeEngine.BasisRect.Height;
                axWebBrowser1.SetBounds(left, top, width, height, BoundsSpecified.X | BoundsSpecified.Y | BoundsSpecified.Width | BoundsSpecified.Height);

                // The scale factor reaches the current state only after a page has loaded and only
                // while the DMX flag is set.
                if (m_bLoaded && m_bDMXEnabled == true)
                {
                    D3DApp.theApp.CurrentState.OnScaleEvent(scaler.ScalingFactorY);
                }

                // The region is reset to the full rectangle before SetBounds and rebuilt with
                // cut-outs afterwards.
                SetWindowRegion();
            }
		}

		public override void ResetRegion()
		{
			int width =  m_itemRect.Width * ResourceManager.theResourceManager.ResizeEngine.CurrentWndRect.Width / ResourceManager.theResourceManager.ResizeEngine.BasisRect.Width;
			int height = m_itemRect.Height * ResourceManager.theResourceManager.ResizeEngine.CurrentWndRect.Height / ResourceManager.theResourceManager.ResizeEngine.BasisRect.Height;

			// Region covering the whole scaled pane, with no cut-outs; it is also applied to the
			// browser.
			this.region = new Region( new Rectangle( 0, 0, width, height ) );

			if(axWebBrowser1 != null)
			{
				axWebBrowser1.Region = this.region;
			}

		}

		public override void SetWindowRegion()
		{
			int width  = m_itemRect.Width  * ResourceManager.theResourceManager.ResizeEngine.CurrentWndRect.Width / ResourceManager.theResourceManager.ResizeEngine.BasisRect.Width;

			int height = m_itemRect.Height * ResourceManager.theResourceManager.ResizeEngine.CurrentWndRect.Height / ResourceManager.theResourceManager.ResizeEngine.BasisRect.Height;

			this.region = new Region(new Rectangle(0, 0, width, height));
			Pane MessageBox;
			if (D3DApp.theApp.View.ShowMessageBoxPane)
			{
				MessageBox = D3DApp.theApp.View.MessageBoxPane;
				if (MessageBox != null)
				{
					int  iMessageBoxWidth  = 0; 
					int  iMessageBoxHeight = 0; 
					// The message box's right and bottom edges are measured from the pane's origin
					// and clamped at 0; for example a right edge of 600 with the pane at X 200
					// gives a width of 400.
					iMessageBoxWidth  = MessageBox.ItemRect.Right - m_itemRect.X;
					iMessageBoxHeight = MessageBox.ItemRect.Bottom - m_itemRect.Y;
					if (iMessageBoxWidth < 0)
					{
						iMessageBoxWidth = 0;
					}
					if (iMessageBoxHeight < 0)
					{
						iMessageBoxHeight = 0;
					}
					RectangleF MessageBoxRect = new RectangleF(0, 0, iMessageBoxWidth, iMessageBoxHeight);
					// Xor toggles that corner rectangle out of the full pane region, so the
					// browser does not paint where it overlaps the region.
					this.region.Xor(MessageBoxRect);
				}
			}
			// Xor with the full pane rectangle inverts the region inside the pane; with no message
			// box cut-out it leaves the region empty, hiding the browser while a visible playback
			// pane is current.
			if (D3DApp.theApp.View.CurrentPane is PlaybackPane && D3DApp.theApp.View.CurrentPane.Visible == true)
			{
				Rectangle PaneRect = new Rectangle(0, 0, width, height);
				this.region.Xor(PaneRect);
			}
			if (axWebBrowser1 != null)
			{
				axWebBrowser1.Region = this.region;
			}
		}

        protected override void WebBrowser_NaviageError(object sender, AxSHDocVw.DWebBrowserEvents2_NavigateErrorEvent e)
		{
            string s;
            s = ResourceManager.theResourceManager.GetString( Assembly, "error.webpage.noexist" );

            // The pane is disabled and hidden while the localized error message box is shown, then
            // re-enabled; it is not made visible again here.
            Enabled = false;
            Visible = false;
            MessageBox.Show(s,
                 null,
                 MessageBox.DMXMessageBoxButtons.OK,
                 MessageBox.DMXMessageBoxDefButton.Button1);
            Enabled = true;

            SetWindowRegion();

            // Setting cancel stops the browser's own handling of the navigation error.
            e.cancel = true;
         }

        public override void GoBackBrowser()
        {
            try
            {
                // While the current pane is a playback pane that also implements IDMXFollowMe,
                // back is sent to the view as the "toolbar.back" button event instead of the
                // browser history.
                if (D3DApp.theApp.View.CurrentPane is PlaybackPane && D3DApp.theApp.View.CurrentPane is IDMXFollowMe)
                {
                    D3DApp.theApp.View.FireTransPaneButtonEvents("toolbar.back");
                    SetWindowRegion();
                    return;
                }
                axWebBrowser1.GoBack();               
            }
            catch (Exception )
            {
                // On any exception the browser control is disposed and set to null, and focus
                // moves to the object on the left.
                if (axWebBrowser1 != null)
                {
                    axWebBrowser1.Dispose();
                    axWebBrowser1 = null;
                    if(UIParent != null)
                    {
                        UIParent.MoveFocusObjectLeft(this, this);
                    }
                }
            }
        }
        public override bool HandleChar(uint keyPressed)
        {
            KeyPressEventArgs e = new KeyPressEventArgs((Char)keyPressed);
            bool bHandled = false;

            // With the DMX flag set, the current state's remote handler sees the key first; only
            // if it declines do Back and browser-back navigate back and also return to the
            // previous pane.
            if (m_bDMXEnabled)
            {
                bHandled = D3DApp.theApp.CurrentState.OnRemoteEvent((Char)e.KeyChar);
                if (!bHandled)
                {
                    if (keyPressed == (uint)Keys.Back)
                    {
                        GoBackBrowser();
                        D3DApp.theApp.ShowPreviousPane();
                        bHandled = true;
                    }
                    else
                        if (keyPressed == (uint)CommonUIManaged.Utility.DPIUtilityWrapper.Keys.VK_BROWSER_BACK)
                        {
                            GoBackBrowser();
                            D3DApp.theApp.ShowPreviousPane();
                            bHandled = true;
                        }
                }
            }
            else
                if (keyPressed == (uint)CommonUIManaged.Utility.DPIUtilityWrapper.Keys.VK_BROWSER_BACK)
                {
                    GoBackBrowser(); 
                    bHandled = true;
                }
                else
                    if (keyPressed == (uint)Keys.Back)
                    {
                        GoBackBrowser();
                        bHandled = true;
                    }

            return bHandled;
        }

        public override bool UnhandledChar(ref tagMSG lpMsg)
        {
            bool bHandled = false;

            #region Fix Bug 26588 - Cannot use arrows to scroll a web browser
            // Arrow, Enter and Backspace key-down and key-up messages are raised again as
            // application key events and reported handled, so the application's own arrow handlers
            // below can act on them.
            if ( (lpMsg.wParam == (int)Keys.Up)
                || (lpMsg.wParam == (int)Keys.Down)
                || (lpMsg.wParam == (int)Keys.Left)
                || (lpMsg.wParam == (int)Keys.Right)
                || (lpMsg.wParam == (int)Keys.Enter)
                || (lpMsg.wParam == (int)Keys.Back) )
            {
                if ( lpMsg.message == (int)win32.WM_KEYDOWN )
                {
                    D3DApp.theApp.RaiseKeyDownEvent( this, new KeyEventArgs((Keys)lpMsg.wParam));
                    bHandled = true;
                }
                if ( lpMsg.message == (int)win32.WM_KEYUP )
                {
                    D3DApp.theApp.RaiseKeyUpEvent( this, new KeyEventArgs((Keys)lpMsg.wParam));
                    bHandled = true;
                }
            }
            #endregion

            // Page Up and Page Down scroll the page by one visible height, taken from
            // body.clientHeight.
            if ( lpMsg.message == (int)win32.WM_KEYDOWN && axWebBrowser1 != null && axWebBrowser1.Document != null )
            {
                mshtml.IHTMLDocument2 doc = axWebBrowser1.Document as mshtml.IHTMLDocument2;
                mshtml.IHTMLElement2 body = doc.body as mshtml.IHTMLElement2;
                mshtml.IHTMLWindow2  win =  doc.parentWindow;
                if ( lpMsg.wParam == (int)win32.VK_PRIOR )
                {
                    win.scrollBy( 0, -body.clientHeight);
                    bHandled = true;
                }
                if( lpMsg.wParam == (int)win32.VK_NEXT )
                {
                    win.scrollBy( 0, body.clientHeight);
                    bHandled = true;
                }
            }
            return bHandled;
        }

        public override void OnChannelUp( object send, EventArgs e)
        {
            // Channel up and down page-scroll the same way as Page Up and Page Down, and do
            // nothing when there is no browser or document.
            if (axWebBrowser1 != null && axWebBrowser1.Document != null)
            {
                mshtml.IHTMLDocument2 doc = axWebBrowser1.Document as mshtml.IHTMLDocument2;
                mshtml.IHTMLElement2 body = doc.body as mshtml.IHTMLElement2;
                mshtml.IHTMLWindow2 win = doc.parentWindow;

                win.scrollBy(0, -body.clientHeight);
            }
        }
        public override void OnChannelDown( object send, EventArgs e)
        {
            if (axWebBrowser1 != null && axWebBrowser1.Document != null)
            {
                mshtml.IHTMLDocument2 doc = axWebBrowser1.Document as mshtml.IHTMLDocument2;
                mshtml.IHTMLElement2 body = doc.body as mshtml.IHTMLElement2;
                mshtml.IHTMLWindow2 win = doc.parentWindow;



                win.scrollBy(0, body.clientHeight);
            }
        }
        public override void OnUpArrow(Object sender, KeyEventArgs e)
        {
            if (axWebBrowser1 != null && axWebBrowser1.Document != null)
            {
                mshtml.IHTMLDocument2 doc = axWebBrowser1.Document as mshtml.IHTMLDocument2;
                mshtml.IHTMLElement2 body = doc.body as mshtml.IHTMLElement2;


                // The page scrolls 20 px while it is not at the top; once at the top, or when no
                // document exists, focus moves up instead.
                if (body.scrollTop != 0)
                {
                    mshtml.IHTMLWindow2 win = doc.parentWindow;

                    win.scrollBy(0, -20);
                    return;
                }
            }

            if (UIParent != null)
            {
                UIParent.MoveFocusObjectUp(this, this);
            }
        }
        public override void OnDownArrow(Object sender, KeyEventArgs e)
        {
            if (axWebBrowser1 != null && axWebBrowser1.Document != null)
            {
                mshtml.IHTMLDocument2 doc = axWebBrowser1.Document as mshtml.IHTMLDocument2;
                mshtml.IHTMLElement2 body = doc.body as mshtml.IHTMLElement2;

                // The page is at the bottom when scrollTop plus clientHeight equals scrollHeight;
                // until then it scrolls down 20 px, and after that focus moves down.
                if ((body.scrollTop + body.clientHeight) != body.scrollHeight)
                {

                    mshtml.IHTMLWindow2 win = doc.parentWindow;

                    win.scrollBy(0, 20);
                    return;
                }
            }
            if (UIParent != null)
            {
                UIParent.MoveFocusObjectDown(this, this);
            }
        }
        public override void OnLeftArrow(Object sender, KeyEventArgs e)
        {
            if (axWebBrowser1 != null && axWebBrowser1.Document != null)
            {
                mshtml.IHTMLDocument2 doc = axWebBrowser1.Document as mshtml.IHTMLDocument2;
                mshtml.IHTMLElement2 body = doc.body as mshtml.IHTMLElement2;

                // Horizontal scrolling follows the same rule, using scrollLeft, clientWidth and
                // scrollWidth.
                if (body.scrollLeft != 0)
                {

                    mshtml.IHTMLWindow2 win = doc.parentWindow;

                    win.scrollBy(-20, 0);
                    return;
                }
            }
            if (UIParent != null)
            {
                UIParent.MoveFocusObjectLeft(this, this);
            }
        }
        public override void OnRightArrow(Object sender, KeyEventArgs e)
        {
            if (axWebBrowser1 != null && axWebBrowser1.Document != null)
            {
                mshtml.IHTMLDocument2 doc = axWebBrowser1.Document as mshtml.IHTMLDocument2;
                mshtml.IHTMLElement2 body = doc.body as mshtml.IHTMLElement2;

                if ((body.scrollLeft + body.clientWidth) != body.scrollWidth)
                {

                    mshtml.IHTMLWindow2 win = doc.parentWindow;

                    win.scrollBy(20,0);
                    return;
                }
            }
            if (UIParent != null)
            {
                UIParent.MoveFocusObjectRight(this, this);
            }
        }

		public override bool CanReceiveFocus()
		{
			// The pane can take focus only while it is both visible and enabled.
			return this.Visible && this.Enabled;
		}

		public override void SetFocus()
		{
			// A disabled pane neither takes focus nor raises the focus-set event.
			if( !this.Enabled )
			{
				return;
			}			

			this.SetStateFocus();
		
			// Raise the focus set event
			this.RaiseFocusSetEvent( this, new EventArgs() );
		}

		public override void KillFocus()
		{
			//Kill focus only if it is enabled
			if (!this.Enabled)
			{
				return;
			}

            // A pane that is in the "focus" state moves to the kill-focus state; any other state
            // is set back to normal.
            if (m_szState == "focus")
            {
                this.SetStateKillFocus();
            }
            else
            {
                this.SetStateNormal();
            }

			// Raise the focus kill event
			this.RaiseFocusKillEvent(this, new System.EventArgs());
		}

		public override bool Visible
		{
			get
			{
				return base.Visible;
			}
			set
			{
				// The setter stores m_visible and shows or hides the browser window through the
				// Win32 ShowWindow call, but only when the browser's visibility differs from the
				// new value; showing it also makes the browser the application's active control.
				m_visible = value;
				if( axWebBrowser1 != null && !axWebBrowser1.IsDisposed && axWebBrowser1.Visible != value )
				{
					int iFlags = value ? SW_SHOW : SW_HIDE;
					BrowserPane.ShowWindow(axWebBrowser1.Handle, iFlags);
					if(value)
						D3DApp.theApp.ActiveControl = axWebBrowser1;
				}
			}
		}

       
        public bool HelpTextCanBeSeen
        {
            get
            {
                return _mHelpTextCanBeSeen;
            }
            set
            {
                _mHelpTextCanBeSeen = value;
            }
        }
	}
}
