/*
 * Shows progress while the selected pictures are transferred. The constructor subscribes to the
 * shared transfer object's progress event and records how many pictures were selected.
 * ReceiveSession starts the transfer, and each progress report moves the bar and counts down to
 * the finished state.
 */
using System;
using System.Timers;
using System.Xml;
using CommonUIManaged;
using CommonUIManaged.Utility;
using CommonUIManaged.Engine;
using CommonUIManaged.PlugIn;
using CommonUIManaged.UIObjects;

namespace WIAImport
{
	public class ProgressPage : WizardPage
	{
		public Text m_TransferingPicture = null;
		private ProgressBar m_Progress = null;
		/// <summary>
		/// Counts down from the number selected; with 3 selected pictures, the third progress
		/// report reaches zero and switches to the finished state.
		/// </summary>
		private int m_nCount =0;

		public ProgressPage(UIObject parent, XmlNode node, int iAssembly) : base (parent, node, iAssembly)
		{
			SetSubTitle("title.transfering.picture");
			// Sub Class initialization code goes here
			// Like, Initialization of all UI Object
			WIAImportPlugin.WIAPlugin.TheWIATHREAD.TransferedInformationEvent += new WIAThread.TransferedInformationHandler(this.OnSelectedPictures_TransferedInformationEvent);

			m_nCount = WIAImportPlugin.WIAPlugin.TheWIATHREAD.SelectedCount;

		}

		/// <summary>
		/// Uses m_Progress and m_TransferingPicture, which are only set in Loaded, so progress
		/// reports must not arrive before the page is loaded.
		/// </summary>
		private void OnSelectedPictures_TransferedInformationEvent(double percent, string name)
		{		
			m_Progress.SetPos(percent);
			m_TransferingPicture.Name = name;
			DateTime starttime = DateTime.Now;

			m_nCount--;
			if(m_nCount == 0){			
				ChangeToFinalUI();			
			}
		}

		public override void Loaded()
		{
			base.Loaded();
			// Sub Class initialization code goes here
			D3DApp.theApp.InProgress = true;
			m_TransferingPicture = this["transfering.picture.title"] as Text;
			m_Progress = this["printing.progressbar"] as ProgressBar;

			// Navigation stays locked while the transfer runs; only ChangeToFinalUI enables Next
			// again.
			NextEnabled = false;
			BackEnabled = false;
		}

		// the transfer starts once the wizard has numbered this step: its end moves the step on (ChangeToFinalUI)
		public override void ReceiveSession(WizardSession session)
		{
			base.ReceiveSession(session);
			WIAImportPlugin.WIAPlugin.TheWIATHREAD.TransferActive();
		}

		public override bool Cancel()
		{
			// Makes the transfer loop stop before its next picture, and clears the busy flag
			// before leaving the wizard.
			WIAImportPlugin.WIAPlugin.TheWIATHREAD.Cancel = true;		
			D3DApp.theApp.InProgress = false;
			return base.Cancel ();
		}

		void ChangeToFinalUI()
		{
			this.Step++;
			SetInstruction("instruction.printwizard.step5.finish");
			SetSubTitle("title.complete.picture");
			NextEnabled = true;
			CancelEnabled = false;
			D3DApp.theApp.InProgress = false;
		}


	}
}
