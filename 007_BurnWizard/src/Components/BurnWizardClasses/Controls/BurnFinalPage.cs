using System;
using System.Text;
using System.Threading;
using System.Xml;

using CommonUIManaged;
using CommonUIManaged.UIObjects;
using CommonUIManaged.Engine;
using CommonUIManaged.Utility;

namespace BurnWizard.Controls
{
    /******************************************************************
	 * Class: 	BurnFinalPage
	 * Description:	This class acts as a base class for burning process
        *                   (last one) page. Derived from BurnWizardPage class.
	 * Note:	
	 ******************************************************************/
    public class BurnFinalPage : BurnWizardPage
    {
        /******************************************************************
		 * Data Members:
		 * Note:
		 ******************************************************************/
        protected string m_strFinalInstruction = null;
        protected string m_strFinalSubTitle = null;
        /// <summary>
        /// Final instruction without the return hint, so OnAnother can append its own ending.
        /// </summary>
        protected string m_strFinalInstructionReminder;
        /// <summary>
        /// Saved by OnAnother so OnNo can put the instruction back. It stays null until OnAnother
        /// runs.
        /// </summary>
        protected string m_strOldInstruction;

        ProgressBar m_progressBar;
        ButtonGroup m_bgAnother = null;


        /******************************************************************
		 * Function: 	BurnFinalPage
		 * Description:	Constructor. called when instantiate the class
		 * Input: 		parent - parent UI object, node - configuration node, iAssembly - the resource assembly
		 * Output:	None
		 * Note:
		 ******************************************************************/
        public BurnFinalPage(UIObject parent, XmlNode node, int iAssembly)
            : base(parent, node, iAssembly)
        { }

        /******************************************************************
		 * Function: 	Loaded
		 * Description:	Inherit from UIObject. Called when all UI Objects are
		 *                      loaded. Do some initialization here
		 * Input: 		None
		 * Output:	None
		 * Note:
		 ******************************************************************/
        public override void Loaded()
        {
            m_strFinalInstructionReminder = ResourceManager.theResourceManager.GetString(Assembly, "text.final.instruction.reminder");
            // The full final instruction is the reminder text followed by the return text.
            m_strFinalInstruction = ResourceManager.theResourceManager.GetString(Assembly, "text.final.instruction.reminder") +
                ResourceManager.theResourceManager.GetString(Assembly, "text.final.instruction.return");

            m_strFinalSubTitle = ResourceManager.theResourceManager.GetString(Assembly, "text.final.subtitle");
            
            SetInstruction("text.inprogress.instruction");
            SetSubTitle("text.inprogress.subtitle");
            
            m_progressBar = this["burn.progressbar"] as ProgressBar;
            m_bgAnother = this["another"] as ButtonGroup;
            if (m_bgAnother != null)
            {
                // Hidden until the burn completes, when ChangeToFinalUI shows it.
                m_bgAnother.Visible = false;
                m_bgAnother.SelectionChanged += AnotherSelectionChanged;
            }
            // While burning, only Cancel is offered. The burner can toggle it through
            // SetCancelEnable.
            BackEnabled = false;
            NextEnabled = false;
            CancelEnabled = true;
            base.Loaded();
        }

        /******************************************************************
		 * Function: 	Destroy
		 * Description:	Release resource, called when the app close
		 * Input: 		None
		 * Output:	None
		 * Note:
		 ******************************************************************/
        protected override void Destroy()
        {
            // Closing during a burn cancels it and clears the app's in-progress flag, so the flag
            // does not stay set.
            if (theBurner.IsBurning)
            {
                theBurner.CancelBurn();
            }

            if (D3DApp.theApp.InProgress)
            {
                D3DApp.theApp.InProgress = false;
            }

            base.Destroy();
        }

        /******************************************************************
		 * Function: 	Update
		 * Description:	Inherit from UIObject. To refresh the UI and
		 *                      start burning
		 * Input: 		None
		 * Output:	None
		 * Note:
		 ******************************************************************/
        public override void Update()
        {
            // The refresh runs first, so the in-progress texts are shown before the prompt or the
            // burn starts.
            base.Update();

            D3DApp.theApp.InProgress = true;
            if (SettingArgu.NeedRemindBurning)
            {
                string content = ResourceManager.theResourceManager.GetString(Assembly, "process.dialog.content");
                string caption = ResourceManager.theResourceManager.GetString(Assembly, "process.dialog.caption");
                string btnok = ResourceManager.theResourceManager.GetString(Assembly, "process.dialog.continue");
                string btndont = ResourceManager.theResourceManager.GetString(Assembly, "process.dialog.dontask");
                MessageBox mb = new MessageBox(content, caption, MessageBox.DMXMessageBoxButtons.ButtonOKCheckCancel, null, 0);
                mb.SetButtonText(MessageBox.DMXMessageBoxButtons.ButtonOK, btnok);
                mb.SetButtonText(MessageBox.DMXMessageBoxButtons.ButtonCheck, btndont);
                System.Windows.Forms.DialogResult result = mb.Show();
                // The "don't ask" choice is kept even when the user then cancels.
                if (mb.CheckEnable())
                {
                    SettingArgu.NeedRemindBurning = false;
                }
                if (result == System.Windows.Forms.DialogResult.Cancel)
                {
                    // Cancelling clears the flag and returns without queuing the burn. The page
                    // stays with Next and Back disabled.
                    D3DApp.theApp.InProgress = false;
                    return;
                }
            }

            // The burn runs on a thread-pool thread, so Update returns at once. Progress and
            // completion come back through the burner's callbacks.
            ThreadPool.QueueUserWorkItem(new WaitCallback(Burn));
        }

        /******************************************************************
		 * Function: 	Burn
		 * Description:	burn media function
		 * Input: 		o - unused work item state
		 * Output:	None
		 * Note:
		 ******************************************************************/
        private void Burn(object o)
        {
            theBurner.BurnProgressBar = m_progressBar;
            // Handlers are attached on each Burn call. OnBurnComplete is cleared again in
            // BurnComplete.
            theBurner.OnBurnComplete += BurnComplete;
            theBurner.OnCancelEnable += SetCancelEnable;
            theBurner.Burn();
        }

        private void SetCancelEnable(bool bEnable)
        {
            CancelEnabled = bEnable;
        }

        /******************************************************************
		 * Function: 	BurnComplete
		 * Description:	called when burning process complete
		 * Input: 		None
		 * Output:	None
		 * Note:
		 ******************************************************************/
        private void BurnComplete(object sender, EventArgs e)
        {
            // The UI switches first, and only then is the in-progress flag dropped.
            ChangeToFinalUI();
            D3DApp.theApp.InProgress = false;
            if (theBurner != null)
            {
                // Assigning null drops every completion handler, so each later burn must attach
                // BurnComplete again, as Burn does.
                theBurner.OnBurnComplete = null;
            }
        }


        /******************************************************************
		 * Function: 	ChangeToFinalUI
		 * Description:	called when the normal UI should be changed to final UI
		 * Input: 		None
		 * Output:	None
		 * Note:
		 ******************************************************************/
        protected virtual void ChangeToFinalUI()
        {
            if (m_progressBar != null)
            {
                m_progressBar.Visible = false;
            }

            m_strInstruction = m_strFinalInstruction;
            m_strSubTitle = m_strFinalSubTitle;

            NextEnabled = true;
            BackEnabled = false;
            CancelEnabled = false;
            Step++;
            if (m_bgAnother != null)
            {
                m_bgAnother.Visible = true;
                // The choice starts on no.button, so another copy needs an explicit pick of
                // another.burn.button.
                m_bgAnother.SetBtnCheck("no.button");
            }
            if (RefreshNotify != null)
            {
                RefreshNotify(this, null);
            }
        }


        /******************************************************************
		 * Function: 	Next
		 * Description:	to go to next page, after checking whether the disc
		 *                      content may be erased
		 * Input: 		None
		 * Output:	whether the next operation is successful
		 * Note:
		 ******************************************************************/
        public override bool Next()
        {
            bool bResult = base.Next();
            // The erase and double-layer prompts run only when the base step succeeded.
            bResult = bResult && CheckForErase();
            return bResult;
        }

        /******************************************************************
		 * Function: 	AnotherSelectionChanged
		 * Description:	called when the user choose to make another copy
		 * Input: 		sender - invoker of the function, e - event data
		 * Output:	None
		 * Note:
		 ******************************************************************/
        protected void AnotherSelectionChanged(object sender, EventArgs e)
        {
            // Any selection other than another.burn.button counts as No.
            if (m_bgAnother.CurrentSelectedID == "another.burn.button")
            {
                OnAnother(sender, e);
            }
            else
            {
                OnNo(sender, e);
            }
        }


        protected virtual void OnAnother(object sender, EventArgs e)
        {
            MakeAnotherCopy = true;
            // The current text is saved so OnNo can restore it.
            m_strOldInstruction = m_strInstruction;
            m_strInstruction = m_strFinalInstructionReminder + ResourceManager.theResourceManager.GetString(Assembly, "text.final.instruction.another");

            if (RefreshNotify != null)
            {
                RefreshNotify(this, null);
            }
        }


        protected void OnNo(object sender, EventArgs e)
        {
            MakeAnotherCopy = false;
            // If OnAnother never ran, there is nothing to restore and no refresh is sent.
            if (m_strOldInstruction != null)
            {
                m_strInstruction = m_strOldInstruction;
                if (RefreshNotify != null)
                {
                    RefreshNotify(this, null);
                }
            }
        }
    }
}
