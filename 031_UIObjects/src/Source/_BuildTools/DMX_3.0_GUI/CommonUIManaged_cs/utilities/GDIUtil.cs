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
			System.Drawing.Bitmap result = new System.Drawing.Bitmap(source.Width, source.Height, PixelFormat.Format32bppArgb);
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
	}
}
