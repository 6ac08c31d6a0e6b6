using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CommonUIManaged.Engine;
using CommonUIManaged.HTML_SDK;
using CommonUIManaged.PlugIn;
using CommonUIManaged.UIObjects;
using CommonUIManaged.Utility;
using Microsoft.DirectX.Direct3D;
using View = CommonUIManaged.UIObjects.View;
using Rectangle = System.Drawing.Rectangle;

namespace CommonUIManaged
{
	/// <summary>
	/// The program's window: it holds the Direct3D device drawn on its client area, the View (the tree of
	/// the skin's layouts) and the program-wide state the panes share. DMXApp derives from it.
	/// </summary>
	public partial class D3DApp : Form
	{
		public delegate void MediaRemovedHandler(object sender, string drive);
		public delegate void NewMeidaArrivedHandler(object sender, string drive);
		public delegate void InProgressChangedHandler(bool bInProgress);
		public delegate void DeferNavigationHanlder(string url);
		public delegate void IAEventHandlerAfterUpgrade();

		private static D3DApp s_theApp;
		private static bool s_playerPresenting;
		public static bool c_bFirstTimeDeviceCreate = true;

		protected Device m_device;
		private bool m_bDeviceReleased;
		protected PresentParameters m_presentParams;
		protected View m_view;
		protected bool m_bDialogActived;
		protected bool m_bInValidScreen;
		protected string m_pluginToLaunch;
		protected string m_pluginCommand;
		private readonly Timer m_timer = new Timer();
		private bool m_bDeviceLost;
		private bool m_bInProgress;
		private PlayerBase m_player;
		private string m_language = "ENU";

		#region Events
		public event EventHandler DMXDoubleClick;
		public event EventHandler OnSizeChangeBegin;
		public event EventHandler OnSizeChangeEnd;
		public EventHandler OnLoadingComplete;
		public event EventHandler OnReadyToShowSplash;
		public event EventHandler EventBlockPaneAction;
		public event MediaRemovedHandler MediaRemoved;
		public event NewMeidaArrivedHandler NewMediaArrived;
		public event InProgressChangedHandler OnInProgressChanged;
		public event DeferNavigationHanlder DeferNavigate;
		public event IAEventHandlerAfterUpgrade IAUpgraded;
		#endregion

		public D3DApp()
		{
			s_theApp = this;
			c_bFirstTimeDeviceCreate = true;
			CurrentState = new DMXState();
			RemoteControl = new RemoteCtrl.Remote();
			DriverControl = new DriverControl();	// the disc drives and the video disc each holds (DVD menu, autoplay)
			DriverControl.InitDriverList();
			InitializeComponent();
			m_timer.Interval = 40;
			m_timer.Enabled = true;
			DoubleClick += delegate(object sender, EventArgs e) { if (DMXDoubleClick != null) DMXDoubleClick(sender, e); };
			ResizeBegin += delegate(object sender, EventArgs e) { if (OnSizeChangeBegin != null) OnSizeChangeBegin(sender, e); };
			ResizeEnd += delegate(object sender, EventArgs e) { if (OnSizeChangeEnd != null) OnSizeChangeEnd(sender, e); };
			Move += new EventHandler(TestFormMoved);
		}

		#region Statics
		public static D3DApp theApp { get { return s_theApp; } }

		public static bool player_Presenting { get { return s_playerPresenting; } set { s_playerPresenting = value; } }

		/// <summary>Lets the window handle its messages, then draws a frame.</summary>
		public static void GoEvents()
		{
			Application.DoEvents();
			if (s_theApp != null && !s_theApp.IsDisposed)
				s_theApp.Draw();
		}

		/// <summary>The command of a WM_APPCOMMAND lParam (GET_APPCOMMAND_LPARAM).</summary>
		public static int GetAppCommandLParam(int lParam)
		{
			return (short)(((lParam >> 16) & 0xFFFF) & ~0xF000);
		}

		[DllImport("user32.dll")]
		public static extern bool PostMessage(IntPtr hWnd, int msg, int wParam, int lParam);
		[DllImport("user32.dll")]
		public static extern bool PostMessage(IntPtr hWnd, uint msg, uint wParam, uint lParam);
		#endregion

		#region State
		public Device theDevice
		{
			get
			{
				// a device released by ReleaseDeviceAndResources (the InterActual page's end) is made again at its next use
				if (m_device == null && m_bDeviceReleased && !IsDisposed)
					lock (this)
						if (m_device == null)
							CreateDevice();
				return m_device;
			}
		}
		public View View { get { return m_view; } }
		public Pane CurrentPane { get { return m_view != null ? m_view.CurrentPane : null; } }
		public Timer Timer { get { return m_timer; } }
		public PlayerBase player { get { return m_player; } set { m_player = value; } }
		public DMXState CurrentState { get; protected set; }
		public PluginApp PluginApp { get; protected set; }
		public ConnectionManager RemoteConnection { get; protected set; }
		public DriverControl DriverControl { get; protected set; }
		public RemoteCtrl.Remote RemoteControl { get; protected set; }
		public Category CurrentCat { get; set; }
		public LocationKey CurrentLocation { get; set; }
		public string Language { get { return m_language; } protected set { m_language = value; } }
		public string AppName { get { return ResourceManager.theResourceManager != null ? ResourceManager.theResourceManager.GetString(0, "application.name") : Text; } }
		public string PluginToLaunch { get { return m_pluginToLaunch; } }
		public string PluginCommand { get { return m_pluginCommand; } }
		public int ScreenIndex { get; set; }
		public bool IgnoreInput { get; set; }
		public bool MouseActivity { get; set; }
		public bool BackEnabled { get; set; } = true;	// off only while a screen (split screen) forbids Back
		public bool BackFromBrowser { get; set; }
		public bool CanPlayAudio { get; set; }
		public bool DialogShow { get; set; }
		public bool OpenDialog { get; set; }
		public bool DeviceChange { get; set; }
		public bool IsIAPlaying { get; set; }
		public bool IsIAInstalled { get; set; }
		public bool IsIASupporting { get { return IsIAInstalled; } }
		public bool MediaRemove { get; set; }
		private readonly SystemInfo.ScreenSaver m_screenSaver = new SystemInfo.ScreenSaver();
		private bool m_enableScreenSaver = true;
		/// <summary>Playback turns the screen saver off and back on (SystemInfo.ScreenSaver keeps the user's setting).</summary>
		public bool EnableScreenSaver { get { return m_enableScreenSaver; } set { m_enableScreenSaver = value; m_screenSaver.Enable = value; } }
		public bool bBlockDVDAutoLaunch { get; set; }
		public bool bBlockF1Key { get; set; }
		public string LaunchOnExitExe { get; set; }
		public string LaunchOnExitExeCmd { get; set; }
		public string HelpFilePath { get; set; } = SettingArgu.BuildSetting_InstallDir + @"Help\index.htm";	// the help the installer lays out: its contents page
		public DateTime TooltipBeginShow { get; set; }
		public Rectangle TooltipRect { get; set; }
		public Text TooltipTitle { get; set; }
		public Text TooltipTip { get; set; }
		public ColorRect TooltipBg { get; set; }
		public Text VideoInfo { get; set; }
		/// <summary>TV standards of the video discs the program makes.</summary>
		public enum TV_TYPE
		{
			NTSC = 0,
			PAL = 1
		}

		private static readonly string[] s_ntscRegions = { "US", "CA", "MX", "JP", "KR", "TW", "PH", "CO", "CL", "PE", "VE", "EC", "BO", "CR", "DO", "GT", "HN", "NI", "PA", "SV", "PR", "MM" };

		/// <summary>The TV standard of the user's country (NTSC in the Americas, Japan, Korea, Taiwan...; PAL elsewhere).</summary>
		public TV_TYPE ProjectType
		{
			get
			{
				try
				{
					string region = System.Globalization.RegionInfo.CurrentRegion.TwoLetterISORegionName;
					return Array.IndexOf(s_ntscRegions, region) >= 0 ? TV_TYPE.NTSC : TV_TYPE.PAL;
				}
				catch (ArgumentException)
				{
					return TV_TYPE.NTSC;
				}
			}
		}

		public bool RunningInVISTA { get { return Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major >= 6; } }

		public bool InProgress
		{
			get { return m_bInProgress; }
			set
			{
				bool changed = m_bInProgress != value;
				m_bInProgress = value;
				if (changed && OnInProgressChanged != null)
					OnInProgressChanged(value);
			}
		}

		public virtual bool DialogActived
		{
			get { return m_bDialogActived; }
			set { m_bDialogActived = value; }
		}

		public virtual bool IgnoreAutorun { set { } }
		#endregion

		#region Graphics
		protected virtual void InitializeComponent()
		{
		}

		/// <summary>Creates the device on the window, the View from the skin, and sizes it to the window.</summary>
		public virtual bool InitializeGraphics()
		{
			// the window first opens at the skin's art size (the size its layouts are drawn for)
			if (c_bFirstTimeDeviceCreate && !ResourceManager.theResourceManager.ResizeEngine.BasisRect.IsEmpty)
				ClientSize = ResourceManager.theResourceManager.ResizeEngine.BasisRect.Size;
			if (!CreateDevice())
				return false;
			ResizeEngine scaler = ResourceManager.theResourceManager.ResizeEngine;
			if (scaler.BasisRect.IsEmpty)
				scaler.BasisRect = ClientRectangle;
			scaler.CurrentWndRect = ClientRectangle;
			m_view = CreateView();
			if (m_view == null)
				return false;
			m_view.ResizeRelative(scaler);
			m_view.AcquireUIResource();
			// the starting pane: the layout named after the application (DMXApp: "the starting DMXPane defined in DMXAPP.xml")
			string home = GetType().Name + ".xml";
			if (ResourceManager.theResourceManager[0].LoadXml(home) != null)
				m_view.SetActivePane(home);
			// the skin's default playback pane opens over it as the start's playback screen (DMXView.DefaultPlaybackPane);
			// the start goes on to the home screen, a Back step that closes it (its Destroy lets autorun and the screen saver back)
			if (ResourceManager.theResourceManager[0].LoadXml("PlaybackDefaultPane.xml") != null && m_view.SetActivePane("PlaybackDefaultPane.xml") != null)
				m_view.ShowPreviousPane();
			c_bFirstTimeDeviceCreate = false;
			return true;
		}

		private bool CreateDevice()
		{
			try
			{
				m_presentParams = new PresentParameters();
				m_presentParams.Windowed = true;
				m_presentParams.SwapEffect = SwapEffect.Discard;
				m_presentParams.BackBufferFormat = Format.Unknown;
				m_device = new Device(ScreenIndex, DeviceType.Hardware, this, CreateFlags.SoftwareVertexProcessing, m_presentParams);
				m_device.DeviceLost += new EventHandler(OnDeviceLost);
				m_device.DeviceReset += new EventHandler(OnDeviceReset);
			}
			catch (Exception e)
			{
				ErrorMessageBox.ShowError(e);
				return false;
			}
			return true;
		}

		protected virtual View CreateView()
		{
			return ResourceManager.theResourceManager[0].CreateObjectFromFile(null, "View.xml") as View;
		}

		/// <summary>Draws one frame of the view (its panes, then the message box over them) and shows it.</summary>
		public void Draw()
		{
			if (m_bDeviceReleased && m_view != null && theDevice != null)
			{
				m_bDeviceReleased = false;	// the view's resources (and its own panes': DMXView) come back with the device
				m_view.AttemptRecovery();
			}
			if (m_bDeviceLost && m_device != null && !m_device.Disposed)
			{
				lock (this)
				{
					int result;
					if (!m_device.CheckCooperativeLevel(out result) && result == (int)ResultCode.DeviceNotReset)
					{
						try { m_device.Reset(m_presentParams); }
						catch (DeviceLostException) { }
					}
				}
			}
			if (m_device == null || m_device.Disposed || m_view == null || m_bDeviceLost)
				return;
			lock (this)
			{
				try
				{
					m_device.Clear(ClearFlags.Target, Color.Black, 1.0f, 0);
					m_device.BeginScene();
					m_device.RenderState.AlphaBlendEnable = true;
					m_device.RenderState.SourceBlend = Blend.SourceAlpha;
					m_device.RenderState.DestinationBlend = Blend.InvSourceAlpha;
					m_view.RenderBackground(m_device);
					m_view.RenderClient(m_device);
					m_view.RenderChildren(m_device);
					m_view.RenderMessageBoxPane(m_device);
					m_device.EndScene();
					m_device.Present();
				}
				catch (DeviceLostException)
				{
					m_bDeviceLost = true;
				}
				catch (DeviceNotResetException)
				{
					m_bDeviceLost = true;
				}
			}
		}

		public void ForceDraw()
		{
			Draw();
		}

		public bool IsDeviceLost()
		{
			return m_bDeviceLost;
		}

		private void OnDeviceLost(object sender, EventArgs e)
		{
			m_bDeviceLost = true;
			if (m_view != null)
				m_view.ReleaseAllResource();
		}

		private void OnDeviceReset(object sender, EventArgs e)
		{
			m_bDeviceLost = false;
			ResizeEngine scaler = ResourceManager.theResourceManager.ResizeEngine;
			scaler.CurrentWndRect = ClientRectangle;
			if (m_view != null)
			{
				m_view.ResizeRelative(scaler);
				m_view.RecoverResource();
			}
		}

		public void RecreateDevice(bool bForce)
		{
			if (m_device != null && (bForce || DeviceChange))
			{
				DeviceChange = false;
				m_device.Reset(m_presentParams);
			}
		}

		public void ReleaseDeviceAndResources()
		{
			if (m_view != null)
				m_view.ReleaseAllResource();
			if (m_device != null)
				m_device.Dispose();
			m_device = null;
			m_bDeviceReleased = true;
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			if (m_view != null && ClientRectangle.Width > 0 && ClientRectangle.Height > 0)
			{
				ResizeEngine scaler = ResourceManager.theResourceManager.ResizeEngine;
				scaler.CurrentWndRect = ClientRectangle;
				m_view.ResizeRelative(scaler);
				m_view.AcquireUIResource();
			}
		}

		/// <summary>A click on the window gives it the keys when it has lost them (after a box), as Windows activates the window clicked.</summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (!ContainsFocus)
				Focus();
			base.OnMouseDown(e);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Draw();
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			if (m_device == null)
				base.OnPaintBackground(e);
		}

		public virtual bool NowRunningFSE()
		{
			return false;
		}
		#endregion

		#region Panes
		public Pane SetActivePane(string szXmlFile)
		{
			return m_view != null ? m_view.SetActivePane(szXmlFile) : null;
		}

		public Pane SetActivePanePlugin(string szXmlFile, int iAssembly)
		{
			return m_view != null ? m_view.SetActivePanePlugin(szXmlFile, iAssembly) : null;
		}

		public void ShowPreviousPane()
		{
			if (m_view != null)
				m_view.ShowPreviousPane();
		}

		public void ShowPreviousPane(UIObject pane)
		{
			if (m_view != null)
				m_view.ShowPreviousPane(pane);
		}

		public void BackFromVideoPane()
		{
			if (m_view != null)
				m_view.BackFromVideoPane();
		}

		/// <summary>Hides the tool tip the panes show.</summary>
		public void HideTooltip()
		{
			TooltipRect = Rectangle.Empty;
			if (TooltipTitle != null)
				TooltipTitle.Visible = false;
			if (TooltipTip != null)
				TooltipTip.Visible = false;
			if (TooltipBg != null)
				TooltipBg.Visible = false;
		}

		public void RaiseMediaRemoved(string drive)
		{
			if (MediaRemoved != null)
				MediaRemoved(this, drive);
		}

		public void RaiseNewMediaArrived(string drive)
		{
			if (NewMediaArrived != null)
				NewMediaArrived(this, drive);
		}
		#endregion

		#region Overridables of the program
		public virtual bool IsCurrentScreenPrimary() { return Screen.FromControl(this).Primary; }
		public virtual void UpdateVolumeButtons() { }
		public virtual void PrepareForStartUpWizard() { }
		public virtual void DisplayDefaultItem(string argument) { }
		public virtual void TestFormMoved(object sender, EventArgs e) { }
		public virtual void ChangeDevice() { }
		protected virtual bool CheckDeviceChanged() { return false; }
		protected virtual bool IsRegisterd() { return false; }
		public void JudgeColorQuality() { }
		#endregion
	}
}
