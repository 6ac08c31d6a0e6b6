/*
 * Runs a multi-step disc-burning wizard whose page sequence is picked from the wizard type in the
 * supplied BurnOptions. Callers must set Options before AddFiles. The Options setter loads the
 * first page, and AddFiles then builds the Burner and hands it to that page. A Burner, the
 * selected file list and the options are carried from page to page: Next reads them back from the
 * outgoing page and pushes them into the incoming one. Autorun is suppressed on the application
 * while the wizard exists and restored in Destroy.
 */
using System;
using System.Collections.Specialized;
using System.Text;
using System.Xml;

using CommonUIManaged;
using CommonUIManaged.UIObjects;
using CommonUIManaged.PlugIn;
using VelmeNix.Panes;
using VelmeNix.Controls;

using CommonUIManaged.Engine;
using CommonUIManaged.Utility;
using VelmeNix;
using MyMusic.Plugin;

namespace BurnWizard
{
    public class BurnWizard : Wizard
    {
        #region Constructor

        public BurnWizard(UIObject parent, XmlNode node, int iAssembly)
            : base(parent, node, iAssembly)
        {
            ((D3DApp)DMXApp.theDMXApp).IgnoreAutorun = true;
        }

        protected override void Destroy()
        {
            base.Destroy();

            // The burner is released only after the base teardown, and autorun handling is
            // switched back on last.
            if (m_burner != null)
            {
                m_burner.Dispose();
                m_burner = null;
            }

            ((D3DApp)DMXApp.theDMXApp).IgnoreAutorun = false;
        }

        #endregion

        #region Public Functions

        public BurnOptions Options
        {
            set
            {
                m_options = value;
                // Setting options immediately rebuilds the step list and creates the first page,
                // so assigning a second time replaces the current page.
                AddSteps(GetStepFiles(m_options.WizardType), Assembly);
            }            
        }

        public override void Loaded()
        {
            base.Loaded();
        }

        private void SetParams()
        {
            // Without options there is nothing to build a Burner from, so the current page keeps
            // whatever state it had.
            if (m_options == null)
                return;

            try
            {
                m_burner = new Burner(m_options);
            }
            catch (Exception e)
            {
                // A failed Burner construction backs out of the wizard pane rather than leaving a
                // page without a burner.
                ErrorMessageBox.ShowError(e);
                BackManager.theBackManager.Back();
                return;
            }

            if (m_burner == null)
            {
                string str = ResourceManager.theResourceManager.GetString(Assembly, "error.initialize");
                str = str.Replace("[app name]", D3DApp.theApp.AppName);
                MessageBox.Show(str, D3DApp.theApp.AppName);
                BackManager.theBackManager.Back();
            }

            if (m_burner != null)
            {
                // Only pages of type BurnWizardPage receive the shared state; other page types are
                // left untouched.
                Controls.BurnWizardPage page = CurrentPage as Controls.BurnWizardPage;
                if (page != null)
                {
                    page.theBurner = m_burner;
                    page.theSelectedList = this.theSelectedList;
                    page.Options = m_options;
                    page.Update();
                }
            }
        }

        public void AddFiles(StringCollection strings)
        {
            theSelectedList = strings;
            // Relies on Options having been set first, because SetParams needs m_options and the
            // first page created by AddSteps.
            SetParams();
        }

        public override void AddSteps(System.Collections.Specialized.StringCollection xmlList, int iAssembly)
        {
            m_xmlList = xmlList;
            m_nTotalStep = xmlList.Count;
            m_nCurrentAssembly = iAssembly;

            // The template still containing "[t]" is kept so UpdateWizardUI can rebuild the step
            // caption later with a different total.
            m_strOriStep = m_strStep;
            // The total becomes the page count plus one, e.g. the four audio CD pages give a total
            // of 5.
            m_strStep = m_strStep.Replace("[t]", (++m_nTotalStep).ToString());

            //Load the first step
            Controls.BurnWizardPage pane = CreateSubPane(m_nCurrentAssembly, m_xmlList[0]) as Controls.BurnWizardPage;
            if (pane != null)
            {
                // Step numbers start at 1, and UpdateWizardUI compares them against m_nTotalStep
                // to decide when to show Finish.
                pane.Step = 1;
                pane.CancelHandler += new EventHandler(this.OnCancel);
                CurrentPage = pane;
            }
        }

        #endregion

        #region Overrides of Wizard

        protected override void CancelWizard()
        {
            // Walks back one pane at a time until the pane that launched the wizard is current;
            // with no home pane nothing is undone.
            while (m_options.HomePane != null && D3DApp.theApp.CurrentPane != m_options.HomePane)
            {
                BackManager.theBackManager.Back();
            }
        }

        protected override void Next()
        {
            // This will store th information from the current page in the wizard to variables to be used 
            // for the following screen.
            Controls.BurnWizardPage currentPage = CurrentPage as Controls.BurnWizardPage;
            if (currentPage != null)
            {
                theSelectedList = currentPage.theSelectedList;
                m_burner = currentPage.theBurner;
            }

            base.Next();

            // This will give the next screen all the information it needs to do its job.  
            Controls.BurnWizardPage page = CurrentPage as Controls.BurnWizardPage;
            if (page != null)
            {
                page.theBurner = m_burner;
                page.theSelectedList = theSelectedList;
                page.Options = m_options;
                page.Update();
            }            
        }

        #endregion

        #region Private & protected Functions

        private StringCollection theSelectedList
        {
            get { return m_selectedFiles; }
            set { m_selectedFiles = value; }
        }

        protected override void OnComplete(object sender, EventArgs e)
        {
            UpdateWizardUI();
        }

        protected override void OnNext(object sender, EventArgs e)
        {
            base.OnNext(sender, e);
        }

        protected override void OnFinish(object sender, EventArgs e)
        {
            Controls.BurnWizardPage lastPage = CurrentPage as Controls.BurnWizardPage;
            if (lastPage.MakeAnotherCopy)
            {
                // A false result from the page stops the extra copy, and the wizard stays where it
                // is.
                if (!lastPage.Next())
                    return;

                // Stepping back and then forward through OnNext shows the page again, so another
                // copy can be burned without restarting.
                BackManager.theBackManager.Back();
                OnNext(sender, e);
                Refresh(sender, e);
            }
            else
            {
                CancelWizard();

                if (OnWizardFinished != null)
                    OnWizardFinished(this, false);
            }
        }

        protected override void UpdateWizardUI()
        {
            // For audio CDs the step total depends on the disc type: with 4 pages it is 4 for an
            // AUDIO disc and 5 otherwise.
            if (m_options.WizardType == BurnOptions.WIZARD_TYPE.AUDIO_CD)
            {
                if (m_options.DiscType != BurnOptions.DISC_TYPE.AUDIO)
                    m_nTotalStep = m_xmlList.Count + 1;
                else
                    m_nTotalStep = m_xmlList.Count;

                // Rebuilt from the saved template because m_strStep no longer contains "[t]" after
                // its first replacement.
                m_strStep = m_strOriStep.Replace("[t]", m_nTotalStep.ToString());
            }

            base.UpdateWizardUI();

            Controls.BurnWizardPage lastPage = CurrentPage as Controls.BurnWizardPage;
            // The button label is set after the base update so it overrides whatever label the
            // base class chose.
            if (lastPage.MakeAnotherCopy)
            {
                this.m_btnNext.Name = ResourceManager.theResourceManager.GetString(this.Assembly, "button.next");
            }
            else if (lastPage.Step == m_nTotalStep && m_nTotalStep > 0)
            {
                m_btnNext.Name = ResourceManager.theResourceManager.GetString(this.Assembly, "button.finish");
            }
        }

        protected override void CommitOnBackAction()
        {
            CurrentPage.ShowPane();
            UpdateWizardUI();
        }

        private StringCollection GetStepFiles(BurnOptions.WIZARD_TYPE type)
        {
            StringCollection strings = new StringCollection();
            // Video discs use three pages and the other types four; any other type yields an empty
            // list.
            switch (type)
            {
                case BurnOptions.WIZARD_TYPE.AUDIO_CD:
                    strings.Add(@"Music/MusicDiscFormatPage.xml");
                    strings.Add(@"Music/ReviewSelectionPage.xml");
                    strings.Add(@"Music/BurnOptionsPage.xml");
                    strings.Add(@"Music/BurnMusicFinalPage.xml");
                    break;

                case BurnOptions.WIZARD_TYPE.PICTURE_DISC:
                    strings.Add(@"Pictures/SelectDiscFormat.xml");
                    strings.Add(@"Pictures/ReviewSelectionPage.xml");
                    strings.Add(@"Pictures/BurnOptionsPage.xml");
                    strings.Add(@"Pictures/BurnPictureFinalPage.xml");
                    break;

                case BurnOptions.WIZARD_TYPE.VIDEO_DISC:
                    strings.Add(@"Videos/SelectDiscFormat.xml");
                    strings.Add(@"Videos/ReviewSelectionPage.xml");
                    strings.Add(@"Videos/BurnMovieFinalPage.xml");
                    break;

                case BurnOptions.WIZARD_TYPE.AUDIO_DVD:
                    strings.Add(@"AudioDVD/SelectDrivePage.xml");
                    strings.Add(@"AudioDVD/ReviewPage.xml");
                    strings.Add(@"AudioDVD/AppearancePage.xml");
                    strings.Add(@"AudioDVD/FinalPage.xml");
                    break;
            }

            return strings;
        }
        #endregion

        #region Private Data

        BurnOptions m_options;
        StringCollection m_selectedFiles;
        Burner m_burner;
        /// <summary>
        /// Step caption template with its "[t]" placeholder, copied from m_strStep by AddSteps.
        /// </summary>
        string m_strOriStep;
        #endregion
    }
}
