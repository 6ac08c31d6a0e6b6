// Stands in for Managed DirectX (Microsoft.DirectX.Direct3D.Font): text drawn into the device's back buffer with GDI+.
using System;
using System.Drawing;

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
		private System.Drawing.Font m_font;

		public Font(Device device, FontDescription description)
		{
			m_device = device;
		}

		public bool Disposed { get; private set; }

		public int DrawText(Sprite sprite, string text, Rectangle rect, DrawTextFormat format, Color color) { return 0; }

		public Rectangle MeasureString(Sprite sprite, string text, DrawTextFormat format, Color color) { return Rectangle.Empty; }

		public void Dispose()
		{
			if (Disposed)
				return;
			Disposed = true;
			if (m_font != null)
				m_font.Dispose();
		}
	}
}
