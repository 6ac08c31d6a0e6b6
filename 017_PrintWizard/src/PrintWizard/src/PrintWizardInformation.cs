/*
 * Holds every setting the print wizard collects, in a single instance kept statically by
 * PrintWizardPlugin. The pages write to it: printer, paper, layout, picture list and repeat
 * counts. PrintThread and DrawPicture-related code read it while printing. Only PrintableArea does
 * work on assignment, rotating and centering the area on the paper.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Drawing.Printing;
using System.Drawing;

using PrintWizard.Controls;

namespace PrintWizard
{

	public class PrintWizardInformation
	{
		#region Enum type

		public enum LayoutType {FullPageCentered, FullPageCropped,ContactSheet,Prints8x10,Prints5x7, Prints4x6_1,Prints4x6_2, Prints3AndHalfx5, PrintsWallet};
		public enum PrintType {PrintAtHome, OrderPrintsOnline};
 		#endregion

		#region Member Variables
		
		private Stack stepPane;
		protected LayoutType m_nLayoutType;
		protected PrintType  m_nPrintType;
		protected StringCollection m_nSelectedPictures;
		protected short    m_nPrintNumber;
		protected string  m_nSelectedPrinter;

		protected string   m_nPrintDirectory;

		/// <summary>
		/// Despite the comment, callers treat any nonzero value as landscape: it swaps the
		/// printable area axes and sets page landscape mode.
		/// </summary>
		protected int m_nRotateAngle = 0; // 0 portriat, 1 landScape
		protected bool m_nLandScape =false;
		protected PaperSize m_nPaperSize;
		protected LayoutItemList printLayoutList;
		protected RectangleF printableArea; // based on mm
		protected int m_nPrintCopies = 1;	// copies of the job, as the print dialog's own default (the page's copies are PrintNumber)

		protected PointF  m_nPrintOffset;
		#endregion

		public PrintWizardInformation()
		{
			printLayoutList = new LayoutItemList();
		}

		#region Public properties
		public Stack StepPane
		{
			get
			{
				return stepPane;
			}
		}


		public  PointF PrintOffset
		{
			get
			{
				return m_nPrintOffset;
			}
			set
			{
				m_nPrintOffset = value;
			}
		}

		/// <summary>
		/// On assignment the area is rotated if RotateAngle is nonzero, then centered on the
		/// unrotated PaperSize, but never closer to the edge than PrintOffset. For example, paper
		/// 850×1100, area 800×1050 and offset (30,20) give X=max(25,30)=30 and Y=max(25,20)=25.
		/// PaperSize and PrintOffset must therefore be set first.
		/// </summary>
		public RectangleF PrintableArea
		{
			get
			{
				return printableArea;
			}
			set
			{
				printableArea = RotatedRect(value);
				float x,y;
				x = (PaperSize.Width - printableArea.Width)/2;
				y = (PaperSize.Height - printableArea.Height)/2;
				printableArea.X = x>m_nPrintOffset.X?x:m_nPrintOffset.X;
				printableArea.Y = y>m_nPrintOffset.Y?y:m_nPrintOffset.Y;

			}
		}


		public PaperSize PaperSize
		{
			get
			{
				return m_nPaperSize;
			}
			set
			{
 				m_nPaperSize = value;
			}
		}

		public bool LandScape
		{
			get
			{
				return m_nLandScape;
			}
			set
			{
				m_nLandScape = value;
			}
		}

		public int RotateAngle
		{
			get
			{
				return m_nRotateAngle;
			}
			set
			{
				m_nRotateAngle = value;
			}
		}


		public string PrintDirectory
		{
			set
			{
				m_nPrintDirectory= value;
			}
		}
		public string SelectedPrinter
		{
			get
			{
				return m_nSelectedPrinter;
			}
			set
			{
				m_nSelectedPrinter = value;
			}
		}
		public LayoutType MyLayoutType
		{
			get
			{
				return m_nLayoutType;
			}
			set
			{
				m_nLayoutType = value;
			}
		}

		public PrintType MyPrintType
		{
			get
			{
				return m_nPrintType;
			}
			set
			{
				m_nPrintType = value;
			}
		}

		/// <summary>
		/// Number of times each selected picture is repeated in the document; 1 to 10 from the
		/// layout page.
		/// </summary>
		public short PrintNumber
		{
			get
			{
				return m_nPrintNumber;
			}
			set
			{
				m_nPrintNumber=value;
			}
		}

		public int PrintCopies
		{
			get
			{
				return m_nPrintCopies;
			}
			set
			{
				m_nPrintCopies=value;
			}
		}

		public StringCollection SelectedPicturesForPrint
		{
			get
			{
				return m_nSelectedPictures;
			}
			set
			{
				m_nSelectedPictures = value;
			}
		}

		/// <summary>
		/// Keyed by LayoutType; PrintThread casts each entry to LayoutItem.
		/// </summary>
		public ListDictionary PrintLayoutList
		{
			get
			{
				return printLayoutList.ItemList;
			}
		}
		#endregion

		#region helper functions
		/// <summary>
		/// A nonzero angle swaps X with Y and Width with Height; the input is a struct copy, so the
		/// caller's value is unchanged.
		/// </summary>
		private RectangleF RotatedRect(RectangleF rect)
		{
			if(RotateAngle!=0)
			{
				float temp;
				temp = rect.X;
				rect.X = rect.Y;
				rect.Y = temp;

				temp = rect.Width;
				rect.Width = rect.Height;
				rect.Height = temp;
			}
			
			return rect;
		}
		#endregion
	}
}
