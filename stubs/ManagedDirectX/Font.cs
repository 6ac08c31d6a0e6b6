// Stands in for Managed DirectX (Microsoft.DirectX.Direct3D.Font, Direct3DX's font): text drawn into the device's back
// buffer and measured with GDI+.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;

namespace Microsoft.DirectX.Direct3D
{
	public struct FontDescription
	{
		public int Height { get; set; }
		public FontWeight Weight { get; set; }
		public bool IsItalic { get; set; }
		public FontQuality Quality { get; set; }
		public string FaceName { get; set; }
	}

	// Direct3DX's sprite batch; the program passes none (null) to the font calls.
	public sealed class Sprite
	{
		private Sprite() { }
	}

	public sealed class Font : IDisposable
	{
		private readonly Device m_device;
		private readonly System.Drawing.Font m_font;
		private readonly TextRenderingHint m_hint;
		private readonly Bitmap m_scratch = new Bitmap(1, 1, PixelFormat.Format32bppArgb);

		public Font(Device device, FontDescription description)
		{
			m_device = device;
			FontStyle style = FontStyle.Regular;
			// GDI+ has only regular and bold, so every weight from SemiBold up draws bold and
			// every lighter one regular, unlike Direct3DX, which hands the weight to GDI.
			if ((int)description.Weight >= (int)FontWeight.SemiBold) style |= FontStyle.Bold;
			if (description.IsItalic) style |= FontStyle.Italic;
			FontFamily family;
			try { family = new FontFamily(string.IsNullOrEmpty(description.FaceName) ? "Arial" : description.FaceName); }
			catch (ArgumentException) { family = FontFamily.GenericSansSerif; }
			// As in GDI: a negative height is the characters' height, a positive one the cell's (characters and leading).
			float size = Math.Abs(description.Height);
			if (description.Height > 0)
				size = size * family.GetEmHeight(style) / (family.GetCellAscent(style) + family.GetCellDescent(style));
			// A height of 0 gives a 1-pixel font here, whereas GDI, which Direct3DX passes the
			// height to, picks a default size for 0.
			m_font = new System.Drawing.Font(family, Math.Max(1f, size), style, GraphicsUnit.Pixel);
			m_hint = description.Quality == FontQuality.NonAntiAliased || description.Quality == FontQuality.Draft
				? TextRenderingHint.SingleBitPerPixelGridFit : TextRenderingHint.AntiAliasGridFit;
		}

		public bool Disposed { get; private set; }

		// Draws the text in the rectangle; returns the height of the text.
		public int DrawText(Sprite sprite, string text, Rectangle rect, DrawTextFormat format, Color color)
		{
			if (Disposed)
				throw new ObjectDisposedException("Font");
			if (string.IsNullOrEmpty(text))
				return 0;
			int height = MeasureString(sprite, text, format, color).Height;
			if ((format & DrawTextFormat.CalculateRect) != 0)
				return height;
			m_device.Paint(g =>
			{
				g.TextRenderingHint = m_hint;
				g.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceOver;
				using (StringFormat sf = Format(format))
				using (SolidBrush brush = new SolidBrush(color))
					g.DrawString(Text(text, format), m_font, brush, rect, sf);
			});
			return height;
		}

		// The size of the text laid out without a width limit, at (0, 0).
		public Rectangle MeasureString(Sprite sprite, string text, DrawTextFormat format, Color color)
		{
			if (Disposed)
				throw new ObjectDisposedException("Font");
			if (string.IsNullOrEmpty(text))
				return Rectangle.Empty;
			lock (m_scratch)
			using (Graphics g = Graphics.FromImage(m_scratch))
			using (StringFormat sf = Format(format))
			{
				g.TextRenderingHint = m_hint;
				SizeF size = g.MeasureString(Text(text, format), m_font, PointF.Empty, sf);
				return new Rectangle(0, 0, (int)Math.Ceiling(size.Width), (int)Math.Ceiling(size.Height));
			}
		}

		private static string Text(string text, DrawTextFormat format)
		{
			return (format & DrawTextFormat.SingleLine) != 0 ? text.Replace("\r\n", " ").Replace('\n', ' ').Replace('\r', ' ') : text;
		}

		private static StringFormat Format(DrawTextFormat format)
		{
			StringFormat sf = (StringFormat)StringFormat.GenericTypographic.Clone();
			sf.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
			if ((format & DrawTextFormat.WordBreak) == 0 || (format & DrawTextFormat.SingleLine) != 0)
				sf.FormatFlags |= StringFormatFlags.NoWrap;
			if ((format & DrawTextFormat.NoClip) != 0)
				sf.FormatFlags |= StringFormatFlags.NoClip;
			sf.Alignment = (format & DrawTextFormat.Center) != 0 ? StringAlignment.Center
				: (format & DrawTextFormat.Right) != 0 ? StringAlignment.Far : StringAlignment.Near;
			sf.LineAlignment = (format & DrawTextFormat.VerticalCenter) != 0 ? StringAlignment.Center
				: (format & DrawTextFormat.Bottom) != 0 ? StringAlignment.Far : StringAlignment.Near;
			sf.Trimming = (format & DrawTextFormat.EndEllipsis) != 0 ? StringTrimming.EllipsisCharacter : StringTrimming.None;
			return sf;
		}

		public void Dispose()
		{
			if (Disposed)
				return;
			Disposed = true;
			m_font.Dispose();
			m_scratch.Dispose();
		}
	}
}
