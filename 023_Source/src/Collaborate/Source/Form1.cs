/*
 * Runs as a hidden, zero-size, fully transparent window that another process drives through
 * registered window messages, hosting a UserControl1 gadget inside a tool window attached next to
 * that process's window. A create message builds a TransParentForm, shapes it from an embedded
 * bitmap, adds the gadget and starts a three-second liveness timer. Method messages pick a gadget
 * call by WParam; strings travel both ways through a private clipboard format, while numbers and
 * flags travel in LParam and the message result. Gadget events go back to the caller as event
 * messages, and a destroy message or a caller that stops answering the liveness check releases the
 * gadget and then kills the process.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using AVCGadgetHost;

namespace AVCHostService
{
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		#region Constants

		/// <summary>
		/// Values the caller puts in WParam of an AVC_Method message to choose the gadget call;
		/// they must match the numbers the sender uses, so existing values should not be
		/// renumbered.
		/// </summary>
		private enum eMethodID
		{
			METHOD_ID_SETAVFOCUS = 1,
			METHOD_ID_CHECKHOSTLOADED = 2,
			METHOD_ID_CHECKONEINSTANCE = 3,
			METHOD_ID_CREATEAVCGADGET = 4,
			METHOD_ID_DESTROYAVCGADGET = 5,
			METHOD_ID_ONDOCK = 6,
			METHOD_ID_ONUNDOCK = 7,
			METHOD_ID_SETAUDIOPROFILEID = 8,
			METHOD_ID_SETVIDEOPROFILEID = 9,
			METHOD_ID_SETTARGETFOLDER = 10,
			METHOD_ID_SETTARGETFOLDERID = 11,
			METHOD_ID_SETTEMPFOLDER = 12,
			METHOD_ID_SETVIDEOEXTRASETTINGS = 13,
			METHOD_ID_GETACTIVEMODEID = 14,
			METHOD_ID_GETAUDIOPROFILEID = 15,
			METHOD_ID_GETAUDIOFORMAT = 16,
			METHOD_ID_GETALLAUDIOFORMAT = 17,
			METHOD_ID_GETVIDEOPROFILEID = 18,
			METHOD_ID_GETVIDEOFORMAT = 19,
			METHOD_ID_GETALLVIDEOFORMAT = 20,
			METHOD_ID_GETTARGETFOLDER = 21,
			METHOD_ID_GETTARGETFOLDERID = 22,
			METHOD_ID_GETTEMPFOLDER = 23,
			METHOD_ID_GETVIDEOSCREENADAPTATION = 24,
			METHOD_ID_GETVIDEOCOMPATIBILITY = 25,
			METHOD_ID_GETACTIVEMODEFRIENDLYNAME = 26,
			METHOD_ID_GETACTIVEMODESTRID = 27,
			METHOD_ID_GETAUDIOTARGETFOLDER = 28,
			METHOD_ID_GETAUDIOTARGETFOLDERID = 29,
			METHOD_ID_SETAUDIOTARGETFOLDER = 30,
			METHOD_ID_SETAUDIOTARGETFOLDERID = 31,
			METHOD_ID_GETAUDIOISFIXED = 32,
			METHOD_ID_GETVIDEOISFIXED = 33,
			METHOD_ID_REFRESHUI = 34

		}

		/// <summary>
		/// Values sent as WParam of AVC_Event messages to the caller's window; LParam carries the
		/// event data, such as the mode number or a 0/1 setting flag.
		/// </summary>
		private enum eEventID 
		{
			EVENT_ID_MODECHANGED = 1,
			EVENT_ID_FLASH = 2,
			EVENT_ID_CLOSEGADGET = 3,
			EVENT_ID_SETTINGENABLEDCHANGED = 4,
		}

		#endregion Constants
		#region Private Members

		/// <summary>
		/// Message IDs returned by RegisterWindowMessage; every process that registers the same
		/// name gets the same ID, which is how the caller and this window agree on them. Because
		/// they are only known at run time, WndProc compares them with if/else rather than a
		/// switch.
		/// </summary>
		private int m_msgInit;
		private int m_msgCreate;
		private int m_msgDestroy;
		private int m_msgEvent;
		private int m_msgMethod;
		private int m_msgUSER_CLOSE;
		private int m_msgLive;
		
		/// <summary>
		/// Caller window taken from WParam of the first create message; liveness checks and
		/// mode/flash events go to it, and ReleaseGadget clears it, which also turns the timer's
		/// checks into no-ops.
		/// </summary>
		private IntPtr m_hParent64 = IntPtr.Zero;
		/// <summary>
		/// WParam of the most recent create message; close-gadget and setting-enabled events go
		/// here, and it is not cleared by ReleaseGadget.
		/// </summary>
		private IntPtr m_hLastParent = IntPtr.Zero;
		/// <summary>
		/// The gadget that method messages are forwarded to; null before the first create and after
		/// ReleaseGadget, and while null every method message is ignored.
		/// </summary>
		private UserControl1 m_AVCHost = null;
		/// <summary>
		/// Liveness timer, created once by CreateTimer and closed only in the user-close handler.
		/// </summary>
		private System.Timers.Timer m_timer = null;

		/// <summary>
		/// Form from the first create; while it is non-null, later creates neither replace
		/// m_hParent64 nor start the timer again.
		/// </summary>
		private TransParentForm m_form;
		
		[DllImport("user32.dll")]
		public static extern int MoveWindow(IntPtr hwnd,int X,int Y,int nWidth,int nHeight,int bRepaints);   
		
		[DllImport("user32.dll")]
		public static extern IntPtr GetParent(IntPtr hwnd);   

		[DllImport("user32.dll")]
		public static extern IntPtr SetParent(IntPtr hwnd,IntPtr hParent) ;
		            
		[DllImport("user32.dll")]
		public static extern int RegisterWindowMessage(string strMsgText);  

		/// <summary>
		/// ANSI entry point with 32-bit WParam and LParam. It blocks until the target window has
		/// handled the message and returns that window's result, which is how the liveness check
		/// gets its answer.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "SendMessageA")]
		public static extern int SendMessage(IntPtr hwnd,int wMsg, uint wParam, uint lParam);  

		/// <summary>
		/// Queues the message and returns at once; used for messages to this form itself so they
		/// are handled later by the form's own message loop.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "PostMessageA")]
		public static extern int PostMessage(IntPtr hwnd,int wMsg, uint wParam, uint lParam); 

		#endregion Private Members

		#region Functions

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// The IDs are registered right after the controls are built, so WndProc can tell the AVC
		/// messages apart from the first one it handles.
		/// </summary>
		public Form1()
		{
			InitializeComponent();
			
			m_msgInit = RegisterWindowMessage("AVC_Init");			
			m_msgCreate = RegisterWindowMessage("AVC_Create");
			m_msgDestroy = RegisterWindowMessage("AVC_Destroy");
			m_msgEvent = RegisterWindowMessage("AVC_Event");
			m_msgMethod = RegisterWindowMessage("AVC_Method");
			m_msgUSER_CLOSE = RegisterWindowMessage("AVC_USER_CLOSE");
			m_msgLive = RegisterWindowMessage("AVC_Check_Live");
		}

		/// <summary>
		/// Runs on a thread-pool thread every 3000 ms. The timer is stopped while the check sleeps
		/// so ticks do not pile up. The caller is tried up to three times, one second apart; e.g.
		/// three failed tries cost about 3 s of sleep before destroy is posted. With no caller
		/// handle, only the restart happens.
		/// </summary>
		private void OnTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			m_timer.Stop();
			
			bool bSuccess = false;
			if(IntPtr.Zero != m_hParent64)
			{				
				for (int n=0; n<3; ++n)
				{
					// The caller passes the check only if it returns the same registered message
					// ID as its result.
					int nMsg = SendMessage(m_hParent64,m_msgLive, 0, 0);
					if(m_msgLive == nMsg)
					{
						bSuccess = true;
						break;
					}
					System.Threading.Thread.Sleep(1000);
				}

				if (false == bSuccess)
				{
					// Posted rather than handled here so ReleaseGadget runs on the form's thread,
					// not on the timer thread.
					PostMessage(Handle,m_msgDestroy, 0, 0);
				}
			}

			// If an exception occurs, system will wait for 30 sec to process it in IE. so, we must shat off timer before an exception occurs.
			m_timer.Start();
		}

		/// <summary>
		/// Makes at most one timer; later calls return early. Setting Enabled starts it, and its
		/// Elapsed events go to OnTimer_Elapsed every 3000 ms.
		/// </summary>
		private void CreateTimer()
		{
			if(null != m_timer)
				return;
			m_timer = new System.Timers.Timer();
			m_timer.Enabled = true;
			m_timer.Interval = 3000;
			m_timer.Elapsed += new System.Timers.ElapsedEventHandler(this.OnTimer_Elapsed);			
		}

		/// <summary>
		/// Handles the destroy message; m_AVCHost is used without a null check, so a gadget must
		/// have been created. Clearing the three fields makes later method messages no-ops and
		/// stops liveness checks, and the posted user-close then ends the process.
		/// </summary>
		private void ReleaseGadget()
		{			
			m_AVCHost.DestroyAVCGadget();
			m_AVCHost = null;
			m_form = null;
			m_hParent64 = IntPtr.Zero;
			PostMessage(Handle, m_msgUSER_CLOSE, 0 ,0);

			// Do not close timer because host service is final.
		}

		/// <summary>
		/// Returns a getter's string to the caller under the private format name; null becomes an
		/// empty string, and false means the data is not kept on the clipboard after this process
		/// exits.
		/// </summary>
		private void SetStringToClipboard(string strText)
		{
			if(null == strText)
				strText = "";

			IDataObject iData = new DataObject();
			iData.SetData("AVCHost64_Clipboard", false, strText);	
			Clipboard.SetDataObject(iData, false);
		}

		/// <summary>
		/// Reads a setter's argument, which the caller must place on the clipboard before sending
		/// the method message; returns an empty string when the format is absent, and the as cast
		/// gives null if the stored data is not a string.
		/// </summary>
		private string GetStringFromClipboard()
		{
			IDataObject iData = Clipboard.GetDataObject();

			// Retrieve the data from the clipboard.
			if(iData.GetDataPresent("AVCHost64_Clipboard")) 
			{
				return iData.GetData("AVCHost64_Clipboard") as string;
			}
			return "";
		}

		#endregion Functions
		#region Events

		/// <summary>
		/// Method, init and create return without calling base, and destroy returns after
		/// ReleaseGadget; the user-close message and any other message fall through to
		/// base.WndProc.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			if(m.Msg == m_msgMethod)
			{
				// Abort if AVCHost is not created.
				if(null == m_AVCHost)
				{
					return;
				}

				// Do methods.
                switch ((eMethodID)(Int32)m.WParam)
                {
                    case eMethodID.METHOD_ID_SETAVFOCUS:
                        {
                            m_AVCHost.SetAVCFocus();
                        }
                        break;

                    case eMethodID.METHOD_ID_CHECKHOSTLOADED:
                        {
                            bool bLoaded = m_AVCHost.CheckHostLoaded();
                            // Boolean answers go back as the SendMessage return value: 1 for true,
                            // 0 for false.
                            m.Result = System.IntPtr.Zero;
                            if (bLoaded)
                            {
                                m.Result = System.IntPtr.Zero + 1;
                            }
                        }
                        break;

                    case eMethodID.METHOD_ID_CHECKONEINSTANCE:
                        {
                            bool bCreated = m_AVCHost.CheckOneInstance();
                            m.Result = System.IntPtr.Zero;
                            if (bCreated)
                            {
                                m.Result = System.IntPtr.Zero + 1;
                            }
                        }
                        break;

                    case eMethodID.METHOD_ID_CREATEAVCGADGET:
                        {
                            m_AVCHost.CreateAVCGadget();
                        }
                        break;

                    case eMethodID.METHOD_ID_DESTROYAVCGADGET:
                        {
                            m_AVCHost.DestroyAVCGadget();
                        }
                        break;

                    case eMethodID.METHOD_ID_ONDOCK:
                        {
                            m_AVCHost.OnDock();
                        }
                        break;

                    case eMethodID.METHOD_ID_ONUNDOCK:
                        {
                            m_AVCHost.OnUndock();
                        }
                        break;

                    case eMethodID.METHOD_ID_SETAUDIOPROFILEID:
                        {
                            // Setters take their string argument from the private clipboard format
                            // and return nothing to the caller.
                            string strAudioProfileID = GetStringFromClipboard();
                            m_AVCHost.SetAudioProfileID(strAudioProfileID);
                        }
                        break;

                    case eMethodID.METHOD_ID_SETVIDEOPROFILEID:
                        {
                            string strVideoProfileID = GetStringFromClipboard();
                            m_AVCHost.SetVideoProfileID(strVideoProfileID);
                        }
                        break;

                    case eMethodID.METHOD_ID_SETTARGETFOLDER:
                        {
                            string strTargetFolder = GetStringFromClipboard();
                            m_AVCHost.SetTargetFolder(strTargetFolder);
                        }
                        break;

                    case eMethodID.METHOD_ID_SETTARGETFOLDERID:
                        {
                            string strTargetFolderID = GetStringFromClipboard();
                            m_AVCHost.SetTargetFolderID(strTargetFolderID);
                        }
                        break;
                    case eMethodID.METHOD_ID_SETAUDIOTARGETFOLDER:
                        {
                            string strTargetFolder = GetStringFromClipboard();
                            m_AVCHost.SetAudioTargetFolder(strTargetFolder);
                        }
                        break;

                    case eMethodID.METHOD_ID_SETAUDIOTARGETFOLDERID:
                        {
                            string strTargetFolderID = GetStringFromClipboard();
                            m_AVCHost.SetAudioTargetFolderID(strTargetFolderID);
                        }
                        break;

                    case eMethodID.METHOD_ID_SETTEMPFOLDER:
                        {
                            string strTempFolder = GetStringFromClipboard();
                            m_AVCHost.SetTempFolder(strTempFolder);
                        }
                        break;

                    case eMethodID.METHOD_ID_SETVIDEOEXTRASETTINGS:
                        {
                            string strExtraSettings = GetStringFromClipboard();
                            // Expects exactly three semicolon-separated integers; e.g. "640;480;1"
                            // calls SetVideoExtraSettings(640, 480, 1). Any other count of parts
                            // is ignored, and a part that is not a number makes Convert.ToInt32
                            // throw.
                            string[] strArray = strExtraSettings.Split(';');
                            if (strArray.Length == 3)
                            {
                                m_AVCHost.SetVideoExtraSettings(System.Convert.ToInt32(strArray[0]),
                                                                                      System.Convert.ToInt32(strArray[1]),
                                                                                      System.Convert.ToInt32(strArray[2]));
                            }
                        }
                        break;

                    case eMethodID.METHOD_ID_GETACTIVEMODEID:
                        {
                            long nID = m_AVCHost.GetActiveModeID();
                            // Numeric answers go back as the message result; on a 32-bit process
                            // the IntPtr(long) constructor throws if the value is outside the
                            // Int32 range.
                            m.Result = new System.IntPtr(nID);
                        }
                        break;

                    case eMethodID.METHOD_ID_GETAUDIOPROFILEID:
                        {
                            string strAudioProfileID = m_AVCHost.GetAudioProfileID();
                            // Getters put their string on the private clipboard format, and the
                            // caller reads it once SendMessage has returned.
                            SetStringToClipboard(strAudioProfileID);
                        }
                        break;

                    case eMethodID.METHOD_ID_GETAUDIOFORMAT:
                        {
                            string strAudioFormat = m_AVCHost.GetAudioFormat();
                            SetStringToClipboard(strAudioFormat);
                        }
                        break;

                    case eMethodID.METHOD_ID_GETALLAUDIOFORMAT:
                        {
                            string strAudioFormat = m_AVCHost.GetAllAudioFormat();
                            SetStringToClipboard(strAudioFormat);
                        }
                        break;

                    case eMethodID.METHOD_ID_GETVIDEOPROFILEID:
                        {
                            string strVideoProfileID = m_AVCHost.GetVideoProfileID();
                            SetStringToClipboard(strVideoProfileID);
                        }
                        break;

                    case eMethodID.METHOD_ID_GETVIDEOFORMAT:
                        {
                            string strVideoFormat = m_AVCHost.GetVideoFormat();
                            SetStringToClipboard(strVideoFormat);
                        }
                        break;

                    case eMethodID.METHOD_ID_GETALLVIDEOFORMAT:
                        {
                            string strVideoFormat = m_AVCHost.GetAllVideoFormat();
                            SetStringToClipboard(strVideoFormat);
                        }
                        break;

                    case eMethodID.METHOD_ID_GETTARGETFOLDER:
                        {
                            string strTargetFolder = m_AVCHost.GetTargetFolder();
                            SetStringToClipboard(strTargetFolder);
                        }
                        break;

                    case eMethodID.METHOD_ID_GETTARGETFOLDERID:
                        {
                            string strTargetFolderID = m_AVCHost.GetTargetFolderID();
                            SetStringToClipboard(strTargetFolderID);
                        }
                        break;

                    case eMethodID.METHOD_ID_GETAUDIOTARGETFOLDERID:
                        {
                            string strTargetFolderID = m_AVCHost.GetAudioTargetFolderID();
                            SetStringToClipboard(strTargetFolderID);
                        }
                        break;

                    case eMethodID.METHOD_ID_GETAUDIOTARGETFOLDER:
                        {
                            string strTargetFolder = m_AVCHost.GetAudioTargetFolder();
                            SetStringToClipboard(strTargetFolder);
                        }
                        break;

                    case eMethodID.METHOD_ID_GETAUDIOISFIXED:
                        {
                            bool bIsFixed = m_AVCHost.GetAudioIsFixed();
                            m.Result = System.IntPtr.Zero;
                            if (bIsFixed)
                            {
                                m.Result = System.IntPtr.Zero + 1;
                            }
                        }
                        break;

                    case eMethodID.METHOD_ID_GETVIDEOISFIXED:
                        {
                            bool bIsFixed = m_AVCHost.GetVideoIsFixed();
                            m.Result = System.IntPtr.Zero;
                            if (bIsFixed)
                            {
                                m.Result = System.IntPtr.Zero + 1;
                            }
                        }
                        break;

                    case eMethodID.METHOD_ID_GETTEMPFOLDER:
                        {
                            string strTempFolder = m_AVCHost.GetTempFolder();
                            SetStringToClipboard(strTempFolder);
                        }
                        break;

                    case eMethodID.METHOD_ID_GETVIDEOSCREENADAPTATION:
                        {
                            int nWidth;
                            long nHeight;
                            // The width comes in through LParam and the gadget's answer goes back
                            // as the message result.
                            nWidth = (Int32)m.LParam;
                            nHeight = m_AVCHost.GetVideoScreenAdaptation(nWidth);
                            m.Result = new System.IntPtr(nHeight);
                        }
                        break;

                    case eMethodID.METHOD_ID_GETVIDEOCOMPATIBILITY:
                        {
                            int nWidth;
                            long nHeight;
                            nWidth = (Int32)m.LParam;

                            // Same exchange as the screen-adaptation case: width in LParam, answer
                            // as the result.
                            nHeight = m_AVCHost.GetVideoCompatibility(nWidth);
                            m.Result = new System.IntPtr(nHeight);
                        }
                        break;

                    case eMethodID.METHOD_ID_GETACTIVEMODEFRIENDLYNAME:
                        {
                            string strModeFriendlyName;
                            strModeFriendlyName = m_AVCHost.GetActiveModeFriendlyName();
                            SetStringToClipboard(strModeFriendlyName);
                        }
                        break;

                    case eMethodID.METHOD_ID_GETACTIVEMODESTRID:
                        {
                            string strModeFriendlyNameID;
                            strModeFriendlyNameID = m_AVCHost.GetActiveModeStrID();
                            SetStringToClipboard(strModeFriendlyNameID);
                        }
                        break;

                    case eMethodID.METHOD_ID_REFRESHUI:
                        {
                            m_AVCHost.RefreshUI();
                        }
                        break;
                }
				// Returning here keeps base.WndProc from handling the message, so the m.Result set
				// above is what the sender receives.
				return;
			}
			else if(m.Msg == m_msgInit)
			{
				// Init process.
				m.Result = new IntPtr(10251978);
				// Init only answers with a fixed result and changes no state.
				return;
			}
			else if(m.Msg == m_msgCreate)
			{
				// Create.
				System.Threading.Thread.Sleep(500);

				// Create transparent form.				
				TransParentForm transParentForm = null;
				if(null == transParentForm)
				{
					transParentForm = new TransParentForm();
					// WParam holds the caller's window; the new form is attached to that window's
					// parent, so it sits beside the caller's window rather than inside it.
					SetParent(transParentForm.Handle, GetParent(m.WParam));

					transParentForm.ControlBox = false;				
					transParentForm.Text = "AVCHost64";				
					// Placed at the parent's top-left corner with the same 130x150 size the gadget
					// uses.
					MoveWindow(transParentForm.Handle, 0, 0, 130, 150, 1);

                    //  Create form region from bitmap
                    System.Reflection.Assembly myAssembly;
                    System.IO.Stream myStream;
                    myAssembly = System.Reflection.Assembly.GetExecutingAssembly();
                    // BitmapRegion treats the bitmap's top-left pixel colour as transparent and
                    // cuts the form's region to the other pixels; it also resizes the form to the
                    // bitmap, so Size is set back to 130x150 afterwards.
                    myStream = myAssembly.GetManifestResourceStream("AVCHostService.MonoBackground.bmp");
                    Bitmap bmpBackground = new Bitmap(myStream);
                    BitmapRegion.CreateControlRegion(transParentForm, bmpBackground);
					transParentForm.Size = new Size(130, 150);
				}

				// Create a gadget
				UserControl1 userControl1 = null;
				if(null == userControl1)
				{
					// The gadget fills the form, and its four events are routed to the Fire
					// methods below, which relay them to the caller.
					userControl1 = new UserControl1();
					userControl1.Dock = DockStyle.Fill;
					userControl1.Parent = transParentForm;
					userControl1.Size = new Size(130, 150);
					userControl1.TabIndex = 0;
					userControl1.Show();
				
					userControl1.OnAvcModeChanged += new UserControl1.OnAvcModeChangedHandler(this.FireOnAvcModeChanged);
					userControl1.OnAvcFlash += new UserControl1.OnAvcFlashHandler(this.FireOnAvcFlash);
					userControl1.OnCloseGadget += new UserControl1.OnCloseGadgetHandler(this.FireOnCloseGadget);
					userControl1.OnAvcSettingEnabledChanged += new UserControl1.OnAvcSettingEnabledChangedHandler(this.FireOnAvcSettingEnabledChanged);
				}
				// Only the first create records the caller handle and starts the liveness timer;
				// later creates still update m_hLastParent.
				if(null == m_form)
				{
					m_hParent64 = m.WParam;
					m_form = transParentForm;
					CreateTimer();
				}
				// A gadget built by a later create while one is already hosted is not stored, so
				// method messages keep going to the first one, though the new form is still shown.
				if(null == m_AVCHost)
				{
					m_AVCHost = userControl1;
				}
				else
				{
					userControl1 = null;
				}

				m_hLastParent = m.WParam;

				if(null != transParentForm)
				{
					transParentForm.Visible = true;
				}

				return;
			}
			else if(m.Msg == m_msgDestroy)
			{
				// Destroy process.
				ReleaseGadget();
				
				return;
			}

			else if(m.Msg == m_msgUSER_CLOSE)
			{
				try
				{
					// The timer is stopped and closed before the process is killed, so no liveness
					// tick runs during shutdown.
					m_timer.Stop();
					m_timer.Close();
					m_timer = null; 
					System.Diagnostics.Process.GetCurrentProcess().Kill();
				}
				catch
				{
				}
			}

			base.WndProc(ref m);
		}		

		/// <summary>
		/// Mode changes go to the first caller and are dropped once ReleaseGadget clears it; the
		/// long mode is cut to its low 32 bits by the uint cast.
		/// </summary>
		private void FireOnAvcModeChanged(long nMode)
		{
			if(IntPtr.Zero != m_hParent64)
			{
				SendMessage(m_hParent64,m_msgEvent,(uint)eEventID.EVENT_ID_MODECHANGED, (uint)nMode);
			}
		}

		/// <summary>
		/// Flash events follow the same rule: sent to the first caller only while its handle is
		/// set.
		/// </summary>
		private void FireOnAvcFlash()
		{
			if(IntPtr.Zero != m_hParent64)
			{
				SendMessage(m_hParent64,m_msgEvent,(uint)eEventID.EVENT_ID_FLASH, (uint)0);
			}
		}

		/// <summary>
		/// Close-gadget events go to the most recent creator, and are still sent after
		/// ReleaseGadget because m_hLastParent is never cleared.
		/// </summary>
		private void FireOnCloseGadget()
		{
			if(IntPtr.Zero != m_hLastParent)
			{
				SendMessage(m_hLastParent,m_msgEvent,(uint)eEventID.EVENT_ID_CLOSEGADGET, 0);
			}
		}

		private void FireOnAvcSettingEnabledChanged(bool bSettingEnabled)
		{
			if(IntPtr.Zero != m_hLastParent)
			{
                // The flag travels in LParam as 1 for enabled and 0 for disabled.
                uint nSettingEnabled = 0;
                if (bSettingEnabled)
                {
                    nSettingEnabled = 1;
                }

                SendMessage(m_hLastParent, m_msgEvent, (uint)eEventID.EVENT_ID_SETTINGENABLEDCHANGED, nSettingEnabled);
			}
		}

		private void button1_Click(object sender, System.EventArgs e)
		{

		}

		#endregion Events
		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer container is released here; the timer is closed in the user-close
			// handler.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// Form1
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6, 13);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(0, 0);
			this.ControlBox = false;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Form1";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "AVCHostService";
			this.Opacity = 0;
			this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
			this.ResumeLayout(false);
		}
		#endregion
	}
}
