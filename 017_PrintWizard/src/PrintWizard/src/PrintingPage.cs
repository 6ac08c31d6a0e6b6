/*
 * Final wizard step that prints and shows progress. Loaded locks navigation and starts a
 * PrintThread on a new thread. Each PrintProcessing event from that thread advances a counter,
 * shows the current file name and moves the progress bar. When the counter reaches pictures ×
 * PrintNumber, the page switches to the finished state. Cancel asks the print thread through
 * PrintCanceled, and Destroy aborts a thread that is still running.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.Threading;

using CommonUIManaged;
using CommonUIManaged.UIObjects;
using CommonUIManaged.Engine;
using CommonUIManaged.Utility;
using System.Collections.Specialized;

namespace PrintWizard
{
	/// <summary>
	/// Summary description for PrintWizard.
	/// </summary>
	public class PrintingPage:PrintWizardPage
	{
		
		#region Events
		public delegate bool PrintCancelHandler(object sender, EventArgs e);
		public  event PrintCancelHandler PrintCanceled;

		#endregion

		#region Member variables
	
		public bool m_nCancel = false;
		/// <summary>
		/// Number of PrintProcessing events received; reset to 0 before each thread start.
		/// </summary>
		protected int  m_nRecieveMessage;
		private Thread thread=null;
		protected StringCollection tempList;
		private int m_nPrintNumber = 1;
		#endregion

		#region Constructors and Destructor
		public PrintingPage(UIObject parent, XmlNode node, int iAssembly):base(parent,node,iAssembly) 
		{
			// The picture list and repeat count are read at construction and must match what
			// PrintThread reads in InitPrint for the totals to agree.
			tempList = PrintWizardPlugin.MyPrintWizardInformation.SelectedPicturesForPrint;
			m_nPrintNumber =  PrintWizardPlugin.MyPrintWizardInformation.PrintNumber;

			SetInstruction("instruction.printwizard.step5.wait");
			SetSubTitle("title.printing.in.progress");
		}

		#region helper functions
		/// <summary>
		/// Returns the text after the last backslash: a path without one is returned whole
		/// (LastIndexOf gives -1), and null gives an empty string.
		/// </summary>
		protected string PictureName(string fullName)
		{
			string filenamestring = "";
			if(fullName!=null)
			{
				int count =fullName.LastIndexOf("\\");
				filenamestring = fullName.Substring(count+1);
			}
			return filenamestring;
		}
		
		#endregion

		#endregion

		#region Displayable Overrides
		public override void Loaded()
		{
			D3DApp.theApp.InProgress = true;

			base.Loaded();

			m_progressBar = (this["printing.progressbar"] as CommonUIManaged.UIObjects.ProgressBar);
			m_nPrintingPicture = (this["printing.picture.title"] as Text);
			if(m_nPrintingPicture != null)
			{
				// The label's initial text is kept as a prefix; each picture's file name is
				// appended to it.
				m_nText = m_nPrintingPicture.Name;
			}

			NextEnabled = false;
			BackEnabled = false;
			VelmeNix.App.DMXView temp = ((D3DApp)DMXApp.theDMXApp).View as VelmeNix.App.DMXView;
			temp.TransPane.SetButtonBack(false);
			try
			{
				PrintPictures();
			}

			catch(System.Drawing.Printing.InvalidPrinterException)
			{
				NoPrinter();
				D3DApp.theApp.InProgress = false;
			}
		}

		
		CommonUIManaged.UIObjects.ProgressBar m_progressBar = null;
		CommonUIManaged.UIObjects.Text m_nPrintingPicture = null;

		string m_nText ="";


		/// <summary>
		/// Returns true when nobody listens. Otherwise it returns the listener's answer, and
		/// InProgress is cleared only when the answer is true.
		/// </summary>
		public override bool Cancel()
		{
			bool b = true;
			if (PrintCanceled != null) 
			{
				EventArgs ev = new EventArgs();
				b = PrintCanceled(this, ev);
				if(b)
				{
					D3DApp.theApp.InProgress = false;
				}
	
			}
			return b;
		}

     	protected void PrintingProgress(int printingNumber,int totalNumber)
		{
			// The fraction completed, 0 to 1; for example, 3 of 6 gives 0.5.
			double deta = (double)printingNumber/(double)totalNumber;
			m_progressBar.SetPos(deta);
		}


		/// <summary>
		/// Raised from PrintThread, so it runs on the print thread. With 3 pictures and PrintNumber
		/// 2, the total is 6; the third event shows picture 2/2=1 and sets progress to 3/6.
		/// </summary>
		protected void OnPrintProcessing(object sender,EventArgs e)
		{
			int totalPrintPicture = m_nPrintNumber * tempList.Count;
			int index = m_nRecieveMessage/m_nPrintNumber;
			string name  = tempList[index];

			if(m_nPrintingPicture != null )
			{
				m_nPrintingPicture.Name = m_nText + PictureName(name);
			}
			m_nRecieveMessage ++;
			PrintingProgress(m_nRecieveMessage,totalPrintPicture);

			if(m_nRecieveMessage == totalPrintPicture)
			{
				ChangeToFinalUI();
			}
		}

		
		#endregion

		#region Print tasks

		/// <summary>
		/// The thread runs PrintThread.Print, which blocks until the job ends. The handlers are
		/// attached before Start so that no event is missed.
		/// </summary>
		protected void PrintPictures()
		{
			PrintThread pt = new PrintThread(this);
			m_nRecieveMessage = 0;
			pt.PrintProcessing += new EventHandler(OnPrintProcessing);
 			pt.PrintErrorEvent += new PrintThread.PrintErrorHandler(OnPrintError);
			thread = new Thread(new ThreadStart(pt.Print));
			thread.Start();
		}

 
		#endregion
        
		#region Event Handlers
		/// <summary>
		/// Advances Step, enables Next, disables Cancel and resumes follow-me playback if it is
		/// active.
		/// </summary>
		void ChangeToFinalUI()
		{
			Step++;
			SetInstruction("instruction.printwizard.step5.finish");
			SetSubTitle("title.printing.complete");
			NextEnabled = true;
			CancelEnabled = false;
			D3DApp.theApp.InProgress = false;

            if (D3DApp.theApp.View.DMXFollowMePane != null)
            {
                CommonUIManaged.UIObjects.IDMXFollowMe followme = D3DApp.theApp.View.DMXFollowMePane as CommonUIManaged.UIObjects.IDMXFollowMe;
                if (followme != null)
                {
                    if (followme.IsFollowMeMode())
                        followme.MakePlay();
                }
            }
		}	

		void OnPrintError(string filename)
		{
			ImageLargeError(filename);
		}

		/// <summary>
		/// Aborts the print thread if it is still running. PrintThread.Print catches
		/// ThreadAbortException and disposes its document in finally.
		/// </summary>
		protected override void Destroy()
		{
			base.Destroy ();
			
			if (thread != null)
			{
				if (thread.IsAlive)
				{
					thread.Abort ();
				}
				thread = null;
			}
		}
		#endregion
	}
}
