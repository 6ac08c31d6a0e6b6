/*
 * Runs the wizard step that chooses a printer. Loaded wires up the setup button and fills a combo
 * box with the installed printers, preselecting the one saved in the wizard information; an
 * InvalidPrinterException there falls back to NoPrinter. Changing the selection runs
 * DefaultPrintSetup and saves the printer's name. The setup button opens a print dialog whose
 * orientation, paper and copies are written back to the wizard information, and Next saves the
 * chosen name.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using System.Drawing.Printing;
using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;
using ComboBox = CommonUIManaged.UIObjects.ComboBox;
using Button = CommonUIManaged.UIObjects.Button;

namespace PrintWizard
{
    /// <summary>
    /// Print wizard's Select Printer page
    /// </summary>
    public class SelectPrinterPage : PrintWizardPage
    {
        /// <summary>
        /// Stays -1 when the saved printer is not among the installed ones.
        /// </summary>
        private int m_nDefaultPrinterIndex;
        /// <summary>
        /// Parallel to the combo's elements and to InstalledPrinters at load time: index i holds
        /// printer i.
        /// </summary>
        private ComboBox.ComboBoxElement[] printer;
        private ComboBox m_nPrinterName;
        private PrinterSettings m_nPrinterSettings;
        public SelectPrinterPage(UIObject parent, XmlNode node, int iAssembly)
            : base(parent, node, iAssembly)
        {
            m_nPrinterSettings = new PrinterSettings();
            m_nDefaultPrinterIndex = -1;

            SetInstruction("instruction.printwizard.step4");
            SetSubTitle("title.select.printer");
        }

        public override void Loaded()
        {
            try
            {
                base.Loaded();

                RegisterButton();

                LoadPrinter();
            }
            catch (InvalidPrinterException)
            {
                NoPrinter();
            }
        }
        public override bool Next()
        {
            PrintWizardPlugin.MyPrintWizardInformation.SelectedPrinter = printer[m_nPrinterName.SelectedIndex].ItemText;
            return true;
        }
        /// <summary>
        /// Load printer
        /// </summary>
        protected void LoadPrinter()
        {
            string default_printer = PrintWizardPlugin.MyPrintWizardInformation.SelectedPrinter;
            m_nPrinterName = this["printer.name.title"] as ComboBox;

            int printercount = PrinterSettings.InstalledPrinters.Count;
            // With no printer, NoPrinter is called and LoadPrinter returns before adding elements,
            // so printer stays unset.
            if (!HasPrinter())
            {
                NoPrinter();
                return;
            }
            printer = new ComboBox.ComboBoxElement[printercount];
            for (int i = 0; i < printercount; i++)
            {
                string printername = PrinterSettings.InstalledPrinters[i];
                if (printername.Equals(default_printer))
                {
                    m_nDefaultPrinterIndex = i;
                }
                printer[i] = m_nPrinterName.AddElement(printername);
                Console.WriteLine(printername);
            }
            // Subscribed after the elements are added. If selecting the saved printer raises the
            // event, the name already matches SelectedPrinter, so DefaultPrintSetup is skipped.
            m_nPrinterName.SelectionChanged += new EventHandler(OnSelectionChanged);
            if (-1 != m_nDefaultPrinterIndex)
            {
                m_nPrinterName.SelectedIndex = m_nDefaultPrinterIndex;
            }
        }
        protected void RegisterButton()
        {
            Button SetupButton = this["print.setup.button"] as Button;
            if (SetupButton != null)
            {
                SetupButton.Click += new EventHandler(OnPrintSetup);
            }
        }
        /// <summary>
        /// Print setup
        /// </summary>
        protected void OnPrintSetup(object sender, EventArgs e)
        {
            // Taken before the dialog opens, so a printer switched inside the dialog can be
            // detected afterwards.
            string selectedPrinter = printer[m_nPrinterName.SelectedIndex].ItemText;

            PrintDialog dlgPrint = new PrintDialog();
            InitPrintDialog(dlgPrint);

            // The flag stays set while the modal dialog is open and is cleared whether the dialog
            // was accepted or cancelled.
            DMXApp.theDMXApp.DialogActived = true;

            if (dlgPrint.ShowDialog().Equals(DialogResult.OK))
            {
                if (selectedPrinter != dlgPrint.PrinterSettings.PrinterName)
                {
                    int index = GetIndexFromPrinterName(dlgPrint.PrinterSettings.PrinterName);
                    // A printer that is not in the installed list leaves the combo selection
                    // unchanged.
                    if (-1 != index)
                        m_nPrinterName.SelectedIndex = index;
                }
                if (dlgPrint.Document.DefaultPageSettings.Landscape)
                {
                    // LandscapeAngle is 90 or 270 on printers that support landscape, the two
                    // angles that RotateType and RotateImageRect handle; portrait stores 0.
                    PrintWizardPlugin.MyPrintWizardInformation.RotateAngle = dlgPrint.PrinterSettings.LandscapeAngle;
                }
                else
                {
                    PrintWizardPlugin.MyPrintWizardInformation.RotateAngle = 0;
                }

                if (PrintWizardPlugin.MyPrintWizardInformation.PaperSize.PaperName != dlgPrint.PrinterSettings.DefaultPageSettings.PaperSize.PaperName)
                {
                    // Paper and printable area change only when the paper name changes. The
                    // printable area becomes the whole sheet from the origin, in PaperSize's
                    // hundredths of an inch.
                    PrintWizardPlugin.MyPrintWizardInformation.PaperSize = dlgPrint.PrinterSettings.DefaultPageSettings.PaperSize;
                    PrintWizardPlugin.MyPrintWizardInformation.PrintableArea = new System.Drawing.RectangleF(0, 0, dlgPrint.PrinterSettings.DefaultPageSettings.PaperSize.Width, dlgPrint.PrinterSettings.DefaultPageSettings.PaperSize.Height);
                }

                PrintWizardPlugin.MyPrintWizardInformation.PrintCopies = dlgPrint.PrinterSettings.Copies;
            }

            DMXApp.theDMXApp.DialogActived = false;
        }
        protected int GetIndexFromPrinterName(string printerName)
        {
            int selectedIndex = -1;
            int printercount = PrinterSettings.InstalledPrinters.Count;
            for (int i = 0; i < printercount; i++)
            {
                string printername = PrinterSettings.InstalledPrinters[i];
                // Exact, case-sensitive name match: the first match wins, and -1 means the printer
                // is not installed.
                if (printername.Equals(printerName))
                {
                    selectedIndex = i;
                    break;
                }
            }
            return selectedIndex;
        }
        protected void OnSelectionChanged(object sender, EventArgs e)
        {
            // In that case PrinterError is called and neither the selection nor the saved name is
            // touched.
            if (PrinterSettings.InstalledPrinters.Count < printer.Length)//some printers are lost
            {
                PrinterError();
                return;
            }
            if (-1 == m_nPrinterName.SelectedIndex)
            {
                return;
            }
            string s = printer[m_nPrinterName.SelectedIndex].ItemText;
            // Reselecting the printer already saved does nothing. Otherwise the name is saved only
            // after DefaultPrintSetup succeeds, and on InvalidPrinterException the old name is
            // kept.
            if (s != PrintWizardPlugin.MyPrintWizardInformation.SelectedPrinter)
            {
                try
                {
                    DefaultPrintSetup(s);
                }
                catch (InvalidPrinterException)
                {
                    NoPrinter();
                    return;
                }
                if (-1 != m_nPrinterName.SelectedIndex)
                {
                    PrintWizardPlugin.MyPrintWizardInformation.SelectedPrinter = printer[m_nPrinterName.SelectedIndex].ItemText;
                }
            }
        }
        protected void InitPrintDialog(PrintDialog prndlg)
        {
            PrintDocument document = new PrintDocument();
            prndlg.Document = document;
            prndlg.AllowSomePages = true;
            prndlg.ShowNetwork = true;
            // The dialog opens in landscape whenever a rotation is stored, and on the printer
            // currently picked in the combo.
            prndlg.Document.DefaultPageSettings.Landscape = (0 != PrintWizardPlugin.MyPrintWizardInformation.RotateAngle);
            prndlg.PrinterSettings.PrinterName = printer[m_nPrinterName.SelectedIndex].ItemText;
        }
    }
}
