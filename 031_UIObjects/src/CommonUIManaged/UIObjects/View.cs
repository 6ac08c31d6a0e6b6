using System;
using System.Xml;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using CommonUIManaged.Engine;
using CommonUIManaged.Utility;
using Microsoft.DirectX.Direct3D;

#pragma warning disable 618

namespace CommonUIManaged.UIObjects
{
    // Summary:
	//		DMXView normally takes most of the description portion of the main screen from <PREAMBLE>
	//		down to <ENCODINGFORMAT>.
    public partial class View : UIObject, IView
    {
		//--------------------------------------------------------------------
		// Function:	View
		//				parent    (I:UIObject) :  Parent UI object
		//				node      (I:XmlNode)  :  Xml node that contains the view info
		//				iAssembly (I:int)      :  Resource assembly ID
		//
		// Summary:		Constructs the view and hooks the main window events
		//
		// Returns:		n/a
		//--------------------------------------------------------------------
		public View( UIObject parent, XmlNode node, int iAssembly ) : base( parent, node, iAssembly )
		{
			// All main-window input is sent to the view first, which routes it to the message box
			// pane or the current pane.
			D3DApp.theApp.MouseMove	+= new MouseEventHandler(this.OnAppMouseMove);
			D3DApp.theApp.MouseUp		+= new MouseEventHandler(this.OnAppMouseUp);
			D3DApp.theApp.MouseDown	+= new MouseEventHandler(this.OnAppMouseDown);
			D3DApp.theApp.MouseWheel += new MouseEventHandler( this.OnAppMouseWheel );
		    D3DApp.theApp.Move       += new EventHandler( this.OnFormMoving );
			D3DApp.theApp.KeyDown	+= new KeyEventHandler(this.OnFormsKeyDown);
			D3DApp.theApp.KeyUp		+= new KeyEventHandler(this.OnFormsKeyUp);
			D3DApp.theApp.KeyPress		+= new KeyPressEventHandler(this.OnFormsKeyPress);			
			D3DApp.theApp.DMXDoubleClick	+= new EventHandler(this.OnFormDoubleClick);

			// The message box pane always comes from resource assembly 0, whatever iAssembly is,
			// and stays hidden and disabled until ShowMessageBoxPane turns it on.
			m_messageBoxPane = (ResourceManager.theResourceManager[0].CreateSingleObjectFromFile(this, "MsgBox.xml") as MessageBoxPane);
			m_messageBoxPane.Visible = false;
			m_messageBoxPane.Enabled = false;
		}

		protected bool m_bShowMessageBoxPane = false;
		protected bool m_bShowMessageBoxFrm = false;
		protected bool bShowPanes	= true;		// when show menu, 3D desktop panes
        public  bool bStartupWizard = false;	// whether View is in startwizard mode
                                                // if so,  panels are unslidable

		public virtual void MaximizeMainWindow()
		{
		}

		public virtual void RestoreMainWindow()
		{
		}
        
		#region Default Texture Cache
		private DirectUITexture mBackground			= null;
		private DirectUITexture mStreak				= null;
		#endregion

		protected RectangleF				m_controlPaneRecF	= new RectangleF();// with absolute coords
		protected RectangleF				m_transPaneRecF		= new RectangleF();//// with absolute coords
		protected RectangleF				m_followmeRecF		= new RectangleF();//// with absolute coords
		protected RectangleF				m_volumePaneRecF	= new RectangleF();// with absolute coords
		private Pane						m_followme_pane		= null;			   // DMX FollowMe Pane
		private Pane						m_video_pane 		= null;			   // DMX Video Pane

		#region DMX SharedPort Members
		private IAManagerWrapper						m_iaManagerHandler = null;
		#endregion

		#region View's Event Handling
		public bool IsShowModelDialog
		{
			get
			{
				return _show_model_dialog;
			}
			set
			{
				_show_model_dialog = value;
			}
		}

		public delegate void GoForwardHandler();
		private GoForwardHandler m_goForwardHandler = null;
		public event GoForwardHandler GoForward
		{ 
			// Synchronized locks on this instance, so concurrent subscribe and unsubscribe calls
			// do not lose handlers.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add 
			{
				m_goForwardHandler += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove 
			{
				m_goForwardHandler -= value;
			}
		}
		public delegate void RefreshHandler();
		private RefreshHandler m_refreshHandler = null;
		public event RefreshHandler Refresh
		{ 
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add 
			{
				m_refreshHandler += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove 
			{
				m_refreshHandler -= value;
			}
		}
		public delegate void StopNavigatingHandler();
		private StopNavigatingHandler m_stopNavigatingHandler = null;
		public event StopNavigatingHandler StopNavigating
		{ 
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add 
			{
				m_stopNavigatingHandler += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove 
			{
				m_stopNavigatingHandler -= value;
			}
		}
		#endregion

		#region IDMXView Default Implementation
		public UIObject m_nCaptureObject = null;	// capture the object of the main window
		public bool mbCursorHided = false;

		public virtual void ShowToolbars()	{}
		public virtual void ShowOverlopInfo()	{}

		public virtual Pane CurrentPane
		{
			get
			{
				return m_currentPane;
			}
			set
			{
				m_currentPane = value;
			}
		}

		protected Pane m_currentPane;
		protected MessageBoxPane m_messageBoxPane;

		public Pane DMXFollowMePane
		{
			get
			{
				return m_followme_pane;
			}
			set
			{
				// The old follow-me pane is hidden before it is replaced; assigning null just
				// hides the current one.
				if ( m_followme_pane != null )
				{
					m_followme_pane.HidePane();
				}				
				m_followme_pane = value;
				if ( m_followme_pane != null )
				{
					m_followme_pane.ShowPane();
				}
			}
		}

		public Pane DMXVideoPane
		{
			get  { return m_video_pane; }
			set
			{
				// The video pane is taken out of the child list and drawn by the view itself
				// through RenderSpecialChild, after the other children.
				RemoveChild( value );
				m_video_pane = value;
			}
		}

		public IAManagerWrapper IAManagerHandler
		{
			get
			{
				// Created on first use, then the same wrapper is returned.
				if( m_iaManagerHandler == null )
				{
					m_iaManagerHandler = new IAManagerWrapper();
				}
				return m_iaManagerHandler;
			}
		}

		#region DMX Default Members
		public virtual Pane TopToolbar
		{
			get { return null; }
		}
		public virtual Pane BottomToolbar
		{
			get { return null; }
		}
		public RectangleF ControlPaneRecF
		{
			get { return m_controlPaneRecF; }
		}
		public RectangleF FollowMeRecF
		{
			get
			{
				return m_followmeRecF;
			}
			set
			{
				m_followmeRecF = value;
			}
		}
		public RectangleF TransPaneRecF
		{
			get { return m_transPaneRecF; }
		}
		public RectangleF VolumePaneRecF
		{
			get { return m_volumePaneRecF; }
			set { m_volumePaneRecF = value; }
		}

		#endregion

		/// <summary>
		/// Requires CurrentPane to be set. Showing disables the current pane and resets the box;
		/// hiding re-enables it and commits the box.
		/// </summary>
		public bool ShowMessageBoxPane
		{
			set
			{
				m_bShowMessageBoxPane= value;
				if (value)
				{
					m_messageBoxPane.Visible = true;
					m_messageBoxPane.Enabled = true;
					CurrentPane.Enabled = false;
					m_messageBoxPane.Reset();
				}
				else
				{
					CurrentPane.Enabled = true;
					m_messageBoxPane.Visible = false;
					m_messageBoxPane.Enabled = false;
					m_messageBoxPane.Commit();
				}
			}
			get
			{
				return m_bShowMessageBoxPane;
			}
		}

		public bool ShowMessageBoxFrm
		{
			set
			{
				this.m_bShowMessageBoxFrm = value;
			}
            get
            {
                return this.m_bShowMessageBoxFrm;
            }
		}

		public MessageBoxPane MessageBoxPane
		{
			get
			{
				return this.m_messageBoxPane;
			}
		}

		public bool ShowPanes
		{
			set { bShowPanes = value; }
			get { return bShowPanes; }
		}
        
		public bool InStartupWizard
		{
            get { return bStartupWizard; }
		}
 
		private class PaneBackAction : BackAction
		{
			private Pane mOldPane;
			private Pane mCurrentPane;
			private string mActionID;
			private bool mbNewPane;

			public Pane CurrentPane
			{
				get	{ return mCurrentPane; 	}
			}
			public Pane OldPane
			{
				get { return mOldPane; }
			}

			public PaneBackAction(Pane oldPane, Pane currentPane, string szActionID, bool bNewPane)
			{
				mOldPane = oldPane;
				mActionID = szActionID;
				mbNewPane = bNewPane;
				mCurrentPane = currentPane;
			}

			public bool ExecuteBack(bool bForceShow)
			{
				return ExecuteBack();
			}
			/// <summary>
			/// Back is taken only if the current pane agrees: when its PreviousPane() returns
			/// false, nothing changes and false is returned, so the pane can handle back itself.
			/// </summary>
			public bool ExecuteBack()
			{
				if ( D3DApp.theApp.View.m_currentPane.PreviousPane() == false)
				{
					return false;
				}

				View dmxView = D3DApp.theApp.View;
				Pane pane = dmxView.m_currentPane;
				if ( mbNewPane == true )
				{
					dmxView.m_currentPane.HidePane();
					if ( dmxView.m_currentPane.Previous() )
					{
						// unload pane if we are done with it (left first: a pane it opens as it goes opens from mOldPane and stays)
						dmxView.CurrentPane = mOldPane;
						pane.Dispose();
					}
					// The pane leaves the view's children whether or not Previous() let it be
					// disposed.
					dmxView.m_children.Remove(pane.ID);
				}
				else
				{
					dmxView.m_currentPane.HidePane();
				}

				// Covers Previous() returning false and panes that were reused rather than newly
				// created; a pane set as current during back, other than the one left, is kept.
				if ( dmxView.m_currentPane == pane )
					dmxView.CurrentPane = mOldPane;
				mOldPane = dmxView.m_currentPane;	// what Commit shows
				return true;
			}



			/// <summary>
			/// Must follow an ExecuteBack that returned true, which sets mOldPane to the pane now
			/// current; this restores that pane's background and animated image before activating
			/// and showing it.
			/// </summary>
			public void Commit()
			{
				View dmxView = D3DApp.theApp.View;

				// A null texture with only a name is passed on anyway; this class's SetBackground
				// ignores a null texture, while overrides may use the name.
				if ( mOldPane.Background != null )
					dmxView.SetBackground( mOldPane.Background, mOldPane.Background.FileName, mOldPane.Assembly);
				else
					dmxView.SetBackground( mOldPane.Background, mOldPane.BackgroundName, mOldPane.Assembly);

				if ( mOldPane.AnimatedImage != null )
                    dmxView.SetAnimatedImg(mOldPane.AnimatedImage, mOldPane.AnimatedImage.FileName, mOldPane.Assembly);
				else
					dmxView.SetAnimatedImg(mOldPane.AnimatedImage, mOldPane.AnimatedImageName, mOldPane.Assembly);

				dmxView.m_currentPane.OnActivate();
				dmxView.m_currentPane.ShowPane();
			}

			public string ActionID()
			{
				return mActionID;
			}

		}

		public enum CommandStateChangeConstants 
		{
			CSC_NAVIGATEFORWARD		= 0x1,
			CSC_NAVIGATEBACK		= 0x2,
			/// <summary>
			/// The values are bit flags; -1 has every bit set, so it covers both navigation flags.
			/// </summary>
			CSC_UPDATECOMMANDS		= -1
		};

		private void AddNewPane( Pane newPane, bool bNew )
		{
			PlaybackPane oldPage = m_currentPane as PlaybackPane;
			if ( oldPage != null )
			{
				// Playback on the pane being left is stopped before it is hidden.
				oldPage.OnStop( null, null );
			}

			// we always need to press back when we leave filepicker
			if ( m_currentPane is FileSelectorPane )
            {
                FireTransPaneButtonEvents("toolbar.back");
            }

            // With no current pane, as for the first pane shown, no back entry is recorded, so
            // back cannot leave the first pane.
            if (m_currentPane != null)
			{
				Bitmap bmp = m_currentPane.Children["animatedimage"] as Bitmap;
				if ( bmp != null && bmp.Preload == false )
				{
					bmp.LoadImage();
				}

				// The key has the form "assembly:file", e.g. assembly 2 and "Menu.xml" give
				// "2:Menu.xml". It must match the format in LookupPaneInBackManager, or a pane
				// left here is not found again and a second copy is created.
				string actionID = string.Format( "{0}:{1}", newPane.Assembly, newPane.XMLFileName );

				m_currentPane.HidePane();
				IDMXFollowMe followme = newPane as IDMXFollowMe;
				// Follow-me panes go to the follow-me manager instead of the back stack, so going
				// back from them is done by ShowPreviousPane(UIObject), not by a PaneBackAction.
				if ( followme != null && followme.IsFollowMeEnabled() )
				{
					DMXFollowMeManager.theManager.Add( followme );
				}
				else
				{
					BackManager.theBackManager.Add( new PaneBackAction( m_currentPane, newPane, actionID, bNew) );
				}
			}

			// The old pane is hidden and recorded before the switch; the new pane is activated
			// before it is shown.
			CurrentPane = newPane;
			m_currentPane.OnActivate();
			m_currentPane.ShowPane();
		}

		public Pane SetActivePane( Pane newPane )
		{			
			if ( newPane != m_currentPane )
			{
				// Requires a current pane. The pane being left is reset to Normal mode and to the
				// full client rectangle before the switch.
				m_currentPane.CurrentMode = Pane.Mode.Normal;
				m_currentPane.OriginalRect = D3DApp.theApp.ClientRectangle;
				// Always passed as new, so going back from it disposes it when Previous() allows.
				AddNewPane( newPane , true );
				
				if ( m_currentPane.Background != null )
					SetBackground( m_currentPane.Background, m_currentPane.Background.FileName, m_currentPane.Assembly);
				else
					SetBackground( m_currentPane.Background, m_currentPane.BackgroundName, m_currentPane.Assembly);

				if (m_currentPane.AnimatedImage != null)
					SetAnimatedImg(m_currentPane.AnimatedImage, m_currentPane.AnimatedImage.FileName, m_currentPane.Assembly);
				else
					SetAnimatedImg(m_currentPane.AnimatedImage, m_currentPane.AnimatedImageName, m_currentPane.Assembly);
				return m_currentPane;
			}

			return null;
		}

        //Summary
        //      launch product page for a certain chapter
        //Parameter:
        //      cat: category 
        //      argument: argument for the product page  
        //      
        public virtual void LaunchItem(Category cat, string argument)
        {
        }

		public Pane SetActivePane( string xmlFile)
		{
			Pane parent = null;
			bool bNew = false;
			try
			{
				parent = LookupPaneInBackManager( Assembly, xmlFile );
				// Only a freshly created pane is marked new; a pane found in the back stack or
				// follow-me manager is reused and is not disposed when back leaves it.
				bNew = (parent == null);
				if ( parent == null )
				{
					parent = ResourceManager.theResourceManager[Assembly].CreateObjectFromFile( this, xmlFile ) as Pane;
				}				
			}
            catch (Exception error)
			{
				ErrorMessageBox.ShowError(error);
				return m_currentPane;
			}
			if ( parent != m_currentPane)
			{
				AddNewPane( parent, bNew );

				if ( m_currentPane.Background != null )
					SetBackground( m_currentPane.Background, m_currentPane.Background.FileName, m_currentPane.Assembly);
				else
					SetBackground( m_currentPane.Background, m_currentPane.BackgroundName, m_currentPane.Assembly);

				if (m_currentPane.AnimatedImage != null)
					SetAnimatedImg(m_currentPane.AnimatedImage, m_currentPane.AnimatedImage.FileName, m_currentPane.Assembly);
				else
					SetAnimatedImg(m_currentPane.AnimatedImage, m_currentPane.AnimatedImageName, m_currentPane.Assembly);
				return m_currentPane;
			}
			return null;
		}
		
		public Pane SetActivePanePlugin( string xmlFile, int iAssembly)
		{
			Pane parent = null;
			bool bNew = false;
			try
			{
				parent = LookupPaneInBackManager( iAssembly, xmlFile);
				bNew = (parent == null);
				if ( parent == null )
				{
					parent = ResourceManager.theResourceManager[iAssembly].CreateObjectFromFile( this, xmlFile ) as Pane;
				}				
				// If the plugin assembly yields no Pane, the same file is tried in resource
				// assembly 0.
				if ( parent == null )
				{
					parent = ResourceManager.theResourceManager[0].CreateObjectFromFile( this, xmlFile ) as Pane;					
				}
			}
			catch (CDCollectionIsNullException)
			{
				return m_currentPane;
			}
            catch (Exception error)
			{
				ErrorMessageBox.ShowError(error);
				return m_currentPane;
			}

			if ( parent != m_currentPane)
			{
				AddNewPane( parent, bNew );

				if ( m_currentPane.Background != null )
					SetBackground( m_currentPane.Background, m_currentPane.Background.FileName, m_currentPane.Assembly);
				else
					SetBackground( m_currentPane.Background, m_currentPane.BackgroundName, m_currentPane.Assembly);

				if (m_currentPane.AnimatedImage != null)
					SetAnimatedImg(m_currentPane.AnimatedImage, m_currentPane.AnimatedImage.FileName, m_currentPane.Assembly);
				else
					SetAnimatedImg(m_currentPane.AnimatedImage, m_currentPane.AnimatedImageName, m_currentPane.Assembly);
				return m_currentPane;
			}
			return null;
		}

		protected Pane LookupPaneInBackManager( int nAssembly, string xmlFIle)
		{			
			string actionID = string.Format( "{0}:{1}", nAssembly, xmlFIle );
			
			PaneBackAction action = BackManager.theBackManager.FindBackAction(actionID) as PaneBackAction;
			if ( action != null )
			{
				return action.CurrentPane;
			}
			// Follow-me panes share the back action key format, so they are looked up only after
			// the back stack finds nothing.
			return DMXFollowMeManager.theManager.FindDMXFollowMePane( actionID ); // followme share same backaction, so try to find it after backaction
		}


		public void ShowPreviousPane()
		{
			BackManager.theBackManager.Back();

			D3DApp.theApp.HideTooltip();
		}

		public void ShowPreviousPane(UIObject pane)
		{
			IDMXFollowMe followme = pane as IDMXFollowMe;
			if ( followme != null && followme.IsFollowMeEnabled() )
			{				
				if ( !followme.IsFollowMeMode() )
				{
					// we are not yet in fm mode, so change the page to the caller pane
					D3DApp.theApp.View.CurrentPane = followme.GetCallerPane();
				}
				// remove from free list, and main view
				DMXFollowMeManager.theManager.Remove( followme );
				// hide/clean up
				D3DApp.theApp.View.DMXFollowMePane = null;
				// Reactivates whichever pane is current once the follow-me pane has been cleared.
				D3DApp.theApp.View.CurrentPane.OnActivate();
				D3DApp.theApp.View.CurrentPane.ShowPane();

				// right now we do this, maybe we can do something else
				if ( D3DApp.theApp.CurrentState.CurrentBrowserPane != null )
				{
					D3DApp.theApp.CurrentState.CurrentBrowserPane.SetWindowRegion();
				}
			}
			else
			{
				ShowPreviousPane();
			}

			D3DApp.theApp.HideTooltip();
		}
		
		public void BackFromVideoPane()
		{
			// see if it is from browser
			BrowserPane pane = m_currentPane as BrowserPane;
			// In a browser pane, back only stops playback by setting the rate to 0, and any
			// failure is ignored; elsewhere it goes back a pane.
			if ( pane == null )
			{
				ShowPreviousPane();
			}
			else
			{
				try
				{
					D3DApp.theApp.CurrentState.DMXExperience.PlayRate = 0;
				}
				catch( System.Exception )
				{
				}
			}
		}

		public virtual void ShowHomePane()
		{
			BackManager.theBackManager.BackToLast();
		}

		//--------------------------------------------------------------------
		// Function:	OnFormsMouseMove  (Integrated from DMXView)
		//
		// Summary:		Mouse events on main frame.  Windows Mouse events are transformed into Main Mouse Event
		//				if at Preamble/Credit screen or into Pane mouse event.
		//
		//
		// Parameters:  sender(I:object), e(I:MouseEventArgs)
		//
		// Returns:		n/a
		//--------------------------------------------------------------------
		private void OnAppMouseMove(object sender, MouseEventArgs e)
		{
			//--------------------------------------------
			//NOTE: Major hack to get around fact that we can
			//pass different mouse events from different threads
			//In order to make sure things are syncrhonized and tracking
			//is correct we need to get the mouse position direct form windows
			//for the main app instead of just triggering off the details of the event
			//which may not be correct

			System.Drawing.Point currentPointWindows;
			currentPointWindows = D3DApp.theApp.PointToClient(Control.MousePosition);
			
			System.Windows.Forms.MouseEventArgs newEvent = new MouseEventArgs (e.Button, e.Clicks, currentPointWindows.X, currentPointWindows.Y, e.Delta);
			//----------------------------------------------
			
			OnFormsMouseMove( sender,newEvent);
		}

		public virtual void OnFormsMouseMove(object sender, MouseEventArgs e)
		{
			// Routing rule shared by the mouse handlers: the message box form swallows the event,
			// else the message box pane takes it instead of the current pane. Moves and wheel
			// events ignore IgnoreInput; down and up respect it.
			if(m_bShowMessageBoxFrm)
			{
				return;
			}
			if( m_bShowMessageBoxPane )
			{
				RaiseMouseMoveEvent(m_messageBoxPane, e);
				return;
			}

			if (m_currentPane != null)
			{
				RaiseMouseMoveEvent(this.m_currentPane, e);
			}
		}
		//--------------------------------------------------------------------
		// Function:	OnFormsMouseDown (Integrated from DMXView)
		//
		// Summary:		Mouse events on main frame.  Windows Mouse events are transformed into Main Mouse Event
		//				if at Preamble/Credit screen or into Pane mouse event.
		//
		//
		// Parameters:  sender(I:object), e(I:MouseEventArgs)
		//
		// Returns:		n/a
		//--------------------------------------------------------------------
		private void OnAppMouseDown(object sender, MouseEventArgs e)
		{
			//NOTE: Major hack to get around fact that we can
			//pass different mouse events from different threads
			//In order to make sure things are syncrhonized and tracking
			//is correct we need to get the mouse position direct form windows
			//for the main app instead of just triggering off the details of the event
			//which may not be correct

			System.Drawing.Point currentPointWindows;
			currentPointWindows = D3DApp.theApp.PointToClient(Control.MousePosition);
			
			System.Windows.Forms.MouseEventArgs newEvent = new MouseEventArgs (e.Button, e.Clicks, currentPointWindows.X, currentPointWindows.Y, e.Delta);
			OnFormsMouseDown(sender, newEvent);
		}

		protected virtual void OnFormsMouseDown(object sender, MouseEventArgs e)
		{
			if(D3DApp.theApp.IgnoreInput) { return; }

			if ( m_bShowMessageBoxFrm )
			{
				return;
			}

			if( m_bShowMessageBoxPane )
			{
				RaiseMouseDownEvent(m_messageBoxPane, e);
				return;
			}

			if ( m_currentPane != null )
				RaiseMouseDownEvent(this.m_currentPane, e);
		}
		//--------------------------------------------------------------------
		// Function:	OnFormsMouseUp (Integrated from DMXView)
		//
		// Summary:		Mouse events on main frame.  Windows Mouse events are transformed into Main Mouse Event
		//				if at Preamble/Credit screen or into Pane mouse event.
		//
		//
		// Parameters:  sender(I:object), e(I:MouseEventArgs)
		//
		// Returns:		n/a
		//--------------------------------------------------------------------
		private void OnAppMouseUp(object sender, MouseEventArgs e)
		{
			//NOTE: Major hack to get around fact that we can
			//pass different mouse events from different threads
			//In order to make sure things are syncrhonized and tracking
			//is correct we need to get the mouse position direct form windows
			//for the main app instead of just triggering off the details of the event
			//which may not be correct

			System.Drawing.Point currentPointWindows;
			currentPointWindows = D3DApp.theApp.PointToClient(Control.MousePosition);
			
			System.Windows.Forms.MouseEventArgs newEvent = new MouseEventArgs (e.Button, e.Clicks, currentPointWindows.X, currentPointWindows.Y, e.Delta);

			OnFormsMouseUp(sender, newEvent);
		}

		protected virtual void OnFormsMouseUp(object sender, MouseEventArgs e)
		{
			if(D3DApp.theApp.IgnoreInput) { return; }

			if ( m_bShowMessageBoxFrm )
			{
				return;
			}

			if( m_bShowMessageBoxPane )
			{
				RaiseMouseUpEvent(m_messageBoxPane, e);
				return;
			}

			if ( m_currentPane != null )
			{
				RaiseMouseUpEvent( this.m_currentPane, e);
			}
		}

		//--------------------------------------------------------------------
		// Function:	OnFormsMouseWheel (Integrated from DMXView)
		//
		// Summary:		Mouse events on main frame.  Windows Mouse events are transformed into Main Mouse Event
		//				if at Preamble/Credit screen or into Pane mouse event.
		//
		//
		// Parameters:  sender(I:object), e(I:MouseEventArgs)
		//
		// Returns:		n/a
		//--------------------------------------------------------------------
		protected virtual void OnAppMouseWheel(object sender, MouseEventArgs e)
		{
			// Wheel events keep their own coordinates; unlike the other mouse events, they are not
			// rebuilt from the cursor position.
			OnFormsMouseWheel(sender, e);
		}

		protected virtual void OnFormsMouseWheel(object sender, MouseEventArgs e)
		{
			if(m_bShowMessageBoxFrm )
			{
				return;
			}
			else if( m_bShowMessageBoxPane )
			{
				RaiseMouseWheelEvent(m_messageBoxPane, e);
				return;
			}

			if (m_currentPane != null)
			{
				RaiseMouseWheelEvent(this.m_currentPane, e);
			}
		}

		//--------------------------------------------------------------------
		// Function:	ProcessRemoteMessages()
		//
		// Summary:		Process Remote events
		//
		// Parameters:
		//				nMessageParam  (I:int): event
		//
		// Returns:		n/a
		//--------------------------------------------------------------------
		public virtual void ProcessRemoteMessages(int nMessageParam)
		{
			//NOTE: In cases where we are sending an individual remote command
			//we encode the remote command into the param over the top of the string resource index 
			//For example for TrayConfirm = 4097.  This only occurs for the DMX custom remote to this point.
			//Where we have string resource index = 0.  With no other associated data.

			if ( !m_bShowMessageBoxFrm && m_bShowMessageBoxPane )
			{
				// When the decoded command is 0 but the param is not, the param itself is the key,
				// as for a single custom remote command with no string resource index.
				RemoteKeys key = (RemoteKeys)D3DApp.GetAppCommandLParam(nMessageParam);
				if ( (key == 0) && (nMessageParam != 0) )
				{
					key = (RemoteKeys)nMessageParam;
				}

				RaiseRemoteControlEvent( m_messageBoxPane, key );
			}
			// The current pane gets the key too, even while the message box pane or form is shown.
			if (m_currentPane != null)
			{
				RemoteKeys key = (RemoteKeys)D3DApp.GetAppCommandLParam(nMessageParam);
				if ( (key == 0) && (nMessageParam != 0) )
				{
					key = (RemoteKeys)nMessageParam;
				}

				RaiseRemoteControlEvent(this.m_currentPane, key );
			}
		}


		//--------------------------------------------------------------------
		// Function:	OnFormsKeyUp   (Integrated from DMXView)
		//
		// Summary:		Keyboard events on main frame.  Forwards the browser back,
		//				print screen, backspace and control keys to the current Pane
		//
		// Parameters:  sender(I:object), e(I:KeyEventArgs)
		//
		// Returns:		n/a
		//--------------------------------------------------------------------
		public virtual void OnFormsKeyUp(object sender, KeyEventArgs e)
		{
			if(D3DApp.theApp.IgnoreInput) { return; }

			// Only these four keys reach the pane on key up, and always the current pane, never
			// the message box pane.
			if ( (m_currentPane != null) &&
				((e.KeyCode.CompareTo(Keys.BrowserBack) == 0) ||
				(e.KeyCode.CompareTo(Keys.PrintScreen) == 0) ||
				(e.KeyCode.CompareTo(Keys.Back) == 0) || (e.KeyCode.CompareTo(Keys.ControlKey) == 0)) )
			{
				RaiseKeyUpEvent( this.m_currentPane, e );
			}
		}


		//--------------------------------------------------------------------
		// Function:	OnFormsKeyDown	   (Integrated from DMXView)
		//
		// Summary:		Keyboard events on main frame.  Transfers to the message box
		//				pane or the current Pane
		//
		// Parameters:  sender(I:object), e(I:KeyEventArgs)
		//
		// Returns:		n/a
		//--------------------------------------------------------------------
		public virtual void OnFormsKeyDown(object sender, KeyEventArgs e)
		{
			if(D3DApp.theApp.IgnoreInput) { return; }

			Pane ParentPane = null;
			if( m_bShowMessageBoxFrm )
			{
				ParentPane = null;
			}
			else if( m_bShowMessageBoxPane )
			{
				ParentPane = m_messageBoxPane;
			}
			else
			{
				ParentPane = m_currentPane;
			}

			// A current pane is needed even when the target is the message box pane; with the
			// message box form shown, nothing is forwarded.
			if ( (m_currentPane != null) && (ParentPane != null) )
			{
				// Volume keys are marked handled and reach no pane here.
				if ( 
					(e.KeyCode.CompareTo(Keys.VolumeMute) == 0) ||
					(e.KeyCode.CompareTo(Keys.VolumeDown) == 0) ||
					(e.KeyCode.CompareTo(Keys.VolumeUp) == 0) )
				{
					e.Handled = true;
					return;
				}
				else if ( e.KeyCode.CompareTo(Keys.Up) == 0 )
				{ 
					RaiseUpArrowEvent( ParentPane, e );
					e.Handled = true;
					return;
				}
				else if ( e.KeyCode.CompareTo(Keys.Down) == 0 )
				{ 
					RaiseDownArrowEvent( ParentPane, e );
					e.Handled = true;
					return;
				}
				else if ( e.KeyCode.CompareTo(Keys.Left) == 0 )
				{ 
					RaiseLeftArrowEvent( ParentPane, e );
					e.Handled = true;
					return;
				}
				else if ( e.KeyCode.CompareTo(Keys.Right) == 0 )
				{ 
					RaiseRightArrowEvent( ParentPane, e );
					e.Handled = true;
					return;
				}
				else if ( e.KeyCode.CompareTo(Keys.Enter) == 0 )
				{ 
					RaiseSelectionKeyEvent( ParentPane, e );
					e.Handled = true;
					return;
				}
                else if (e.KeyCode.CompareTo(Keys.Space) == 0 && (!(this.CurrentPane is PlaybackPane) || ShowMessageBoxPane))
				{
					// we don't want to handle the space key in playbackpage (it goes on to the pane's KeyDown: play/pause)
					if( !(this.CurrentPane is PlaybackPane) || ShowMessageBoxPane )
					{
						RaiseSelectionKeyEvent( ParentPane, e );
						e.Handled = true;
						return;
					}
				}
				else if ( e.KeyCode != Keys.Back )
				{
					switch ( e.KeyCode )
					{
						case Keys.A:
						// A plain A key, with no modifiers, is turned into the mute remote
						// command, sent to the view instead of a pane.
						if ( e.Control == false && e.Alt == false && e.Shift == false )
						{
							D3DApp.theApp.View.RaiseRemoteControlEvent( this, RemoteKeys.APPCOMMAND_VOLUME_MUTE );
							e.Handled = true;
							return;
						}
						break;
					}
					RaiseKeyDownEvent( ParentPane, e );
				}
			}
		}

		//--------------------------------------------------------------------
		// Function:	OnFormsKeyPress   (Integrated from DMXView)
		//
		// Summary:		Keyboard events forwarded to current Pane
		//				
		//				
		//			
		//
		// Parameters:  sender(I:object), e(I:KeyPressEventArgs)
		//
		// Returns:		n/a
		//--------------------------------------------------------------------
		public virtual void OnFormsKeyPress(object sender, KeyPressEventArgs e)
		{
			if(D3DApp.theApp.IgnoreInput) { return; }

			// The message box pane and the current pane can both get the same key press.
			if ( !m_bShowMessageBoxFrm && m_bShowMessageBoxPane ) 
			{
				RaiseKeyPressEvent( m_messageBoxPane, e );
			}
			if ( m_currentPane != null )
			{
				RaiseKeyPressEvent( m_currentPane, e );
			}
		}

		//--------------------------------------------------------------------
		// Function:	OnFormDoubleClick   (Integrated from DMXView)
		//
		// Summary:		Processes mouse double click events on main frame, transfers to current pane
		//				
		//				
		//			
		//
		// Parameters:  sender(I:object), e(I:EventArgs)
		//
		// Returns:		
		//--------------------------------------------------------------------
		protected virtual void OnFormDoubleClick(object sender, EventArgs e)
		{
			if(D3DApp.theApp.IgnoreInput) { return; }

			if( m_bShowMessageBoxFrm ) 
			{ 
				return;
			}

			if ( m_bShowMessageBoxPane)
			{
				RaiseDoubleClickEvent ( m_messageBoxPane, e );
				return;
			}

            // While the modal dialog flag is set, double clicks are dropped.
            if (D3DApp.theApp.View.IsShowModelDialog)
            {
                return;
            }
            if (m_currentPane != null)
			{
				System.Drawing.Point point = Cursor.Position;
				point = D3DApp.theApp.PointToClient(point);

				// Only a double click inside the current pane's item rectangle is forwarded, using
				// the cursor position at handling time.
				if ( m_currentPane.ItemRect.Contains(point) )
				{
					RaiseDoubleClickEvent ( m_currentPane, e );
				}
			}
		}

		//--------------------------------------------------------------------
		// Function:	OnFormMoving  
		// Summary:		Handle Move 
		// Parameters:
		//				sender      (I:Object)  : Instance Pointer to Object		
		//				e			(I:EventArgs): EventArgs
		//
		// Returns:		n/a
		//--------------------------------------------------------------------		
        public virtual void OnFormMoving(object sender, EventArgs e)
        {
        }
		#endregion

		private bool _show_model_dialog = false;

		// The view draws its video pane and message box itself, over its children (UIObject.RenderChildren leaves them out);
		// special to it is a pane drawn already: the follow-me pane.
		protected new bool IsChildSpecial( UIObject child )
		{
			return child == DMXFollowMePane;
		}

		protected void RenderSpecialChild( Pane pane, Microsoft.DirectX.Direct3D.Device device )
		{
			// Hidden panes and the follow-me pane, which RenderChildren has already drawn, are
			// skipped.
			if ( pane != null && !IsChildSpecial( pane ) && pane.Visible == true )
			{
				pane.RenderBackground( device );
				pane.RenderClient( device );
				pane.RenderChildren( device );
			}
		}

		//--------------------------------------------------------------------
		// Function:	void RenderChilren(Microsoft.DirectX.Direct3D.Device device, System.Drawing.Size size)
		//
		// Summary:		Customize Children Render.  Renders Current Pane 
		//
		//
		// Parameters:  device (I:Microsoft.DirectX.Direct3D.Device)
		//				
		//				
		//           	
		// Returns:		n/a
		//--------------------------------------------------------------------
		public override void RenderChildren( Microsoft.DirectX.Direct3D.Device device)
		{
			// Draw order: the base children, then the shared viewport's follow-me pane, then the
			// view's follow-me pane, then the video pane last, on top. The shared one is drawn
			// whether or not it is visible.
			base.RenderChildren ( device);

			if ( D3DApp.theApp.CurrentState.DMXSharedViewPort != null )
			{
				Pane pane = D3DApp.theApp.CurrentState.DMXSharedViewPort.FollowMePane;
				if ( pane != null )
				{
					pane.RenderBackground( device );
					pane.RenderClient( device );
					pane.RenderChildren( device );
				}
			}
			if ( D3DApp.theApp.View.DMXFollowMePane != null && D3DApp.theApp.View.DMXFollowMePane.Visible == true )
			{
				Pane pane = D3DApp.theApp.View.DMXFollowMePane;
				pane.RenderBackground( device );
				pane.RenderClient( device );
				pane.RenderChildren( device );
			}

			RenderSpecialChild( this.DMXVideoPane, device );
		}

		/// <summary>
		/// Drawn separately from RenderChildren, so the caller decides when the message box goes
		/// over the rest.
		/// </summary>
		public void RenderMessageBoxPane( Microsoft.DirectX.Direct3D.Device device )
		{
			if( this.m_messageBoxPane != null && !IsChildSpecial( m_messageBoxPane ) && m_messageBoxPane.Visible == true )
			{
				m_messageBoxPane.RenderBackground( device );
				m_messageBoxPane.RenderClient( device );
				m_messageBoxPane.RenderChildren( device );
			}
		}

		//--------------------------------------------------------------------
		// Function:	virtual void ResizeRelative
		//
		// Summary:		Resizes the view, the shared follow-me pane and the
		//				message box pane
		//
		// Parameters:  scaler (I:ResizeEngine)
		//           	
		// Returns:		n/a
		//--------------------------------------------------------------------
		public override void ResizeRelative(ResizeEngine scaler)
		{
			base.ResizeRelative(scaler);

			if ( D3DApp.theApp.CurrentState.DMXSharedViewPort != null )
			{
				Pane pane = D3DApp.theApp.CurrentState.DMXSharedViewPort.FollowMePane;
				// With no shared follow-me pane, the custom viewport's pane is resized instead.
				if ( pane == null )
				{
					pane = D3DApp.theApp.CurrentState.DMXCustomViewPort.Pane;
				}
				
				if ( pane != null )
				{
					pane.ResizeRelative( scaler );
				}
			}

			// The message box pane is resized here explicitly, along with the view.
			if(m_messageBoxPane != null)
			{
				m_messageBoxPane.ResizeRelative(scaler);
			}
		}

		public virtual Rectangle GetVideoPlaybackRect()
		{
			return this.OriginalRect;
		}

		public virtual Rectangle GetVideoPlaybackItemRect()
		{
			return this.ItemRect;
		}

		public virtual bool IsVideoFullScreen()
		{
			return false;
		}

		public virtual void SetBackground(DirectUITexture texture, string imgName, int mAssembly)
		{
			Bitmap background = this.Children["background.image"] as Bitmap;
			// A missing bitmap or a null texture leaves the background unchanged, and imgName is
			// not used here.
			if(null != background && null != texture)
			{
				background.Texture = texture;
				background.Assembly = mAssembly;
				background.TextureHasBeenChanged = true;
			}
		}

		/// <summary>
		/// Set the animation of the pane
		/// </summary>
		/// <param name="imgName">The relative path of the animation</param>
		/// <param name="mAssembly">The assembly index of the animation</param>
		public virtual void SetAnimatedImg(DirectUITexture texture, string imgName, int mAssembly)
		{
			Bitmap anim = this.Children["streak"] as Bitmap;
			if(null != anim && null != texture)
			{
				anim.Texture = texture;
				anim.Assembly = mAssembly;
				anim.TextureHasBeenChanged = true;
			}
		}
		
		#region Default Background and Animation
		// This is for settings the default.  
		#region Overrides

		public override void Loaded()
		{
			// The base load runs first, so the child bitmaps exist; their starting textures are
			// kept as the defaults.
			base.Loaded ();
			Bitmap background = this.Children["background"] as Bitmap;
			if(null != background)
			{
				mBackground = background.Texture;
			}

			background = this.Children["animatedimage"] as Bitmap;
			if(null != background)
			{
				mStreak = background.Texture;
			}
		}

		#endregion

		#endregion
		virtual public void SetTransPanVisible(bool bVisible)
		{

		}
		virtual public void RegisterAudioPlayer()
		{

		}
		virtual public void UnRegisterAudioPlayer()
        {
        }
        virtual public void FireTransPaneButtonEvents(string szBt)
        {
        }
        virtual public void FireControlPaneButtonEvents(string szBt)
        {
        }
		virtual public void SetMusicFollowmePaneVisible(bool bVisible)
		{

		}
        //Summary:
        //      Enable or Disable Explorer navigation button
        //
        //Parameters:
        //      bShow (I:bool): Explorer navigation button enable or not
        //      Return:
        //          n/a
        virtual public void SetBrowserNavigationButtons( bool bShow)
        {         
		}

        virtual public void GoForwardNavigation()
        {
            // With no subscribers, nothing happens.
            if (m_goForwardHandler != null)
            {
                m_goForwardHandler();
            }
        }

        virtual public void RefreshNavigation()
        {
            if( m_refreshHandler != null)
            {
                m_refreshHandler();
            }
        }

        virtual public void StopNavigation()
        {
            if (m_stopNavigatingHandler != null)
            {
                m_stopNavigatingHandler();
            }
        }

        virtual public void SetNavigatingState(Object command, bool enable)
        {
        }
        public virtual void LaunchDVD(string argument)
        {
        }

        // sync multifunc refresh button if another pane has changed the button state
        public virtual void RefreshControlPaneState()
        {
        }
	
        public virtual void SwitchFullScreenMode()
        {
        }

        public virtual Boolean IsFullScreenMode()
        {
            return false;
        }
	}
}
