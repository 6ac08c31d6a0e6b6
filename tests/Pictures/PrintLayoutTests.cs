/*
 * Checks the print wizard's page layouts against a Letter printable area in hundredths of an inch.
 * Cells takes a layout from a new PrintWizardInformation, asserts that it fits, lays it out and
 * returns its cell rectangles. The last test checks where the PrintableArea setter places the area
 * on the sheet.
 */
using System.Collections;
using System.Drawing;
using PrintWizard;
using PrintWizard.Controls;
using Xunit;

namespace Program.Tests.Pictures
{
	/// <summary>Where the print wizard puts the pictures on a page (hundredths of an inch) and what it asks of the printer.</summary>
	public class PrintLayoutTests
	{
		// a Letter sheet (850 x 1100) with quarter-inch hard margins
		private static readonly RectangleF LetterArea = new RectangleF(25, 25, 800, 1050);

		private static ArrayList Cells(PrintWizardInformation.LayoutType type, RectangleF area)
		{
			LayoutItem item = new PrintWizardInformation().PrintLayoutList[type] as LayoutItem;
			// The layout is only laid out once SupportPageSize has accepted the area.
			Assert.True(item.SupportPageSize(area));
			item.RefreshImageList(area);
			return item.LayoutInButton;
		}

		[Fact]
		public void FiveBySevenPrintsTwoTurnedCellsSpacedEvenlyOnLetter()
		{
			ArrayList cells = Cells(PrintWizardInformation.LayoutType.Prints5x7, LetterArea);
			Assert.Equal(2, cells.Count);
			// Two 500-high cells in 1050 leave 50, split into three equal gaps of about 16.7
			// (above, between and below). The 700-wide cells centred in 800 start at x 25 + 50 =
			// 75.
			float gap = (1050f - 2 * 500f) / 3;
			Assert.Equal(new RectangleF(75, 25 + gap, 700, 500), (RectangleF)cells[0]);
			Assert.Equal(new RectangleF(75, 25 + 500 + 2 * gap, 700, 500), (RectangleF)cells[1]);
		}

		[Fact]
		public void FullPageTakesThePrintableArea()
		{
			ArrayList cells = Cells(PrintWizardInformation.LayoutType.FullPageCentered, LetterArea);
			Assert.Equal(new ArrayList { LetterArea }, cells);
		}

		[Fact]
		public void EightByTenDoesNotFitAPostcard()
		{
			LayoutItem item = new PrintWizardInformation().PrintLayoutList[PrintWizardInformation.LayoutType.Prints8x10] as LayoutItem;
			// A 400 x 600 area, 4 by 6 inches, is smaller than an 8 x 10 print.
			Assert.False(item.SupportPageSize(new RectangleF(0, 0, 400, 600)));
		}

		[Fact]
		public void PrintableAreaIsCentredOnTheSheetButNotInsideTheHardMargin()
		{
			PrintWizardInformation info = new PrintWizardInformation();
			info.PaperSize = new System.Drawing.Printing.PaperSize("Letter", 850, 1100);
			info.PrintOffset = new PointF(30, 40);
			info.PrintableArea = new RectangleF(0, 0, 800, 1000);
			// Across the sheet, centring gives (850 - 800) / 2 = 25, which is under the 30 offset,
			// so x is 30. Down the sheet, centring gives (1100 - 1000) / 2 = 50, which is past the
			// 40 offset, so y stays 50.
			Assert.Equal(new RectangleF(30, 50, 800, 1000), info.PrintableArea);
		}
	}
}
