using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using CommonUIManaged.Utility;

namespace CommonUIManaged.UIObjects
{
	/// <summary>
	/// Context menu whose items are owner-drawn with two skin bitmaps and shown through the Win32
	/// TrackPopupMenu call.
	/// </summary>
	public class PopupMenu
	{
		System.Drawing.Bitmap				normalBMP  = null;
		System.Drawing.Bitmap				selectBMP  = null;
		ContextMenu			topMenu    = new ContextMenu();
		Font				txtFont    = new Font(new FontFamily("Arial"),12,FontStyle.Bold,GraphicsUnit.Pixel);      // the font for item's text

		[DllImport("User32.dll")]
		public static extern int TrackPopupMenu(IntPtr hMenu, uint uFlags, int x, int y,
			Int32 nReserved,IntPtr hWnd, out Rectangle prcRect);

		public PopupMenu()
		{
			// Both item bitmaps are read from the skin archive before it is closed. A missing
			// entry stops construction.
			string zipName = SettingArgu.BuildSetting_InstallDir + "\\skin\\DMX.skn";
			ZipFile zip = new ZipFile(zipName);

			ZipEntry entry = zip.GetEntry("Images/menu/MenuBtnUp.png");
			System.IO.Stream stream = zip.GetDecompressedFile(entry); 
			normalBMP = (System.Drawing.Bitmap) Image.FromStream(stream);

			entry = zip.GetEntry("Images/menu/MenuBtnFocus.png");
			stream = zip.GetDecompressedFile(entry); 
			selectBMP = (System.Drawing.Bitmap) Image.FromStream(stream);

			entry = null;
			zip.Close();
		}

		// when the menu need to paint ,call this function
		private void menuItem_DrawItem(object sender,DrawItemEventArgs e)
		{
			MenuItem item = (MenuItem) sender;
			// is the item a separator
			if (item.Text == "-")
			{
				// The separator is drawn as a red bar inset 20 px on each side and 1 px top and
				// bottom. For example, a 200 x 4 item gives a 160 x 2 bar.
				e.Graphics.FillRectangle(Brushes.Red,e.Bounds.X+20,e.Bounds.Y+1,e.Bounds.Width-40,e.Bounds.Height-2);
				return;
			}
		
			if ((e.State&DrawItemState.Selected)==DrawItemState.Selected)
			{
				e.Graphics.DrawImage(selectBMP,e.Bounds);
			}
			else
			{
				e.Graphics.DrawImage(normalBMP,e.Bounds);
			}
			String str = ((MenuItem)sender).Text;
			e.Graphics.DrawString(str,txtFont,Brushes.White,e.Bounds.X + 8,e.Bounds.Y + 2);
				
		}
		
		// as the name implies,this event is triggered when the menu need to calculate the size of the item
		private void menuItem_MeasureItem(object sender,MeasureItemEventArgs e)
		{
			MenuItem item = (MenuItem) sender;
			// if it is a separator
			if (item.Text=="-")
			{
				e.ItemHeight = 4;
				return;
			}

			SizeF ssz;			// holder of text size
			ssz = new SizeF();

			// calculate the text extent only
			ssz = e.Graphics.MeasureString(item.Text,txtFont);
			
			// set the item's width and height
			e.ItemWidth = (int)ssz.Width + 15;
			// Height follows the normal bitmap, so the stretched art is never scaled vertically.
			// Text starts at X+8, so 7 px remain on the right. A 60 px text gives a 75 px item.
			e.ItemHeight = normalBMP.Height;
		}
		
		public MenuItem AddMenuItem(string strMenu, EventHandler clickHandler)
		{
			MenuItem menuItem = new MenuItem(strMenu);
			menuItem.Click += clickHandler;
			// Without OwnerDraw, DrawItem and MeasureItem are never raised and the skin is not
			// used.
			menuItem.OwnerDraw = true;
			menuItem.DrawItem+=new DrawItemEventHandler(menuItem_DrawItem);
			menuItem.MeasureItem+=new MeasureItemEventHandler(menuItem_MeasureItem);
			topMenu.MenuItems.Add(menuItem);
			return menuItem;
		}
		
		public void PopupTheMenu(Point pos)
		{
			Rectangle rectvol;
			// TrackPopupMenu expects screen coordinates, so the client point is converted first.
			Point p = D3DApp.theApp.PointToScreen(pos);
			TrackPopupMenu(topMenu.Handle, 0, p.X, p.Y, 0, D3DApp.theApp.Handle, out rectvol);
		}
		
	}
}
