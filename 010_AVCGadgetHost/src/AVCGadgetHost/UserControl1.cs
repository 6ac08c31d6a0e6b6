/*
 * Hosts a WPF canvas inside a shaped WinForms form and exposes it to COM as a sidebar gadget
 * control. On load it walks the top-level windows of class SideBar_HTMLHostWindow, looking for a
 * child titled AVCGadgetWin. If it finds one, it starts another sidebar process, sends the custom
 * flash message to that window, shows a multi-instance alert and raises OnCloseGadget instead of
 * building any UI. Otherwise it reparents a MyForm into this control's parent and titles it
 * AVCGadgetWin so later instances can find it. It then hosts a Canvas1 in an ElementHost and
 * re-raises the canvas's events as COM events, while the settings methods pass straight through to
 * the canvas.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Reflection;
using AVCGadgetWPF;

namespace AVCGadgetHost
{
	/// <summary>
	/// COM clients reach this control only through IAVCGadgetHostIncoming and the
	/// IAVCGadgetHostEvents source interface, because no class interface is generated; the ProgId
	/// is the name script code uses to create it.
	/// </summary>
	[
		ComVisible(true),
		ClassInterface(ClassInterfaceType.None),
		Guid("6F552755-D503-461f-B4C4-BCBCD442C174"),
		ProgId("AVCGadgetHost.WPFPrograme"),
		ComSourceInterfaces(typeof(IAVCGadgetHostEvents))
	]
	public class UserControl1 : UserControl, IAVCGadgetHostIncoming
	{
		/// <summary>
		/// Custom window message id sent with SendMessage to an already running instance's
		/// AVCGadgetWin window when a second instance loads.
		/// </summary>
		private const int WM_AVCGADGET_FLASH = 2008;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Integration.ElementHost elementHost;
		private Canvas1 canvas1;
		/// <summary>
		/// Same object as canvas1, seen through its interface; it stays null until OnLoaded builds
		/// the UI, so every pass-through method below needs the load to have completed.
		/// </summary>
		private IAVCGadgetWpfIncoming m_iAvcGadgetWPF;
		/// <summary>
		/// Set by CreateAVCGadget and cleared by DestroyAVCGadget; nothing else in this class reads
		/// it.
		/// </summary>
		private bool m_bCreated;
		/// <summary>
		/// True only after OnLoaded has wired every canvas event; the duplicate-instance path never
		/// sets it.
		/// </summary>
		private bool m_bLoaded;
		private MyForm m_form;

		/// <summary>
		/// Stays true unless OnLoaded finds another running gadget window; CheckOneInstance reports
		/// it to the COM client.
		/// </summary>
		private bool m_bOneInstance = true;

		/// <summary>
		/// These two match the Win32 enumeration callback shape; returning false from one stops the
		/// enumeration early.
		/// </summary>
		public delegate bool EnumChildWinProc(IntPtr hwnd, ref uint lParam);
		public delegate bool EnumWinProc(IntPtr hwnd, ref uint lParam);
		/// <summary>
		/// The remaining delegates give the signatures of the events exported to COM through the
		/// source interface.
		/// </summary>
		public delegate void OnAvcButtonClickHandler();
		public delegate void OnAvcDeviceConnectHandler(string strDeviceID);
		public delegate void OnAvcDeviceDisconnectHandler(string strDeviceID);
		public delegate long OnAvcErrorHandler(long lErrCode);
		public delegate void OnAvcEventHandler(long nEvent, string strEvt, long ldata);
		public delegate void OnAvcFinishedHandler(long lMode);
		public delegate void OnAvcFlashHandler();
		public delegate void OnAvcModeChangedHandler(long nModeIDs);
		public delegate void OnAvcMouseEventHandler(double x, double y);
		public delegate void OnAvcProgressHandler(long lMode, long lPercent, long nTotal, long nCurrent, long lTimeLeftSecond);
		public delegate void OnAvcSettingEnabledChangedHandler(bool bSettingEnabled);
		public delegate void OnCloseGadgetHandler();
		public UserControl1()
		{
			InitializeComponent();

			// Enables user painting with double buffering and allows a transparent background
			// colour to be set on the control.
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.SupportsTransparentBackColor, true);
		}

		[DllImport("user32.dll")]
		public static extern int MoveWindow(IntPtr hwnd, int X, int Y, int nWidth, int nHeight, int bRepaints);
		[DllImport("user32.dll")]
		public static extern IntPtr GetParent(IntPtr hwnd);
		[DllImport("user32.dll")]
		public static extern IntPtr SetParent(IntPtr hwnd, IntPtr hParent);
		
		[DllImport("user32.dll", EntryPoint = "SendMessageA")]
		public static extern int SendMessage(IntPtr hwnd, int wMsg, uint wParam, uint lParam);
		[DllImport("user32.dll")]
		public static extern IntPtr FindWindowEx(IntPtr hParent, IntPtr hChildAfter, string strClass, string strWindow);
		[DllImport("user32.dll")]
		public static extern int GetWindowText(IntPtr hWnd, StringBuilder strText, int nMaxCount);
		[DllImport("user32.dll")]
		public static extern int GetClassName(IntPtr hWnd, StringBuilder strText, int nMaxCount);

		[DllImport("user32.dll")]
		public static extern bool EnumWindows(EnumWinProc lpEnumFunc, ref uint lParam);
		[DllImport("user32.dll")]
		public static extern bool EnumChildWindows(IntPtr hWndParent, EnumChildWinProc lpEnumFunc, ref uint lParam);

		/// <summary>
		/// Static, so one search result is shared by all instances; FindAVCGadget resets it before
		/// every search and DestroyAVCGadget clears it.
		/// </summary>
		static IntPtr hAVCGadgetWnd = IntPtr.Zero;
		/// <summary>
		/// EnumWindows callback: for each top-level window of class SideBar_HTMLHostWindow it
		/// enumerates the children, and it stops once a child search has stored a handle.
		/// </summary>
		public static bool EnumWinPro(IntPtr hWnd, ref uint lParam)
		{
			if(hAVCGadgetWnd != IntPtr.Zero)
			{
				return false;
			}
			StringBuilder strBuilderText = new StringBuilder(255);
			GetClassName(hWnd, strBuilderText, 255);
			string strText = strBuilderText.ToString();
			if(strText == "SideBar_HTMLHostWindow")
			{
				// The delegate is held in a local, which keeps it alive while the synchronous
				// EnumChildWindows call is using it.
				EnumChildWinProc shwc = EumWinChildPro;
				uint nValue = 0;
				EnumChildWindows(hWnd, shwc, ref nValue);
				if(hAVCGadgetWnd != IntPtr.Zero)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Child-window callback that matches on window text, not class, so it finds the form
		/// OnLoaded titled AVCGadgetWin; the first match is stored and ends the search.
		/// </summary>
		public static bool EumWinChildPro(IntPtr hWnd, ref uint lParam)
		{
			if(hAVCGadgetWnd != IntPtr.Zero)
			{
				return false;
			}
			StringBuilder strBuilderText = new StringBuilder(255);
			GetWindowText(hWnd, strBuilderText, 255);
			string strText = strBuilderText.ToString();
			if(strText == "AVCGadgetWin")
			{
				hAVCGadgetWnd = hWnd;
				return false;
			}
			return true;
		}

		/// <summary>
		/// Returns true when some sidebar host window already contains an AVCGadgetWin child,
		/// leaving its handle in hAVCGadgetWnd for the caller.
		/// </summary>
		private bool FindAVCGadget()
		{
			hAVCGadgetWnd = IntPtr.Zero;
			EnumWinProc swp = EnumWinPro;
			uint nValue = 0;
			EnumWindows(swp, ref nValue);
			if(hAVCGadgetWnd != IntPtr.Zero)
			{
				return true;
			}
			return false;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// UserControl1
			// 
			this.AllowDrop = true;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Name = "UserControl1";
			this.Size = new System.Drawing.Size(0, 0);
			this.Load += new System.EventHandler(this.OnLoaded);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMoveUC);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDownUC);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUpUC);
			this.MouseEnter += new System.EventHandler(this.OnMouseEnterUC);
			this.MouseLeave += new System.EventHandler(this.OnMouseLeaveUC);
			this.ResumeLayout(false);
		}
		#endregion

		#region Events
		/// <summary>
		/// Device, progress, error and mode events re-raised from the canvas through the Fire
		/// methods below.
		/// </summary>
		public event OnAvcDeviceDisconnectHandler OnAvcDeviceDisconnect;
		public event OnAvcDeviceConnectHandler OnAvcDeviceConnect;
		public event OnAvcProgressHandler OnAvcProgress;
		public event OnAvcFinishedHandler OnAvcFinished;
		public event OnAvcErrorHandler OnAvcError;
		public event OnAvcEventHandler OnAvcEvent;
		public event OnAvcModeChangedHandler OnAvcModeChanged;

		/// <summary>
		/// Canvas-level mouse and button events carry WPF coordinates as doubles, while the UC
		/// events that follow come from this WinForms control's own mouse events.
		/// </summary>
		public event OnAvcMouseEventHandler OnAvcMouseMove;
		public event OnAvcMouseEventHandler OnAvcMouseLeftButtonDown;
		public event OnAvcMouseEventHandler OnAvcMouseLeftButtonUp;
		public event OnAvcMouseEventHandler OnAvcMouseEnter;
		public event OnAvcMouseEventHandler OnAvcMouseLeave;
		public event OnAvcButtonClickHandler OnAvcClickMinBtn;
		public event OnAvcButtonClickHandler OnAvcClickCloseBtn;
		public event OnAvcButtonClickHandler OnAvcClickSettingBtn;

		public event MouseEventHandler OnAvcMouseMoveUC;
		public event MouseEventHandler OnAvcMouseDownUC;
		public event MouseEventHandler OnAvcMouseUpUC;
		public event EventHandler OnAvcMouseEnterUC;
		public event EventHandler OnAvcMouseLeaveUC;

		/// <summary>
		/// OnAvcFlash is raised both by the form's OnFlash event and before OnAvcFinished;
		/// OnCloseGadget is raised only on the duplicate-instance path.
		/// </summary>
		public event OnAvcFlashHandler OnAvcFlash;
		public event OnCloseGadgetHandler OnCloseGadget;
		public event OnAvcSettingEnabledChangedHandler OnAvcSettingEnabledChanged;
		#endregion

		#region Get Events
		/// <summary>
		/// Write-only, and it writes straight to canvas1, so it needs the canvas to exist.
		/// </summary>
		public bool RunningOnXP
		{
			set {
				canvas1.RunningOnXP = value;
			}
		}
		#endregion

		#region Fire Events
		/// <summary>
		/// Notifies COM listeners first and then flashes the canvas itself; canvas1 must not be
		/// null here.
		/// </summary>
		private void FireOnAvcFlash()
		{
			if(OnAvcFlash != null)
			{
				OnAvcFlash();
			}
			canvas1.MainFlash();
		}

		private void FireOnAvcDeviceDisconnect(string strDeviceID)
		{
			if(OnAvcDeviceDisconnect != null)
				OnAvcDeviceDisconnect(strDeviceID);
		}

		private void FireOnAvcDeviceConnect(string strDeviceID)
		{
			if(OnAvcDeviceConnect != null)
				OnAvcDeviceConnect(strDeviceID);
		}

		private void FireOnAvcProgress(long lMode, long lPercent, long nTotal, long nCurrent, long lTimeLeftSecond)
		{
			if(OnAvcProgress != null)
				OnAvcProgress(lMode, lPercent, nTotal, nCurrent, lTimeLeftSecond);
		}

		private void FireOnAvcFinished(long lMode)
		{
			// Flashing first means a finished job gives listeners OnAvcFlash and then
			// OnAvcFinished, with the canvas flashing as well.
			FireOnAvcFlash();
			if(OnAvcFinished != null)
				OnAvcFinished(lMode);
		}

		private long FireOnAvcError(long lErrCode)
		{
			// With no subscriber the error code maps to 0.
			return OnAvcError != null ? OnAvcError(lErrCode) : 0;
		}

		private void FireOnAvcEvent(long nEvent, string strEvt, long ldata)
		{
			if(OnAvcEvent != null)
				OnAvcEvent(nEvent, strEvt, ldata);
		}

		private void FireOnAvcMouseMove(double x, double y)
		{
			if(OnAvcMouseMove != null)
			{
				OnAvcMouseMove(x, y);
			}
		}

		private void FireOnAvcMouseLeftButtonDown(double x, double y)
		{
			if(OnAvcMouseLeftButtonDown != null)
			{
				OnAvcMouseLeftButtonDown(x, y);
			}
		}

		private void FireOnAvcMouseLeftButtonUp(double x, double y)
		{
			if(OnAvcMouseLeftButtonUp != null)
			{
				OnAvcMouseLeftButtonUp(x, y);
			}
		}

		private void FireOnAvcClickMinBtn()
		{
			if(OnAvcClickMinBtn != null)
			{
				OnAvcClickMinBtn();
			}
		}

		private void FireOnAvcClickSettingBtn()
		{
			if(OnAvcClickSettingBtn != null)
			{
				OnAvcClickSettingBtn();
			}
		}

		private void FireOnAvcClickCloseBtn()
		{
			if(OnAvcClickCloseBtn != null)
			{
				OnAvcClickCloseBtn();
			}
		}

		private void FireOnAvcMouseEnter(double x, double y)
		{
			if(OnAvcMouseEnter != null)
			{
				OnAvcMouseEnter(x, y);
			}
		}

		private void FireOnAvcMouseLeave(double x, double y)
		{
			if(OnAvcMouseLeave != null)
			{
				OnAvcMouseLeave(x, y);
			}
		}

		/// <summary>
		/// Raised by the form's OnStop event and turned into the same Stop call that COM clients
		/// can make.
		/// </summary>
		private void FireOnStop()
		{
			Stop();
		}

		/// <summary>
		/// Shared by the form's OnDestroy event and DestroyAVCGadget; clearing canvas1 makes a
		/// second call do nothing.
		/// </summary>
		private void FireOnDestroy()
		{
			if(canvas1 != null)
			{
				canvas1.DestroyAVCGadget();
			}
			canvas1 = null;
		}

		private void FireOnAvcSettingEnabledChanged(bool bSettingEnabled)
		{
			if(OnAvcSettingEnabledChanged != null)
			{
				OnAvcSettingEnabledChanged(bSettingEnabled);
			}
		}
		#endregion

		#region Private Functions
		/// <summary>
		/// Load handler that decides between yielding to an already running gadget and building
		/// this instance's UI.
		/// </summary>
		private void OnLoaded(object sender, EventArgs e)
		{
			if(FindAVCGadget())
			{
				// Launch another sidebar
				String strPath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
				// The sidebar executable is located under the Program Files special folder.
				strPath += "\\Windows Sidebar\\sidebar.exe";
				Process process = Process.Start(strPath);
				m_bOneInstance = false;

				// Send Message to AVCGadgetWin
				SendMessage(hAVCGadgetWnd, WM_AVCGADGET_FLASH, 0, 0);
				// This canvas is never initialised or hosted; it is created only to show the
				// multi-instance alert.
				canvas1 = new Canvas1();
				canvas1.AlertMultiInstance();

				// Close Main Window
				if(OnCloseGadget != null)
				{
					OnCloseGadget();
				}

				// Returning here leaves m_bLoaded false and m_iAvcGadgetWPF null, so
				// CheckHostLoaded reports false for this instance.
				return;
			}

			elementHost = new System.Windows.Forms.Integration.ElementHost();
			m_form = new MyForm();
			// The form's flash, stop and destroy events are routed to the same handlers COM
			// callers and canvas events use.
			m_form.OnFlash += new MyForm.OnFlashHandler(FireOnAvcFlash);
			m_form.OnStop += new MyForm.OnStopHandler(FireOnStop);
			m_form.OnDestroy += new MyForm.OnDestroyHandle(FireOnDestroy);
			// The form becomes a sibling of this control inside the control's parent window, not a
			// child of the control.
			IntPtr hGadget = GetParent(this.Handle);
			SetParent(m_form.Handle, hGadget);
			m_form.Visible = true;
			m_form.ControlBox = false;
			// This title is what EumWinChildPro matches when a later instance looks for a running
			// gadget.
			m_form.Text = "AVCGadgetWin";
			// Positions the form at the parent's origin with the same 130 by 150 size used for the
			// form and element host below.
			MoveWindow(m_form.Handle, 0, 0, 130, 150, 1);

			// Shape the form from the background bitmap
			Assembly myAssembly = Assembly.GetExecutingAssembly();
			// A manifest resource name is the default namespace plus the file name, so renaming or
			// moving the bitmap changes this string.
			Stream image1Stream = myAssembly.GetManifestResourceStream("AVCGadgetHost.MonoBackground.bmp");
			Bitmap bmpRgn = new Bitmap(image1Stream);
			BitmapRegion.CreateControlRegion(m_form, bmpRgn);

			// Form Size
			m_form.Size = new Size(130, 150);

			// add element host
			m_form.Controls.Add(elementHost);

			// Element host size
			elementHost.Size = new Size(130, 150);

			// add canvas to element host
			canvas1 = new Canvas1();
			// The interface reference and the concrete canvas are the same object; Init runs
			// before the canvas becomes the host's child.
			m_iAvcGadgetWPF = canvas1;
			canvas1.Init();
			elementHost.BringToFront();
			elementHost.Child = canvas1;

			// Each canvas event is forwarded to the matching Fire method, which re-raises it to
			// COM subscribers.
			canvas1.OnDeviceDisconnect += new Canvas1.OnDeviceDisconnectHandler(FireOnAvcDeviceDisconnect);
			canvas1.OnDeviceConnect += new Canvas1.OnDeviceConnectHandler(FireOnAvcDeviceConnect);
			canvas1.OnProgress += new Canvas1.OnProgressHandler(FireOnAvcProgress);
			canvas1.OnFinished += new Canvas1.OnFinishedHandler(FireOnAvcFinished);
			canvas1.OnError += new Canvas1.OnErrorHandler(FireOnAvcError);
			canvas1.OnEvent += new Canvas1.OnEventHandler(FireOnAvcEvent);
			canvas1.OnMouseLeftButtonDown += new Canvas1.OnMouseEventHandler(FireOnAvcMouseLeftButtonDown);
			canvas1.OnMouseLeftButtonUp += new Canvas1.OnMouseEventHandler(FireOnAvcMouseLeftButtonUp);
			canvas1.OnMouseMove += new Canvas1.OnMouseEventHandler(FireOnAvcMouseMove);
			canvas1.OnMouseEnter += new Canvas1.OnMouseEventHandler(FireOnAvcMouseEnter);
			canvas1.OnMouseLeave += new Canvas1.OnMouseEventHandler(FireOnAvcMouseLeave);
			canvas1.OnClickMinBtn += new Canvas1.OnButtonClickHandler(FireOnAvcClickMinBtn);
			canvas1.OnClickCloseBtn += new Canvas1.OnButtonClickHandler(FireOnAvcClickCloseBtn);
			canvas1.OnClickSettingBtn += new Canvas1.OnButtonClickHandler(FireOnAvcClickSettingBtn);
			canvas1.OnConvertModeChanged += new Canvas1.OnConvertModeChangedHandler(FireOnAvcModeChanged);
			canvas1.OnSettingEnabledChanged += new Canvas1.OnSettingEnabledChangedHandler(FireOnAvcSettingEnabledChanged);

			// Gives the canvas this control's own window handle.
			canvas1.SetHostHandle(this.Handle);
			
			// Set last so CheckHostLoaded only reports true once every handler above is attached.
			m_bLoaded = true;
		}

		private void FireOnAvcModeChanged(long nModeIDs)
		{
			if(OnAvcModeChanged != null)
			{
				OnAvcModeChanged(nModeIDs);
			}
		}

		/// <summary>
		/// Forwards this WinForms control's own mouse move; it is separate from the canvas-level
		/// OnAvcMouseMove.
		/// </summary>
		private void OnMouseMoveUC(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(OnAvcMouseMoveUC != null)
			{
				System.Windows.Forms.MouseEventHandler handler = OnAvcMouseMoveUC;
				handler(sender, e);
			}
		}

		private void OnMouseDownUC(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(OnAvcMouseDownUC != null)
			{
				OnAvcMouseDownUC(sender, e);
			}
		}

		private void OnMouseUpUC(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(OnAvcMouseUpUC != null)
			{
				OnAvcMouseUpUC(sender, e);
			}
		}

		private void OnMouseEnterUC(object sender, EventArgs e)
		{
			if(OnAvcMouseEnterUC != null)
			{
				OnAvcMouseEnterUC(sender, e);
			}
		}

		private void OnMouseLeaveUC(object sender, EventArgs e)
		{
			if(OnAvcMouseLeaveUC != null)
			{
				OnAvcMouseLeaveUC(sender, e);
			}
		}
		#endregion

		#region IDeviceMananger Members
		/// <summary>
		/// Only records that creation was requested; repeated calls change nothing.
		/// </summary>
		public void CreateAVCGadget()
		{
			if(m_bCreated)
			{
				return;
			}
			m_bCreated = true;
		}

		/// <summary>
		/// Clearing the form title stops FindAVCGadget in a later instance from matching this form,
		/// and resetting the static handle forgets any earlier search result.
		/// </summary>
		public void DestroyAVCGadget()
		{
			FireOnDestroy();
			m_bCreated = false;
			if(m_form != null)
			{
				m_form.Text = "";
			}
			hAVCGadgetWnd = IntPtr.Zero;
		}

		public string LoadString(string ID)
		{
			// Goes to canvas1 directly with no load check.
			return canvas1.LoadString(ID);
		}

		public string GetAudioProfileID()
		{
			return m_iAvcGadgetWPF.GetAudioProfileID();
		}

		public void SetAudioProfileID(string strProfileID)
		{
			m_iAvcGadgetWPF.SetAudioProfileID(strProfileID);
		}

		public string GetVideoProfileID()
		{
			return m_iAvcGadgetWPF.GetVideoProfileID();
		}

		public void SetVideoProfileID(string strProfileID)
		{
			m_iAvcGadgetWPF.SetVideoProfileID(strProfileID);
		}

		/// <summary>
		/// Joins the canvas's audio formats with a double question-mark separator, so {"a","b","c"}
		/// becomes "a??b??c"; an empty array gives "" and a null array gives null.
		/// </summary>
		public string GetAllAudioFormat()
		{
			string[] arrRetVal = null;
			String strFormat = "";
			m_iAvcGadgetWPF.GetAllAudioFormat(out arrRetVal);

			if(arrRetVal==null)
				return null;

			for(int nIndex =0; nIndex < arrRetVal.Length; nIndex++)
			{				
				strFormat += arrRetVal[nIndex];
				if(nIndex < arrRetVal.Length - 1
					)
				{
					strFormat += "??";
				}
			}

			return strFormat;		
		}

		public string GetAudioFormat()
		{
			string strFormat;
			m_iAvcGadgetWPF.GetAudioFormat(out strFormat);
			return strFormat;
		}

		public void SetAudioFormat(long lID)
		{
			m_iAvcGadgetWPF.SetAudioFormat(lID);
		}

		/// <summary>
		/// Same joining as GetAllAudioFormat, applied to the video formats.
		/// </summary>
		public string GetAllVideoFormat()
		{
			string[] arrRetVal = null;
			String strFormat = "";
			m_iAvcGadgetWPF.GetAllVideoFormat(out arrRetVal);

			if(arrRetVal==null)
				return null;

			for(int nIndex =0; nIndex < arrRetVal.Length; nIndex++)
			{				
				strFormat += arrRetVal[nIndex];
				if(nIndex < arrRetVal.Length - 1
					)
				{
					strFormat += "??";
				}
			}

			return strFormat;		
		}

		public string GetVideoFormat()
		{
			string strFormat;
			m_iAvcGadgetWPF.GetVideoFormat(out strFormat);
			return strFormat;
		}

		public void SetVideoFormat(long lID)
		{
			m_iAvcGadgetWPF.SetVideoFormat(lID);
		}
		
		public string GetTargetFolder()
		{
			string strFolder;
			m_iAvcGadgetWPF.GetTargetFolder(out strFolder);
			return strFolder;
		}

		public void SetTargetFolder(string strFolder)
		{
			m_iAvcGadgetWPF.SetTargetFolder(strFolder);
		}
		public string GetAudioTargetFolder()
		{
			string strFolder;
			m_iAvcGadgetWPF.GetAudioTargetFolder(out strFolder);
			return strFolder;
		}

		public void SetAudioTargetFolder(string strFolder)
		{
			m_iAvcGadgetWPF.SetAudioTargetFolder(strFolder);
		}

		public string GetTargetFolderID()
		{
			string strFolder;
			m_iAvcGadgetWPF.GetTargetFolderID(out strFolder);
			return strFolder;
		}

		public void SetTargetFolderID(string strFolderID)
		{
			m_iAvcGadgetWPF.SetTargetFolderID(strFolderID);
		}
		public string GetAudioTargetFolderID()
		{
			string strFolder;
			m_iAvcGadgetWPF.GetAudioTargetFolderID(out strFolder);
			return strFolder;
		}

		public void SetAudioTargetFolderID(string strFolderID)
		{
			m_iAvcGadgetWPF.SetAudioTargetFolderID(strFolderID);
		}

		public string GetTempFolder()
		{
			string strFolder;
			m_iAvcGadgetWPF.GetTempFolder(out strFolder);
			return strFolder;
		}

		public void SetTempFolder(string strFolder)
		{
			m_iAvcGadgetWPF.SetTempFolder(strFolder);
		}
		#endregion

		#region IAVCGadgetHostIncoming Members

		/// <summary>
		/// OnDock, OnUndock and SetConverterMode are accepted for the interface but have no effect
		/// in this control.
		/// </summary>
		public void OnDock()
		{
		}

		public void OnUndock()
		{
		}

		public void SetConverterMode(ulong nModeID)
		{
		}

		public Int64 AskForClose()
		{
			return m_iAvcGadgetWPF.AskForClose();
		}

		public Int64 GetActiveModeID()
		{
			return m_iAvcGadgetWPF.GetActiveModeID();
		}

		public bool CheckHostLoaded()
		{
			return m_bLoaded;
		}

		/// <summary>
		/// Each of these two getters fetches both extra settings and keeps one: the first output
		/// here, the second in GetVideoCompatibility.
		/// </summary>
		public Int64 GetVideoScreenAdaptation(Int64 lDeviceType)
		{
			long lValue1;
			long lValue2;
			m_iAvcGadgetWPF.GetVideoExtraSettings(lDeviceType, out lValue1, out lValue2);
			return lValue1;
		}

		public Int64 GetVideoCompatibility(Int64 lDeviceType)
		{
			long lValue1;
			long lValue2;
			m_iAvcGadgetWPF.GetVideoExtraSettings(lDeviceType, out lValue1, out lValue2);
			return lValue2;
		}

		public void SetVideoExtraSettings(Int64 lDeviceType, Int64 lScrAdapt, Int64 lCompatibility)
		{
			m_iAvcGadgetWPF.SetVideoExtraSettings(lDeviceType, lScrAdapt, lCompatibility);
		}

		public string GetActiveModeStrID()
		{
			return m_iAvcGadgetWPF.GetActiveModeStrID();
		}

		public string GetActiveModeFriendlyName()
		{
			return m_iAvcGadgetWPF.GetActiveModeFriendlyName();
		}

		public bool CheckOneInstance()
		{
			return m_bOneInstance;
		}

		/// <summary>
		/// Unlike the guarded calls below, this needs m_iAvcGadgetWPF to be set, which happens only
		/// after a successful load.
		/// </summary>
		public void Stop()
		{
			m_iAvcGadgetWPF.Stop(true, false);
		}

		/// <summary>
		/// The methods from here on check m_bLoaded first, so before loading or on the
		/// duplicate-instance path they do nothing or return false.
		/// </summary>
		public void SetAVCFocus()
		{
			if(m_bLoaded)
			{
				canvas1.SetFocus();
			}
		}

		public bool IsSettingEnabled()
		{
			return m_bLoaded && canvas1.IsSettingEnabled();
		}

		public bool GetVideoIsFixed()
		{
			return m_bLoaded && canvas1.GetVideoIsFixed();
		}

		public bool GetAudioIsFixed()
		{
			return m_bLoaded && canvas1.GetAudioIsFixed();
		}

		public void RefreshUI()
		{
			if(m_bLoaded)
			{
				canvas1.RefreshUI();
			}
		}
		#endregion
	}
}
