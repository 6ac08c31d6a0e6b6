using System;
using System.Collections;
using System.Xml;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;
using System.Text;
using System.Runtime.InteropServices;
using System.Collections.Specialized;
using CommonUIManaged.Utility;
using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;
using SHDocVw;
using MsHtmHstInterop;
using AxSHDocVw;
using mshtml;
using CommonUIManaged.HTML_SDK;
using Rectangle = System.Drawing.Rectangle;

namespace CommonUIManaged.UIObjects
{
	/// <summary>
	/// UIObject that controls an internet explorer embedded inside the UI window.
	/// This object shouldn't send any DMP messages, but should listen to the DMP
	/// Engine object for lots of them.  We also need to figure out how to move all
	/// messages to browser panes.
	/// </summary>
	public class BrowserPane :	Pane,
		MsHtmHstInterop.IDocHostUIHandler
	{
		protected AxWebBrowser axWebBrowser1;
		protected IABrowserImpl m_iaImpl;
		private string m_browsePath;
		public ListBox bmpBtn;
		//may be no thumbnail for the moment for new window.
		protected const int   MAXTHUMBNAILNUMBER = 7;
		#region Contants for IDocHostUIHandler
		private  const int S_OK = 0;
		private  const int S_FALSE = 1;
		#endregion
		#region P/Invoked external methods
		[DllImport("User32",EntryPoint="PostMessage")]
		protected static extern bool PostMessage( IntPtr hWnd, int msg, int wParam, int lParam);
		[DllImport("User32",EntryPoint="SendMessage")]
		protected static extern bool SendMessage( IntPtr hWnd, int msg, int wParam, int lParam);
		protected const int WM_SETREDRAW =  0x000B;
		[DllImport("User32.dll",  EntryPoint="ShowWindow")]
		public static extern int ShowWindow( IntPtr hWnd , int nCmdShow);

		[DllImport("user32.Dll",EntryPoint = "EnumWindows")]   
		public static extern int EnumWindows( IECallBack x, int y);
		
		[DllImport("user32.Dll",EntryPoint = "EnumChildWindows")]   
		public static extern int EnumChildWindows(int x, IECallBack z, int y);
		
		[DllImport("User32.Dll",EntryPoint = "GetClassName")]   
		public static extern void GetClassName(int h, StringBuilder s, int nMaxCount);
		
		public delegate int WPProc(int hwnd, uint uMsg, int wParam, int  lParam);

		[DllImport("User32.Dll",EntryPoint = "SetWindowLong")]   
		public static extern int SetWindowLong(int hWnd, int nIndex, WPProc dwNewLong);   
 
		[DllImport("User32.Dll",EntryPoint = "CallWindowProc")]   
		public static extern int CallWindowProc(int lpPrevWndFunc, int hWnd, uint Msg, int wParam, int lParam);   
		
		[DllImport("User32.dll",EntryPoint="IsWindow")]
		public static extern int IsWindow(int hWnd);

		[DllImport("User32.dll")]
		public static extern int SetProp(System.IntPtr hWnd,string lpString, int hData);
 
		[DllImport("User32.dll")]
		public static extern int GetProp(System.IntPtr hWnd, string lpString);
 
		[DllImport("User32.dll")]
		public static extern uint RemoveProp(System.IntPtr hWnd, string lpString);
		
		#endregion P/Invoked external methods

		
		protected bool	m_bLoaded = false;
		protected bool	m_bDMXEnabled = false;
		protected bool	m_bNavigateError = false;

		protected int	m_pageCount = -1;

		protected Region region = null;
		protected bool	m_bRedraw = true;
		protected bool	m_bTwoFootPrompt = false;
		protected Cursor	m_cursor = null;
		protected bool m_bRedirected = false;

		private   bool  m_firstBrowse = false;
		private	  bool  m_bInterrupted = false;
		private   bool  m_bGoBackPressed = false;
		protected bool  m_bBackNavigation = false;
		private bool m_bRefreshOK = true;

		private bool mbEnableBack;

		#region Properties
		/// <summary>
		/// Two foot pages need a different attract/don't see anyone screen
		/// </summary>
		public bool ShowTwoFootPrompt 
		{
			get { return m_bTwoFootPrompt; }
			set { m_bTwoFootPrompt = value; }
		}
		/// <summary>
		/// IA implement for this browser pane
		/// </summary>
		public IABrowserImpl EvreDex
		{
			// This is null until BuildBrowserControl runs and again after Destroy.
			get { return m_iaImpl; }
		}
		#endregion properties

		#region Toggling functions
		/// <summary>
		/// NOTE: 
		/// We should only toggle redraw when the browser window is large and painting will be expensive
		/// While playing the video we need to toggle Redraw to false and then back to true to refresh the window
		/// This causes more painting overhead. 
		/// Run the following test to understand the amount of flicking caused by DMP.html web page. 
		/// Repetatively drag a window over the web page
		/// the flicker causes by DMP.html web page drawing is noticable. 
		/// Make a check on whether the browser has an HTML file, or it just shows a play circle earlier. 
		/// </summary>
		private bool bRedrawWeb 
		{
			get 
			{
				// This is true whenever no video is playing. Painting is then suspended during a
				// resize only when it is cheap to repaint afterwards.
				if ( D3DApp.theApp.CurrentState.DMXExperience.PlayState != (int) dmp.PlayState.Playing &&
					D3DApp.theApp.CurrentState.DMXExperience.PlayState != (int) dmp.PlayState.PlayFile)
					return true; 
				
				return false;
			}
		}
		/// <summary>
		/// Toggles the display of the UI graphic
		/// </summary>
		public bool Redraw
		{
			get { return m_bRedraw; }
			set 
			{ 
				if (axWebBrowser1 != null) 
				{
					if (value && !m_bRedraw)
					{
						// WM_SETREDRAW is sent only when the state changes, so setting the same
						// value again sends nothing.
						SendMessage(axWebBrowser1.Handle, WM_SETREDRAW, 1, 0);
					} 
					else if (!value && m_bRedraw)
					{
						SendMessage(axWebBrowser1.Handle, WM_SETREDRAW, 0, 0);
					}
				}

				// The flag is stored even when no browser exists. A later change is then judged
				// against this stored value, not against the window's real redraw state.
				m_bRedraw = value;
			}
		}
		#endregion

		#region show && hide
		/// <summary>
		/// Turn on or off the display of this object
		/// </summary>
		public override bool Visible
		{
			get { return base.Visible; }
			set 
			{
				base.Visible = value;

				// Hide the web browser when the pane is hidden
				if (axWebBrowser1 != null && 
					axWebBrowser1.IsDisposed == false &&
					axWebBrowser1.Visible != value)
				{
					// 5 is SW_SHOW and 0 is SW_HIDE.
					int showState = value ? 5 : 0; // Tell the browser to display itself
					ShowWindow(axWebBrowser1.Handle, showState);

					// Move focus to the browser
					if (value == true)
					{
						D3DApp.theApp.ActiveControl = axWebBrowser1;
					}

					// Enable/disable the nav buttons based on the browsers history. 
					D3DApp.theApp.View.SetBrowserNavigationButtons(value);
				}
			}
		}
		#endregion

		#region constructor, BuildBrowserControl, destructor, and a bunch of other things
		public BrowserPane(UIObject parent, XmlNode node, int iAssembly) : base(parent, node, iAssembly) 
		{
			// Get the browse path of the web page
			XmlAttributeCollection attrs = node.Attributes;
			XmlNode aNode = attrs.GetNamedItem("link");
			if (aNode != null) 
			{
				m_browsePath = aNode.Value;
			}
			
			D3DApp.theApp.CurrentState.OwnerPane = this;

			// Retrieve string resource here that will be used to check web page availability
			System.Resources.ResourceManager rm = new System.Resources.ResourceManager(typeof(D3DApp));

			RegisterForRemoteButtons();	
			
			// Register to the View's browser navigation buttons. 
			D3DApp.theApp.View.GoForward += new View.GoForwardHandler(OnGoForward);
			D3DApp.theApp.View.Refresh += new View.RefreshHandler(OnRefresh);
			D3DApp.theApp.View.StopNavigating += new View.StopNavigatingHandler(OnStop);
			D3DApp.theApp.View.SetBrowserNavigationButtons(true);
		}

		/// <summary>
		/// Implement this method to create the browser control and customize it
		/// </summary>
		protected void BuildBrowserControl()
		{
			// The control and its IA implementation are built only once per pane. The
			// OnSizeChangeEnd subscription here is removed in Destroy under the same non-null
			// browser check.
			if (axWebBrowser1 == null)
			{						
				axWebBrowser1 = CreateNewWebBrowser();

				if (D3DApp.theApp.IsIASupporting)
				{
					m_iaImpl = new IABrowserImpl(this);
					m_iaImpl.build();
				}
				else
				{
					m_iaImpl = new IABrowserImpl();
				}

				// Register app events
				D3DApp.theApp.OnSizeChangeEnd += new EventHandler(OnAppSizeChangeEnd);
				axWebBrowser1.CommandStateChange += new AxSHDocVw.DWebBrowserEvents2_CommandStateChangeEventHandler(axWebBrowser1_CommandStateChange);
			}
		}

		public bool IsLoadingPages()
		{
			if (axWebBrowser1 != null)
			{
				// Failures from the control count as not loading.
				try
				{
					if (axWebBrowser1.Busy || axWebBrowser1.ReadyState == SHDocVw.tagREADYSTATE.READYSTATE_LOADING)
					{
						return true;
					}
				}
				catch
				{
				}
			}
			
			return false;
		}

		/// <summary>
		/// Are the contents of the window already downloaded?
		/// </summary>
		/// <returns></returns>
		protected bool IsReady()
		{
			if (axWebBrowser1 != null)
			{
				try
				{
					return (axWebBrowser1.ReadyState == SHDocVw.tagREADYSTATE.READYSTATE_COMPLETE);
				}
				catch
				{
				}
			}
			return false;
		}

		/// <summary>
		/// Returns the application object of the embedded internet explorer in this pane.
		/// </summary>
		public object EmbeddedBrowser
		{
			get
			{
				// This requires a built browser; before BuildBrowserControl or after Destroy the
				// field is null and this throws.
				return axWebBrowser1.Application;
			}
		}
		
		/// <summary>
		/// Returns the window handle to the embedded internet explorer in this pane
		/// </summary>
		public IntPtr BrowserHandle
		{
			get
			{
				return axWebBrowser1.Handle;
			}
		}
		
		/// <summary>
		/// Indicate whether the window with that class name should be delegated with user input.
		/// </summary>
		/// <param name="strClass"> Class name of a window</param>
		/// <returns>True, if the window with that class name should be delegated with user input;
		/// otherwise, returns false</returns>
		protected bool IsWindowShouldBeHosted(string strClass)
		{			
			// Retrieve string resource here that will be used to check web page availability
			char[] delimiter = {';'};
			// The resource value is a semicolon-separated list of window class names matched
			// exactly and case-sensitively. An empty entry could match only an empty name, which
			// the caller never passes.
			string[] sClass = ResourceManager.theResourceManager.GetString(Assembly, 
				"browsepane.webpage.hosted.windowclass").Split(delimiter);
			foreach (string s in sClass)
			{
				if (s.Equals(strClass))
				{
					return true;
				}
			}
			return false;
		}
				
		/// <summary>
		/// This function handles the setting of m_link rectangle based on the new size. This method is
		/// marked as virtual so the subclass of BrowserPage can overload this function
		/// </summary>
		protected virtual void SetSize()
		{
			if (axWebBrowser1 != null)
			{
				axWebBrowser1.Anchor = AnchorStyles.Right | AnchorStyles.Bottom | AnchorStyles.Top | AnchorStyles.Left;
				// The browser is sized to the whole client area but placed fully off-screen. It
				// appears only when ResizeRelative calls SetBounds.
				axWebBrowser1.Location = new Point(-D3DApp.theApp.ClientRectangle.Width, -D3DApp.theApp.ClientRectangle.Height);
				axWebBrowser1.Size = new Size(D3DApp.theApp.ClientRectangle.Width, D3DApp.theApp.ClientRectangle.Height);
			}
		}
		
		protected override void Destroy()
		{
			D3DApp.theApp.BackFromBrowser = true;
			OldProc = 0;
			D3DApp.theApp.CurrentState.OwnerPane = null;

			// Move the web browser off the screen and then delete it
			if ( axWebBrowser1 != null )
			{
				D3DApp.theApp.OnSizeChangeEnd -= new EventHandler(OnAppSizeChangeEnd);

				if (m_iaImpl != null)
				{
					m_iaImpl.Dispose();
					m_iaImpl = null;
				}

				// Dispose all browser properties
				bool hadKeys = axWebBrowser1.ContainsFocus;
				// ContainsFocus must be read before Dispose, because it cannot be read afterwards.
				axWebBrowser1.Dispose();
				axWebBrowser1 = null;
				if (hadKeys)
					D3DApp.theApp.Focus();	// the keys go back to the window, as Windows hands them to the parent of a focused window destroyed
			}

			if (region != null)
			{
				region.Dispose();
			}

			base.Destroy();

			// Reset navigation button routing
			D3DApp.theApp.View.SetBrowserNavigationButtons(false);
			// These three handlers and the OwnerPane link are added in the constructor, so Destroy
			// must run to release them from the View.
			D3DApp.theApp.View.GoForward -= new View.GoForwardHandler(OnGoForward);
			D3DApp.theApp.View.Refresh -= new View.RefreshHandler(OnRefresh);
			D3DApp.theApp.View.StopNavigating -= new View.StopNavigatingHandler(OnStop);
		}
		#endregion constructor, BuildBrowserControl, destructor, and a bunch of other things 

		#region Resize
		/// <summary>
		/// SetSel our dims to be consistent with our parent
		/// </summary>
		/// <param name="scaler">Object with scaling factors</param>
		private void ResizeSelfUIObject(ResizeEngine scaler)
		{
			Rectangle winRect = scaler.CurrentWndRect;
			m_itemRect = winRect;

			// Without the following code, &toolpane asset cannot be prevented from being resized by scaler's proportional factor. 
			Pane p = this as Pane;
			bool bIsViewport = false;
			if (p != null)
				bIsViewport = ( p.CurrentMode == Pane.Mode.CustomViewport ||  p.CurrentMode == Pane.Mode.SharedViewport);

			if (!bIsViewport)
			{
				if (m_bFillWidth)
				{ 
					m_itemRect.Width = winRect.Width;   
				}
				if (m_bFillHeight)
				{ 
					m_itemRect.Height = winRect.Height;
				}

				//inherit ypos or xpos?
				if (m_offsetLeft == 0 && UIParent != null && UIParent.m_XSibling != "")
					m_itemRect.X = UIParent.CurrentRect.X;

				if (m_offsetTop == 0 && UIParent != null && UIParent.m_YSibling != "")
					m_itemRect.Y = UIParent.CurrentRect.Y;
				
				// For example, Right 1000, m_offsetRight 20 and scale 1.5 with Left 100 give a
				// width of 1000 - 30 - 100 = 870.
				if (m_offsetRight != 0)
					m_itemRect.Width = winRect.Right-(int) (m_offsetRight * scaler.WindowScalingFactorX) - m_itemRect.Left;
				
				if (m_offsetBottom != 0)
					m_itemRect.Height = winRect.Bottom-(int) (m_offsetBottom * scaler.WindowScalingFactorY) - m_itemRect.Top;
			}
			if (m_keepAspectRatio)
			{
				// The width follows the height here, truncated: a height of 300 at a ratio of
				// 1.333 gives 399.
				m_itemRect.Width  = (int)(m_itemRect.Height * m_ratio);
			}
			
			m_clientRect = m_itemRect;
			// A negative inflate shrinks every side. A client offset width of 10 at scale 1.5
			// takes 15 from each side, 30 from the width.
			m_clientRect.Inflate(-(int)(m_clientOffset.Width * scaler.WindowScalingFactorX), -(int)(m_clientOffset.Height * scaler.WindowScalingFactorY));
		}

		protected void ResizeRelativeUIObject(ResizeEngine scaler)
		{
			if (!m_visible)
			{
				// A hidden object only records that its resize was skipped, so it can be redone
				// later.
				mResizeSkipped = true;
				return;
			}
			else
			{
				mResizeSkipped = false;
			}

			ResizeSelfUIObject(scaler);
		}

		/// <summary>
		/// Override ResizeRelative to handle custom clipping region
		/// </summary>
		public override void ResizeRelative(ResizeEngine scaler)
		{
 			if (axWebBrowser1 != null && (!axWebBrowser1.Visible))
				return;

			ResizeRelativeUIObject(scaler);

			if (axWebBrowser1 != null)
			{
 				// Painting is suspended around the bounds and region change to avoid intermediate
 				// repaints. The catch below swallows failures, so the matching Redraw = true
 				// always runs.
 				if (bRedrawWeb)
					Redraw = false;

				try
				{
					// The region is built before SetBounds so the new bounds never show with the
					// old region. SetWindowRegion below replaces it again once the image list is
					// positioned.
					ResetRegion();
                
					Rectangle rect = GetValidRect();
					axWebBrowser1.SetBounds(rect.X, rect.Y, rect.Width, rect.Height, BoundsSpecified.All);

					// After migrating from DX7 to DX9 we need to check when DMX controls have been initialized.
					if (m_bLoaded && m_bDMXEnabled)
					{
						D3DApp.theApp.CurrentState.OnScaleEvent(scaler.WindowScalingFactorY);
					}
				}
				catch (Exception)
				{
				}

				if (bRedrawWeb)
					Redraw = true;

				if (D3DApp.theApp.CurrentState != null)
					D3DApp.theApp.CurrentState.ToughPorts();

				ResizeImageList();
				
				SetWindowRegion();
			
				axWebBrowser1.Refresh();		// refresh internet explorer control
			}
		}
        
		#endregion Resize
		
		#region Region class helper functions.
		public virtual void ResetRegion()
		{
			Rectangle rect = GetValidRect();
			// Window regions use the control's own coordinates, so the origin is moved to 0,0. For
			// example (0,40,800,560) becomes (0,0,800,560).
			rect.Offset(-rect.X, -rect.Y);   
			region = new Region(rect);

            if (axWebBrowser1 != null)
			    axWebBrowser1.Region = region;
		}
		
		protected System.Drawing.Rectangle GetValidRect()
		{
			ResizeEngine resize = ResourceManager.theResourceManager.ResizeEngine;
			Rectangle rect = new Rectangle(ItemRect.Location, ItemRect.Size);
			if (D3DApp.theApp.View.ShowPanes)
			{
				if (!D3DApp.theApp.View.InStartupWizard)
				{
					if (!D3DApp.theApp.View.ControlPaneRecF.IsEmpty)
					{
						Rectangle controlRect = Rectangle.Round(D3DApp.theApp.View.ControlPaneRecF);
						// The control pane takes its height from the bottom, but only outside the
						// startup wizard. The trans pane below moves the top down to its own
						// bottom.
						rect.Height = rect.Height - controlRect.Height;
					}
				}
				if (!D3DApp.theApp.View.TransPaneRecF.IsEmpty)
				{
					Rectangle transRect = Rectangle.Round(D3DApp.theApp.View.TransPaneRecF);
					// For example, ItemRect (0,0,800,600), a control pane 50 high and a trans pane
					// ending at 40 and 40 high give (0,40,800,510).
					rect.Y = transRect.Bottom;
					rect.Height = rect.Height - transRect.Height;
				}
			}
			if (m_bListExisted)
			{
				// The thumbnail column width is taken from the right side only while a list
				// exists.
				rect.Width = rect.Width - GetListClientRect(1).Width;
			}

			return rect;
		}

		// Overlap the region of this web browser with the Message Box and DMX caption 
		public virtual void SetWindowRegion()
		{
			ResizeEngine resizeEngine = ResourceManager.theResourceManager.ResizeEngine;

			Rectangle validRect = GetValidRect();
			// The offset is kept because the overlay rectangles below are in window coordinates.
			// Only their Y is moved into the browser's local space; their X is used as scaled.
			Point offset = validRect.Location;

			// This makes sure the window center is preserved.
			validRect.Offset(-validRect.X, -validRect.Y);
			validRect.Offset(0, 1);	// This eliminates artifacts when the browser window pops up
			validRect.Height-=1;		// We need this so we don't have to make DMX.html associated with the transparent pane smaller.
			// The region covers the valid area shifted down one pixel and one pixel shorter, in
			// local coordinates.
			region = new Region(validRect);

			if (D3DApp.theApp.View.ShowPanes)
			{
				if (D3DApp.theApp.View.ShowMessageBoxPane)
				{
					Pane messageBox = D3DApp.theApp.View.MessageBoxPane;

					if ( messageBox != null )
					{
						RectangleF regionF = new RectangleF(
							messageBox.ItemRect.X, 
							messageBox.ItemRect.Y,
							messageBox.ItemRect.Width,
							messageBox.ItemRect.Height);
						regionF = resizeEngine.WindowScaleRect(regionF);
						regionF.Y -= offset.Y;
					
						// Xor cuts a hole where the overlay lies inside the region, so that pane
						// shows through. Any part of the overlay outside the region is added to it
						// instead.
						region.Xor(regionF);
					}
				}

				if ( D3DApp.theApp.View.DMXFollowMePane != null )
				{
					Pane followMePane = D3DApp.theApp.View.DMXFollowMePane;
					string id = (followMePane as IDMXFollowMe).GetID();

					bool isMW = 
						(id == DMXFollowMeManager.theManager.GetPaneIDFromType(DMXFollowMeManager.FollowMeType.MusicAlbum)) ||
						(id == DMXFollowMeManager.theManager.GetPaneIDFromType(DMXFollowMeManager.FollowMeType.MusicVisualization));

					// The music album and visualization follow-me panes get a hole only while
					// audio is playing or paused. Every other follow-me pane always gets one.
					if (!isMW || D3DApp.AudioPlayer.IsPlaying() || D3DApp.AudioPlayer.IsPaused())
					{
						RectangleF regionF = new RectangleF(
							followMePane.ItemRect.X, 
							followMePane.ItemRect.Y,
							followMePane.ItemRect.Width,
							followMePane.ItemRect.Height);
						regionF = resizeEngine.WindowScaleRect(regionF);
						regionF.Y -= offset.Y;
						
						region.Xor(regionF);
					}
				}
				
				if (D3DApp.theApp.CurrentState != null)
				{
					CustomViewPort customPort = D3DApp.theApp.CurrentState.DMXCustomViewPort;
					if (customPort != null && customPort.Visible == true)
					{
						RectangleF customRect = new RectangleF(
							customPort.Rectangle.Left,
							customPort.Rectangle.Top, 
							customPort.Rectangle.Width, 
							customPort.Rectangle.Height);
						customRect = resizeEngine.WindowScaleRect(customRect);
						customRect.Y -= offset.Y;
						
						region.Xor(customRect);
					}

					SharedViewPort sharedPort = D3DApp.theApp.CurrentState.DMXSharedViewPort;
					if (sharedPort != null && sharedPort.Visible == true)
					{
						RectangleF sharedRect = new RectangleF(
							sharedPort.Rectangle.Left,
							sharedPort.Rectangle.Top, 
							sharedPort.Rectangle.Width, 
							sharedPort.Rectangle.Height);
						sharedRect = resizeEngine.WindowScaleRect(sharedRect);
						sharedRect.Y -= offset.Y;

						region.Xor(sharedRect);
					}
				}
			}

			if (axWebBrowser1 != null)
				axWebBrowser1.Region = region;		// apply () region to internet explorer control

		}
		#endregion Region class helper functions.
		
		#region navigation functions
		/// <summary>
		/// Browse through internet explorer pane
		/// </summary>
		/// <param name="parsedUrl">path to the html file that you want to navigate to. </param>
        public void DeferParsedNavigation(string parsedUrl)
		{
			// Each call adds one subscription, and DeferredNavigation removes one each time it
			// runs.
			D3DApp.theApp.DeferNavigate += new D3DApp.DeferNavigationHanlder(DeferredNavigation);

			// We use a marshalled string because we need a memory copy of the string to exist for the PostMessage.
			IntPtr ptr = Marshal.StringToHGlobalUni(parsedUrl + '\0');
			// The unmanaged copy is not freed here. It has to outlive this call until the posted
			// message is handled, and whoever handles WM_PARSEDNAVIGATE owns it.
			D3DApp.PostMessage(D3DApp.theApp.Handle, (int)CommonUIManaged.D3D.Window.WindowMessages.WM_PARSEDNAVIGATE, IntPtr.Zero, ptr);
		}

		public void BrowseTo(string strURL)
		{
			BuildBrowserControl();
			// The AppStarting cursor is put back only in the finally of
			// WebBrowser_DocumentComplete.
			D3DApp.theApp.Cursor = Cursors.AppStarting;
			
			object flags = 0;
			string targetFrameName = "";
			object postData = targetFrameName; 

			
			if (!m_firstBrowse)
			{
				m_browsePath = strURL;
				m_firstBrowse = true;

				//	use "press open" and the url if the first portion
				//	is local
				if (strURL.StartsWith("http"))
				{
					String testPath = strURL;
		
					if (strURL == null || strURL == "" )
						strURL = testPath;
					else if (!testPath.StartsWith(strURL))
						strURL = strURL + testPath;
					else
						strURL = testPath;
				}
			}

			object url = strURL;
			// Flags are 0, and the same empty string is passed as target frame, post data and
			// headers.
			axWebBrowser1.Navigate2(ref url, ref flags, ref postData, ref postData, ref postData); 
		} 
		
		/// <summary>
		/// GetRedirect.
		/// </summary>
		/// <returns>Redirect file if present</returns>
		public string GetRedirect()
		{
			string filePath = null;

			filePath = D3DApp.theApp.RemoteConnection.GetRedirect();
			if (filePath != null && filePath != "")
				m_bRedirected = true;

			return filePath;
		}

		/// <summary>
		/// Overload Loaded to grab the default link string
		/// </summary>
		public override void Loaded()
		{        
			base.Loaded();
		    
			// This initial link is stored off from the m_link string before the 
			// pane is actually ready to browse
			if (m_browsePath != null)
				BrowseTo(m_browsePath);
		}

		public override void Enlarge( System.Drawing.Rectangle rect )
		{
			if (IsLoadingPages())
				return;

 			m_bFillHeight = true;
			// WORKAROUND Description:
			// Pre-SetOriginalScalesLayout(), Enlarge() is called pre-ResizeRelative()
			// so ResizeSelf() will acquire the pre-scaled dimensions, which will be
			// that of the previously scaled dimensions.  To fix this, we just re-assign
			// the OriginalRect to the current click area.
			OriginalRect = rect;
			
			if (!m_bDMXEnabled)
				return;

			// WORKAROUND Description:
			// This routine needs to calculate the HTML scaling factor based on the new RELATIVE height - not the
			// current dimensions because it might not be setup yet.
			ResourceManager.theResourceManager.ResizeEngine.CalcHTMLScalingFactorY(ItemRect.Height);
			D3DApp.theApp.CurrentState.OnScaleEvent(0);
		}

		public override void Shrink( System.Drawing.Rectangle rect )
		{
			if (IsLoadingPages())
				return;
			
			m_bFillHeight = false;

			// WORKAROUND Description:
			// Pre-SetOriginalScalesLayout(), Shrink() is called pre-ResizeRelative()
			// so ResizeSelf() will acquire the pre-scaled dimensions, which will be
			// that of the previously scaled dimensions.  To fix this, we just re-assign
			// the OriginalRect to the current (restored) rectangle area.
			OriginalRect = OriginalRect;

			if (!m_bDMXEnabled)
				return;

			// WORKAROUND Description:
			// This routine needs to calculate the HTML scaling factor based on the new RELATIVE height - not the
			// current dimensions because it might not be setup yet.
			ResourceManager.theResourceManager.ResizeEngine.CalcHTMLScalingFactorY(axWebBrowser1.Height);

			D3DApp.theApp.CurrentState.OnScaleEvent(0);
		}
	
		public object ExecuteScriptFunction(string strFunction, Object[] args)
		{
			object retValue = null;
			IHTMLDocument2 document = null;
			IHTMLWindow2 htmlWindow = null;
			
			try
			{
				if (axWebBrowser1 == null)
				{
					return retValue;
				}

				document = (IHTMLDocument2) axWebBrowser1.Document;
				htmlWindow = document.parentWindow;
				// This late-binds a global script function on the page's window. It returns null
				// with no browser, on any failure, or when the function itself returns nothing, so
				// callers cannot tell those cases apart.
				retValue =  htmlWindow.GetType().InvokeMember(strFunction, System.Reflection.BindingFlags.Default | 
					System.Reflection.BindingFlags.InvokeMethod, null, htmlWindow, args);
				if ( retValue != null )
				{
					Console.WriteLine(retValue);
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
			}
			
			if (document != null)
			{
				System.Runtime.InteropServices.Marshal.ReleaseComObject(document);
			}
			if (htmlWindow != null)
			{
				System.Runtime.InteropServices.Marshal.ReleaseComObject(htmlWindow);
			}
			
			return retValue;
		}
		#endregion
		#region IDisplayPane
		public override void OnPlay(object sender, System.EventArgs e)
		{
			// Transport buttons pass bFromKey as true, so the media-key switch in HandleChar also
			// applies to them.
			HandleChar( (uint)CommonUIManaged.Engine.ResourceManager.ButtonChar.DMX_PLAY, true);			
		}
		public override void OnStop(object sender, System.EventArgs e)
		{
			HandleChar( (uint)CommonUIManaged.Engine.ResourceManager.ButtonChar.DMX_STOP, true);			
		}
		public override void OnPause(object sender, System.EventArgs e)
		{
			HandleChar( (uint)CommonUIManaged.Engine.ResourceManager.ButtonChar.DMX_PAUSE, true);			
		}
		public override void OnSkip(object sender, System.EventArgs e)
		{
			HandleChar( (uint)CommonUIManaged.Engine.ResourceManager.ButtonChar.DMX_SKIP, true);			
		}

		public override void OnRestart(object sender, System.EventArgs e)
		{
			HandleChar( (uint)CommonUIManaged.Engine.ResourceManager.ButtonChar.DMX_RESTART, true);			
		}

		public override void OnVolumeUp(object send, System.EventArgs e)
		{
			HandleChar((uint)CommonUIManaged.Engine.ResourceManager.ButtonChar.DMX_VOLUMEUP, false);
		}

		public override void OnVolumeDown(object send, System.EventArgs e)
		{
			HandleChar((uint)CommonUIManaged.Engine.ResourceManager.ButtonChar.DMX_VOLUMEDOWN, false);
		}
		
		public override void OnVolumeMute(object send, System.EventArgs e)
		{
			HandleChar((uint)CommonUIManaged.Engine.ResourceManager.ButtonChar.DMX_MUTE, false);
		}
		
		public override void OnChannelUp(object send, System.EventArgs e)
		{
			HandleChar((uint)CommonUIManaged.Engine.ResourceManager.ButtonChar.DMX_CHANNELUP, false);
		}

		public override void OnChannelDown(object send, System.EventArgs e)
		{
			HandleChar((uint)CommonUIManaged.Engine.ResourceManager.ButtonChar.DMX_CHANNELDOWN, false);
		}
		#endregion

		#region IDocHostUIHandler
		void MsHtmHstInterop.IDocHostUIHandler.EnableModeless(int fEnable)
		{
		}
		void MsHtmHstInterop.IDocHostUIHandler.FilterDataObject(MsHtmHstInterop.IDataObject pDO, out MsHtmHstInterop.IDataObject ppDORet)
		{
			ppDORet = null;
		}
		void MsHtmHstInterop.IDocHostUIHandler.GetDropTarget(MsHtmHstInterop.IDropTarget pDropTarget, out MsHtmHstInterop.IDropTarget ppDropTarget)
		{
			ppDropTarget = null;
		}
		void MsHtmHstInterop.IDocHostUIHandler.GetExternal(out object ppDispatch)
		{
			ppDispatch = new JavaCom(this, D3DApp.theApp.CurrentState);
		}
	
		protected bool m_bHideScrollbar = false;
		void MsHtmHstInterop.IDocHostUIHandler.GetHostInfo(ref MsHtmHstInterop._DOCHOSTUIINFO pInfo)
		{
			if (m_bHideScrollbar)
			{
				// The flag is added to the ones the browser supplied, not put in place of them.
				pInfo.dwFlags |= 8;	// DOCHOSTUIFLAG_SCROLL_NO
			}
		}
		void MsHtmHstInterop.IDocHostUIHandler.GetOptionKeyPath(out string pchKey, uint dw)
		{
			pchKey = null;
		}
		void MsHtmHstInterop.IDocHostUIHandler.HideUI()
		{
		}
		void MsHtmHstInterop.IDocHostUIHandler.OnDocWindowActivate(int fActivate)
		{
		}
		void MsHtmHstInterop.IDocHostUIHandler.OnFrameWindowActivate(int fActivate)
		{
		}
		void MsHtmHstInterop.IDocHostUIHandler.ResizeBorder(ref MsHtmHstInterop.tagRECT prcBorder, MsHtmHstInterop.IOleInPlaceUIWindow pUIWindow, int fRameWindow)
		{
		}

		void MsHtmHstInterop.IDocHostUIHandler.ShowContextMenu(uint dwID, ref MsHtmHstInterop.tagPOINT ppt, object pcmdtReserved, object pdispReserved)
		{
			// S_OK, passed back through the exception's error code, tells the browser the host has
			// dealt with the context menu request.
			throw new COMException("BrowserPane: Pass the Context Menu on to the HTML", S_OK);
		}
		void MsHtmHstInterop.IDocHostUIHandler.ShowUI(uint dwID, MsHtmHstInterop.IOleInPlaceActiveObject pActiveObject, MsHtmHstInterop.IOleCommandTarget pCommandTarget, MsHtmHstInterop.IOleInPlaceFrame pFrame, MsHtmHstInterop.IOleInPlaceUIWindow pDoc)
		{
		}

		void MsHtmHstInterop.IDocHostUIHandler.TranslateAccelerator(ref MsHtmHstInterop.tagMSG lpmsg, ref Guid pguidCmdGroup, uint nCmdID)
		{
			// If the anything message in a message box, just feed them to D3DApp
			if (D3DApp.theApp.View.MessageBoxPane.Visible)
			{
				// Activate the D3D window, This is to make sure all the messages to DMP itself is sent to DMP
				// instead of outlook express or other applications associated with the hyrper text on &manage
				D3DApp.theApp.Activate();
				// While the message box pane is visible, every accelerator message is sent on to
				// the application window, not only keystrokes.
				SendMessage(D3DApp.theApp.Handle, (int)lpmsg.message, (int)lpmsg.wParam, (int)lpmsg.lParam);
				// The interface method is declared void, so its HRESULT reaches the browser
				// through the exception's error code. S_OK tells the browser the host has handled
				// the message.
				throw new COMException("passing to host", S_OK);
			}

			// If the web browser if invisible a.k.a behind the transparent pane, feed keyboard messages to DMP.
			if (axWebBrowser1.Visible == false)
			{
				if (lpmsg.message == (uint)UIMessages.WM_KEYDOWN || lpmsg.message == (uint)UIMessages.WM_KEYUP)
				{
					SendMessage(D3DApp.theApp.Handle, (int)lpmsg.message, (int)lpmsg.wParam, (int)lpmsg.lParam);
					// A normal return also reports S_OK, so key messages sent on while the browser
					// is hidden are never processed by the page.
					return;
				}
			}

            bool bAdvanceNavigation = false;

			// Only handle keyboard messages, send mouse messages back to host.		
			if (lpmsg.message == (uint)UIMessages.WM_KEYDOWN)
			{
				uint wParam = lpmsg.wParam;
				
				// if it is currently on a input text field, allow the text input,
				// don't forward the input to DMF / AP.
				bool bIsOnInput = false;
				// The page's own IsOnInput script is asked only when DMX is enabled. A null
				// result, which is also what a missing function or a script error gives, leaves
				// the DOM check below to decide.
				if (m_bDMXEnabled)
				{
					string sfunc = "IsOnInput";
					object ret = ExecuteScriptFunction(sfunc, null);
					if (ret != null)
						bIsOnInput = (bool)ret;
				}
				
				if (!bIsOnInput)
				{
					// Another check for input on the active element. 
					IHTMLDocument2 document = (IHTMLDocument2)axWebBrowser1.Document;
					if (document != null)
					{
						string activeElementTagName = "";
						try
						{
							activeElementTagName = document.activeElement.tagName.ToLower();
						}
						catch
						{
						}

						if (activeElementTagName == "input")
						{
							IHTMLInputElement input = (IHTMLInputElement)document.activeElement;
							if (input != null)
							{
								string inputTypeStr = input.type.ToLower();
								// Only text and file inputs and textareas keep their keystrokes.
								// Other input types, such as buttons or checkboxes, still pass
								// keys on to HandleChar.
								bIsOnInput = (inputTypeStr == "text" || inputTypeStr == "file");
							}
						}
						else if (activeElementTagName == "textarea")
						{
							bIsOnInput = true;
						}
					}
				}
				
				if (!bIsOnInput)
				{
					// 'back'/'space' button on non browse pane does not active the previous asset.
					if (D3DApp.theApp.View.CurrentPane != (Pane)this)
					{
						// On a pane other than the current one, Back and Space go to the toolbar
						// back button and are reported as handled. They never reach HandleChar.
						if (lpmsg.wParam == (uint)RemoteControl.IRemoteReceiver.RemoteButton.Back ||
							lpmsg.wParam == (uint)RemoteControl.IRemoteReceiver.RemoteButton.Space)
						{
							D3DApp.theApp.View.FireTransPaneButtonEvents("toolbar.back");
							throw new COMException("passing to host", S_OK);
						}
					}
					
					bAdvanceNavigation = HandleChar(lpmsg.wParam, true);
				}
			}
            if (!bAdvanceNavigation)
            {
                // UnhandledChar gets every message HandleChar did not take, including non-key
                // messages. Subclasses override it to claim more input.
                bAdvanceNavigation = UnhandledChar(ref lpmsg);
            }

			if (!bAdvanceNavigation)
			{
				// S_FALSE lets the browser process the message itself. This is the path for
				// WM_KEYUP, for mouse messages and for any key that neither HandleChar nor
				// UnhandledChar accepted.
				throw new COMException( "Not handled so return false",S_FALSE);
			}			
			throw new COMException("We handled it so return true", S_OK);				
		}

		void MsHtmHstInterop.IDocHostUIHandler.TranslateUrl(uint dwTranslate, ref short pchURLIn, IntPtr ppchURLOut)
		{
			// This counts each URL translation. The URL itself is left as the browser passed it.
			m_pageCount++;
		}
		void MsHtmHstInterop.IDocHostUIHandler.UpdateUI()
		{
		}
		#endregion

		/// <summary>
		/// Take ownership of the current state and activate the browser UI when the pane is activated.
		/// </summary>
		public override void OnActivate()
		{
			D3DApp.theApp.CurrentState.OwnerPane = this;
			base.OnActivate();
			if (axWebBrowser1 != null)
			{
				try
				{
					IHTMLDocument2 document = (IHTMLDocument2)axWebBrowser1.Document;
					if (document != null)
					{
						axWebBrowser1.DoVerb(-4);	// OLEIVERB_UIACTIVATE
					}
				}
				catch (Exception)
				{
				}
			}
		}

		#region message handler functions
		/// <summary>
		/// UnhandledChar, every browser pane need implete this function
		/// </summary>
		public virtual bool UnhandledChar(ref MsHtmHstInterop.tagMSG lpMsg)
		{
			return false;
		}

		/// <summary>
		/// Handles key presses meant for the embedded browser.
		/// </summary>
		/// <param name="keyPressed">key that was pressed</param>
		/// <returns>true if handled</returns>
		public virtual bool HandleChar(uint keyPressed)
		{
			return HandleChar(keyPressed, false);
		}

		/// <summary>
		/// Handles key presses meant for the embedded browser. Gets called out of the TranslateAccelerator which is
		/// only called for a few of the DXUtil msg handlers.
		/// </summary>
		/// <param name="keyPressed">key that was pressed</param>
		/// <returns>true if handled</returns>
		public virtual bool HandleChar(uint keyPressed, bool bFromKey)
		{
			// keyPressed is cast to char and later to Keys, so one code serves both the
			// remote-event path and virtual-key comparisons such as Keys.VolumeUp.
			KeyPressEventArgs e  = new KeyPressEventArgs((char)keyPressed);
			bool bHandled = false;
						
			if (m_bDMXEnabled)
			{
				// The current state gets first refusal. Only keys it does not handle fall through
				// to back navigation and the media keys.
				bHandled = D3DApp.theApp.CurrentState.OnRemoteEvent(e.KeyChar);
				
				if (!bHandled)
				{
					if (keyPressed == (uint)CommonUIManaged.Engine.ResourceManager.ButtonChar.DMX_BACK || 
						keyPressed == (uint)CommonUIManaged.Engine.ResourceManager.ButtonChar.DMX_SPACE)
					{
						// When AP does not handle this, navigates to previous pages, but don't interrupt the page.
						GoBackBrowser();
						bHandled = true;
					}

					if (!bHandled)
					{
						if (bFromKey)
						{
							// The media keys are acted on only when bFromKey is true. The volume
							// and channel handlers below pass false, so their codes go only to
							// OnRemoteEvent.
							switch ((Keys)e.KeyChar)
							{							
								case Keys.VolumeUp:
									D3DApp.theApp.CurrentState.DMXAudioMixer.VolumeUp();
									bHandled = true;
									break;
								case Keys.VolumeDown:
									D3DApp.theApp.CurrentState.DMXAudioMixer.VolumeDown();
									bHandled = true;
									break;
								case Keys.VolumeMute:
									D3DApp.theApp.CurrentState.DMXAudioMixer.Mute = 
										!D3DApp.theApp.CurrentState.DMXAudioMixer.Mute;
									bHandled = true;
									break;
							}

							if (D3DApp.theApp.CurrentState.DMXExperience.Type == (int)DMXExperience.PlayType.Video)
							{
								switch((Keys)e.KeyChar)
								{
									case Keys.Pause:
										D3DApp.theApp.CurrentState.DMXExperience.PlayRate = (int)DMXExperience.PlaySpeed.Normal;
										bHandled = true;
										break;
									case Keys.MediaStop:
										D3DApp.theApp.CurrentState.DMXExperience.PlayRate = (int)DMXExperience.PlaySpeed.Stop;
										bHandled = true;
										break;
									case Keys.MediaNextTrack:
										D3DApp.theApp.player.NextChapter();
										bHandled = true;
										break;
									case Keys.MediaPreviousTrack:
										D3DApp.theApp.player.PreviousChapter();
										bHandled = true;
										break;
									default:
										if ((int)e.KeyChar == 250)
										{
											D3DApp.theApp.CurrentState.DMXExperience.PlayRate = (int)DMXExperience.PlaySpeed.FastForward;
											bHandled = true;
										}
										break;
								}
							}																						
						}
					}
				}
			}
			else
			{
				if (keyPressed == (uint)CommonUIManaged.Engine.ResourceManager.ButtonChar.DMX_BACK || 
					keyPressed == (uint)CommonUIManaged.Engine.ResourceManager.ButtonChar.DMX_SPACE)
				{
					// m_bBackNavigation is true only for the length of this GoBackBrowser call.
					m_bBackNavigation = true;
					GoBackBrowser();
					m_bBackNavigation = false;
					bHandled = true;
				}
			}			
			
			return bHandled;
		}

		public virtual void GoBackBrowser()
		{
			// mbEnableBack follows CSC_NAVIGATEBACK from CommandStateChange. With no browser
			// history, back leaves the browser for the previous pane.
			if (!mbEnableBack)
			{
				D3DApp.theApp.ShowPreviousPane();
				return;
			}
			
			try
			{
				if ((D3DApp.theApp.View.CurrentPane is PlaybackPane) &&  
					(D3DApp.theApp.View.CurrentPane is IDMXFollowMe))
				{
					D3DApp.theApp.View.FireTransPaneButtonEvents("toolbar.back");
					SetWindowRegion() ;
				}
				else					
				{
					// This must be set before GoBack so the DocumentComplete that follows does not
					// push a new back action.
					m_bGoBackPressed = true;
					axWebBrowser1.GoBack();
				}
			}
			catch (Exception)
			{
			}
		}
		#endregion

		#region event handler methods
		// Reapplies the Layout options when the window manually changes size
		private void OnAppSizeChangeEnd(object sender, EventArgs e)
		{
			ResizeEngine resize = ResourceManager.theResourceManager.ResizeEngine;
			ResizeRelative(resize);
		}

		protected virtual void OnTranslateTAB()
		{
			if (axWebBrowser1 != null && !axWebBrowser1.IsDisposed)
            {
                SendKeys.Send("{TAB}");
            }
		}
		protected virtual void axWebBrowser1_NewWindow2(object sender,
			AxSHDocVw.DWebBrowserEvents2_NewWindow2Event e) 
		{
			AxWebBrowser wb = sender as AxWebBrowser;
			if (wb.Equals(axWebBrowser1) == false || IsReady() == false || m_bNewWindowEnabled == false)
			{
				e.cancel = true;
				return;
			}
			// let parser do the job, if there is any. 
			if (m_iaImpl.Parser != null)
			{
				m_iaImpl.Parser.NewWindow2(ref e.ppDisp, ref e.cancel);
			}
		}

		private void OnDownloadBegin(object sender, EventArgs e)
		{
			if (m_iaImpl.Parser != null)
			{
				m_iaImpl.Parser.DownloadBegin();
			}
		}

		private void OnDownloadComplete(object sender, EventArgs e)
		{
			if (m_iaImpl.Parser != null)
			{
				m_iaImpl.Parser.DownloadComplete();
			}
			// SetSel to false at refresh, now set to true back.
			if (m_bRefreshOK == false)
			{
				// This is the single resize deferred by OnRefresh, done once the refreshed
				// download finishes.
				m_bRefreshOK = true;
				ResizeRelative(ResourceManager.theResourceManager.ResizeEngine);
			}
		}

		private void OnNavigateComplete2(object sender, AxSHDocVw.DWebBrowserEvents2_NavigateComplete2Event e)
		{
			if (m_iaImpl.Parser != null)
			{
				m_iaImpl.Parser.NavigateComplete2(e.pDisp, e.uRL as string);
			}
		}
		
		protected virtual void WebBrowser_BeforeNavigate(object sender,
            AxSHDocVw.DWebBrowserEvents2_BeforeNavigate2Event e)
		{
			// Set to false before Navigating to another page
			m_bInterrupted = false;

			if (D3DApp.theApp.CurrentState != null)
			{
				D3DApp.theApp.CurrentState.ResetCustomViewport();
			}

			if (Children.Contains("loadingPage"))
			{
				UIObject loadingPage = Children["loadingPage"] as UIObject;
				if (loadingPage != null)
					loadingPage.Visible = true;
			}

			if (m_iaImpl.Parser != null)
			{
				m_iaImpl.Parser.BeforeNavigate((string)e.uRL, (int)e.flags, (string)e.targetFrameName, ref e.cancel);
			}
		}

		
		protected virtual void WebBrowser_NaviageError(object sender,
			AxSHDocVw.DWebBrowserEvents2_NavigateErrorEvent e)
		{
            // A navigation reporting status 200 is not treated as an error.
            if (e.statusCode.ToString().Equals("200")) { return; }
			UIObject loadingPage;
			if (Children.Contains("loadingPage"))
			{
				loadingPage = Children["loadingPage"] as UIObject;
				if(loadingPage != null)
					loadingPage.Visible = false;
			}

			string errorStr = ResourceManager.theResourceManager.GetString(Assembly, 
				"error.webpage.noexist");
			// The disable/enable pair is needed so the back/forward buttons respond to clicks
			// again after the error.
			Enabled = false;
			//SetSel to true again, otherwise, back/forward push button will not response to click event.
			Enabled = true;
			SetWindowRegion();
			
			// The failed page is left through GoBackBrowser before the modal message box appears.
			// With no back history that shows the previous pane.
			GoBackBrowser();
			e.cancel = true;
			MessageBox.Show(errorStr, null, MessageBox.DMXMessageBoxButtons.OK, 0);
		}
        
		protected virtual void WebBrowser_DocumentComplete(object sender,
            AxSHDocVw.DWebBrowserEvents2_DocumentCompleteEvent e)
		{
			try
			{
				AxWebBrowser wb = sender as AxWebBrowser;
				IHTMLDocument2 doc = (IHTMLDocument2)wb.Document;

				// if it's null, the document has been closed by a Close call.
				// if we try to do stuff at this point, IE will die.
				if (doc == null)
				{
					return;
				}

				doc.body.style.border = "none";

				if (m_bHideScrollbar)
				{
					IHTMLBodyElement body = doc.body as IHTMLBodyElement;
					if (body != null)
						body.scroll = "no";
				}

				m_bDMXEnabled = D3DApp.theApp.CurrentState.IsDMXEnabled();

				// After OnStop, the next completed document is refreshed instead of initialised.
				// The early return skips Initialize, SetUIHandler, the back stack and window
				// hooking, while the finally still resets the cursor and loading page.
				if( m_bInterrupted == true)
				{
					//Interrupt the Internet Explorer!!!
					OnRefresh();
					return;
				}
				if (m_bDMXEnabled)
				{
					string sfunc = "Initialize";
					ExecuteScriptFunction(sfunc, null);
				}

				m_bLoaded = true;
				//HTML Page count should not include external links.
				if (!doc.url.StartsWith("http"))
				{
					// m_pageCount starts at -1 and is also raised on every TranslateUrl call.
					m_pageCount++;
				}

				ResizeRelative(ResourceManager.theResourceManager.ResizeEngine);
				MsHtmHstInterop.ICustomDoc customDoc = (MsHtmHstInterop.ICustomDoc) (wb.Document);
				// The UI handler is set on each completed document, so TranslateAccelerator,
				// GetExternal and GetHostInfo apply to whatever page is loaded.
				customDoc.SetUIHandler((MsHtmHstInterop.IDocHostUIHandler)this);

				// Make sure the browser window is fully redrawn
				Redraw = true;
				
				// When we are done navigating give the browser focus
				IHTMLDocument4 doc4 = (IHTMLDocument4)wb.Document;
				doc4.focus();
				
				// Add to the back action stack if the user didn't select go back
				if (m_bGoBackPressed == false)
				{
					// A back action is pushed for every completed document except one reached
					// through GoBackBrowser. GoBackBrowser sets m_bGoBackPressed just before
					// GoBack, and it is cleared in both branches here.
					BackManager.theBackManager.Add(new BrowserPaneBackAction(this));
					m_bGoBackPressed = false;
				}
				else
				{
					m_bGoBackPressed = false;
				}

				// Hook the IE windows for event
				EnumChildWindows((int)(wb.Handle), new IECallBack(EnumWindowCallBack), 0);

				//Need to do this in order to release RCW's. 
				Marshal.ReleaseComObject (doc);
				Marshal.ReleaseComObject (customDoc);
				Marshal.ReleaseComObject (doc4);

				// If a parser exist, do webpage parsing.
				if (m_iaImpl.Parser != null)
				{
					m_iaImpl.Parser.DocumentComplete(e.pDisp, (string)e.uRL);
				}
			}
			finally
			{
				// The finally runs even on the early returns above, so the cursor and loading page
				// are always reset.
				D3DApp.theApp.Cursor = Cursors.Default;
				if (Children.Contains("loadingPage"))
				{
					UIObject loadingPage = Children["loadingPage"] as UIObject;
					if (loadingPage != null)
						loadingPage.Visible = false;
				}
			}									
		}

		protected virtual void DeferredNavigation(string url)
		{
			BrowseTo(url);
			// Removing works with a new delegate instance because delegate equality compares
			// target and method. The same holds for the removals in Destroy.
			D3DApp.theApp.DeferNavigate -= new D3DApp.DeferNavigationHanlder(DeferredNavigation);
		}

		protected virtual void OnGoForward()
		{	
			if (axWebBrowser1 != null && axWebBrowser1.Visible == true)
			{
				m_bInterrupted = false;
				axWebBrowser1.GoForward();
			}
		}
		
		protected virtual void OnRefresh()
		{
			if (axWebBrowser1 != null && axWebBrowser1.Visible == true)
			{
				// Set to false before Refreshing
				m_bInterrupted = false;

				// If a page is downloading, don't refresh & return back to previous page - very strange color.
				if (axWebBrowser1.ReadyState == SHDocVw.tagREADYSTATE.READYSTATE_LOADING)
					return;
				
				// Refresh the current location, or browse to the initial path when there is none.
				if (axWebBrowser1.LocationURL != "")
				{
					// This is skipped entirely while a page is loading. Otherwise m_bRefreshOK is
					// cleared even when neither branch navigates, and it stays false until the
					// next DownloadComplete.
					object HTTP_NO_WRITE_CACHE = 0x3;
					axWebBrowser1.Refresh2(ref HTTP_NO_WRITE_CACHE);
				}
				else if (axWebBrowser1.LocationURL == "" && m_browsePath != "")
				{
					BrowseTo(m_browsePath);
				}

				// Make sure resizing doesn't happen
				m_bRefreshOK = false;
			}
		}
		
		protected virtual void OnStop()
		{
			if (axWebBrowser1 != null && axWebBrowser1.Visible == true)
			{
				// Set to true because we are explicity tell the browser to interrupt the current navigating
				axWebBrowser1.Stop();
				// The flag is read by the next WebBrowser_DocumentComplete. BeforeNavigate,
				// OnGoForward and OnRefresh clear it.
				m_bInterrupted = true;
			}
		}				
		#endregion event handler methods
		#region appearance and behavior methods

		private void axWebBrowser1_CommandStateChange(object sender, AxSHDocVw.DWebBrowserEvents2_CommandStateChangeEvent e)
		{			
			// I wish CommandStateChangeConstants were defined in SHDocVw and in the type library
			switch (e.command)
			{
				case 2:	// CSC_NAVIGATEBACK
					// Only the back state is kept locally; forward and other commands go only to
					// the View.
					mbEnableBack = e.enable;
					break;
			}
			
			// Allow the View to set the back/foward state of the UIObject
			D3DApp.theApp.View.SetNavigatingState(e.command, e.enable);
		}
		#endregion appearance and behavior methods

		#region Export to DMM Specific Methods to be called externally
		/// <summary>
		/// Clean up the file cache for less foot print. ONLY HAPPEN WHEN THE APP IS EXITING. 
		/// </summary>
		public virtual void CleanUp()
		{
		}
		public virtual void InitPCFVideo()
		{
			return ;
		}
		public virtual void InitPlayer()
		{
			return;
		}
		#endregion Export to DMM Specific Methods to be called externally

		#region new window and thumbnail handling


		#region thumbnail creating and updating
		// Close thumbnail pages opened under browsepane.
		public virtual void CloseThumbnailPages()
		{
			if (ClearImageList != null)
			{
				ClearImageList();
			}
			m_slUrlList.Clear();
			m_ListSize = Size.Empty;
			m_bListExisted = false;
			ResizeRelative(CommonUIManaged.Engine.ResourceManager.theResourceManager.ResizeEngine);
		} 


		/// <summary>
		/// Launch a specified exe on exit of DMF.  Show an error instead if execution of the exe is disabled on this machine.
		/// </summary>
		public virtual void LaunchOnExit(string exeFilePath)
		{
			if (CommonUIManaged.Utility.ExeDetector.IsExecutionDisabled(exeFilePath))
			{
				string title = D3DApp.theApp.Name;
				string msg = ResourceManager.theResourceManager.GetString(0, "error.exe.disabled.in64bitmachine");
				MessageBox.Show(msg, title, MessageBox.DMXMessageBoxButtons.OK, 0);
				return;
			}

			D3DApp.theApp.LaunchOnExitExe = exeFilePath;
			// The message is posted, so this returns before the application starts closing.
			PostMessage(D3DApp.theApp.Handle, (int)CommonUIManaged.D3D.Window.WindowMessages.WM_CLOSEANDDOTHINGS, 0, 0);
		}
		public delegate int UpdateImageListEvent(IntPtr hBmp, string strUrl);
		public event UpdateImageListEvent UpdateImageList;
		public delegate System.Drawing.Size PositionImageListEvent(System.Drawing.Rectangle r);
		public event PositionImageListEvent PositionImageList;
		public delegate void ClearImageListEvent();
		public event ClearImageListEvent ClearImageList;

		protected bool m_bListExisted;
		protected bool m_bNewWindowEnabled;


		protected bool m_bNewWindowCreated;
		/// <summary>
		/// Take a snapshot at the backgroud browser.
		/// </summary>
		/// <param name="webbrowser"></param>
		protected void GenerateThumbnail(AxWebBrowser webbrowser)
		{
			if (m_bNewWindowCreated == false)
			{
				return;
			}
			// The flag is cleared before any work, so one new window gives at most one thumbnail
			// attempt, even when rendering fails.
			m_bNewWindowCreated = false;
			Rectangle r = GetRect(0);
			IntPtr ipbmp = IntPtr.Zero;
			if (webbrowser != null)
			{
				//this catches of com exception where it doesn't implement IViewObject2
				System.Drawing.Graphics graph = webbrowser.CreateGraphics();

				//The created bitmap are both clientrectangle, so need manually fix the size here.
				try
				{
					ipbmp = CommonUIManaged.Utility.GDIUtil.GenerateThumbnail(graph, webbrowser.Width, 
						webbrowser.Height, r.Width, r.Height);
				}
				catch(System.Exception e)
				{					
					System.Diagnostics.Trace.WriteLine("Generating thumbnail for HTML Page: " + e.Message);
				}

				graph.Dispose();
				graph = null;

				if (UpdateImageList != null && IntPtr.Zero != ipbmp)
				{
					// The list count comes from the handler and later sizes the column in
					// ResizeImageList.
					m_nCurImageCnt = UpdateImageList(ipbmp, webbrowser.LocationURL);
					m_bListExisted = true;
				}
			}
			else
			{
				if (webbrowser == null)
				{
					return;
				}
				IHTMLDocument2 doc = (IHTMLDocument2)webbrowser.Document;
				if (doc == null)
				{
					return;
				}
				IHTMLElement bodyCollection = doc.body;
				if (bodyCollection != null)
				{
					CommonUIManaged.Utility.GDIUtil.IHTMLElementRender render = (CommonUIManaged.Utility.GDIUtil.IHTMLElementRender)bodyCollection;
					if (render != null)
					{
						try
						{
							ipbmp = CommonUIManaged.Utility.GDIUtil.GenerateThumbnail(render, webbrowser.Width, 
								webbrowser.Height, r.Width, r.Height);
						}
						catch(System.Exception e)
						{					
							System.Diagnostics.Trace.WriteLine("Generating thumbnail for HTML Page: " + e.Message);
						}

						if (UpdateImageList != null && IntPtr.Zero != ipbmp)
						{
							m_nCurImageCnt = UpdateImageList(ipbmp, webbrowser.LocationURL);
							m_bListExisted = true;
						}
						Marshal.ReleaseComObject(render);
						render = null;
					}

					Marshal.ReleaseComObject(bodyCollection);
					bodyCollection = null;
				}
				Marshal.ReleaseComObject(doc);
				doc = null;
			}
			webbrowser = null;
		}

		/// <summary>
		/// Swap the background browser with a thumbnail/live browser
		/// </summary>
		/// <param name="strUrl"></param>
		public virtual void SwapPageView(string strUrl)
		{
		}
		protected AxWebBrowser CreateNewWebBrowser()
		{
			AxWebBrowser retVal = new AxWebBrowser();
			retVal.BeginInit();

			SetSize(retVal);
			retVal.Enabled = true;
			retVal.TabIndex = 0;
			retVal.EndInit();

			// Parenting to the application window happens after EndInit. The event handlers wired
			// below are never unwired and go with the control when it is disposed.
			retVal.Parent = D3DApp.theApp;
			retVal.BeforeNavigate2 += new AxSHDocVw.DWebBrowserEvents2_BeforeNavigate2EventHandler(WebBrowser_BeforeNavigate);
			retVal.NavigateError += new AxSHDocVw.DWebBrowserEvents2_NavigateErrorEventHandler(WebBrowser_NaviageError);
			retVal.NewWindow2 +=new AxSHDocVw.DWebBrowserEvents2_NewWindow2EventHandler(axWebBrowser1_NewWindow2);
			retVal.DocumentComplete += new AxSHDocVw.DWebBrowserEvents2_DocumentCompleteEventHandler(WebBrowser_DocumentComplete);
			retVal.DownloadBegin += new EventHandler(OnDownloadBegin);
			retVal.DownloadComplete += new EventHandler(OnDownloadComplete);
			retVal.NavigateComplete2 += new AxSHDocVw.DWebBrowserEvents2_NavigateComplete2EventHandler(OnNavigateComplete2);

			return retVal;
		}
		protected virtual void SetSize(AxWebBrowser browser)
		{
			if (browser != null)
			{
				browser.Anchor = AnchorStyles.Right | AnchorStyles.Bottom | AnchorStyles.Top | AnchorStyles.Left;
				browser.Location = new Point(-D3DApp.theApp.ClientRectangle.Width, -D3DApp.theApp.ClientRectangle.Height);
				browser.Size = new Size(D3DApp.theApp.ClientRectangle.Width, D3DApp.theApp.ClientRectangle.Height);
			}
		}
		private System.Drawing.Rectangle GetRect(int idx)
		{
			//idx starts from 1
			Rectangle rectSnap = new Rectangle(
				D3DApp.theApp.ClientRectangle.Top + MAXTHUMBNAILNUMBER * D3DApp.theApp.ClientRectangle.Width / (MAXTHUMBNAILNUMBER + 1),
				D3DApp.theApp.ClientRectangle.Left + (idx - 1) * D3DApp.theApp.ClientRectangle.Height / (MAXTHUMBNAILNUMBER + 1),
				D3DApp.theApp.ClientRectangle.Width / (MAXTHUMBNAILNUMBER + 1),
				D3DApp.theApp.ClientRectangle.Height / (MAXTHUMBNAILNUMBER + 1));
			return rectSnap;
		}
		private System.Drawing.Rectangle GetListClientRect(int count)
		{
			Rectangle rectSnap = Rectangle.Empty;
			if (m_ListSize != Size.Empty && axWebBrowser1 != null)
			{
				rectSnap = new Rectangle(axWebBrowser1.Right - m_ListSize.Width, 0, m_ListSize.Width, m_ListSize.Height);
			}
			else
			{
				// Integer math multiplies before dividing. With a client area of 800x640 and count
				// 1, this gives (700,0,100,80).
				rectSnap = new Rectangle(
					MAXTHUMBNAILNUMBER * D3DApp.theApp.ClientRectangle.Width / (MAXTHUMBNAILNUMBER + 1),
					0,
					D3DApp.theApp.ClientRectangle.Width / (MAXTHUMBNAILNUMBER + 1),
					count * D3DApp.theApp.ClientRectangle.Height / (MAXTHUMBNAILNUMBER + 1));
			}
			return rectSnap;
		}
		private System.Drawing.Rectangle GetListRect(int count)
		{
			// This is the right eighth of the browser with one row per image. A browser at Left 0,
			// 800x640, with count 3 gives (700,Top,100,240).
			Rectangle rectSnap = new Rectangle(
				axWebBrowser1.Left + MAXTHUMBNAILNUMBER * axWebBrowser1.Width / (MAXTHUMBNAILNUMBER + 1),
				axWebBrowser1.Top,
				axWebBrowser1.Width / (MAXTHUMBNAILNUMBER + 1),
				count * axWebBrowser1.Height / (MAXTHUMBNAILNUMBER + 1));
			return rectSnap;
		}
		/// <summary>
		/// Re-position rect of image list 
		/// </summary>
		protected void ResizeImageList()
		{
			if (PositionImageList != null)
			{
				Rectangle rectSnap = GetListRect(m_nCurImageCnt);
				m_ListSize = PositionImageList(rectSnap);
			}
		}
		#endregion
		#region webbrowser script handling
		public delegate bool IECallBack(int hwnd, int lParam);   

		private bool EnumPropExProc(int hwnd, string strPropName, int hData, ref uint dwData)   
		{   
			dwData = RemoveProp((IntPtr)hwnd, strPropName);   
	
			return true;
		}
		/// <summary>
		/// Call back function when enum the windows that under IE.
		/// Call for each window under the IE.
		/// </summary>
		/// <param name="hwnd">Window handle</param>
		/// <param name="lParam">Parameters</param>
		/// <returns>Continue the enumeration if the return value is True.
		/// Otherwise, it stop the enumeration.
		/// </returns>
		private bool EnumWindowCallBack(int hwnd, int lParam)   
		{   
			try
			{
				IntPtr handle = (IntPtr)hwnd;
				//## Get the new window that need to DMP to sub-class.
				System.Text.StringBuilder sb = new System.Text.StringBuilder(256);
				GetClassName((int)handle, sb, sb.Capacity);
				if (sb.Length > 0 && IsWindowShouldBeHosted(sb.ToString()))
				{
					// Make sure the target class name is not over-subclassed.
					int i = GetProp(handle, "Web_Proc_Hosted");
					// The "Web_Proc_Hosted" property marks a window as already subclassed. A
					// window met again on a later DocumentComplete enumeration is therefore
					// wrapped only once, and its "Web_Proc" is never overwritten with this class's
					// own procedure.
					if (i == 0)
					{
						NewProc = new WPProc(WindowProc);   

						// The delegate goes into __procs so the list keeps it reachable; Windows
						// holds only a native pointer to it, and the garbage collector does not
						// see that pointer. Each subclassed window adds its new procedure and the
						// old procedure value, so the list only grows.
						__procs.Add(NewProc);

						//## Adding the new window process onto the browser's window process stack.

						OldProc = SetWindowLong((int)handle, -4, NewProc);   

						__procs.Add(OldProc);

						SetProp(handle, "Web_Proc", OldProc);  
						SetProp(handle, "Web_Proc_Hosted", 1);
					}
				}
				return true;
			}
			catch
			{
				return false;
			}
		}

		protected void HTMLMouseMove( IHTMLEventObj obj)
		{
			try
			{
				MouseEventArgs e = new MouseEventArgs(System.Windows.Forms.MouseButtons.None, 0, obj.clientX, obj.clientY, 0);
				D3DApp.theApp.View.OnFormsMouseMove(this, e);
			}
			catch
			{
			}
		}

		protected IntPtr HookProc(int code, int wParam, int lpmsg)
		{
			try
			{
				// The next hook runs first, and its result is returned unless one of the keys
				// below is consumed.
				uint retVal = Win32.CallNextHookEx((uint)D3DApp.theApp.hMessageHook, (uint)code, wParam, lpmsg); 

				if ( code == 0 )	// HC_ACTION
				{	
					MSG ws = (MSG)Marshal.PtrToStructure(new IntPtr(lpmsg), typeof(MSG));
					wParam = (int)ws.wParam;	// the key: the hook's own wParam tells PM_REMOVE from PM_NOREMOVE

					if ((ws.message == (uint)UIMessages.WM_KEYDOWN || 
						ws.message == (uint)UIMessages.WM_KEYUP ||
						ws.message == (uint)UIMessages.WM_SYSKEYDOWN || 
						ws.message == (uint)UIMessages.WM_SYSKEYUP ))
					{
						// The Control and Alt keys themselves are consumed and never reach
						// View.OnKey.
						if (wParam == (int)Keys.ControlKey ||
							wParam == (int)Keys.Menu)
							return new IntPtr(0);

						IHTMLDocument2 helpDoc = axWebBrowser1.Document as IHTMLDocument2;
						IHTMLElement activeElement = null;
						if (helpDoc != null)
							activeElement = helpDoc.activeElement as IHTMLElement;

						CommonUIManaged.UIObjects.Window.KeyState keyState = CommonUIManaged.UIObjects.Window.KeyState.None;

						// A nonzero GetAsyncKeyState also counts a press since the last query, not
						// only a key held down.
						if (Win32.GetAsyncKeyState((int)Keys.ControlKey)!=0)
							keyState |= CommonUIManaged.UIObjects.Window.KeyState.Control;

						if (Win32.GetAsyncKeyState((int)Keys.Alt)!=0)
							keyState |= CommonUIManaged.UIObjects.Window.KeyState.Alt;
				
						// Each branch needs exactly Control or exactly Alt. Control+Alt matches
						// neither and goes straight to View.OnKey.
						if ( keyState == CommonUIManaged.UIObjects.Window.KeyState.Control )
						{
							if (ws.message == (uint)UIMessages.WM_KEYDOWN && wParam == (int)Keys.C)
							{
								if (activeElement != null)
									Clipboard.SetDataObject(activeElement.innerText, true);
							}
							else if (ws.message == (uint)UIMessages.WM_KEYDOWN && wParam == (int)Keys.Home)
							{
								(activeElement as IHTMLScroller).scrollTop = 0;
							}
							else if (ws.message == (uint)UIMessages.WM_KEYDOWN && wParam == (int)Keys.End)
							{
								(activeElement as IHTMLScroller).scrollTop = (activeElement as IHTMLScroller).scrollHeight;
							}
						}
						else if ( keyState == CommonUIManaged.UIObjects.Window.KeyState.Alt )
						{
							if (ws.message == (uint)UIMessages.WM_SYSKEYDOWN && wParam == (int)Keys.Left)
							{
								axWebBrowser1.GoBack();
								return new IntPtr(0);
							}
							else if (ws.message == (uint)UIMessages.WM_SYSKEYDOWN && wParam == (int)Keys.Right)
							{
								axWebBrowser1.GoForward();
								return new IntPtr(0);
							}
						}

						// Alt+Left and Alt+Right return early and so never reach OnKey. Every
						// other key message does.
						D3DApp.theApp.View.OnKey(false, keyState, wParam, new IntPtr(0));
					
						return new IntPtr(retVal);
					}
				}
				return new IntPtr(retVal);
			}
			catch
			{
				return IntPtr.Zero;
			}
		}

		protected int WindowProc(int hwnd, uint uMsg, int wParam, int lParam)
		{
			try
			{

				// WM_TIMEOUT is consumed here and never reaches the browser's original procedure.
				if (uMsg == (uint)UIMessages.WM_TIMEOUT)
					return 0;

				// The original procedure is read back from this window's own "Web_Proc" property,
				// not from OldProc. The OldProc and NewProc fields are overwritten for every
				// window subclassed, so only the property holds the right value for each window.
				int retVal = CallWindowProc(GetProp((IntPtr)hwnd, "Web_Proc"), hwnd, uMsg, wParam, lParam);   

				return retVal;
			}
			catch
			{
				return 0;
			}
		}
		#endregion

		protected int mdwCookie = -1;
		public class IEEvents : SHDocVw.DWebBrowserEvents2
		{
			public delegate bool ScriptCloseEventHandle(bool bIsChildWindow);

			private ScriptCloseEventHandle m_oScriptCloseEvent;
			//the is the close button clicked or window.close called by ie?
			[DispId(263)]
				public void WindowClosing(bool IsChildWindow, ref bool Cancel)
			{
				// With no subscriber, Cancel is left as the browser passed it.
				if (m_oScriptCloseEvent != null)
					Cancel = m_oScriptCloseEvent(IsChildWindow);
			}

			public event ScriptCloseEventHandle ScriptCloseEvent
			{
				add{m_oScriptCloseEvent += value;}
				remove{m_oScriptCloseEvent -= value;}
			}

			public void PropertyChange(string szProperty){}
			
			public void UpdatePageStatus(object pDisp, ref object nPage, ref object fDone){}
			
			public void OnFullScreen(bool FullScreen){}

			public void OnStatusBar(bool StatusBar){}

			public void NewWindow2(ref object ppDisp, ref bool Cancel){}

			public void WindowSetResizable(bool Resizable){}

			public void PrivacyImpactedStateChange(bool bImpacted){}

			public void WindowSetLeft(int Left){}

			public void OnQuit(){}

			public void FileDownload(ref bool Cancel){}

			public void OnTheaterMode(bool TheaterMode){}

			public void BeforeNavigate2(object pDisp, ref object URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers, ref bool Cancel){}

			public void TitleChange(string Text){}

			public void WindowSetTop(int Top){}

			public void OnVisible(bool Visible){}

			public void DownloadBegin(){}
			
			public void DownloadComplete(){}
			
			public void NavigateError(object pDisp, ref object URL, ref object Frame, ref object StatusCode, ref bool Cancel){}

			public void OnMenuBar(bool MenuBar){}
			
			public void NavigateComplete2(object pDisp, ref object URL){}
			
			public void OnToolBar(bool ToolBar){}
			
			public void DocumentComplete(object pDisp, ref object URL){}
			
			public void PrintTemplateInstantiation(object pDisp){}
			
			public void SetSecureLockIcon(int SecureLockIcon){}
			
			public void ClientToHostWindow(ref int CX, ref int CY){}
			
			public void ProgressChange(int Progress, int ProgressMax) {}
			
			public void WindowSetWidth(int Width){}
			
			public void StatusTextChange(string Text){}
			
			public void WindowSetHeight(int Height){}
			
			public void PrintTemplateTeardown(object pDisp){}

			public void CommandStateChange(int Command, bool Enable){}
		}

		protected void Advise(AxWebBrowser browser)
		{
			try
			{
				UCOMIConnectionPointContainer cpContainer = (UCOMIConnectionPointContainer)browser.GetOcx();
				if (cpContainer == null)
					return;

				UCOMIConnectionPoint cp;
				Guid g = typeof(SHDocVw.DWebBrowserEvents2).GUID;
				cpContainer.FindConnectionPoint(ref g, out cp);
				if (cp == null)
					return;

				IEEvents handler = new IEEvents();
				int nCookie = -1;
				cp.Advise(handler, out nCookie);
				// Only the last cookie is kept, so UnAdvise disconnects only the most recent
				// Advise. The handler object is not stored in this class.
				mdwCookie = nCookie;
				handler.ScriptCloseEvent += new BrowserPane.IEEvents.ScriptCloseEventHandle(OnScriptClose);
			}
			catch(Exception ex)
			{
				System.Diagnostics.Trace.WriteLine(ex.Message);
			}
		}
		protected void UnAdvise(AxWebBrowser browser)
		{
			try
			{
				UCOMIConnectionPointContainer cpContainer = (UCOMIConnectionPointContainer)browser.GetOcx();
				if (cpContainer == null)
					return;

				UCOMIConnectionPoint cp;
				Guid g = typeof(SHDocVw.DWebBrowserEvents2).GUID;
				cpContainer.FindConnectionPoint(ref g, out cp);
				int nCookie = -1;

				nCookie = mdwCookie;

				if (cp == null)
					return;

				// The cookie stays -1 until Advise succeeds.
				cp.Unadvise(nCookie);
			}
			catch (Exception ex)
			{
				System.Diagnostics.Trace.WriteLine(ex.Message);
			}
		}		

		protected virtual bool OnScriptClose(bool bIsChildWindow)
		{
			return false;
		}

		#endregion
		
		#region Data Members
		private ArrayList __procs = new ArrayList(10);
		protected WPProc NewProc = null;
		protected int OldProc = 0;   
		protected WPProc NewProc2 = null;
		protected int OldProc2 = 0;   
		protected StringCollection m_slUrlList = new StringCollection();
		protected int m_nCurImageCnt = 0;
		protected Size m_ListSize = Size.Empty;
		#endregion

		protected class BrowserPaneBackAction : BackAction
		{
			private BrowserPane m_browserPane = null;
			public BrowserPaneBackAction(BrowserPane pane)
			{
				m_browserPane = pane;
			}
			public bool ExecuteBack()
			{
				// Back from the stack goes through HandleChar with bFromKey false, and it always
				// reports success.
				m_browserPane.HandleChar((uint)CommonUIManaged.Engine.ResourceManager.ButtonChar.DMX_BACK);
				return true;
			}
			public bool ExecuteBack(bool bForceShow)
			{
				return ExecuteBack();
			}
			public void Commit()
			{
			}
			public string ActionID()
			{
				return "BrowserPaneBackAction";
			}
		}
	}
}
