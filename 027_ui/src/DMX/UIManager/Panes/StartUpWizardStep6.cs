/*
 * A wizard page that shows its instruction and sets up the parent wizard's buttons: Skip is hidden
 * and Cancel is shown, with Back and Cancel disabled. When the user moves on, it saves the
 * start-up settings held in the shared session.
 */
using System.Windows.Forms;

using System.Xml;

using CommonUIManaged.Engine ;
using CommonUIManaged.UIObjects ;

using VelmeNix.Panes ;


namespace DMX.Panes {
	public class StartUpWizardStep6  : WizardPage 
	{

		private StartUpWizard	ParentWizard	=	null 	;
		private StartUpSession StartupInfo	= null 	;

		public StartUpWizardStep6(UIObject parent, XmlNode node, int iAssembly) : base (parent,node,iAssembly)	 
		{
		}

		public override	void	Loaded ()
		{
			base.Loaded ();

			base.SetInstruction ( "wizard.startup6.instruction" );

			if	( RefreshNotify != null )
				RefreshNotify ( this , null )	;


			ParentWizard = this.UIParent as StartUpWizard ;

			this.ParentWizard.skipbutton.Visible = false ;
			this.ParentWizard.cancelbutton.Visible = true ;

			BackEnabled = false ;
			CancelEnabled = false ;
		}

		//override	void	ReceiveSession
		public override void ReceiveSession ( WizardSession session )
		{
			StartupInfo = session as StartUpSession ;

		}

		public override	bool	Next ()
		{

			// StartupInfo is set only by ReceiveSession, so Next relies on that call having
			// happened first.
			this.StartupInfo.SaveStartUpSetting ()	;


			return base.Next ();


		}//Next

		

	}
}
