using System.Drawing;
using System.Drawing.Imaging;

namespace CommonUIManaged.Utility
{
	/// <summary>Picture helpers for the thumbnail lists.</summary>
	public class GDIUtil
	{
		/// <summary>A lighter copy of the picture, shown for the focused thumbnail.</summary>
		public static System.Drawing.Bitmap GetHighlightedImage(System.Drawing.Bitmap source)
		{
			// Uses 32-bit ARGB so the source's alpha survives the redraw.
			System.Drawing.Bitmap result = new System.Drawing.Bitmap(source.Width, source.Height, PixelFormat.Format32bppArgb);
			// The last row adds 0.25 to red, green and blue on a 0 to 1 scale, about 64 of 255. A
			// channel of 100 becomes about 164, values clamp at 255, and alpha is unchanged.
			ColorMatrix lighter = new ColorMatrix(new float[][] {
				new float[] { 1, 0, 0, 0, 0 },
				new float[] { 0, 1, 0, 0, 0 },
				new float[] { 0, 0, 1, 0, 0 },
				new float[] { 0, 0, 0, 1, 0 },
				new float[] { 0.25f, 0.25f, 0.25f, 0, 1 } });
			using (ImageAttributes attributes = new ImageAttributes())
			using (Graphics g = Graphics.FromImage(result))
			{
				attributes.SetColorMatrix(lighter);
				g.DrawImage(source, new Rectangle(0, 0, source.Width, source.Height), 0, 0, source.Width, source.Height, GraphicsUnit.Pixel, attributes);
			}
			return result;
		}

		/// <summary>The rendering face of an HTML element (mshtml IHTMLElementRender): draws the element into a device context.</summary>
		[System.Runtime.InteropServices.ComImport, System.Runtime.InteropServices.Guid("3050F669-98B5-11CF-BB82-00AA00BDCE0B"),
		 System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
		public interface IHTMLElementRender
		{
			void DrawToDC(System.IntPtr hdc);
		}

		/// <summary>A thumbnail (width x height, an HBITMAP) of what a window of srcWidth x srcHeight shows in the graphics.</summary>
		public static System.IntPtr GenerateThumbnail(Graphics graph, int srcWidth, int srcHeight, int width, int height)
		{
			using (System.Drawing.Bitmap page = new System.Drawing.Bitmap(srcWidth, srcHeight, graph))
			{
				using (Graphics g = Graphics.FromImage(page))
				{
					// While GetHdc holds a DC, that Graphics cannot draw. Each DC is released in a
					// finally block, the destination before the source.
					System.IntPtr srcDc = graph.GetHdc();
					try
					{
						System.IntPtr dstDc = g.GetHdc();
						// 0x00CC0020 is SRCCOPY, a plain copy of the source pixels.
						try { BitBlt(dstDc, 0, 0, srcWidth, srcHeight, srcDc, 0, 0, 0x00CC0020); }
						finally { g.ReleaseHdc(dstDc); }
					}
					finally { graph.ReleaseHdc(srcDc); }
				}
				// Scales only after the Graphics on page is disposed, so the copied pixels are in
				// the bitmap.
				return Scale(page, width, height);
			}
		}

		[System.Runtime.InteropServices.DllImport("gdi32.dll")]
		private static extern bool BitBlt(System.IntPtr hdcDest, int xDest, int yDest, int w, int h, System.IntPtr hdcSrc, int xSrc, int ySrc, int rop);

		/// <summary>A thumbnail (width x height, an HBITMAP) of an HTML element drawn at srcWidth x srcHeight.</summary>
		public static System.IntPtr GenerateThumbnail(IHTMLElementRender render, int srcWidth, int srcHeight, int width, int height)
		{
			using (System.Drawing.Bitmap page = new System.Drawing.Bitmap(srcWidth, srcHeight))
			{
				using (Graphics g = Graphics.FromImage(page))
				{
					System.IntPtr hdc = g.GetHdc();
					try { render.DrawToDC(hdc); }
					finally { g.ReleaseHdc(hdc); }
				}
				return Scale(page, width, height);
			}
		}

		private static System.IntPtr Scale(System.Drawing.Bitmap page, int width, int height)
		{
			// GetHbitmap makes a separate GDI bitmap that outlives thumb. The caller owns it and
			// frees it with DeleteObject.
			using (System.Drawing.Bitmap thumb = new System.Drawing.Bitmap(page, width, height))
				return thumb.GetHbitmap();
		}
	}
}
