using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace AVCHostService
{
	/// <summary>
	/// Summary description for BitmapRegion.
	/// </summary>
	public class BitmapRegion
	{
		public BitmapRegion()
		{
		}


		/// <summary>
		/// Null arguments do nothing. Any control is resized to the bitmap, but only a Form gets a
		/// borderless style, a background and a region.
		/// </summary>
		public static void CreateControlRegion(Control control, Bitmap bitmap)
		{
			if(control == null || bitmap == null)
				return;

			control.Width = bitmap.Width;
			control.Height = bitmap.Height;

			if(control is Form)
			{
				Form form = (Form)control;
				form.Width = control.Width;
				form.Height = control.Height;
				form.FormBorderStyle = FormBorderStyle.None;

				form.BackgroundImage = bitmap;
				GraphicsPath graphicsPath = CalculateControlGraphicsPath(bitmap);
				form.Region = new Region(graphicsPath);
			}
		}


		/// <summary>
		/// Each row is scanned for runs of pixels whose colour differs from the top-left pixel, and
		/// each run becomes a rectangle one pixel high. For example, if pixels 3 to 7 in row 2 are
		/// opaque, the run is Rectangle(3, 2, 5, 1).
		/// </summary>
		private static GraphicsPath CalculateControlGraphicsPath(Bitmap bitmap)
		{
			GraphicsPath graphicsPath = new GraphicsPath();

			// Create GraphicsPath for our bitmap calculation
			Color TransparentColor = bitmap.GetPixel(0 , 0);
			int currentX = 0;

			for(int topY=0; topY < bitmap.Height; topY++)
			{
				currentX = 0;
				for (int topX = 0; topX < bitmap.Width; topX++)
				{
					if (bitmap.GetPixel(topX , topY) != TransparentColor)
					{
						// Set X Start to first pixel in bitmap that is not transparent
						currentX = topX;

						// this inner loop determines where transparent pixel begins
						int bottomX = topX;
						for (bottomX = currentX; bottomX < bitmap.Width; bottomX++)
							if (bitmap.GetPixel( bottomX , topY ) == TransparentColor)
								break;
                
						// now that we know where it begins and ends,
						// add the range to the graphicsPath.  GraphicsPath
						// takes care of the union for us
						graphicsPath.AddRectangle(new Rectangle( currentX , topY , bottomX - currentX, 1));
						// At bottomX the pixel is transparent or the row has ended, so the loop's
						// increment can skip it.
						topX = bottomX;
					}
				}
			}
			return graphicsPath;
		}
	}
}
