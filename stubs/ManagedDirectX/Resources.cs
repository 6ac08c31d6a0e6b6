// Stands in for Managed DirectX (Microsoft.DirectX.Direct3D): textures and surfaces kept as System.Drawing bitmaps,
// vertex buffers kept as arrays of the vertex type.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

namespace Microsoft.DirectX.Direct3D
{
	public struct SurfaceDescription
	{
		public int Width { get; set; }
		public int Height { get; set; }
		public Format Format { get; set; }
	}

	public sealed class Surface : IDisposable
	{
		public bool Disposed { get; private set; }

		public void Dispose()
		{
			if (Disposed)
				return;
			Disposed = true;
			Release();
		}

		internal Bitmap Image;
		private readonly bool m_ownsImage;
		private Graphics m_graphics;

		internal Surface(Bitmap image, bool ownsImage) { Image = image; m_ownsImage = ownsImage; }

		public SurfaceDescription Description
		{
			get
			{
				SurfaceDescription desc = new SurfaceDescription();
				desc.Width = Image.Width;
				desc.Height = Image.Height;
				desc.Format = Image.PixelFormat == PixelFormat.Format32bppArgb ? Format.A8R8G8B8 : Format.X8R8G8B8;
				return desc;
			}
		}

		// A copy of the bitmap as a surface of the bitmap's size.
		public static Surface FromBitmap(Device device, Bitmap bitmap, Pool pool)
		{
			return new Surface(Bitmaps.Copy(bitmap, bitmap.Width, bitmap.Height), true);
		}

		public Graphics GetGraphics()
		{
			if (m_graphics != null)
				throw new InvalidCallException("The surface's graphics are already taken.");
			m_graphics = Graphics.FromImage(Image);
			return m_graphics;
		}

		public void ReleaseGraphics()
		{
			if (m_graphics != null)
				m_graphics.Dispose();
			m_graphics = null;
		}

		private void Release()
		{
			ReleaseGraphics();
			if (m_ownsImage)
				Image.Dispose();
		}
	}

	public sealed class Texture : IDisposable
	{
		internal Bitmap Image;

		public bool Disposed { get; private set; }

		public void Dispose()
		{
			if (Disposed)
				return;
			Disposed = true;
			Release();
		}

		// A blank (transparent) texture of the given size.
		public Texture(Device device, int width, int height, int numLevels, Usage usage, Format format, Pool pool)
		{
			if (width <= 0 || height <= 0)
				throw new InvalidCallException("A texture needs a size.");
			Image = new Bitmap(width, height, PixelFormat.Format32bppArgb);
		}

		// A texture of the image (BMP, PNG, JPEG, GIF...) the stream holds, at the image's own size.
		public Texture(Device device, Stream data, Usage usage, Pool pool)
		{
			Image = Bitmaps.Load(data);
		}

		// A texture handed over as a native pointer: in this stand-in a native pointer is a GCHandle
		// of the Bitmap (or Texture) that holds the pixels; the texture takes a copy.
		public Texture(IntPtr unmanagedObject)
		{
			if (unmanagedObject == IntPtr.Zero)
				throw new ArgumentNullException("unmanagedObject");
			object target = GCHandle.FromIntPtr(unmanagedObject).Target;
			Texture texture = target as Texture;
			Bitmap bitmap = texture != null ? texture.Image : target as Bitmap;
			if (bitmap == null)
				throw new ArgumentException("The pointer holds no picture.", "unmanagedObject");
			Image = Bitmaps.Copy(bitmap, bitmap.Width, bitmap.Height);
		}

		internal Texture(Bitmap image) { Image = image; }

		public Surface GetSurfaceLevel(int level)
		{
			if (level != 0)
				throw new InvalidCallException("Textures have one level.");
			return new Surface(Image, false);
		}

		private void Release() { Image.Dispose(); }
	}

	public static class SurfaceLoader
	{
		// Copies (stretching if the rectangles differ) the source rectangle onto the destination rectangle.
		public static void FromSurface(Surface destSurface, Rectangle destRectangle, Surface sourceSurface, Rectangle sourceRectangle, Filter filter, int colorKey)
		{
			using (Graphics g = Graphics.FromImage(destSurface.Image))
			using (ImageAttributes attr = new ImageAttributes())
			{
				g.CompositingMode = CompositingMode.SourceCopy;
				g.InterpolationMode = (filter & Filter.Point) == Filter.Point && filter != Filter.Linear ? InterpolationMode.NearestNeighbor : InterpolationMode.HighQualityBilinear;
				g.PixelOffsetMode = PixelOffsetMode.Half;
				attr.SetWrapMode(WrapMode.TileFlipXY);
				if (colorKey != 0)
				{
					Color key = Color.FromArgb(colorKey);
					attr.SetColorKey(key, key);
				}
				g.DrawImage(sourceSurface.Image, destRectangle, sourceRectangle.X, sourceRectangle.Y, sourceRectangle.Width, sourceRectangle.Height, GraphicsUnit.Pixel, attr);
			}
		}
	}

	public static class TextureLoader
	{
		public static Texture FromFile(Device device, string srcFile)
		{
			using (FileStream fs = File.OpenRead(srcFile))
				return new Texture(Bitmaps.Load(fs));
		}

		public static void Save(string destFile, ImageFileFormat destFormat, Texture srcTexture)
		{
			ImageFormat format = destFormat == ImageFileFormat.Png ? ImageFormat.Png : destFormat == ImageFileFormat.Jpg ? ImageFormat.Jpeg : ImageFormat.Bmp;
			srcTexture.Image.Save(destFile, format);
		}
	}

	public sealed class VertexBuffer : IDisposable
	{
		public bool Disposed { get; private set; }

		public void Dispose()
		{
			if (Disposed)
				return;
			Disposed = true;
			Release();
		}

		internal Array Data;
		internal readonly Type VertexType;
		private readonly Device m_device;
		private readonly Pool m_pool;

		// Raised when the buffer's contents are lost and must be filled again (a default-pool buffer after a device reset).
		public event EventHandler Created;

		public VertexBuffer(Type typeVertexType, int numVerts, Device device, Usage usage, VertexFormats vertexFormat, Pool pool)
		{
			VertexType = typeVertexType;
			Data = Array.CreateInstance(typeVertexType, numVerts);
			m_device = device;
			m_pool = pool;
			if (device != null)
				device.ResetInternal += OnDeviceReset;
		}

		private void OnDeviceReset(object sender, EventArgs e)
		{
			if (m_pool != Pool.Default)
				return;
			Data = Array.CreateInstance(VertexType, Data.Length);
			if (Created != null)
				Created(this, EventArgs.Empty);
		}

		// The buffer's vertices themselves: what the caller writes into the array is in the buffer.
		public Array Lock(int offsetToLock, Type typeVertex, LockFlags flags, params int[] ranks)
		{
			if (typeVertex != VertexType)
				throw new InvalidCallException("The buffer holds " + VertexType.Name + " vertices.");
			return Data;
		}

		public void Unlock() { }

		public void SetData(object data, int lockAtOffset, LockFlags flags)
		{
			Array source = (Array)data;
			Array.Copy(source, 0, Data, lockAtOffset, Math.Min(source.Length, Data.Length - lockAtOffset));
		}

		private void Release()
		{
			if (m_device != null)
				m_device.ResetInternal -= OnDeviceReset;
		}
	}

	internal static class Bitmaps
	{
		// A 32-bit ARGB copy of the image, drawn to the given size.
		internal static Bitmap Copy(Image image, int width, int height)
		{
			Bitmap copy = new Bitmap(width, height, PixelFormat.Format32bppArgb);
			using (Graphics g = Graphics.FromImage(copy))
			{
				g.CompositingMode = CompositingMode.SourceCopy;
				g.DrawImage(image, new Rectangle(0, 0, width, height), 0, 0, image.Width, image.Height, GraphicsUnit.Pixel);
			}
			return copy;
		}

		internal static Bitmap Load(Stream data)
		{
			using (Image image = Image.FromStream(data))
				return Copy(image, image.Width, image.Height);
		}
	}
}
