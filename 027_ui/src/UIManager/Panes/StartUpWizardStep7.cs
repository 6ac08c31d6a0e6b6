/*
 * A registration page that offers a choice between registering online and registering now,
 * preselecting the online choice when the remote connection reports it is online. On Next it sends
 * the user info to the server. If online registration is chosen, it first diverts to
 * HTMLWizard.xml and returns false, with m_bReturnFromHTML remembering the detour. When the page
 * is shown again, it clears the detour, flags the wizard to open the user profile page if an email
 * is known, and resets the choice to registering now.
 */
using System;
using System.Windows.Forms;

using System.Xml;

using CommonUIManaged ;
using CommonUIManaged.Engine ;
using CommonUIManaged.UIObjects ;

using VelmeNix.Panes ;


namespace DMX.Panes {
	public class StartUpWizardStep7  : WizardPage 
	{

		private	StartUpSession StartupInfo	= null 	;
		
		private	StartUpWizard	ParentWizard	=	null 	;

		/// <summary>
		/// m_bReturnFromHTML is true from the jump to the HTML page until the page is next shown or
		/// Next is called again.
		/// </summary>
		private	ButtonGroup btngroup	= null ;bool	m_bReturnFromHTML	=	false ;

		public StartUpWizardStep7 (UIObject parent, XmlNode node, int iAssembly) : base (parent,node,iAssembly)	 
		{
		}

		public override	void	Loaded ()
		{
			base.Loaded ();

			base.SetInstruction ( "wizard.startup7.instruction" );

			if	( RefreshNotify != null )
				RefreshNotify ( this , null )	;

			ParentWizard = this.UIParent as StartUpWizard ;
			m_strSubTitle = ResourceManager.theResourceManager.GetString ( this.Assembly ,  "wizard.startup7.subtitle" );


			this.ParentWizard.skipbutton.Visible = true ;
			this.ParentWizard.cancelbutton.Visible = false ;

			this.BackEnabled = true ;

			btngroup = this.m_children [ "submitregistration"] as ButtonGroup	;

			if	( D3DApp.theApp.RemoteConnection.IsOnline () )
			{

				btngroup.SetBtnCheck ( "regisistrationline" );
			}	
			
			else 

			{
				btngroup.SetBtnCheck ( "regisistrationnow" );
			}
			
			this.m_bNeedStepString = false ;


		}

		protected	void	OnSubmitCancel	(	object	o	,	EventArgs	e	)
			{

				ParentWizard.NextAction ( o , e )	;
			
			}

		//override	void	ReceiveSession
		public override void ReceiveSession ( WizardSession session )
		{
			StartupInfo = session as StartUpSession ;

		}

		public override	bool	Next ()
		{

			// Runs on every Next, so with online registration chosen the info is sent on both the
			// detour call and the following one.
			this.StartupInfo.SaveUserInfoToServer ()	;

			if ( btngroup.CurrentSelectedID == "regisistrationline" )
			{

				if	(	!	m_bReturnFromHTML	)
				{
					NextPage = "HTMLWizard.xml"	;

					if	(	this.JumpToAddtionPageNotify	!=	null	)
					{
					
						this.JumpToAddtionPageNotify	(	this , null	)	;
					}



					m_bReturnFromHTML = true	;

					// Returning false stops base.Next from advancing; the jump notification takes
					// the wizard to the HTML page instead.
					return	false	;



				}

				m_bReturnFromHTML = false	;
					
			}

			return base.Next ();


		}//Next

		public override	void	ShowPane ()
			{

				if	(	m_bReturnFromHTML	)
				{
					if	(	this.AutoNextEvent	!=	null	)
					{

								this.NextPage = ""	;

								// m_bReturnFromHTML is always true inside this branch, so this
								// reduces to whether an email is set.
								this.ParentWizard.OpenUserProfilePage = m_bReturnFromHTML &&
									( this.StartupInfo.email != null  )	;

						
								m_bReturnFromHTML = false	;

								btngroup = this.m_children [ "submitregistration"] as ButtonGroup	;

								btngroup.ClearCheckMark () ;
								btngroup.SetBtnCheck ( "regisistrationnow" ) ;



								
								base.ShowPane () ;

					}
					else 
					{
						base.ShowPane ();
					}

				}
				else 
				{
					base.ShowPane () ;
				}

			}//void ShowPane ()
		
	}
}
