/*
 * Runs the actual print job, started by PrintingPage on a worker thread. Print configures a
 * PrintDocument from the shared PrintWizardInformation and starts it. Each PrintPage callback
 * fills the slots of the chosen layout, repeating each picture PrintNumber times in a row. After
 * each picture is drawn, PrintProcessing is raised so the page can update its progress.
 * Cancellation arrives through the owner's PrintCanceled event and is copied into the page event's
 * Cancel flag.
 */
using System;
using System.Drawing.Printing;
using System.Collections;
using System.Threading;
using System.Drawing;
using System.Windows.Forms;

using PrintWizard.Controls;
using CommonUIManaged.Engine;
using CommonUIManaged.Utility;
using System.Collections.Specialized;


namespace PrintWizard
{
	/// <summary>
	/// Summary description for PrintThread.
	/// </summary>
	public class PrintThread
	{
		#region Events
		public delegate void PrintErrorHandler(string filename);
		public  event EventHandler PrintProcessing;
		public event PrintErrorHandler PrintErrorEvent;

		#endregion


		#region Member variables
		private StringCollection m_nPrintPictures = null;
        private PrintDocument pd = null;
        private int Assemly = 0;
 		/// <summary>
 		/// Set by OnPrintCancel and copied into ev.Cancel before and after each slot is drawn.
 		/// </summary>
 		private bool m_nCancel = false;

		/// <summary>
		/// Counts slots drawn across all pages. Dividing it by m_nPrintNumber gives the picture
		/// index: with 3 pictures and a number of 2, the indices run 0,0,1,1,2,2 and printing ends
		/// at 6.
		/// </summary>
		private int m_nPictureIndex = 0;
 		private int m_nPrintNumber = 1;
 		private PrintingPage m_nOwner = null;
 		
 		/// <summary>
 		/// False from the start of Print until the first page callback or the end of Print;
 		/// OnPrintCancel reports this state back to the page.
 		/// </summary>
 		private bool m_bBePrinted = false;


		#endregion


		#region Constructors and Destructor
		public PrintThread(PrintingPage owner)
		{
			m_nOwner = owner;
            Assemly = owner.Assembly;
            
			owner.PrintCanceled +=new PrintingPage.PrintCancelHandler(OnPrintCancel);
			pd = new PrintDocument();
 			m_nPrintPictures = new StringCollection();
		}

		#endregion

		#region Helper Functions
		/// <summary>
		/// Looks up the LayoutItem for the currently chosen layout type in the shared layout
		/// dictionary.
		/// </summary>
		protected LayoutItem  PrintLayoutItem
		{
			get
			{
				PrintWizardInformation.LayoutType type = PrintWizardPlugin.MyPrintWizardInformation.MyLayoutType;
 				LayoutItem item = PrintWizardPlugin.MyPrintWizardInformation.PrintLayoutList[type] as LayoutItem;
				return item;
			}
		}
		#endregion

		#region Print tasks
		public void Print()
		{
			try
			{
				InitPrint();
 				pd.PrintPage += new PrintPageEventHandler(pd_PrintPage);
				// Any nonzero RotateAngle selects landscape.
				pd.DefaultPageSettings.Landscape = PrintWizardPlugin.MyPrintWizardInformation.RotateAngle==0? false:true;
				pd.DefaultPageSettings.PaperSize = PrintWizardPlugin.MyPrintWizardInformation.PaperSize;
				m_bBePrinted = false;
				// Runs synchronously: the PrintPage callbacks fire on this thread until
				// HasMorePages is false or the job is cancelled.
				pd.Print();
			}
			catch(System.Drawing.Printing.InvalidPrinterException)
			{
				// An invalid printer is reported with the localized printer error instead of the
				// raw exception.
				CommonUIManaged.Engine.CommonUIManagedException error = new CommonUIManagedException(Assemly, "exception.printer.number");
				ErrorMessageBox.ShowError(error);
			}
			catch(ThreadAbortException)
			{}
			catch(Exception ex)
			{
				ErrorMessageBox.ShowError(ex);
			}

			finally
			{
				m_bBePrinted = true;
				if(pd!=null)
					pd.Dispose();
			}

		}

		void pd_PrintPage(object sender, PrintPageEventArgs ev)
		{
			m_bBePrinted = true;
			if(PrintPicturesOnePage(ev))
			{
				ev.HasMorePages = true;
 			}
			else
			{
				ev.HasMorePages = false;
			}
	
		}
		#endregion

		#region helper functions
		/// <summary>
		/// PrintCopies becomes the printer's own job copy count, while PrintNumber repeats each
		/// picture inside the document. StandardPrintController is used for printing itself.
		/// </summary>
		protected void InitPrint()
		{
		 
			pd.PrinterSettings.Copies =(short)(PrintWizardPlugin.MyPrintWizardInformation.PrintCopies);
			pd.PrinterSettings.PrinterName = PrintWizardPlugin.MyPrintWizardInformation.SelectedPrinter;
			pd.PrintController = new StandardPrintController();

			m_nPrintPictures = PrintWizardPlugin.MyPrintWizardInformation.SelectedPicturesForPrint;
			m_nPrintNumber = PrintWizardPlugin.MyPrintWizardInformation.PrintNumber;

		}

		protected bool PrintPicturesOnePage(PrintPageEventArgs ev)
		{
			string filename = null;
			// LayoutInButton holds one RectangleF per picture slot on a page.
			ArrayList printLayoutsInButton = PrintLayoutItem.LayoutInButton;
			bool ret = true;
			try
			{
				for(int i = 0;i<printLayoutsInButton.Count;i++)
				{
 					ev.Cancel = m_nCancel;

					Thread.Sleep(100);
					int index = m_nPictureIndex/m_nPrintNumber;
					filename = m_nPrintPictures[index];
                    RectangleF drawRect = (RectangleF)printLayoutsInButton[i];

					DrawPicture drawer = new DrawPicture();
					// Slots are drawn in points with factor 72, so DrawPicture's strip drawing for
					// large images is not used on this path.
					drawer.Draw(filename,drawRect,PrintLayoutItem.EnableCropped,PrintLayoutItem.EnableRotated,ev.Graphics,GraphicsUnit.Point,72);

				  	SentPrintProcessingMessage();
					
					ev.Cancel = m_nCancel;

					m_nPictureIndex ++;

					// After the last repeat of the last picture, returning false clears
					// HasMorePages and ends the document, even if slots remain on this page.
					if(m_nPictureIndex == m_nPrintPictures.Count*m_nPrintNumber)
					{
						 ret = false;
						 break;
					}

				}
			}
			catch(System.OutOfMemoryException)
			{
				// over the memery
				ev.Cancel = true;
				// Out of memory cancels the job and passes the file being drawn to PrintErrorEvent
				// subscribers.
				if(PrintErrorEvent!=null)
					PrintErrorEvent(filename);
			}
 
			return ret;
		}

		#endregion

		#region Eventi Handlers
		/// <summary>
		/// Always requests cancellation. Returns false while Print has started but no page callback
		/// has run yet; PrintingPage.Cancel passes this value back.
		/// </summary>
		protected bool OnPrintCancel(object o, EventArgs e)
		{
 			m_nCancel = true;
			if(!m_bBePrinted)
				return false;
           return true;
		}

		protected void SentPrintProcessingMessage()
		{
			if(PrintProcessing!=null)
			{
                EventArgs e = new EventArgs();
                PrintProcessing(this, e);
 			}
 
		}

		
		#endregion
	}
}
