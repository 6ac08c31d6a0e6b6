// C# ver
using System;
using System.Xml;
using System.Collections.Generic;
using System.Collections.Specialized;
using Microsoft.Win32;
using System.Threading;

using CommonUIManaged.Engine;
using RemoteCtrl;

namespace CommonUIManaged.UIObjects
{
    public class Wizard : Pane 
    {
        /// <summary>
        /// Textures of the pane that was current when this wizard was built; they are copied onto
        /// the wizard's own bitmaps on activation and recovery.
        /// </summary>
        private DirectUITexture imgBg;
        private DirectUITexture animBg;
        
        /// <summary>
        /// Raised by OnFinish after the wizard has unwound its back actions, carrying the finishing
        /// page's ExtraAction flag.
        /// </summary>
        public WizardFinishHandler OnWizardFinished;
        public delegate void WizardFinishHandler(Wizard wizard, bool extraAction);
       
        protected Button m_btnFinish;

        /// <summary>
        /// Count of list entries, empty ones included; the page whose Step equals it is the last
        /// page and shows the finish label.
        /// </summary>
        protected int m_nTotalStep;
        /// <summary>
        /// Localized step caption: AddSteps replaces [t] with the total, and UpdateWizardUI
        /// replaces [s] with the current step on a copy.
        /// </summary>
        protected string m_strStep;
        protected StringCollection m_xmlList;
        
        protected Button m_btnNext;
        private Text m_txtInstruction;
        private Text m_txtSubTitle;
        private Button m_btnBack;
        private Button m_btnCancel;
        private WizardPage m_currentPage;
        
        private WizardSession mSession;
        /// <summary>
        /// Back-stack action count recorded in SetSession; CancelWizard unwinds the stack to just
        /// below it.
        /// </summary>
        private int mActionCount = 0;
        protected int m_nCurrentAssembly = -1;		// this is the assembly this pane belongs to	
        public Wizard( UIObject parent, XmlNode node, int iAssembly ) : base( parent, node, iAssembly )
        {
            m_strStep = ResourceManager.theResourceManager.GetString(Assembly, "step.text");
            // Read while the pane that opened the wizard is still the current one.
            imgBg = D3DApp.theApp.View.CurrentPane.Background;
            animBg = D3DApp.theApp.View.CurrentPane.AnimatedImage;
        }

        /// <summary>
        /// Leaving the wizard turns the global back control on again, since ShowPane may have
        /// copied a disabled state from the current page.
        /// </summary>
        public override void HidePane()
        {
            base.HidePane();
            if (!D3DApp.theApp.BackEnabled)
            {
                D3DApp.theApp.BackEnabled = true;
            }
        }

        public override void ShowPane()
        {
            base.ShowPane();
            // The application's global back control mirrors the current page's permission.
            D3DApp.theApp.BackEnabled = CurrentPage.BackEnabled;
        }

        protected override void Destroy()
        {
            //must turn on for ever, even fullscreen without back button
            D3DApp.theApp.BackEnabled = true;

            /* clean up the session objects */
            if (mSession != null)
            {
                // The session is destroyed together with the wizard that holds it.
                mSession.Destroy();
            }

            base.Destroy();
        }

        public static Wizard GetWizard(int iAssembly)
        {
            // Activates the Wizard.xml pane for the assembly; the result is null when the
            // activated pane is not a Wizard.
            Pane pane = D3DApp.theApp.SetActivePanePlugin("Wizard.xml", iAssembly);
            return pane as Wizard;
        }
        
        void ReplaceBackgroundTextures()
        {
          // Only textures that existed on the originating pane are copied, each onto the child
          // bitmap with the matching name.
          if (imgBg != null)
            SetTextureOfBitmap("background", imgBg, imgBg.FileName, Assembly, true);
          if (animBg != null)
            SetTextureOfBitmap("animatedimage", animBg, animBg.FileName, Assembly, true);
        }

        public override void AttemptRecovery()
        {
            base.AttemptRecovery();
            ReplaceBackgroundTextures();
        }

        public override void OnActivate()
        {
          base.OnActivate();
          ReplaceBackgroundTextures();
        }

        public override void Loaded()
        {
            base.Loaded();
            // Children are looked up by name after the layout is loaded; a button that is missing
            // gets no click handler.
            m_currentPage = this["step.page"] as WizardPage;
            m_txtInstruction = this["instruction.text"] as Text;
            m_txtSubTitle = this["subtitle.text"] as Text;
            m_btnBack = this["back.button"] as Button;
            if (m_btnBack != null)
            {
                m_btnBack.Click += new EventHandler(OnBack);
            }
            m_btnCancel = this["cancel.button"] as Button;
            if (m_btnCancel != null)
            {
                m_btnCancel.Click += new EventHandler(OnCancel);
            }
            m_btnNext = this["next.button"] as Button;
            if (m_btnNext != null)
            {
                m_btnNext.Click += new EventHandler(OnNext);
            }

            D3DApp.theApp.HideTooltip();
        }

        public void SetSession(WizardSession session)
        {
            // Should run before AddSteps, which writes FirstStep into the session, because every
            // page set afterwards receives this session.
            mSession = session;
            mActionCount = BackManager.theBackManager.GetActionCount();
        }

        public WizardSession Session
        {
            get { return mSession; }
        }

        public WizardPage TestCurrentPage
        {
            get { return m_currentPage; }
        }

        protected WizardPage CurrentPage
        {
            get
            {
                return m_currentPage;
            }
            set
            {
                // Null is ignored. Otherwise the old page is hidden, the new one is subscribed to
                // refresh, jump and auto-next events, given the session and shown, and then labels
                // and buttons are refreshed.
                if (value == null)
                    return;

                if (m_currentPage != null)
                    m_currentPage.HidePane();
                m_currentPage = value;
                m_currentPage.RefreshNotify += new EventHandler(Refresh);
                m_currentPage.JumpToAddtionPageNotify += new EventHandler(JumpToAdditionalPage);
                m_currentPage.AutoNextEvent += new EventHandler(OnAutoNext);
                m_currentPage.ReceiveSession(mSession);
                m_currentPage.ShowPane();
                UpdateWizardUI();
            }
        }
        
        public virtual void AddSteps(StringCollection xmlList, int iAssembly)
        {
            m_xmlList = xmlList;
            m_nTotalStep = xmlList.Count;
            m_nCurrentAssembly = iAssembly;
            // After this replacement the [t] is gone, so a second call cannot change the total in
            // the caption.
            m_strStep = m_strStep.Replace("[t]", m_nTotalStep.ToString());
            int index = 0;
            // Skips leading empty entries: for the list "", a.xml, b.xml, index becomes 1, so
            // a.xml opens as Step 2 of 3. If every entry is empty, Next is disabled and no page is
            // shown.
            for (; (index < m_nTotalStep) && (m_xmlList[index].Length <= 0); index++);
            if (index > (m_xmlList.Count-1))
            {
                m_btnNext.Enabled = false;
                return;
            }
            WizardPage step = CreateSubPane(m_nCurrentAssembly, m_xmlList[index]) as WizardPage;
            if (step != null)
            {
                step.Step = index + 1;
                Session.FirstStep = step.Step;
                CurrentPage = step;
            }
        }

        protected virtual void CancelWizard()
        {
            // Without a home pane, it steps back page by page to Step 1 and then once more to
            // leave the wizard; with one, it unwinds the back stack to the count recorded in
            // SetSession.
            if (Session == null || Session.HomePane == null)
            {
                while (CurrentPage.Step > 1)
                {
                     // Each Back pops one WizardBackAction, which restores the previous page with
                     // its lower Step.
                     BackManager.theBackManager.Back();
                }
                BackManager.theBackManager.Back();
            }
            else
            {
                // Pops every action pushed since SetSession and then one more, stopping once the
                // count is one below the recorded value.
                while (mActionCount <= BackManager.theBackManager.GetActionCount())
                {
                    BackManager.theBackManager.Back();
                }
                /* power on in some wizards may push a back action for shutting down after wizard exits */
                if (mActionCount == (BackManager.theBackManager.GetActionCount() + 1))
                {
                    // Goes on stepping back until the session's home pane is current again.
                    while (Session.HomePane != null && D3DApp.theApp.CurrentPane != Session.HomePane)
                    {
                        BackManager.theBackManager.Back();
                    }
                }

            }
        }

        protected virtual void Next()
        {
            // Step is 1-based, so m_xmlList[nStep] is the entry after the current page: from Step
            // 2 it reads index 2 and creates Step 3. A page's own NextPage overrides the list.
            int nStep = CurrentPage.Step;
            string nextpage = CurrentPage.NextPage;
            if (nextpage == null || nextpage.Length <= 0)
                nextpage = m_xmlList[nStep];

            WizardPage step = CreateSubPane(m_nCurrentAssembly, nextpage) as WizardPage;
            if (step == null)
                return;
            // Pushed only after the new page was created; it remembers the page being left so Back
            // can restore it.
            BackManager.theBackManager.Add(new WizardBackAction( this, m_children[CurrentPage.ID] as WizardPage));
            step.Step = CurrentPage.Step + 1;
            CurrentPage = step;
        }

        protected virtual void UpdateWizardUI( )
        {
            string strStep = "";
            if (CurrentPage.NeedStepString == true)
            {
                // The step number is appended to the subtitle only for pages that ask for it.
                strStep = m_strStep.Replace("[s]", CurrentPage.Step.ToString());
            }
            m_txtInstruction.Name = CurrentPage.Instruction;
            m_txtSubTitle.Name = CurrentPage.SubTitle + strStep;
            // On the last step, Next is relabelled as finish; with zero steps it keeps the next
            // label.
            if (CurrentPage.Step == m_nTotalStep && m_nTotalStep > 0)
            {
                m_btnNext.Name = ResourceManager.theResourceManager.GetString(Assembly, "button.finish");
            }
            else
            {
                m_btnNext.Name = ResourceManager.theResourceManager.GetString(Assembly, "button.next");
            }
            UpdateButtonsState();
        }
        
        protected virtual void UpdateButtonsState()
        {
            m_btnBack.Enabled = CurrentPage.BackEnabled;
            m_btnCancel.Enabled = CurrentPage.CancelEnabled;
            m_btnNext.Enabled = CurrentPage.NextEnabled;
        }

        protected virtual void OnComplete(Object sender, EventArgs e)
        {
        }
        
        protected virtual void Refresh(Object sender, EventArgs e)
        {
            UpdateWizardUI();
        }

        protected virtual void OnBack(Object sender, EventArgs e)
        {
            BackManager.theBackManager.Back();
        }
        
        protected virtual void OnNext(Object sender, EventArgs e)
        {
            // On the last step, Next means finish, so no further page is created.
            if (CurrentPage.Step == m_nTotalStep)
            {
                OnFinish(sender, e);
                return;
            }
            // A false result from the page keeps the wizard on the current step.
            if (!m_currentPage.Next())
                return;
            Next();
        }

        protected virtual void OnCancel(Object sender, EventArgs e)
        {
            if (!CurrentPage.Cancel())
                return;
            CancelWizard();
        }

        protected virtual void OnFinish(Object sender, EventArgs e)
        {
          // The page's Next acts as a final check; after it succeeds, the DMX follow-me pane is
          // paused, the wizard is unwound through CancelWizard, and listeners are notified.
          if (!m_currentPage.Next())
            return;

          bool extAction = m_currentPage.ExtraAction;
          IDMXFollowMe currentDmx = D3DApp.theApp.View.DMXFollowMePane as IDMXFollowMe; 
          if (currentDmx != null)
          {
            currentDmx.MakePause();
            Thread.Sleep(50);
          }

          CancelWizard();
          if (OnWizardFinished != null)
          {
            OnWizardFinished(this, extAction);
          }

          // With ExtraAction set, playback resumes only if the same pane is still current after
          // the handlers ran; otherwise, whichever pane is current now is resumed.
          if (extAction)
          {
            IDMXFollowMe newCurrentDmx = D3DApp.theApp.View.DMXFollowMePane as IDMXFollowMe;
            if (newCurrentDmx != null && newCurrentDmx == currentDmx)
            {
              currentDmx.MakePlay();
              return;
            }
          }
          else
          {
            currentDmx = D3DApp.theApp.View.DMXFollowMePane as IDMXFollowMe;
            if (currentDmx != null)
            {
              currentDmx.MakePlay();
            }            
          }
        }

        protected virtual void JumpToAdditionalPage(object sender, EventArgs e)
        {
          // Replaces the current page with its NextPage but keeps the same step number, so an
          // additional page does not advance the count; with no NextPage, or one that cannot be
          // created, nothing changes.
          WizardPage step = CurrentPage;
          string nextpage = step.NextPage;

          if (nextpage == null || nextpage.Length <= 0)
          {
              return;
          }

          WizardPage nextStep = CreateSubPane(m_nCurrentAssembly, nextpage) as WizardPage; 

          if (nextStep == null)
          {
              step = null;
              return;
          }

          BackManager.theBackManager.Add(new WizardBackAction( this, step ));
          nextStep.Step = step.Step;
          CurrentPage = nextStep;        
        }

        protected virtual void OnAutoNext(Object o, EventArgs e)
        {
            OnNext(o, e);
        }


        /// <summary>
        /// Back-stack entry that returns the wizard from its current page to the page recorded when
        /// that step was left.
        /// </summary>
        private class WizardBackAction : BackAction
        {
            Wizard m_wizard;
            WizardPage m_page;
            public WizardBackAction( Wizard wizard, WizardPage page )
            {
                m_wizard = wizard;
                m_page = page;
            }

            public bool ExecuteBack()
            {
                WizardPage currentStep = m_wizard.CurrentPage;

                // When the current page's PreviousPane returns false, the action fails and the
                // page stays.
                if (!currentStep.PreviousPane())
                {
                    return false;
                }

                // The page is disposed only when its Previous returns true, but either way it is
                // removed from the wizard's children by ID.
                if (currentStep.Previous())
                    currentStep.Dispose();
                m_wizard.m_children.Remove(currentStep.ID);
                // The field is set directly instead of through CurrentPage, so the restored page
                // is neither shown nor subscribed again here; Commit shows it.
                m_wizard.m_currentPage = m_page;
                return true;
            }

            public bool ExecuteBack(bool bForceShow)
            {
                return this.ExecuteBack();
            }

            public void Commit()
            {
                m_wizard.CommitOnBackAction();
            }

            // Only used to implement the interface
            public string ActionID()
            {
                return " ";
            }
        }
        
        protected virtual void CommitOnBackAction()
        {
            // Finishes a back step after ExecuteBack: it shows the restored page, refreshes labels
            // and buttons, then lets the page update itself.
            CurrentPage.ShowPane();
            UpdateWizardUI();
            CurrentPage.Update();
        }
    }
}
