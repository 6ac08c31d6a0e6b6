/*
 * Connects an IAComParser and an IAPlayerHandler to a BrowserPane. After construction, build
 * creates the parser, subscribes to its events and wires handlers, then creates the player handler
 * and hooks its events. Parser events drive navigation, printing, error messages and launching an
 * exe. Player events update D3DApp.theApp.CurrentState.DMXExperience, post window messages to the
 * application and switch the pane between PCF, player and browser. m_bEnableControls gates player
 * events: error 0 turns it off, and error 1 or a STOP state turns it back on.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using EvreDex;
using CommonUIManaged;
using System.Diagnostics;
using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;
using MessageBox=CommonUIManaged.UIObjects.MessageBox;
using CommonUIManaged.Utility;

namespace CommonUIManaged.UIObjects
{
	/// <summary>
	/// This class is used to receive the event of ComParser
	/// and affect the UI behaviors.
	///
	///   We move the implementation of ia_fw_receiver from mfc dll to ManagedC.
	///  Because we need to access pane to update UI.
	/// </summary>
	public class IABrowserImpl: IAFrameWorkHandler
	{
		#region Member data
		protected BrowserPane m_Pane;

		protected IAComParser m_parserObj;

		protected IAPlayerHandler m_playerHandler;

		/// <summary>
		/// Shared by all instances, so DLLInit.MInitialize runs at most once per process.
		/// </summary>
		protected static bool m_bInitialized = false;
		#endregion

		/// <summary>
		/// Win32 PostMessage queues a message for the window and returns without waiting for it to
		/// be handled.
		/// </summary>
		[DllImport("User32")] 
		protected static extern bool PostMessage(IntPtr hWnd, UInt32 msg, UInt32 wParam, UInt32 lParam);

		public IABrowserImpl()
		{
			// This constructor leaves the pane null and skips native initialisation.
			m_Pane = null;
			m_parserObj = null;
            m_playerHandler = null;	
			m_parser = new uops_parser();
		}

		public IABrowserImpl (BrowserPane pPane)
		{
			m_Pane = pPane;
			// The native DLL is initialised only when the view has an IAManagerHandler.
			if( D3DApp.theApp.View.IAManagerHandler != null )
				InitParser();
			m_parser = new uops_parser();
		}

		protected static void InitParser()
		{
			if (!m_bInitialized)
			{
				DLLInit.MInitialize();
				m_bInitialized = true;
			}			
		}

		public override void Dispose(bool bDisposing)
		{
			// Events are unhooked first, then the player handler and parser are disposed;
			// m_parserObj is nulled, so Parser returns null afterwards.
			this.release_events();

            if (m_playerHandler != null)
            {
                m_playerHandler.Dispose();
            }

			if (m_parserObj != null)
			{
				m_parserObj.Dispose();
			}
			m_parserObj = null;
			base.Dispose(bDisposing);
		}

		public void build()
		{
			try
			{
				m_parserObj = new IAComParser();
				m_parserObj.Owner = "EvreDex";
				// A zero return from FinalConstruct is treated as success; otherwise nothing is
				// wired and m_playerHandler stays null, which the public wrappers need set.
				if (m_parserObj.FinalConstruct(this)==0)
				{
					// The pane's native browser window handle is passed as an Int32.
					m_parserObj.SetParentWindow(m_Pane.BrowserHandle.ToInt32());
					instantiate();  // RouterFrameWorkHandler impl

					{
						System.Collections.ArrayList events=new System.Collections.ArrayList();
						events.Add(EvreDex.IAFrameWorkHandler.gcEvent_BeforeNavigate);
						events.Add(EvreDex.IAFrameWorkHandler.gcEvent_NavigateDisk);
						events.Add(EvreDex.IAFrameWorkHandler.gcEvent_NavigateEnhanced);
						events.Add(EvreDex.IAFrameWorkHandler.gcEvent_NavigateMovie);
						events.Add(EvreDex.IAFrameWorkHandler.gcEvent_LastInSequence);
						// Subscribes to five parser events under the "EvreDex" owner.
						this.subscribe_events(events, "EvreDex");
					}

					this.Navigate += new IReceivable.__Delegate_Navigate(this.OnNavigate);
					this.StopPCF += new EvreDex.IReceivable.__Delegate_StopPCF(this.OnStopPCF);
					this.StartPCF += new EvreDex.IReceivable.__Delegate_StartPCF(this.OnStartPCF);
					
					this.Print += new EvreDex.IReceivable.__Delegate_Print(this.OnPrint);
                    this.DisplayErrorMessage += new IReceivable.__Delegate_DisplayErrorMessage(this.OnDisplayErrorMessage);
					this.ExitAndLaunchExe += new IReceivable.__Delegate_ExitAndLaunchExe(this.OnExitAndLaunchExe);

                    // Initialize IAPlayerHandler

                    m_playerHandler = new IAPlayerHandler();
                    // instantiate is called before the handler's events are hooked.
                    m_playerHandler.instantiate();

                    m_playerHandler.UOPsEvent += new IRouterReceivable.__Delegate_UOPsEvent(this.OnUops);
                    m_playerHandler.StateEvent += new IRouterReceivable.__Delegate_StateEvent(this.OnState);

                    m_playerHandler.CurrentTimeEvent += new IRouterReceivable.__Delegate_CurrentTimeEvent(this.OnCurrentTimeEvent);
                    m_playerHandler.MouseEvent += new IRouterReceivable.__Delegate_MouseEvent(this.OnMouseEvent);
                    m_playerHandler.DomainEvent += new IRouterReceivable.__Delegate_DomainEvent(this.OnDomainEvent);
                    m_playerHandler.ParentalEvent += new IRouterReceivable.__Delegate_ParentalEvent(this.OnParentalEvent);
                    m_playerHandler.PlayNavigate += new IRouterReceivable.__Delegate_PlayNavigate(this.OnPlayNavigate);
                    m_playerHandler.ErrorEvent += new IRouterReceivable.__Delegate_ErrorEvent(this.OnErrorEvent);
                    // MouseEvent gets a second handler: OnMouseEvent forwards the position as a
                    // move, while m_playerHandler_MouseEvent posts a message for button state 514.
                    m_playerHandler.MouseEvent += new IRouterReceivable.__Delegate_MouseEvent(this.m_playerHandler_MouseEvent);
				}
			}
			catch (Exception exc) 
			{
				// Any failure is traced and shown to the user, leaving the object partly built.
				Trace.WriteLine(exc.Message);
				ErrorMessageBox.ShowError(exc);
			}
		}

		public IAComParser Parser
		{
			get 
			{
				return m_parserObj;
			}
		}

		public override int push_event(string par1, ref object par2)
		{
			// Every pushed event is accepted and ignored.
			return 0;
		}

		#region Overriding IAFrameWorkHandler function
		private void OnNavigate(string url)
		{
			m_Pane.DeferParsedNavigation(url); //Post navigate event for showing PCF at first
		}
		#endregion

		#region Nav_CounterManager
		/// <summary>
		/// Holds the latest positive uops count handed to the toolbar state.
		/// </summary>
		public uops_parser m_parser;

        public delegate void UOPsEvent(int nUops);
        public UOPsEvent OnUopsChange;

        protected bool m_bIsPCF = false;

		public void OnUops(int nUops)
		{
            // Ignored while controls are disabled, and counts of zero or less are dropped. A
            // positive count goes to OnUopsChange, into m_parser.uops and to the toolbar state,
            // then message 1046 is posted to the app window.
            if (!m_bEnableControls)  // ignore all the message if control disabled
                return;

            Trace.WriteLine("uops= " + nUops.ToString());

            if (nUops > 0)
            {	// for uops only
                if (OnUopsChange != null)
                {
                    OnUopsChange(nUops);
                }

				m_parser.uops = nUops;
				ToolbarButtonState.theToolbarButtonState.UpdateParser(m_parser);

				PostMessage(((System.Windows.Forms.Control)D3DApp.theApp).Handle, 1046, 0, 0);
            }

		}

		public void SetClosedCaption(bool bVal)
		{
            m_playerHandler.ClosedCaption = bVal;
		}

        public void SetSubpictureLanguage(int inLCID)
        {
            m_playerHandler.SetSubpictureLanguage(inLCID);
        }

        public void SetAudioLanguage(int inLCID)
        {
            m_playerHandler.SetAudioLanguage(inLCID);
        }


		#endregion

		#region Public wrappers
		public void play(string strCdPath)
		{
			// A non-zero PlayState resumes with play; at zero the player is started from
			// strCdPath, and a null or empty path does nothing.
			if (this.m_playerHandler.PlayState != 0)
			{
				m_playerHandler.play();
			}
			else
			{
				if (strCdPath != null && strCdPath.Length > 0)
				{
					m_playerHandler.InitAndPlay(strCdPath);
				}
			}

		}

		public void stop()
		{
			m_playerHandler.stop();
		}

		public void Menu(int nMenu)
		{
			m_playerHandler.Menu( nMenu);
		}

		public void prevPG()
		{
            m_playerHandler.prevPG();
		}

		public void nextPG()
		{
		    m_playerHandler.nextPG();
		}

		public void pause()
		{
			m_playerHandler.pause();
		}

		public void rewind(int speed)
		{
			m_playerHandler.rewind(speed);
		}

		public void fastForward(int speed)
		{
		    m_playerHandler.fastForward(speed);
		}

		public void Up()
		{
			m_playerHandler.Up();
		}
		
		public void Down()
		{
			m_playerHandler.Down();
		}
		
		public void Left()
		{
			m_playerHandler.Left();
		}

		public void Right()
		{
			m_playerHandler.Right();
		}

		public void ActivateButton()
		{
			m_playerHandler.ActivateButton();
		}

        public int TotalNumAudio
        {
            // These read straight from the player handler on each access.
            get { return m_playerHandler.TotalNumAudio; }
        }

        public int TotalNumAngle
        {
            get { return m_playerHandler.TotalNumAngle; }
        }

        public int TotalNumSubpicture
        {
            get { return m_playerHandler.TotalNumSubpicture; }
        }

        public int TotalNumChaptersInTitle
        {
            get { return m_playerHandler.TotalNumChaptersInTitle; }
        }

        public int ChapterNumber
        {
            get {
				return m_playerHandler.ChapterNumber;
			}
        }

        public int PlayState
        {
            get { return m_playerHandler.PlayState; }
        }

        public int AngleNumber
        {
            get { return m_playerHandler.AngleNumber; }
            set { m_playerHandler.AngleNumber = value; }
        }

        public int AudioNumber
        {
            get { return m_playerHandler.AudioNumber; }
            set { m_playerHandler.AudioNumber = value; }
        }

        public int SubpictureNumber
        {
            get { return m_playerHandler.SubpictureNumber; }
            set { m_playerHandler.SubpictureNumber = value; }
        }

        public void EnableSubpicture(bool bEnable)
        {
            m_playerHandler.EnableSubpicture(bEnable);
        }

        /// <summary>
        /// Returns String representation of the 8bit language index (audioStreamIndex)
        /// </summary>
        /// <param name="index"></param>
        /// <returns>Returns the a blank string (String.Empty) if it can't find a code</returns>
        public string AudioLanguageByIndex(int index)
        {
            return m_playerHandler.get_AudioLanguageByIndex(index);
        }

        /// <summary>
        /// Returns String representation of the 8bit language index (subpictureStreamIndex)
        /// </summary>
        /// <param name="index"></param>
        /// <returns>Returns the a blank string (String.Empty) if it can't find a code</returns>
        public string SubpictureLanguageByIndex(int index)
        {
            return m_playerHandler.get_SubpictureLanguageByIndex(index);
        }

		#endregion // Public wrappers

		#region Used by NavigationCountManager
        void OnState(int nState)
        {
            Trace.WriteLine("## IA Play State changes to " + nState.ToString());

            // While controls are disabled only a STOP state is handled, and it re-enables them.
            // Each handled state writes a code to DMXExperience.PlayState: PCF and PLAYING 2,
            // PAUSE 1, STOP 0, FORWARD 6, BACKWARD 7; other states change nothing.
            if (!m_bEnableControls && nState != (int)RouterFrameWorkHandler.IA_PLAY_STATE.IA_PLAY_STATE_STOP)
                return;
            else if (m_bEnableControls == false)
                m_bEnableControls = true;

            switch ((RouterFrameWorkHandler.IA_PLAY_STATE)nState)
            {
                case RouterFrameWorkHandler.IA_PLAY_STATE.IA_PLAY_STATE_PCF:
                    // PCF also starts PCF video on the pane and closes its thumbnail pages.
                    m_Pane.InitPCFVideo();
                    D3DApp.theApp.CurrentState.DMXExperience.PlayState = 2;
					m_Pane.CloseThumbnailPages();
					break;
				case RouterFrameWorkHandler.IA_PLAY_STATE.IA_PLAY_STATE_PLAYING:
					D3DApp.theApp.CurrentState.DMXExperience.PlayState = 2;
					m_Pane.InitPlayer();
					break;
				case RouterFrameWorkHandler.IA_PLAY_STATE.IA_PLAY_STATE_PAUSE:
					D3DApp.theApp.CurrentState.DMXExperience.PlayState = 1;
					break;
				case RouterFrameWorkHandler.IA_PLAY_STATE.IA_PLAY_STATE_STOP:
					D3DApp.theApp.CurrentState.DMXExperience.PlayState = 0;
					// STOP also sets VideoProcess to -1.
					D3DApp.theApp.CurrentState.DMXExperience.VideoProcess = -1;
					break;
                case RouterFrameWorkHandler.IA_PLAY_STATE.IA_PLAY_STATE_FORWARD:
					D3DApp.theApp.CurrentState.DMXExperience.PlayState = 6;
					break;
                case RouterFrameWorkHandler.IA_PLAY_STATE.IA_PLAY_STATE_BACKWARD:
					D3DApp.theApp.CurrentState.DMXExperience.PlayState = 7;
					break;
			}
		}

		void OnCurrentTimeEvent(int nElapsedTime, int nTotalTime)
		{
            // Skipped while controls are disabled or while the player's PlayState is 2. Message
            // 1047 carries elapsed and total time, and their ratio becomes VideoProcess, e.g. 30
            // and 120 give 0.25; with a total of zero the double division gives NaN or Infinity
            // instead of throwing.
            if (!m_bEnableControls) { // ignore all the message if control disabled
                return;
            }
			
			if( this.m_playerHandler.PlayState == 2 )
				return;

			PostMessage( D3DApp.theApp.Handle, 1047, (uint)nElapsedTime, (uint)nTotalTime);
			D3DApp.theApp.CurrentState.DMXExperience.VideoProcess = (double)nElapsedTime / (double)nTotalTime;
		}

		/// <summary>
		/// Gate for player events; see OnErrorEvent and OnState for what turns it on and off.
		/// </summary>
		protected bool m_bEnableControls = true;

		private void OnStartPCF()
		{
			m_bIsPCF = true;
		}

		private void OnStopPCF()
		{
			m_Pane.Redraw=true;
		}

		private void OnDisplayErrorMessage(int errCode)
		{
            // The text is the resource string keyed by the error code; the pane is cleaned up
            // after the box is shown.
            string message = ResourceManager.theResourceManager.GetString(0, "InterActualError." + errCode.ToString());
            MessageBox.Show(message, null, MessageBox.DMXMessageBoxButtons.OK, 0L);
            m_Pane.CleanUp();
		}
				
		private void OnMouseEvent(int x, int y, int nButtonState)
		{
            // Forwarded as a move with no button pressed; nButtonState is not used here.
            MouseEventArgs e = new MouseEventArgs((MouseButtons) 0, 0, x, y, 0); 
			D3DApp.theApp.View.OnFormsMouseMove(null,e);
        }

		private void OnDomainEvent(int nDomain)
		{
		}

		private void OnParentalEvent(int nParental, int nCountry)
		{
		}

		private void OnExitAndLaunchExe(string exeFilePath)
		{
			//Validate that the exe exists before attempting to launch it
			System.IO.FileInfo  fileInfo = new System.IO.FileInfo(exeFilePath);
			// A path that does not exist is ignored without notice.
			if (fileInfo.Exists == true)
			{
				this.m_Pane.LaunchOnExit(exeFilePath);
			}
		}

		private void OnPrint(string filepath)
		{
			FilePrint printobj=new FilePrint (filepath);
			printobj.Printing ();
		}
		
		private void OnPlayNavigate(string url)
		{
            if (m_Pane != null)
            {
                m_Pane.BrowseTo(url);
            }
		}

        private void OnErrorEvent(int nError)
        {
            // 0 stops play, disables controls and arms a one-shot double-click handler; 1
            // re-enables controls; 4008 shows the "region.error.title" message. Other codes are
            // ignored.
            if (nError == 0)
            {
                D3DApp.theApp.CurrentState.DMXExperience.PlayState = 0;

                m_bEnableControls = false;  // don't process all message

                D3DApp.theApp.DMXDoubleClick += new EventHandler(this.OnFormDoubleClick);
            }
            else if (nError == 1)
            {
                m_bEnableControls = true;
            }
			else if (nError == 4008)
			{
				string strTitle = ResourceManager.theResourceManager.GetString(0, "region.error.title");
				MessageBox msg = new MessageBox(strTitle, D3DApp.theApp.Name, MessageBox.DMXMessageBoxButtons.OK, null, 0);
				msg.Show();
			}
        }

        private void OnFormDoubleClick(object sender, System.EventArgs e)
        {
            if (m_playerHandler.FullScreen)
                m_playerHandler.FullScreen = false;  // restore to non-fullscreen

            // Removing a new delegate instance works because delegates compare equal by target and
            // method, so the handler runs once per arming.
            D3DApp.theApp.DMXDoubleClick -= new EventHandler(this.OnFormDoubleClick);
        }

        private void m_playerHandler_MouseEvent(int x, int y, int nButtonState)
        {
            // Button state 514 is answered by posting message 513 to the app window with zero
            // parameters.
            if (nButtonState == 514)
            {
                PostMessage(D3DApp.theApp.Handle, 513, 0, 0);
            }
        }

		#endregion
	}
}
