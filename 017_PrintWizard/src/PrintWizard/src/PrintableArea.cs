using System.Drawing;
using System.Drawing.Printing;

namespace PrintWizard
{
	/// <summary>The printer's hard margins: where on the sheet its printable area begins (hundredths of an inch).</summary>
	public class PrintableArea
	{
		public static PointF GetPrintableOffset(string printer)
		{
			PrinterSettings settings = new PrinterSettings();
			if (printer != null)
				settings.PrinterName = printer;
			if (!settings.IsValid)
				return PointF.Empty;
			PageSettings page = settings.DefaultPageSettings;
			return new PointF(page.HardMarginX, page.HardMarginY);
		}
	}
}
