/*
 * Builds the fixed table of layout types, from full-page to wallet prints, each with a cell size
 * and crop and rotate flags. ListDictionary keeps insertion order, so anything that enumerates
 * ItemList sees the types in the order they are added here.
 */
using System.Collections.Specialized;
using SizeF = System.Drawing.SizeF;
using RectangleF = System.Drawing.RectangleF;

namespace PrintWizard.Controls
{
    public class LayoutItemList
    {
        private ListDictionary itemList;

        public LayoutItemList()
        {
            // Zero size marks the two full-page layouts, which LayoutItem turns into one cell
            // covering the printable area; the two differ only in the crop flag.
            SizeF size = new SizeF(0.0f, 0.0f);
            itemList = new ListDictionary();

            LayoutItem item1 = new LayoutItem(size, "print.layout.type1", false, true);
            itemList.Add(PrintWizardInformation.LayoutType.FullPageCentered, item1);

            LayoutItem item2 = new LayoutItem(size, "print.layout.type2", true, true);
            itemList.Add(PrintWizardInformation.LayoutType.FullPageCropped, item2);

            LayoutItem item3 = new LayoutItem(50, 100, "print.layout.type3", true, true);
            itemList.Add(PrintWizardInformation.LayoutType.ContactSheet, item3);

            // Sizes are compared with the printable area, which SelectPrinterPage sets from
            // PaperSize in hundredths of an inch, so 800 by 1000 means eight by ten inches.
            LayoutItem item4 = new LayoutItem(800, 1000, "print.layout.type4", true, true);
            itemList.Add(PrintWizardInformation.LayoutType.Prints8x10, item4);

            LayoutItem item5 = new LayoutItem(500.0f, 700.0f, "print.layout.type5", true, true);
            itemList.Add(PrintWizardInformation.LayoutType.Prints5x7, item5);

            LayoutItem item6 = new LayoutItem(400, 600, "print.layout.type6", true, true);
            itemList.Add(PrintWizardInformation.LayoutType.Prints4x6_1, item6);

            LayoutItem item8 = new LayoutItem(350, 500, "print.layout.type8", true, true);
            itemList.Add(PrintWizardInformation.LayoutType.Prints3AndHalfx5, item8);

            LayoutItem item9 = new LayoutItem(250, 350, "print.layout.type9", true, true);
            itemList.Add(PrintWizardInformation.LayoutType.PrintsWallet, item9);
        }
        public ListDictionary ItemList
        {
            get
            {
                return itemList;
            }
        }
    }
}
