/*
 * Base class for the print wizard steps, with shared printer checks, error dialogs and default
 * printer setup. Subclasses call these helpers and write into the plugin's shared
 * PrintWizardInformation.
 */
using System.Drawing.Printing;
using System.Xml;


using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;
using CommonUIManaged.Utility;
using PrintWizard.Controls;

namespace PrintWizard
{
	/// <summary>
	/// Summary description for PrintWizardPage.
	/// </summary>
	public class PrintWizardPage : WizardPage
	{
		public PrintWizardPage(UIObject parent, XmlNode node, int iAssembly):base(parent,node,iAssembly)
		{
		}

		/// <summary>
		/// With a null name, the printer of a fresh PrintDocument is kept; otherwise the given name
		/// is applied and recorded. RotateAngle is reset to 0 before PrintableArea is set, so the
		/// area is not swapped. PaperSize and PrintOffset are set first because the PrintableArea
		/// setter centers against both.
		/// </summary>
		protected void DefaultPrintSetup(string printername)
		{
			PrintDocument pd = new PrintDocument();
			PrintWizardPlugin.MyPrintWizardInformation.RotateAngle = 0;
			if(printername != null)
			{
				pd.PrinterSettings.PrinterName = printername;
				PrintWizardPlugin.MyPrintWizardInformation.SelectedPrinter = printername;
			}
			else
			{
				PrintWizardPlugin.MyPrintWizardInformation.SelectedPrinter = pd.PrinterSettings.PrinterName;
			}
			
			PrintWizardPlugin.MyPrintWizardInformation.PaperSize       = pd.DefaultPageSettings.PaperSize;
			PrintWizardPlugin.MyPrintWizardInformation.PrintOffset = PrintableArea.GetPrintableOffset(PrintWizardPlugin.MyPrintWizardInformation.SelectedPrinter);
			PrintWizardPlugin.MyPrintWizardInformation.PrintableArea =new System.Drawing.RectangleF(0, 0, pd.DefaultPageSettings.PaperSize.Width, pd.DefaultPageSettings.PaperSize.Height);
 
			pd.Dispose();
			
		}

		protected void NoPrinter()
		{
			CommonUIManagedException error = new CommonUIManagedException(Assembly, "exception.no.printer");
			ErrorMessageBox.ShowError(error);
		}

		protected  bool HasPrinter()
		{
			return PrinterSettings.InstalledPrinters.Count>0;
		}

		/// <summary>
		/// Shows the printer error, then steps back through BackManager.
		/// </summary>
		protected void PrinterError()
		{
			CommonUIManagedException error = new CommonUIManagedException(Assembly, "exception.printer.number");
			ErrorMessageBox.ShowError(error);
			BackManager.theBackManager.Back();
		}

		/// <summary>
		/// Only checks that at least one printer is installed; pages that override this call it
		/// through base.Next.
		/// </summary>
		public override bool Next()
		{
			if(!HasPrinter())
			{
				NoPrinter();
				return false;
			}

			return true;
		}

		/// <summary>
		/// The resource string is a format taking the file name as {0}.
		/// </summary>
		protected void ImageLargeError(string filename)
		{
			string title =  ResourceManager.theResourceManager.GetString(Assembly,"title.image.too.large");
			MessageBox.Show(string.Format(title,filename),null,MessageBox.DMXMessageBoxButtons.OK,0);
		}


	}
}
