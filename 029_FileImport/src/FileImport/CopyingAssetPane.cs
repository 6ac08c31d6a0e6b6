/*
 * Drives the copying step of the wizard. As soon as the session arrives, it disables navigation,
 * connects the session's events to a progress bar, and starts the copy. A successful completion
 * advances Step and turns the page into a finish screen with two radio buttons; the choice sets
 * the instruction text and the extra-action flag. Cancel hands off to the session, which joins its
 * worker and deletes the copied files.
 */
using System;
using System.Xml;

using CommonUIManaged;
using CommonUIManaged.UIObjects;
using CommonUIManaged.Engine;

namespace FileImport
{
    public class CopyingAssetPane : WizardPage
    {
        public CopyingAssetPane(UIObject parent, XmlNode node, int iAssembly)
            : base(parent, node, iAssembly)
        {
        }
        
        override public void Loaded()
        {
            base.Loaded();
            mProgress = this["copying.progressbar"] as ProgressBar;
            mReturnGroup = this["return"] as ButtonGroup;
            mReturnGroup.Visible = false;
            mReturnGroup.SelectionChanged += this.OnReturnChanged;
        }

        
        override public void ReceiveSession(WizardSession session)
        {
            mSession = session as CopySession;
            SetInstruction(mSession.InstructionStringIDList[Step-1]);            
            SetSubTitle(mSession.SubTitleStringIDList[Step-1]);

            BackEnabled = false;
            NextEnabled = false;
            // Starting from ReceiveSession means the copy begins the moment the wizard shows this
            // step.
            StartCopy();
        }

        /// <summary>
        /// Marks the app busy until OnCopyDone or Cancel clears the flag. The handlers attached
        /// here are called from the session's worker thread.
        /// </summary>
        public  void StartCopy()
        {
            D3DApp.theApp.InProgress = true;

            mSession.OnCopyMessage += this.OnMessage;
            mSession.OnCopyProgress += this.OnProgress;
            mSession.OnCopyComplete += this.OnCopyDone;
            mSession.OnCopyError += this.OnCopyError;

            mSession.Start();
        }

        private void OnMessage(string message)
        {
            mProgress.SetStatus(message);
        }

        private void OnProgress(double progress)
        {
            mProgress.SetPos(progress);
        }

        /// <summary>
        /// On failure the busy flag is cleared but the page stays as it is, showing whatever status
        /// the error handler last set.
        /// </summary>
        private void OnCopyDone(bool isSuccessful)
        {
            D3DApp.theApp.InProgress = false;
            if (isSuccessful)
            {
                ChangeToFinishUI();
            }
        }

        private void OnCopyError(string error)
        {
            mProgress.SetStatus(error);
        }


        override public bool Cancel()
        {
            mSession.Cancel();
            D3DApp.theApp.InProgress = false;
            return true;
        }

        /// <summary>
        /// Advances Step and reads IDs relative to it. If this page is step 2, Step becomes 3.
        /// Indices 2 to 5 of the six-entry instruction list then give the finished text, the play
        /// text and the two button labels, and subtitle index 2 is the third subtitle.
        /// </summary>
        private void ChangeToFinishUI()
        {
            Step++;

            mProgress.Visible = false;
                        
            mStrInstructionOfReturn = ResourceManager.theResourceManager.GetString(Assembly, mSession.InstructionStringIDList[Step-1]);
            mStrInstructionOfPlay = ResourceManager.theResourceManager.GetString(Assembly, mSession.InstructionStringIDList[Step]);
            SetSubTitle(mSession.SubTitleStringIDList[Step-1]);

            NextEnabled = true;
            BackEnabled = false;
            CancelEnabled = false;

            RadioButton playButton = mReturnGroup["return.play"] as RadioButton;
            playButton.Name = ResourceManager.theResourceManager.GetString(Assembly, mSession.InstructionStringIDList[Step + 1]);

            RadioButton directlyButton = mReturnGroup["return.directly"] as RadioButton;
            directlyButton.Name = ResourceManager.theResourceManager.GetString(Assembly, mSession.InstructionStringIDList[Step + 2]);

            mReturnGroup.Visible = true;
            // Play is the preselected choice when the radio group appears.
            mReturnGroup.SetBtnCheck("return.play");
        }

        /// <summary>
        /// Play selects the play instruction and sets mExtraAction; any other choice selects the
        /// return instruction and clears the flag. RefreshNotify is then raised so that listeners
        /// can redraw.
        /// </summary>
        void OnReturnChanged(Object sender, EventArgs e)
        {
            if (mReturnGroup.CurrentSelectedID == "return.play")
            {
                m_strInstruction = mStrInstructionOfPlay;
                mExtraAction = true;
                }
            else
            {
                m_strInstruction = mStrInstructionOfReturn;
                    mExtraAction = false;
                }

            if (RefreshNotify != null)
            {
                RefreshNotify(null, null);
            }
        }


        private CopySession mSession;
        private ProgressBar mProgress;
        private ButtonGroup mReturnGroup;
        private string mStrInstructionOfReturn;
        private string mStrInstructionOfPlay;
    }
}
