/*
 * A wizard page that searches local drives for audio files and adds the files it finds to the
 * player's media library when the user moves on. Clicking the find button starts a FindMusicThread
 * on a background thread. That object shares m_files as its result list and uses the page's
 * progress bar. Both the stop button and the completion event end in EndFindingMusic, which
 * restores the wizard's buttons. Loaded must run before any of this works, because it looks up the
 * controls and wires the handlers.
 */
using System;

using System.Xml;

using System.Collections.Specialized;

using System.Threading;

using CommonUIManaged ;
using CommonUIManaged.Engine ;
using CommonUIManaged.UIObjects ;

using VelmeNix.Panes ;


namespace DMX.Panes {
	public class StartUpWizardStep5 : WizardPage 
	{


		private	Button m_findmusic = null ;
		private	ProgressBar m_findprogress = null ;

		protected	FindMusicThread	m_execObject = null	;

		protected	Thread	m_thread	= null 	;


		private StringCollection SupportExts	;

		/// <summary>
		/// Filled by the worker thread during a search and read by Next; it is never cleared
		/// between searches.
		/// </summary>
		private	StringCollection	m_files = new StringCollection ()	;


		private StartUpSession StartupInfo	= null 	;

		private	StartUpWizard	ParentWizard	=	null 	;

		public StartUpWizardStep5(UIObject parent, XmlNode node, int iAssembly) : base (parent,node,iAssembly)	 
		{
			
		}



		/// <summary>
		/// Aborts a search that is still running so the worker does not outlive the page.
		/// </summary>
		protected	override	void	Destroy ()	
			{
		
				if ( this.m_thread != null )
				{

					if ( this.m_thread.IsAlive ) {this.m_thread.Abort ();}

					this.m_thread = null ;

				}

				base.Destroy ();

			}

		//override	void	Loaded
		public	override	void	Loaded ()
			{
				base.Loaded ();

				m_findmusic = this["wizard.startup5.findmusic.btn"] as Button	;
				m_findprogress = this["wizard.findmusic.progressbar"] as ProgressBar ;

				m_strInstruction = ResourceManager.theResourceManager.GetString ( this.Assembly ,  "wizard.startup5.instruction" );

				m_strSubTitle = ResourceManager.theResourceManager.GetString ( this.Assembly ,  "wizard.startup5.subtitle" );
				
				
				if ( this.m_findprogress != null )
				{

					// Hidden until a search starts.
					m_findprogress.Visible = false ;
				}

				ParentWizard = this.UIParent as StartUpWizard ;

				this.RegisterButton () ;
				
				this.RegisterSupportedExts () ;

			}

		//override	void	ReceiveSession
		public override void ReceiveSession ( WizardSession session )
		{
			StartupInfo = session as StartUpSession ;

		}

		public override	bool	Next ()
		{
			if ( D3DApp.AudioPlayer == null )
			{
			
				// Creates the shared player if no earlier step has done so.
				D3DApp.AudioPlayer = new AudioPlayer () ;
			
			}

			// Files reach the library only here, so a search followed by anything other than Next
			// adds nothing.
			foreach	( string s in this.m_files )
			{
			
				D3DApp.AudioPlayer.AddFileToMediaLibrary ( s )	;
			
			}

			this.StartupInfo.SaveStartUpSetting ()	;


			return base.Next ();
		}

		protected	void	RegisterButton ()
			{
				if ( this.m_findmusic != null )
				{
					this.m_findmusic.Click += new System.EventHandler(this.OnFindMusic);
				}

				// The stop button belongs to the parent wizard, so ParentWizard must be set before
				// this call, as Loaded does.
				if  ( this.ParentWizard.stopbutton != null )
				{
	
					this.ParentWizard.stopbutton.Click +=new EventHandler(this.OnStopFindMusic);				
				}


			}//RegisterButton

		protected	void	RegisterSupportedExts ()
			{

				// Both casings of each extension are listed because the finder's lookup is
				// case-sensitive; other casings such as .Mp3 are not found.
				SupportExts		=	new StringCollection ()	;

				SupportExts.Add ( ".MP3" );
				SupportExts.Add ( ".mp3" )	;
				
				SupportExts.Add ( ".WMA" );
				SupportExts.Add ( ".wma" )	;

				
				SupportExts.Add ( ".WAV" );
				SupportExts.Add ( ".wav" )	;


			}//RegisterSupportedExts


		


		protected	void	OnFindMusic	(	object o , EventArgs e )
			{

				// Only one search runs per page. Stop and Destroy reset m_thread, but completion
				// does not, so after a finished search this click does nothing.
				if ( this.m_thread != null ) { return ;} ;


				DriverInfo buffer = new DriverInfo () ;

				// Total used bytes across physical disks; the finder divides scanned bytes by this
				// to get its progress fraction.
				ulong totalusedisksize = buffer.GetTotalUsedSapceforPhysicalDisks () ;


				if ( this.m_findprogress != null )
				{
				
					String Str = ResourceManager.theResourceManager.GetString ( Assembly , "wizard.startup5.searching.string" )	;

					m_findprogress.Visible = true ;

					m_findprogress.SetStatus ( Str ) ;

				}


				this.SetInstruction ( "wizard.startup5.instruction2" );

				// While searching, Back is disabled and Next is swapped for Stop, so stopping is
				// the only way out.
				this.BackEnabled = false	;

				this.ParentWizard.nextbutton.Visible = false	;
				this.ParentWizard.stopbutton.Visible = true ;


				if	( RefreshNotify != null )
					RefreshNotify ( this , null )	;




				m_execObject = new FindMusicThread (	
														
														this.m_findprogress	,
														totalusedisksize	,
														SupportExts	,
														m_files
													)	;
				
				m_execObject.SearchCompleted += new EventHandler ( this.OnFindMusicComplete ) ;

				// SearchMusic runs on this thread, so OnFindMusicComplete and EndFindingMusic are
				// called on it too, not on the thread that handled the click.
				m_thread = new Thread ( new ThreadStart ( m_execObject.SearchMusic ) )	;

				m_thread.Priority = ThreadPriority.AboveNormal	;

				m_thread.Start () ;



			}//OnFindMusic


		protected	void	OnStopFindMusic (	object o , EventArgs e )
			{

				if ( this.m_thread != null )
				{

					if ( this.m_thread.IsAlive ) { this.m_thread.Abort () ;}

					this.m_thread = null ;

				}

				EndFindingMusic () ;

			}//void OnStopFindMusic (	object o , EventArgs e )

		protected	void	OnFindMusicComplete (	object o , EventArgs e	)
			{
			   
				EndFindingMusic () ;

			}//OnFindMusicComplete
		
	   private		void		EndFindingMusic	()
		   {

				this.SetInstruction ( "wizard.startup5.instruction3" );

				if ( this.m_findprogress != null )
				{
				
					String Str = ResourceManager.theResourceManager.GetString ( Assembly , "wizard.startup5.searchcomplete.string" )	;


					m_findprogress.SetStatus ( Str ) ;

				}

				this.BackEnabled = true ;
				this.ParentWizard.nextbutton.Visible = true ;
				this.ParentWizard.stopbutton.Visible = false ;

				if	( RefreshNotify != null )
					RefreshNotify ( this , null )	;


		   }//void EndFindingMusic	()





		  }//public class StartUpWizardStep5 : WizardPage 

}
