/*
 * Prints a text file. Printing opens the file as a stream, and Init builds a print dialog whose
 * document calls OnPrintPage for each page. OnPrintPage reads successive lines from that shared
 * stream, so each page resumes where the last one stopped. The stream is closed once printing ends
 * or fails, and any exception is only written to Trace.
 */
using System;
using System.IO;
using System.Drawing.Printing;
using System.Diagnostics;

namespace CommonUIManaged.Utility
{
	//With TXT
	/// <summary>
	/// file for print
	/// </summary>
	public class FilePrint
	{
		private System.Drawing.Font		mPrtFont    = null;
		private StreamReader			mStreamToPrint = null;
		private System.Windows.Forms.PrintDialog mPrtDlg = null;
		private string					mFilePath = null;

		public FilePrint(string filepath)
		{
			mFilePath = filepath;
		}

		public void Printing()
		{
			try
			{
				mStreamToPrint = new StreamReader( mFilePath );
				try
				{
					Init();

					if ( null != mPrtDlg )
					{
						// The application flag is raised only while the print dialog is open, and
						// the dialog is owned by the application window.
						D3DApp.theApp.DialogActived = true;
						if ( System.Windows.Forms.DialogResult.OK == mPrtDlg.ShowDialog(D3DApp.theApp) &&
							 null != mPrtDlg.Document )
						{
							mPrtDlg.Document.Print();
						}
						D3DApp.theApp.DialogActived = false;
					}
				}
				finally
				{
					mStreamToPrint.Close();
				}
			}
			catch(Exception ex)
			{
				Trace.WriteLine(ex.Message);
			}
		}

		private void OnPrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
		{
			float LinesPerPage = 0.0f;
			float yPos = 0.0f;
			float leftMargin  = e.MarginBounds.Left;
			float topMargin = e.MarginBounds.Top;
			String line=null;

			// lines per page
			LinesPerPage = e.MarginBounds.Height/mPrtFont.GetHeight(e.Graphics);
			int count=0;
			
			int total_lines = 0;
			System.Drawing.SizeF size;
			// The page budget is counted in text rows. A 900-unit margin height with 15-unit rows
			// gives 60. A line that wraps onto three rows (measured height 45) uses 3 of them, and
			// an empty line uses 1. The line is still non-null when the page fills, which requests
			// another page.
			while(total_lines < LinesPerPage && (line = mStreamToPrint.ReadLine()) != null) 
			{
                size= e.Graphics.MeasureString( line, mPrtFont, e.MarginBounds.Width);

				yPos = topMargin + total_lines * mPrtFont.GetHeight(e.Graphics);
				e.Graphics.DrawString (line, mPrtFont, System.Drawing.Brushes.Black, 
					new System.Drawing.RectangleF(	leftMargin, 
					yPos, 
					e.MarginBounds.Width, 
					size.Height), 
					new System.Drawing.StringFormat() );

                count++;
				
				total_lines += (line.Length == 0 ) ? 1 : (int)(size.Height/mPrtFont.GetHeight(e.Graphics));
			}
			
			//if there's more to read
			if(line != null) 
				e.HasMorePages = true;
			else
				e.HasMorePages = false;
		}

		private void Init()
		{
			mPrtFont = new System.Drawing.Font( D3DApp.theApp.Font.FontFamily, D3DApp.theApp.Font.Size ); 

			System.Drawing.Printing.PrintDocument mTxtToPrint = new PrintDocument();
			mTxtToPrint.PrintPage += new PrintPageEventHandler(this.OnPrintPage);

			mPrtDlg = new System.Windows.Forms.PrintDialog();
			mPrtDlg.Document = mTxtToPrint;

	 		mPrtDlg.AllowPrintToFile = false;
			mPrtDlg.AllowSelection    = false;
		}
	}
}
