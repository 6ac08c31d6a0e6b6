/*
 * Main application view that draws a top toolbar (trans pane), a bottom control pane and the music
 * follow-me, time and current-user panes on top of the regular child panes, and routes mouse,
 * keyboard and remote input to them. The constructor loads these panes from XML resources, and
 * RenderChildren draws the normal children first and the special panes after them. A mouse move
 * shows the toolbars and shrinks the current pane to the video area. It also starts a one-shot
 * five-second timer that, in full-screen mode, posts a message to the main window once the cursor
 * is outside both toolbars. Launch methods set the app's current location, load a plugin or
 * activate a pane, then highlight a toolbar button; every CurrentPane assignment refreshes the
 * home and play button states.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Collections;
using System.Collections.Specialized;
using System.Xml;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using CommonUIManaged.Engine;
using CommonUIManaged.Utility;
using CommonUIManaged.UIObjects;
using CommonUIManaged.PlugIn;
using CommonUIManaged.Utility.InputToolKit;
using VelmeNix.Panes;
using Cursor = CommonUIManaged.Utility.InputToolKit.Cursor;

namespace VelmeNix.App
{
	public class DMXView :CommonUIManaged.UIObjects.View
	{     
        public override CommonUIManaged.UIObjects.Pane CurrentPane
        {
            get
            {
                return base.CurrentPane;
            }

            // Every assignment, even of the same pane, raises OnCurrentPaneChanged with null
            // sender and args; the constructor subscribes CurrentPaneChanged to it, so the home
            // button and play button states are recomputed after each pane switch.
            set
            {
                base.CurrentPane = value;
                if (OnCurrentPaneChanged != null)
                {
                    OnCurrentPaneChanged(null,null);
                }
            }
        }

        public event EventHandler OnCurrentPaneChanged;
		#region Private Variable.

        protected VelmeNix.Panes.TransPane transPane = null;
        protected VelmeNix.Panes.ControlPane controlPane = null;
        /// <summary>
        /// Set only when MusicFollowMePane.xml yields a MusicFollowMePane; it stays null otherwise,
        /// and the MusicFollowMePane property then returns null.
        /// </summary>
        private MusicFollowMePane followMePane = null;
		private VolumePane volumePane = null;
        private TimePane timePane = null;
        private CurrentUserPane userPane = null;

        protected PlaybackDefaultPane m_nDefaultPlaybackPane;
        
		#endregion

		#region Public Variable
		/// <summary>
		/// Help topic number that F1 opens in OnFormsKeyDown; it is a public field, so the topic
		/// can be changed per view.
		/// </summary>
		public int HelpID = 3000;
		public const int VIEW_WIDTH = 800, VIEW_HIGHT = 600;	// design size of the view layout (View.xml), the size panes are laid out in

		#endregion
		
		[DllImport("User32", EntryPoint = "SendMessage")]
		protected static extern bool SendMessage(IntPtr hWnd, uint msg, int wParam, int lParam);

		/// <summary>
		/// PostMessage queues the message to the window's thread and returns without waiting;
		/// TimerProc, which runs on a thread-pool thread, uses it to signal the main window.
		/// </summary>
		[DllImport("User32", EntryPoint = "PostMessage")]
		protected static extern bool PostMessage(IntPtr hWnd, uint msg, UInt32 wParam, UInt32 lParam);

		[DllImport("User32", EntryPoint = "SendMessage")]
		protected static extern bool SendMessage(IntPtr hWnd, uint msg, UInt32 wParam, UInt32 lParam);

        #region Private Variable

        /// <summary>
        /// Static, so it is shared by every DMXView instance. It is true while the last handled
        /// mouse move was inside a toolbar's client rect, and TimerProc rechecks it against the
        /// live cursor before posting.
        /// </summary>
        static bool m_bInToolbars = false;

        /// <summary>
        /// Last screen cursor position handled by OnFormsMouseMove; starting at -1 makes the first
        /// move always count as a change.
        /// </summary>
        private int X_Pos = -1;
        private int Y_Pos = -1;

        /// <summary>
        /// Holds the full-screen flag that SwitchFullScreenMode toggles and that ShowToolbars,
        /// MaximizeMainWindow and TimerProc read.
        /// </summary>
        private FullScreenControl m_nFullScreenModeControl=new FullScreenControl();
        #endregion
		/// <summary>
		/// Each pane is created from its XML resource in this view's assembly, and the as casts
		/// leave a field null when the resource builds an object of another type. Only the
		/// follow-me pane is registered with DMXFollowMeManager, and only when it was created. The
		/// in-progress subscription lets a running job pause follow-me playback and hide the
		/// toolbars.
		/// </summary>
		public DMXView(CommonUIManaged.UIObjects.UIObject parent, XmlNode node,int iAssembly):base(parent,node,iAssembly)
		{
            transPane = CommonUIManaged.Engine.ResourceManager.theResourceManager[base.Assembly].CreateSingleObjectFromFile(this, "TransPane.xml") as VelmeNix.Panes.TransPane;
            controlPane = CommonUIManaged.Engine.ResourceManager.theResourceManager[base.Assembly].CreateSingleObjectFromFile(this, "ControlPane.xml") as VelmeNix.Panes.ControlPane;
            timePane = CommonUIManaged.Engine.ResourceManager.theResourceManager[base.Assembly].CreateSingleObjectFromFile(this, "TimeDisplay.xml") as TimePane;
            userPane = CommonUIManaged.Engine.ResourceManager.theResourceManager[base.Assembly].CreateSingleObjectFromFile(this, "CurrentUser.xml") as CurrentUserPane;
            Pane pane=CommonUIManaged.Engine.ResourceManager.theResourceManager[base.Assembly].CreateSingleObjectFromFile(this, "MusicFollowMePane.xml") as CommonUIManaged.UIObjects.Pane;
		    if(pane!=null)
            {
                followMePane = pane as MusicFollowMePane;
                CommonUIManaged.Engine.DMXFollowMeManager.theManager.Add(pane as IDMXFollowMe);
            }

            CommonUIManaged.D3DApp.theApp.OnInProgressChanged += new CommonUIManaged.D3DApp.InProgressChangedHandler(OnInProgressChanged);	
            OnCurrentPaneChanged += new EventHandler(CurrentPaneChanged);
		}//fn DMXView

		#region Properties

        /// <summary>
        /// After the trans pane handles the maximize, full-screen mode hides it, so later only the
        /// control pane can reappear. The audio player is then repositioned with an empty rectangle
        /// and false.
        /// </summary>
        public override void MaximizeMainWindow()
        {
            if (TransPane != null)
            {
                TransPane.MaximizeMainWindow();
            }

            if (m_nFullScreenModeControl.bFullScreenMode)
            {
                TransPane.Visible = false;
            }

            if (CommonUIManaged.D3DApp.AudioPlayer != null)
            {
                CommonUIManaged.D3DApp.AudioPlayer.Position(new Rectangle(0, 0, 0, 0), false);
            }
        }//fn MaximizeMainWindow

        /// <summary>
        /// Unlike MaximizeMainWindow, restoring leaves the trans pane's visibility to the pane
        /// itself; the audio player gets the same empty-rectangle repositioning.
        /// </summary>
        public override void RestoreMainWindow()
        {
            if (TransPane != null)
            {
                TransPane.RestoreMainWindow();
            }

            if (CommonUIManaged.D3DApp.AudioPlayer != null)
            {
                CommonUIManaged.D3DApp.AudioPlayer.Position(new Rectangle(0, 0, 0, 0), false);
            }
        }//fn RestoreMainWindow

        public PlaybackDefaultPane DefaultPlaybackPane
        {
            get { return m_nDefaultPlaybackPane; }
            set { m_nDefaultPlaybackPane = value; }
        }

        public override CommonUIManaged.UIObjects.Pane TopToolbar
        {
            get { return transPane; }
        }

        public override CommonUIManaged.UIObjects.Pane BottomToolbar
        {
            get { return controlPane; }
        }

        public VelmeNix.Panes.ControlPane ControlPane
        {
            get { return controlPane; }
        }

	    public VelmeNix.Panes.MusicFollowMePane MusicFollowMePane
        { 
            get{return followMePane;}
        }

        public VelmeNix.Panes.VolumePane VolumePane
        {
            get { return volumePane; }
        }

        public VelmeNix.Panes.TransPane TransPane
        {
            get { return transPane; }
        }

        public VelmeNix.Panes.TimePane TimePane
        {
            get { return timePane; }
        }

        public VelmeNix.Panes.CurrentUserPane UserPane
        {
            get { return userPane; }
        }

        /// <summary>
        /// True while Enlarge has hidden the cursor; the next real mouse move in OnFormsMouseMove
        /// shows it again and clears the flag.
        /// </summary>
        public bool CursorState
        {
            get { return mbCursorHided; }
        }

		#endregion
		
		#region Render Functions

		/// <summary>
		/// Called from RenderChildren after the regular children, so these panes are drawn over
		/// them. While drawing, it also refreshes the cached follow-me and volume rectangles every
		/// frame.
		/// </summary>
		private void RenderSpecialPane(Microsoft.DirectX.Direct3D.Device device)
		{												
			base.RenderSpecialChild(transPane, device);																			               	
			base.RenderSpecialChild(controlPane, device);

			if(DMXFollowMePane!=null)
			{
				if(!DMXFollowMePane.Visible)
				{
					// A hidden follow-me pane gets an empty cached rectangle; a visible one caches
					// its current ItemRect.
					m_followmeRecF=Rectangle.Empty;
				}
				else
				{
					m_followmeRecF=(RectangleF)(DMXFollowMePane.ItemRect);
				}

			}
			base.RenderSpecialChild(DMXFollowMePane, device);
 
			
			if(volumePane!=null)
			{               
                m_volumePaneRecF = (RectangleF)volumePane.ItemRect;  
          
				base.RenderSpecialChild(volumePane, device);
			}

			//if the current space is not main menu, don't shown the time
            if (!CommonUIManaged.D3DApp.theApp.CurrentPane.ID.Equals("DMX.Main.Menu"))
            {
                if (timePane.Visible)
                {
                    timePane.Visible = false;
                    userPane.Visible = false;
                }
            }
            else
            {
                if (!timePane.Visible)
                {
                    timePane.Visible = true;
                    userPane.Visible = true;
                }
            }
            
            base.RenderSpecialChild(timePane, device);
            base.RenderSpecialChild(userPane, device);
			
		}//fn RenderSpecialPane

		/// <summary>
		/// Pane that last received mouse moves; OnFormsMouseMove compares it with the newly hit
		/// pane to send leave events.
		/// </summary>
		protected CommonUIManaged.UIObjects.Pane mPrevFocusedPane = null;

        /// <summary>
        /// Hit-tests the mouse point against the visible special panes in the order trans,
        /// follow-me, control. A later match overrides an earlier one, so where rectangles overlap
        /// the control pane wins. When no special pane contains the point, the current content pane
        /// is returned, for example for a click in the middle of the video area.
        /// </summary>
        private CommonUIManaged.UIObjects.Pane GetCurrentFocusPane(MouseEventArgs e)
		{
			CommonUIManaged.UIObjects.Pane p = m_currentPane;

			Point mp = new Point(e.X, e.Y);
			
			if(this.transPane.ItemRect.Contains(mp) && this.transPane.Visible)
			{
				p = this.transPane;
			}

			if(this.DMXFollowMePane!=null)
			{
				if(this.DMXFollowMePane.ItemRect.Contains(mp) && this.DMXFollowMePane.Visible)
				{
					p = this.DMXFollowMePane;
				}//if
			}//if
				
			if(this.controlPane.ItemRect.Contains(mp) && this.controlPane.Visible)
			{
				p = this.controlPane;
			}

			return p;

		}//fn GetCurrentFocusPane

		/// <summary>
		/// Hides both toolbars, lets the follow-me pane and the current pane grow into the video
		/// rect, and hides the cursor unless a dialog is up. GetVideoPlaybackRect is called after
		/// the toolbars are hidden, so it returns the area without their strips.
		/// </summary>
		public void Enlarge()
		{
			if(!bStartupWizard)
			{
				// && binds tighter than ||, so this runs when the trans pane is visible, or when
				// the control pane is visible and bShowPanes is set. Example: trans hidden,
				// control visible and bShowPanes false skips the block.
				if(transPane.Visible || controlPane.Visible && bShowPanes)
				{
					transPane.Visible = false;
					controlPane.Visible = false;
					// The cached toolbar rectangles are emptied to match the now hidden panes;
					// ShowToolbars fills them again.
					m_controlPaneRecF = RectangleF.Empty;
					m_transPaneRecF = RectangleF.Empty;

					// The follow-me pane is repositioned only when no DMXApp dialog is active.
					if(DMXFollowMePane!=null && !DMXApp.theDMXApp.DialogActived)
					{
						IDMXFollowMe followMe = DMXFollowMePane as IDMXFollowMe;

						if(followMe!=null)
						{			
							followMe.AdjustPosition(GetVideoPlaybackRect());
						}//if
					}     
                
					m_currentPane.Enlarge(GetVideoPlaybackRect());

                    if (!DMXApp.theDMXApp.DialogActived && !CommonUIManaged.D3DApp.theApp.DialogShow)
                    {
                        // mbCursorHided records the hide, so OnFormsMouseMove shows the cursor
                        // again on the next real move.
                        Cursor.HideCursor();
                        mbCursorHided = true;
                    }//if
				}//if
			}//if
			else //for startup wizard dialog
			{
				// During the startup wizard only a visible trans pane with bShowPanes set triggers
				// the hide; the steps below match the other branch.
				if(transPane.Visible && bShowPanes)
				{
					transPane.Visible = false;
					controlPane.Visible = false;
					m_controlPaneRecF = RectangleF.Empty;
					m_transPaneRecF = RectangleF.Empty;

					if(DMXFollowMePane!=null && !DMXApp.theDMXApp.DialogActived)
					{
						IDMXFollowMe followMe = DMXFollowMePane as IDMXFollowMe;

						if(followMe!=null)
						{			
                            followMe.AdjustPosition(GetVideoPlaybackRect());
						}//if
					}//if     
                
					m_currentPane.Enlarge(GetVideoPlaybackRect());

                    if (!DMXApp.theDMXApp.DialogActived && !CommonUIManaged.D3DApp.theApp.DialogShow)
                    {
                        Cursor.HideCursor();
                        mbCursorHided = true;
                    }//if

				}//if
			}//else

		}//fn Enlarge

		
		#endregion

		#region Event Handlers

		/// <summary>
		/// IgnoreInput drops every key. F1, unless the app blocks it, opens the app's help file at
		/// topic HelpID and is marked handled, so the base view never sees it; every other key goes
		/// to the base view.
		/// </summary>
		public override void OnFormsKeyDown(Object sender, KeyEventArgs e)
		{
            if (CommonUIManaged.D3DApp.theApp.IgnoreInput)
                return;

            if (CommonUIManaged.D3DApp.theApp.bBlockF1Key==false && e.KeyCode == System.Windows.Forms.Keys.F1)
			{
                Help.ShowHelp(CommonUIManaged.D3DApp.theApp, CommonUIManaged.D3DApp.theApp.HelpFilePath, HelpNavigator.Topic, HelpID);
				e.Handled = true;
			}//if
			else
				base.OnFormsKeyDown(sender, e);
		}//fn OnFormsKeyDown

        #region Timer
        /// <summary>
        /// Timer created by StartStateTimer. TimerProc disposes it on its first tick, so it works
        /// as a one-shot delay that each qualifying mouse move restarts.
        /// </summary>
        System.Threading.Timer stateTimer = null;

        /// <summary>
        /// Runs on a thread-pool thread about five seconds after the last mouse move outside the
        /// toolbars. It does nothing while the app is missing, disposed or minimized.
        /// </summary>
        private void TimerProc(object stateInfo)
        {
            if (stateTimer != null)
            {
                stateTimer.Dispose();
                stateTimer = null;
            }

            if (CommonUIManaged.D3DApp.theApp != null && !CommonUIManaged.D3DApp.theApp.IsDisposed)
            {
                if (CommonUIManaged.D3DApp.theApp.WindowState != FormWindowState.Minimized)
                {
                    // If the last move was inside a toolbar, the live cursor position is converted
                    // to client coordinates and tested again, so a cursor that has since left both
                    // toolbars counts as outside.
                    if (m_bInToolbars)
                    {
                        Point ptpos = System.Windows.Forms.Cursor.Position;

                        ptpos = CommonUIManaged.D3DApp.theApp.PointToClient(ptpos);

                        m_bInToolbars = transPane.ClientRect.Contains(ptpos) || controlPane.ClientRect.Contains(ptpos);
                    }

                    // Message 1027 is posted to the main window only in full-screen mode and only
                    // with the cursor outside both toolbars.
                    if (!m_bInToolbars && m_nFullScreenModeControl.bFullScreenMode)
                    {
                        PostMessage(CommonUIManaged.D3DApp.theApp.Handle, 1027, 0, 0);
                    }//if
                }
            }//if
        }//TimerProc
        #endregion

		/// <summary>
		/// Caches the toolbar rectangles, makes the control pane visible and the trans pane visible
		/// only outside full-screen mode, then shrinks the current pane and restarts the timer
		/// through ShowOverlopInfo.
		/// </summary>
		public override void ShowToolbars()
		{
			if(!bShowPanes)
				return;	// a job in progress hid the toolbar and control pane (SetTransPanVisible): the mouse does not bring them back

            m_controlPaneRecF = (RectangleF)controlPane.ItemRect;
            m_transPaneRecF = (RectangleF)transPane.ItemRect;

			// Equality means the trans pane's visibility is wrong for the mode: visible in full
			// screen, or hidden outside it. Example: full screen on and trans visible gives true
			// == true, so the pane is hidden.
			if(transPane.Visible == m_nFullScreenModeControl.bFullScreenMode)
			{
				transPane.Visible = !m_nFullScreenModeControl.bFullScreenMode;
			}
			
			if(!controlPane.Visible)
			{
				controlPane.Visible = true;
			}
			
			ShowOverlopInfo();	
	
		}//fn ShowToolbars

		/// <summary>
		/// The current pane shrinks to the video rect computed from the now visible toolbars, so
		/// its content sits between them; StartStateTimer then schedules the later full-screen
		/// check.
		/// </summary>
		public override void ShowOverlopInfo()
		{
            Rectangle vidRect = GetVideoPlaybackRect();

            m_currentPane.Shrink(vidRect);

			StartStateTimer();

		}//fn ShowOverlopInfo

        /// <summary>
        /// Disposing and nulling the field makes later calls no-ops, so this can be called
        /// repeatedly.
        /// </summary>
        void RemoveStateTimer()
        {
            if (stateTimer != null)
            {
                stateTimer.Dispose();
                stateTimer = null;
            }
        }

        /// <summary>
        /// Any pending timer is disposed first, so at most one is alive. The new timer first fires
        /// after 5000 ms and would repeat every 1000 ms, but TimerProc disposes it on that first
        /// tick.
        /// </summary>
        void StartStateTimer()
        {
            RemoveStateTimer();

            AutoResetEvent autoEvent = new AutoResetEvent(false);

            TimerCallback tcb = TimerProc;

            stateTimer = new System.Threading.Timer(tcb, autoEvent, 5000, 1000);
        }

		public override void OnFormsMouseMove(Object sender, MouseEventArgs e)
		{

            // Mouse moves are ignored until the Direct3D device exists.
            if (CommonUIManaged.D3DApp.theApp.theDevice == null)
                return;

			Point pt = new Point(e.X, e.Y);

			Point p2 = System.Windows.Forms.Control.MousePosition;
			// Work is done only when the screen cursor position changed since the last handled
			// move; events with an unchanged position are ignored.
			if(p2.X != X_Pos || p2.Y != Y_Pos)
			{
				if(mbCursorHided)
				{
					Cursor.ShowCursor();
					mbCursorHided = false;					
				}//if
				// An open message box form takes all mouse input and only the cursor is shown; an
				// open message box pane receives the move directly and nothing else runs.
				if(m_bShowMessageBoxFrm)
				{
					Cursor.ShowCursor();
					return;
				}//if
				if(m_bShowMessageBoxPane)
				{
					Cursor.ShowCursor();
					RaiseMouseMoveEvent(m_messageBoxPane, e);
					return;
				}//if
				
				Pane p = GetCurrentFocusPane(e);			

 				// On the first handled move the previous pane is seeded with the current hit, so
 				// no leave event fires.
 				if(null == mPrevFocusedPane)
					mPrevFocusedPane = p;

				if(p != null)
				{
					// When the pane under the cursor changes, the old pane is flagged to refresh
					// its focus on the next enter and gets a leave event before the new pane gets
					// the move.
					if(mPrevFocusedPane != p)
					{						
						mPrevFocusedPane.RefreshFocusNextMouseEnter = true;
						RaiseMouseLeaveEvent(mPrevFocusedPane, e);
						mPrevFocusedPane = p;
					}//if
					
					RaiseMouseMoveEvent(p, e);
				}//if

                // The timer is removed before ShowToolbars, which restarts it through
                // ShowOverlopInfo. The test below then stops it again while the cursor is over a
                // toolbar, or restarts it from zero otherwise. Example: a cursor inside the
                // control pane sets m_bInToolbars and leaves no timer running.
                RemoveStateTimer();

                ShowToolbars();                

			    if(this.transPane.ClientRect.Contains(pt) || 
					this.controlPane.ClientRect.Contains(pt))
                {
                    m_bInToolbars = true;
                    RemoveStateTimer();
                }
                else
                {
                    m_bInToolbars = false;
                    StartStateTimer();
                }

				// The screen position is stored only after a handled move, so the next event with
				// this same position is skipped.
				X_Pos = p2.X;
				Y_Pos = p2.Y;
			}//if			
		}//fn OnFormsMouseMove

		/// <summary>
		/// Order of checks: ignored input, then an open message box form (click swallowed), then an
		/// open message box pane (it receives the click), then the panes below.
		/// </summary>
		protected override void OnFormsMouseDown(Object sender, MouseEventArgs e)
		{
            if (CommonUIManaged.D3DApp.theApp.IgnoreInput)
                return;

			if(m_bShowMessageBoxFrm)
				return;
			if(m_bShowMessageBoxPane)
			{											
				RaiseMouseDownEvent(m_messageBoxPane, e);
				return;
			}//if

			// The cursor is shown here, but mbCursorHided is not cleared.
			Cursor.ShowCursor();
			Pane p = GetCurrentFocusPane(e);
            // The follow-me pane of the current state's shared viewport is checked separately from
            // this view's DMXFollowMePane. It is hit-tested with its CurrentRect only when neither
            // toolbar nor this view's follow-me pane was hit.
            Pane followMePane = CommonUIManaged.D3DApp.theApp.CurrentState.DMXSharedViewPort.FollowMePane;
            
            Point pt = new Point(e.X, e.Y);

            if ((p == this.transPane) || (p == this.controlPane) || (p == this.DMXFollowMePane))
            {
                RaiseMouseDownEvent(p, e);
                return;
            }
            else if(followMePane != null)
            {
                if(followMePane.CurrentRect.Contains(pt))
                {
                    RaiseMouseDownEvent(followMePane, e);
                    return;
                }//if
            }
            
            // At this point p is the current content pane, because GetCurrentFocusPane returned
            // none of the special panes.
            if (p != null)
            {
                RaiseMouseDownEvent(p, e);
            }//if
            
		}//fn OnFormsMouseDown

		protected override void OnFormsMouseUp(Object sender, MouseEventArgs e)
		{
            if (CommonUIManaged.D3DApp.theApp.IgnoreInput)
                return;

			if(m_bShowMessageBoxFrm)
				return;
			if(m_bShowMessageBoxPane)
			{											
				RaiseMouseUpEvent(m_messageBoxPane, e);
				return;
			}//if

			Pane p = GetCurrentFocusPane(e);

			if(p != null)
			{				
				RaiseMouseUpEvent(p, e);
			}//if				    
					        
	    	// Any left-button release stops the volume bar's timer, whichever pane received the
	    	// release, so the timer stops even when the button is let go outside the volume bar.
	    	if (e.Button == MouseButtons.Left)
            {
                this.controlPane.VolumeBar.StopVolumeTimer();
            }
		}//fn OnFormsMouseUp

		/// <summary>
		/// Routed like mouse up, but without the IgnoreInput check: message boxes first, then the
		/// pane under the cursor.
		/// </summary>
		protected override void OnFormsMouseWheel(Object sender, MouseEventArgs e)
		{
			if(m_bShowMessageBoxFrm)
				return;						
			if(m_bShowMessageBoxPane)
			{											
				RaiseMouseWheelEvent(m_messageBoxPane, e);
				return;
			}//if
			Pane p = GetCurrentFocusPane(e);
			
			if(p != null)
			{
				RaiseMouseWheelEvent(p, e);
			}//if
		}//fn OnFormsMouseWheel

		public override void OnFormMoving(Object sender, EventArgs e)
		{
			
		}//fn OnFormMoving

		/// <summary>
		/// Regular children are rendered first, so the toolbars and other special panes drawn by
		/// RenderSpecialPane appear over them.
		/// </summary>
		public override void RenderChildren(Device device)
		{
			base.RenderChildren(device);			
			RenderSpecialPane(device);
		}//fn RenderChildren

		public override void ResizeSelf(ResizeEngine scaler)
		{
			base.ResizeSelf(scaler);
		}//ResizeSelf

		/// <summary>
		/// After the base resize, each special pane is resized here and its cached rectangle
		/// refreshed: the pane's ItemRect when visible, or Empty when hidden.
		/// </summary>
		public override void ResizeRelative(ResizeEngine scaler)
		{						
			base.ResizeRelative(scaler);

            UIObject p = transPane;
            if (null != p)
            {
                p.ResizeRelative(scaler);

                if (p.Visible)
                    m_transPaneRecF = (RectangleF)transPane.ItemRect;
                else
                    m_transPaneRecF = RectangleF.Empty;
            }//if

            p = controlPane;
            if (null != p)
            {                
                p.ResizeRelative(scaler);
                
                if (p.Visible)
                    m_controlPaneRecF = (RectangleF)controlPane.ItemRect;
                else
                    m_controlPaneRecF = RectangleF.Empty;
            }//if


            p = DMXFollowMePane;
            if (null != p)
            {
                DMXFollowMePane.ResizeRelative(scaler);

                if (DMXFollowMePane.Visible)
                    m_followmeRecF = (RectangleF)(DMXFollowMePane.ItemRect);
                else
                    m_followmeRecF = RectangleF.Empty;
            }//if

            if(volumePane != null)
			    volumePane.ResizeRelative(scaler);

            if (timePane != null)
                timePane.ResizeRelative(scaler);
            if (userPane != null)
                userPane.ResizeRelative(scaler);			
		}//fn ResizeRelative

        /// <summary>
        /// Sets the trans pane's selected item by ID. The launch methods call it last, so the
        /// highlighted button matches the section just opened.
        /// </summary>
        private void SelectToolbarButton(string szID)
        {
            transPane.CurrentSelectItem = szID;
        }

		/// <summary>
		/// TryFollowMe on the trans pane runs before the location changes and the plugin is loaded
		/// by its type name.
		/// </summary>
		public void LaunchPictures()
		{
            if(TransPane != null)
				TransPane.TryFollowMe();
			CommonUIManaged.D3DApp.theApp.CurrentLocation = new LocationKey(CommonUIManaged.Engine.Category.CategoryID.MYPICTURES, LocationKey.Verb.Go);
            VelmeNix.Plugin.DMXPluginApp pluginApp = DMXApp.theDMXApp.DMXPluginApp;
            pluginApp.LoadPluginDllOfType("MyPictures.MyPicturesPlugIn", null);
            SelectToolbarButton("toolbar.pic");
		}

		public void LaunchMusic(string argument)
		{
            // Music is not launched at all when the app's m_bCheckWMPVersionSucceed check failed;
            // nothing else changes.
            if (!DMXApp.theDMXApp.m_bCheckWMPVersionSucceed)
                return;
            

			if(TransPane != null)
				TransPane.TryFollowMe();
			CommonUIManaged.D3DApp.theApp.CurrentLocation = new LocationKey(CommonUIManaged.Engine.Category.CategoryID.MYMUSIC, LocationKey.Verb.Go);
			// Copies the name of the first plugin category with the MYMUSIC ID onto the new
			// location. If none matches, CatName stays as the new LocationKey left it.
			foreach (CommonUIManaged.Engine.Category pluginCategory in CommonUIManaged.D3DApp.theApp.PluginApp.Categories)
			{
				if (pluginCategory.CatID == CommonUIManaged.Engine.Category.CategoryID.MYMUSIC)
				{
					CommonUIManaged.D3DApp.theApp.CurrentLocation.CatName = pluginCategory.Name;
					break;
				}//if
			}//foreach

                VelmeNix.Plugin.DMXPluginApp pluginApp = DMXApp.theDMXApp.DMXPluginApp;
                pluginApp.LoadPluginDllOfType("MyMusic.MyMusicPlugin", argument);
                SelectToolbarButton("toolbar.music");
		}

		/// <summary>
		/// Same steps as LaunchPictures, but the argument is passed on to the videos plugin.
		/// </summary>
		public void LaunchMovies(string argument)
		{
			if(TransPane != null)
				TransPane.TryFollowMe();
			CommonUIManaged.D3DApp.theApp.CurrentLocation = new LocationKey(CommonUIManaged.Engine.Category.CategoryID.MYVIDEOS, LocationKey.Verb.Go);

			VelmeNix.Plugin.DMXPluginApp pluginApp = DMXApp.theDMXApp.DMXPluginApp;		
            pluginApp.LoadPluginDllOfType("MyVideos.MyVideosPlugin", argument);

            SelectToolbarButton("toolbar.movie");
		}//fn LaunchMovies
        
        /// <summary>
        /// Returns without any change when the plugin app reports no DVD player. Unlike the other
        /// launchers it skips TryFollowMe, sets the category name to the literal "DVD" and
        /// highlights the movie toolbar button.
        /// </summary>
        public override void LaunchDVD(string argument)
		{    
			if(DMXApp.theDMXApp.DMXPluginApp.bNoDVDPlayer())
				return;

			CommonUIManaged.D3DApp.theApp.CurrentLocation = new LocationKey(CommonUIManaged.Engine.Category.CategoryID.DVDVIDEO, LocationKey.Verb.Go);
			CommonUIManaged.D3DApp.theApp.CurrentLocation.CatName = "DVD";
			VelmeNix.Plugin.DMXPluginApp pluginApp = DMXApp.theDMXApp.DMXPluginApp;
			pluginApp.LoadPluginDllOfType("DVDPlayback.DVDPlaybackPlugin", argument);
			SelectToolbarButton("toolbar.movie");
		}//fn LaunchDVD

        
		/// <summary>
		/// Publishes named child objects to app-wide slots before base.Loaded runs; a child of
		/// another type leaves its slot null because of the as casts.
		/// </summary>
		public override void Loaded()
		{
			if (this.m_children != null)
			{						
                CommonUIManaged.D3DApp.theApp.VolumeIcon = this.m_children["volume.icon"] as CommonUIManaged.UIObjects.Bitmap;						
                CommonUIManaged.D3DApp.theApp.VideoInfo = this.m_children["video.info"] as Text;
                CommonUIManaged.D3DApp.theApp.TooltipTitle = this.m_children["tooltip.title"] as Text;
                CommonUIManaged.D3DApp.theApp.TooltipTip = this.m_children["tooltip.tip"] as Text;
                CommonUIManaged.D3DApp.theApp.TooltipBg = this.m_children["tooltip.background"] as ColorRect;
			}//if

			base.Loaded();
		}//fn Loaded

		#endregion

		#region IPage Members
		
		#region Public Methods
		/// <summary>
		/// Skipped until the app form exists and its window handle has been created.
		/// </summary>
		public override void RefreshControlPaneState()
		{
            if (CommonUIManaged.D3DApp.theApp != null && CommonUIManaged.D3DApp.theApp.Created )
            {
                SetControlPaneButtonState();
            }//if
		}//fn RefreshControlPaneState

		#endregion
        
        void CurrentPaneChanged(object sender, EventArgs e)
        {
            SetTransPaneButtonState();
            SetControlPaneButtonState();
        }//fn CurrentPaneChanged 

        /// <summary>
        /// The home button is hidden on the main menu and shown on other panes, except the startup
        /// wizard, policy and term panes, where its current state is left unchanged.
        /// </summary>
        private void SetTransPaneButtonState()
        {
            if (this.CurrentPane.ID.Equals("DMX.Main.Menu"))
            {
                transPane.ShowHomeBtn(false);
            }
            else if (!this.CurrentPane.ID.Equals("StartUpWizard") &&
                     !this.CurrentPane.ID.Equals("ViewPolicy.pane") &&
                     !this.CurrentPane.ID.Equals("ViewTerm.pane"))
            {
                transPane.ShowHomeBtn(true);
            }
        }//fn SetTransPaneButtonState

        /// <summary>
        /// The play button state comes from the current pane only when no audio track is selected,
        /// no video player exists, and follow-me music is neither playing nor paused. In those
        /// other cases the transport buttons are left to the active player.
        /// </summary>
        private void SetControlPaneButtonState()
        {
            if (CommonUIManaged.D3DApp.AudioPlayer != null && CommonUIManaged.D3DApp.AudioPlayer.HasTrackSelected)
                return;

            //view is in non-background music playback, just return.
            if (CommonUIManaged.D3DApp.theApp.player != null)
            {
                return;
            }

            //view is in the music follow me mode, then just return.
            if (CommonUIManaged.D3DApp.theApp.View.DMXFollowMePane != null)
            {
                if (CommonUIManaged.D3DApp.AudioPlayer != null)
                {
                    if (CommonUIManaged.D3DApp.AudioPlayer.IsPlaying() || CommonUIManaged.D3DApp.AudioPlayer.IsPaused())
                    {
                        return;
                    }

                }
            }
             
            // The current pane must implement IControlPaneStateControl, since the cast result is
            // used without a null check. Disabled and Enabled update both the shared toolbar state
            // and the control pane's play button; Exclusive leaves both untouched.
            IControlPaneStateControl control = CurrentPane as IControlPaneStateControl;
            CommonUIManaged.UIObjects.ButtonState btnState = control.GetControlPanePlayButtonState();
			switch(btnState)
			{
				case CommonUIManaged.UIObjects.ButtonState.Disabled:
                    ToolbarButtonState.theToolbarButtonState.PlayButtonEnable = false;
					ControlPane.SetPlayerButtonStatus("transport.play", false, true);
					break;				
				case CommonUIManaged.UIObjects.ButtonState.Enabled:
                    ToolbarButtonState.theToolbarButtonState.PlayButtonEnable = true;
					ControlPane.SetPlayerButtonStatus("transport.play", true, true);
					break;
				case CommonUIManaged.UIObjects.ButtonState.Exclusive:
					break;				
			}//switch								
		}//fn SetControlPaneButtonState


        /// <summary>
        /// Applications open as a pane from ApplicationsPane.xml rather than through a plugin.
        /// </summary>
        public void LaunchApplications()
        {
            CommonUIManaged.D3DApp.theApp.CurrentLocation = new LocationKey(CommonUIManaged.Engine.Category.CategoryID.MYAPP, LocationKey.Verb.Go);

            DMXApp.theDMXApp.SetActivePane("ApplicationsPane.xml");
            SelectToolbarButton("toolbar.app");
		}//fn LaunchApplications

		/// <summary>
		/// Loads the first plugin that the plugin app reports for the new location's page and
		/// action. When that list is empty no plugin loads, but the extras button is still
		/// selected; the list of other plugins is not used.
		/// </summary>
		public void LaunchExtras()
		{
			CommonUIManaged.D3DApp.theApp.CurrentLocation = new LocationKey(CommonUIManaged.Engine.Category.CategoryID.MYEXTRAS, LocationKey.Verb.Go);

			LocationKey loc = CommonUIManaged.D3DApp.theApp.CurrentLocation;
			VelmeNix.Plugin.DMXPluginApp pluginApp = DMXApp.theDMXApp.DMXPluginApp;
			ArrayList otherPlugins = null;
			ArrayList plugins = pluginApp.CheckForHandlingPlugins(loc.Page, loc.Action, out otherPlugins, null);
			if (plugins.Count > 0)
			{
				DMXApp.theDMXApp.DMXPluginApp.LoadPlugin(plugins[0] as CommonUIManaged.PlugIn.PlugInDll, null);
			}//if

            SelectToolbarButton("toolbar.extra");
		}//fn LaunchExtras

		
		/// <summary>
		/// Video rendering is held off while the panes switch and released at the end.
		/// </summary>
		public void LaunchSettings()
        {
			//for settings to play video
            if (CommonUIManaged.D3DApp.theApp.player != null)
            {
                CommonUIManaged.D3DApp.theApp.player.HoldOffRender = true;
            }//if

			//try to set FollowPane to enabled control/non-hide mode.
			if(TransPane != null)
				TransPane.TryFollowMe();

			//need return to prev pane, save the prev pane before show help pane.
			if(CurrentPane.ID == "GeneralMain.pane")
				this.ShowPreviousPane();
			// Begin and End on the back manager bracket the pane switch and the category load.
			BackManager.theBackManager.Begin();
			
            SettingsPane settingPane = null;
            settingPane = DMXApp.theDMXApp.SetActivePane("SettingsPane.xml") as SettingsPane;
			if (settingPane != null)
			{
				if (CommonUIManaged.D3DApp.theApp.CurrentLocation != null)
				{
					// Settings open at the category by name when the location has a non-empty
					// CatName, otherwise by its page.
					if (CommonUIManaged.D3DApp.theApp.CurrentLocation.CatName != null && !CommonUIManaged.D3DApp.theApp.CurrentLocation.CatName.Equals(""))
					{
						settingPane.LoadSettingCategory(CommonUIManaged.D3DApp.theApp.CurrentLocation.CatName);
					}//if
					else
					{
						settingPane.LoadSettingCategory(CommonUIManaged.D3DApp.theApp.CurrentLocation.Page);
					}//else
				}//if
			}//if

            SelectToolbarButton("toolbar.setting"); 
			BackManager.theBackManager.End();

			//for settings to play video
            if (CommonUIManaged.D3DApp.theApp.player != null)
            {
                CommonUIManaged.D3DApp.theApp.player.HoldOffRender = false;
            }//if
		}//fn LaunchSettings

		
		public void LaunchHelp()
		{
			//for help to play video
			if(CommonUIManaged.D3DApp.theApp.player != null)
			{
				CommonUIManaged.D3DApp.theApp.player.HoldOffRender = true;
			}	//if

			//try to set FollowPane to enabled control/non-hide mode.
			bool helpForFollowme = false;
			if(TransPane != null)
			{			
				// helpForFollowme starts true only when the current pane supports follow-me, has
				// it enabled and is not already in follow-me mode. It survives TryFollowMe only if
				// the current pane is then a HelpPane.
				IDMXFollowMe followMe = CurrentPane as IDMXFollowMe;
				if(followMe!=null && followMe.IsFollowMeEnabled() && !followMe.IsFollowMeMode())
				{
					helpForFollowme = true;
				}//if

				TransPane.TryFollowMe();

				if(helpForFollowme && !(CurrentPane is HelpPane))
				{
					helpForFollowme = false;
				}//if
			}//if			

			HelpPane helpPane = null;
			if (CurrentPane.ID == "GeneralMain.pane")
				this.ShowPreviousPane();

			// In that case an existing help pane is simply shown again, without reloading its
			// content.
			if(helpForFollowme)
			{
				if(CurrentPane.ID.StartsWith("help.pane"))
				{
					helpPane = CurrentPane as HelpPane;
					if(helpPane != null)
					{
						helpPane.ShowPane();
					}//if
				}//if
			}//if
			else
			{
				// A help pane that is already open reloads its category list with true; any other
				// pane leads to activating HelpPane.xml below.
				if (CurrentPane.ID.StartsWith("help.pane"))
				{
					helpPane = CurrentPane as HelpPane;
					if (helpPane != null)
					{
						helpPane.LoadHelpCategories(true);
					}//if
				}//if
				else
				{
						//Update help pane based on the previous (current with new window) page.
						bool bEnabledTempHelp = false;
						// When a settings pane is current and the location page is 0, the location
						// is switched to MYSETTINGS, so help loads for that page. Afterwards it
						// becomes MYXBOX, the same key ShowHomePane sets.
						if(CurrentPane is SettingsPane && CommonUIManaged.D3DApp.theApp.CurrentLocation.Page == 0)
						{
							CommonUIManaged.D3DApp.theApp.CurrentLocation = new LocationKey(CommonUIManaged.Engine.Category.CategoryID.MYSETTINGS, LocationKey.Verb.Go);
							bEnabledTempHelp = true;
						}

						helpPane = DMXApp.theDMXApp.SetActivePane("HelpPane.xml") as HelpPane;
						if (helpPane != null)
						{
							// A non-zero page loads help for that page; page 0 or a missing
							// location lists all categories with false.
							if (CommonUIManaged.D3DApp.theApp.CurrentLocation != null && CommonUIManaged.D3DApp.theApp.CurrentLocation.Page != 0)
							{
								helpPane.LoadCategoryHelp(CommonUIManaged.D3DApp.theApp.CurrentLocation.Page);
							}//if
							else
							{
								helpPane.LoadHelpCategories(false);
							}//else
						}//if
						
						if(bEnabledTempHelp)
							CommonUIManaged.D3DApp.theApp.CurrentLocation = new LocationKey(CommonUIManaged.Engine.Category.CategoryID.MYXBOX, LocationKey.Verb.Go);
				}//else
			}//else

            SelectToolbarButton("toolbar.help");

			//for help to play video
			if(CommonUIManaged.D3DApp.theApp.player != null)
			{
				CommonUIManaged.D3DApp.theApp.player.HoldOffRender = false;
			}	//if
		}//fn LaunchHelp
        
		public void LaunchDVDPlayer(String argument)		
		{  	        
		}//fn LaunchDVDPlayer
		
		
		/// <summary>
		/// Starts from the view's design rectangle and removes the visible toolbar strips and the
		/// tooltip height. Example: OriginalRect (0,0,800,600), trans bottom 59, control height 80,
		/// tooltip height 20: Y = 60, height 540, then 460, then 440.
		/// </summary>
		public override Rectangle GetVideoPlaybackRect()
        {       
			Rectangle dest = OriginalRect;

			//for visible Trans Pane, update video size.
			if (transPane.Visible)
			{
                dest.Y = transPane.OriginalRect.Bottom + 1;
				dest.Height -= dest.Y;
			}//if

			if (controlPane.Visible)
            {				
				dest.Height = dest.Height - controlPane.OriginalRect.Height;
            }//if

            dest.Height -= CommonUIManaged.D3DApp.theApp.TooltipRect.Height;
			return dest;
		}//fn GetVideoPlaybackRect

		/// <summary>
		/// Same steps in ItemRect coordinates, but it uses the trans pane's height instead of its
		/// bottom and keeps the tooltip height. Example: height 600, trans height 50, control
		/// height 70: Y = 51, height 549, then 479.
		/// </summary>
		public override Rectangle GetVideoPlaybackItemRect()
		{
			Rectangle dest = ItemRect;

			//for visible Trans Pane, update video size.
			if (transPane.Visible)
			{								
				dest.Y = transPane.ItemRect.Height + 1;
				dest.Height -= dest.Y;
			}//if

			if (controlPane.Visible)
			{				
				dest.Height = dest.Height - controlPane.ItemRect.Height;
			}//if

			return dest;
		}//fn GetVideoPlaybackItemRect

		/// <summary>
		/// Counts as full screen whenever either toolbar is hidden.
		/// </summary>
		public override bool IsVideoFullScreen()
		{
			if (transPane.Visible && controlPane.Visible)
				return false;
			
			return true;
		}//fn IsVideoFullScreen

		public override void ShowHomePane()
		{
			base.ShowHomePane();
			// After the base shows the home pane, the location is reset to the MYXBOX key.
			CommonUIManaged.D3DApp.theApp.CurrentLocation = new LocationKey(CommonUIManaged.Engine.Category.CategoryID.MYXBOX, LocationKey.Verb.Go);
        }//fn ShowHomePane
		
		/// <summary>
		/// False hides both toolbars at once. True does not show them: it only sets bShowPanes
		/// again, so the next mouse move makes ShowToolbars bring them back. The follow-me pane's
		/// Enabled follows the argument either way.
		/// </summary>
		public override void SetTransPanVisible(bool bVisible)
		{
			if(!bVisible)
			{
				transPane.Visible = false;
				controlPane.Visible = false;				
			}

			//music followme pane	
			if(DMXFollowMePane!=null)
			{
				DMXFollowMePane.Enabled = bVisible;
			}//if

			bShowPanes = bVisible;	
		}//fn SetTransPanVisible

        /// <summary>
        /// Sets the control pane's visibility directly and forwards the same flag to the trans
        /// pane's buttons, without touching bShowPanes.
        /// </summary>
        public void SetRegisterViewState(bool bVisible)
        {
            controlPane.Visible = bVisible;
            TransPane.SetButtonVisible(bVisible);
        }//fn SetRegisterViewState
		
		#region Process Functions
		public override void ProcessRemoteMessages(int nMessageParam)
		{
            // Remote input is dropped while any message box is open.
            if (CommonUIManaged.D3DApp.theApp.View.ShowMessageBoxPane || CommonUIManaged.D3DApp.theApp.View.ShowMessageBoxFrm)
                return;
            
            RemoteKeys cmd = (RemoteKeys)CommonUIManaged.D3DApp.GetAppCommandLParam(nMessageParam);

            // The control pane gets the message first; base handling runs only when a control pane
            // exists and did not consume the message.
            if (controlPane != null && !controlPane.DispatchRemoteControlOrKeyMessage(nMessageParam))
            {
                base.ProcessRemoteMessages(nMessageParam);
            }
            
            // When the parameter yields no app command, the raw value itself is read as a key.
            // Example: a plain key code gives Remote_UNKNOWN from GetAppCommandLParam, so the code
            // is cast to RemoteKeys directly.
            if (cmd == RemoteKeys.Remote_UNKNOWN && nMessageParam != (int)RemoteKeys.Remote_UNKNOWN)
                cmd = (RemoteKeys)nMessageParam;  //This is a key press from FormsKeyDown            

			if(bStartupWizard)//the settings dialog is opened and consume the remote message.
				return;

			#region For RemoteKeys that cannot be mapped
            // These shortcuts run even when the control pane consumed the message. Volume keys
            // turn on the numeric volume display, media keys open their sections with a
            // single-space argument, DVD with null, and Remote_XBOX simulates a click on the home
            // button.
            switch (cmd)
            {
                case RemoteKeys.Remote_VOLUME_MUTE:
                case RemoteKeys.Remote_VOLUME_UP:
                case RemoteKeys.Remote_VOLUME_DOWN:
                    controlPane.VolumeBar.ShowVolumeNumeric = true;
                    break;

                case RemoteKeys.Remote_MUSIC:
                    LaunchMusic(" ");
                    break;

                case RemoteKeys.Remote_MOVIE:
                    LaunchMovies(" ");
                    break;

                case RemoteKeys.Remote_PICTURE:
                    LaunchPictures();
                    break;

                case RemoteKeys.Remote_DVD:
                    LaunchDVD(null);
                    break;

                case RemoteKeys.Remote_XBOX:
                    FireTransPaneButtonEvents("toolbar.home");
                    break;
            }//switch
			#endregion
			
		}//fn ProcessRemoteMessages

		#endregion

		#region Helper
		/// <summary>
		/// A job starting pauses follow-me playback and hides the toolbars; a job ending resumes
		/// playback and re-allows them, though they appear only on the next mouse move.
		/// </summary>
		private void OnInProgressChanged(bool inProgress)
		{
			if (inProgress)
			{	
				IDMXFollowMe helpFollowMe = CommonUIManaged.D3DApp.theApp.View.DMXFollowMePane as IDMXFollowMe;				
				if (helpFollowMe != null)
				{
					helpFollowMe.MakePause();
				}//if
			}//if
			else
			{									
				IDMXFollowMe helpFollowMe = CommonUIManaged.D3DApp.theApp.View.DMXFollowMePane as IDMXFollowMe;				
				if (helpFollowMe != null)
				{
					helpFollowMe.MakePlay();
				}//if
			}//else

			SetTransPanVisible(!inProgress);
		}//fn OnInProgressChanged

		/// <summary>
		/// Only slide show and DVD playback notifications are forwarded to the control pane; all
		/// others are ignored.
		/// </summary>
		public override void OnNotify(UIObject sender, NotifyEvent notify_event)
		{
			switch(notify_event)
			{
				case NotifyEvent.StartSlideShow:
				case NotifyEvent.StopSlideShow:
				case NotifyEvent.ResumeSlideShow:	
				case NotifyEvent.StopDVDPlayback:				
				case NotifyEvent.ResumeDVDPlayback:
				case NotifyEvent.PausedDVDPlayback:
					if(controlPane!=null)
					{
						this.controlPane.OnNotify(this, notify_event);
					}//if
					break;
			}//switch
		}//fn OnNotify
        
        /// <summary>
        /// Removing the handler before adding it keeps exactly one subscription when this is called
        /// more than once. D3DApp.AudioPlayer must be set, since it is used without a null check.
        /// </summary>
        public override void RegisterAudioPlayer()
        {
            IDMXFollowMe followMe = DMXFollowMeManager.theManager[DMXFollowMeManager.FollowMeType.MUSIC];
			if(followMe != null)
			{
				(followMe as MusicFollowMePane).RegisterAudioPlayer();
			}//if
            CommonUIManaged.D3DApp.AudioPlayer.OnAudioPlayerStateChanged -= new AudioPlayer.AudioPlayerStateChanged(OnAudioPlayerStateChanged);
            CommonUIManaged.D3DApp.AudioPlayer.OnAudioPlayerStateChanged += new AudioPlayer.AudioPlayerStateChanged(OnAudioPlayerStateChanged);
        }//fn RegisterAudioPlayer

        // music plays, pauses or stops (no video player): the control pane's transport is the audio player's
        private void OnAudioPlayerStateChanged(AudioPlayer.AudioPlayerState state)
        {
            if (CommonUIManaged.D3DApp.theApp.player != null)
                return;
            // Example: Playing gives play (false,false), pause (true,true), stop and track buttons
            // (true,true). Paused gives play (true,true), pause (false,false) and the rest
            // (true,true). Any other state gives play (true,true), pause (false,false) and the
            // rest (false,true), then lets the current pane decide the play button.
            bool playing = state == AudioPlayer.AudioPlayerState.Playing;
            bool music = playing || state == AudioPlayer.AudioPlayerState.Paused;
            ControlPane.SetPlayerButtonStatus("transport.play", !playing, !playing);
            ControlPane.SetPlayerButtonStatus("transport.pause", playing, playing);
            ControlPane.SetPlayerButtonStatus("transport.stop", music, true);
            ControlPane.SetPlayerButtonStatus("transport.trackback", music, true);
            ControlPane.SetPlayerButtonStatus("transport.trackfwd", music, true);
            if (!music)
                SetControlPaneButtonState();
        }//fn OnAudioPlayerStateChanged

        /// <summary>
        /// Undoes RegisterAudioPlayer: the follow-me pane drops its player link and this view's
        /// state handler is removed.
        /// </summary>
        public override void UnRegisterAudioPlayer()
        {
            IDMXFollowMe followMe = DMXFollowMeManager.theManager[DMXFollowMeManager.FollowMeType.MUSIC];
			if(followMe != null)
			{
				(followMe as MusicFollowMePane).UnRegisterAudioPlayer();
			}//if
            CommonUIManaged.D3DApp.AudioPlayer.OnAudioPlayerStateChanged -= new AudioPlayer.AudioPlayerStateChanged(OnAudioPlayerStateChanged);
        }//fn UnRegisterAudioPlayer
		
		/// <summary>
		/// The base resources are released first, then the two toolbars'.
		/// </summary>
		public override void ReleaseAllResource()
		{
			base.ReleaseAllResource();
			transPane.ReleaseAllResource();
			controlPane.ReleaseAllResource();
		}//fn ReleaseAllResource
	
		#endregion

		#region Animation
		/// <summary>
		/// Simulates a click on the trans pane button with this ID, as the Remote_XBOX key does
		/// with the home button.
		/// </summary>
		public override void FireTransPaneButtonEvents(string szBt)
		{
			if(transPane != null)
			{
				transPane.FireButtonClick(szBt);
			}//if
		}//fn FireTransPaneButtonEvents

		public override void FireControlPaneButtonEvents(string szBt)
		{
			if(ControlPane != null)
			{
				ControlPane.FireButtonClick(szBt);
			}//if
		}//fn FireControlPaneButtonEvents

		#endregion				
	
		/// <summary>
		/// bVisible is honoured only when the audio player has a current track and a non-empty
		/// position string; otherwise the follow-me pane is forced hidden whatever was asked.
		/// </summary>
		public override void SetMusicFollowmePaneVisible(bool bVisible)
		{
			if( (CommonUIManaged.D3DApp.AudioPlayer != null)  && 
                (CommonUIManaged.D3DApp.AudioPlayer.CurrentTrack != null) &&
				(CommonUIManaged.D3DApp.AudioPlayer.CurrentPositionString.Length != 0))
			{			
				if(DMXFollowMePane!=null)
				{				
					DMXFollowMePane.Visible = bVisible;
				}//if
			}//if
			else
			{
				if(DMXFollowMePane!=null)
				{				
					DMXFollowMePane.Visible = false;
				}//if
																	
			}//else
		}//fn SetMusicFollowmePaneVisible	
	   
        public override void LaunchItem(CommonUIManaged.Engine.Category cat, String argument)
        {
            // Music categories are blocked here by the same m_bCheckWMPVersionSucceed check as
            // LaunchMusic.
            if (cat.CatID == CommonUIManaged.Engine.Category.CategoryID.MYMUSIC && !DMXApp.theDMXApp.m_bCheckWMPVersionSucceed)
                return;

			//if clicked change ext/app and help, go to their own paths.
			if (cat.CatID == CommonUIManaged.Engine.Category.CategoryID.MYEXTRAS)
			{
				LaunchExtras();
			}//if
            else if (cat.CatID == CommonUIManaged.Engine.Category.CategoryID.MYAPP)
            {
                LaunchApplications();
            }//else
            else if (cat.CatID == CommonUIManaged.Engine.Category.CategoryID.MYHELP)
            {     
                LaunchHelp();
            }//else
            else if (cat.CatID == CommonUIManaged.Engine.Category.CategoryID.MYSETTINGS)
            {
                LaunchSettings();
            }//else
			else if (cat.TopLevelPlugins.Count > 0) //category has top level plugin
			{				
                // A single top-level plugin is loaded directly with its own location key. Several
                // plugins use the category's default from the settings, and an empty setting opens
                // the branch menu instead.
                if (cat.TopLevelPlugins.Count == 1)
                {
                    CommonUIManaged.D3DApp.theApp.CurrentLocation = new LocationKey(cat.CatID, LocationKey.Verb.Go);

                    CommonUIManaged.D3DApp.theApp.CurrentLocation.CatName = cat.Name;
                    CommonUIManaged.D3DApp.theApp.CurrentCat = cat;

                    VelmeNix.Plugin.DMXPluginApp pluginApp = DMXApp.theDMXApp.DMXPluginApp;
                    VelmeNix.Plugin.DMXPlugInDll def = cat.TopLevelPlugins[0] as VelmeNix.Plugin.DMXPlugInDll;
                    pluginApp.LoadPlugin(def, def.LocationKey, null);
                }
                else
                {
                    string defPlugin = CommonUIManaged.Utility.SettingArgu.GetCatDefaultPlugin(cat.Name);

                    if (defPlugin == null || defPlugin.Equals(""))
                    {
                        CommonUIManaged.D3DApp.theApp.CurrentCat = cat;
                        DMXApp.theDMXApp.SetActivePane("MainMenuBranch.xml");
                    }//if
                    else if (defPlugin != null && defPlugin.Length > 0)
                    {
                        int defIdx;

                        // Linear search by file name; defIdx ends equal to Count when no plugin
                        // matches, which also opens the branch menu.
                        for (defIdx = 0; defIdx < cat.TopLevelPlugins.Count; ++defIdx)
                        {
                            VelmeNix.Plugin.DMXPlugInDll plugin = cat.TopLevelPlugins[defIdx] as VelmeNix.Plugin.DMXPlugInDll;

                            if (plugin.FileName.Equals(defPlugin))
                                break;
                        }//for

                        if (defIdx < cat.TopLevelPlugins.Count)
                        {
                            CommonUIManaged.D3DApp.theApp.CurrentLocation = new LocationKey(cat.CatID, LocationKey.Verb.Go);

                            CommonUIManaged.D3DApp.theApp.CurrentLocation.CatName = cat.Name;
                            CommonUIManaged.D3DApp.theApp.CurrentCat = cat;

                            VelmeNix.Plugin.DMXPluginApp pluginApp = DMXApp.theDMXApp.DMXPluginApp;
                            VelmeNix.Plugin.DMXPlugInDll def = cat.TopLevelPlugins[defIdx] as VelmeNix.Plugin.DMXPlugInDll;
                            pluginApp.LoadPlugin(def, def.LocationKey, null);
                        }//if
                        else
                        {
                            CommonUIManaged.D3DApp.theApp.CurrentCat = cat;
                            DMXApp.theDMXApp.SetActivePane("MainMenuBranch.xml");
                        }//else
                    }//else					
                }//else
                // Plugin categories clear the toolbar highlight; extras, applications, help and
                // settings select their own buttons.
                SelectToolbarButton("toolbar.none");
			}//if
		}//fn LaunchItem

        public void LauchDefaultItem(String argument)
        {
            // Only the first category with top-level plugins is considered; the loop ends after it
            // either way.
            foreach (CommonUIManaged.Engine.Category pluginCategory in CommonUIManaged.D3DApp.theApp.PluginApp.Categories)
            {
		
                if (pluginCategory.TopLevelPlugins.Count > 0)
                {
                    // For DVD video nothing is launched: the method returns when no video driver
                    // is available or a BasicPlayer is active, and otherwise breaks out of the
                    // loop.
                    if (pluginCategory.CatID == CommonUIManaged.Engine.Category.CategoryID.DVDVIDEO)
                    {
                        DriverInfo drvInfo = new DriverInfo();
                        StringCollection drvList = drvInfo.GetAllAvailableVideoDrivers();
                        if (drvList.Count <= 0)
                            return;

						if(CommonUIManaged.D3DApp.theApp.player != null && CommonUIManaged.D3DApp.theApp.player is CommonUIManaged.UIObjects.BasicPlayer)
							return;

						break;
                    }//if
                    LaunchItem(pluginCategory, argument);

                    break;
                }
            }//foreach
        }//fn LauchDefaultItem

		public override void SetBrowserNavigationButtons(bool bShow)
		{
			if(TransPane != null)
			{						
				TransPane.ShowBrowseNavigationBtn(bShow);
			}//if
		}//fn SetBrowserNavigationButtons

		/// <summary>
		/// The command is cast to int and matched against Command values; Next updates the next
		/// button and the forward state, PrevPage the back button, and other commands are ignored.
		/// </summary>
		public override void SetNavigatingState(Object command, bool enable)
		{
            switch ((int)command)
            {
                case (int)Command.Next :
                    TransPane.SetPlayerButtonStatus("toolbar.nextbutton", enable, true);
                    TransPane.SetButtonForward(enable);
                    break;

                case (int)Command.PrevPage :
                    TransPane.SetPlayerButtonStatus("toolbar.backbutton", enable, true);
                    break;
            }
		}//fn SetNavigatingState

        /// <summary>
        /// Only flips the flag; its effect shows on the next ShowToolbars, MaximizeMainWindow or
        /// timer tick.
        /// </summary>
        public override void SwitchFullScreenMode()
        {
            m_nFullScreenModeControl.bFullScreenMode = !m_nFullScreenModeControl.bFullScreenMode;
        }
        

        public override bool IsFullScreenMode()
        {
            return m_nFullScreenModeControl.bFullScreenMode;
        }

        public FullScreenControl FullScreenModeControl
        {
            get{return m_nFullScreenModeControl;}
        }

        /// <summary>
        /// Passes recovery to the base view and then to each special pane that exists.
        /// </summary>
        public override void AttemptRecovery()
        {
            base.AttemptRecovery();
            if (null != transPane)
                transPane.AttemptRecovery();
            if (null != controlPane)
                controlPane.AttemptRecovery();
            if (null != volumePane)
                volumePane.AttemptRecovery();
            if (null != timePane)
            {
                timePane.AttemptRecovery();
            }
            if (null != userPane)
            {
                userPane.AttemptRecovery();
            }
        }//fn AttemptRecovery

        #region IMedVis Members
        /// <summary>
        /// The volume on-screen display is drawn after the client content, so it appears over it.
        /// </summary>
        public override void RenderClient(Microsoft.DirectX.Direct3D.Device device)
        {
            base.RenderClient(device);
            if (controlPane != null && controlPane.VolumeBar != null)
            {
                controlPane.VolumeBar.RenderVolumeOSD();
            }//if
        }//fn RenderClient



        #endregion

		#endregion
    }//class DMXView
}//namespace VelmeNix.App
