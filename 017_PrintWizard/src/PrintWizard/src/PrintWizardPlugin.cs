/*
 * Plugin entry point that offers printing for selected pictures and builds the print wizard. Load
 * creates the shared PrintWizardInformation once, and all pages and the print thread read and
 * write it. GetLocationTextAndEvent adds a Print button only for the Pictures category with the
 * Print verb. Its handler collects the current file selection and, when that is non-empty, starts
 * a wizard session with four page files in order.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Specialized;
using System.Windows.Forms;

using VelmeNix.Plugin;
using VelmeNix.Panes;
using CommonUIManaged;
using CommonUIManaged.Utility;
using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;
using CommonUIManaged.PlugIn;
using System.Drawing.Printing;
namespace PrintWizard
{
	/// <summary>
	/// Summary description for PrintWizardPlugin.
	/// </summary>
	public class PrintWizardPlugin : DMXPlugInDll
	{
        #region Member variables
        /// <summary>
        /// Created on the first Load and kept for later loads, so settings from an earlier run
        /// remain unless a page overwrites them.
        /// </summary>
        static private PrintWizardInformation myPrintWizardInformation;

        class PrintWizardSession : WizardSession
        {
            public PrintWizardSession() : base()
            {

            }

        }
        #endregion
        #region Public properties
        static public PrintWizardInformation MyPrintWizardInformation
        {
            get
            {
                return myPrintWizardInformation;
            }
        }

        #endregion

        #region Public function overrides

        public override void Load(string szCommand)
        {
            base.Load(szCommand);

            if (myPrintWizardInformation == null)
            {
                myPrintWizardInformation = new PrintWizardInformation();
            }
        }

        public override string GetSkinFile()
        {
            // Resolved against the process's current working directory, not the assembly location.
            string skinFile = Directory.GetCurrentDirectory() + "\\Skin\\PrintWizard.skn";
            return skinFile;
        }

        public override string GetPaneXML(string szCommand)
        {
            string fileNameString = "PrintWizard.xml";
            return fileNameString;
        }

        public override void GetLocationTextAndEvent(LocationKey currentkey, out ArrayList keys, CommonUIManaged.UIObjects.Pane callingPane)
        {
            // An unhandled copy of the current key is always returned, whether or not a Print
            // button is added.
            keys = new ArrayList();
            LocationKey key = new LocationKey(currentkey.Page, currentkey.Action);
            key.Handled = false;
            keys.Add(key);

            LocationKey.PluginLoadDelegate handler = null;

            if (currentkey.Page == Category.CategoryID.Pictures && currentkey.Action == LocationKey.Verb.Print)
            {
                handler = new LocationKey.PluginLoadDelegate(PrintPictures);

                AddNounButtons(currentkey, keys, "Print", "button.print.pictures", "tips.string.plugin.print.at.home", null, callingPane, "print.wizard.icon", handler);
            }
        }

        /// <summary>
        /// Does nothing unless the argument is a VerbAndNounPane and the application reports at
        /// least one selected file.
        /// </summary>
        protected void PrintPictures(object arg)
        {
            VerbAndNounPane verbAndNounPane = arg as VerbAndNounPane;
            if (verbAndNounPane == null)
                return;

            //prepare data to print
            StringCollection selectedString = ((D3DApp)DMXApp.theDMXApp).CurrentState.DMXFileListStrings();
            if (selectedString != null && selectedString.Count > 0)
            {
                MyPrintWizardInformation.SelectedPicturesForPrint = selectedString;
                InitialPrintWizard(verbAndNounPane);
            }
        }

        private void InitialPrintWizard(VerbAndNounPane homePane)
        {
            WizardSession printwizardSession = new PrintWizardSession();
            printwizardSession.HomePane = homePane;
            // Reuses the wizard registered for this assembly; if none is found, no session or
            // steps are set.
            Wizard printwizard = Wizard.GetWizard(AssemblyID);
            if (printwizard != null)
            {
                printwizard.SetSession(printwizardSession);
                printwizard.AddSteps(PrintWizardSteps(), AssemblyID);
            }
        }

        /// <summary>
        /// Step files in display order: review, printer selection, layout and printing, followed by
        /// one empty entry.
        /// </summary>
        private StringCollection PrintWizardSteps()
        {
            StringCollection scSteps = new StringCollection();
            scSteps.Add("ReviewPage.xml");
            scSteps.Add("SelectPrinterPage.xml");
            scSteps.Add("PrintLayoutPage.xml");
            scSteps.Add("PrintingPage.xml");
            scSteps.Add("");

            return scSteps;
        }

        #endregion
    }
}
