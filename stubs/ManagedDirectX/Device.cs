// Stands in for Managed DirectX (Microsoft.DirectX.Direct3D.Device): a device that owns a System.Drawing back buffer the
// size of its window, draws the screen-space (transformed) primitives it is given into it with their texture, colour and
// alpha, and paints it on the window at Present.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Microsoft.DirectX.Direct3D
{
	public class PresentParameters
	{
		public bool Windowed { get; set; }
		public SwapEffect SwapEffect { get; set; }
		public int BackBufferWidth { get; set; }
		public int BackBufferHeight { get; set; }
		public Format BackBufferFormat { get; set; }
		public int BackBufferCount { get; set; }
		public MultiSampleType MultiSample { get; set; }
		public PresentInterval PresentationInterval { get; set; }
		public int FullScreenRefreshRateInHz { get; set; }
		public Control DeviceWindow { get; set; }
		public IntPtr DeviceWindowHandle { get; set; }

		public PresentParameters Clone() { return (PresentParameters)MemberwiseClone(); }
	}

	public struct Viewport
	{
		public int X { get; set; }
		public int Y { get; set; }
		public int Width { get; set; }
		public int Height { get; set; }
		public float MinZ { get; set; }
		public float MaxZ { get; set; }
	}

	public class RenderStates
	{
		public bool AlphaBlendEnable { get; set; }
		public Blend SourceBlend { get; set; } = Blend.One;
		public Blend DestinationBlend { get; set; } = Blend.Zero;
		public int TextureFactor { get; set; } = -1;
	}

	public class Sampler
	{
		public TextureFilter MagFilter { get; set; } = TextureFilter.Point;
		public TextureFilter MinFilter { get; set; } = TextureFilter.Point;
		public TextureFilter MipFilter { get; set; } = TextureFilter.None;
	}

	public class SamplerStateManagerCollection
	{
		private readonly Sampler[] m_samplers = { new Sampler(), new Sampler(), new Sampler(), new Sampler() };
		public Sampler this[int index] { get { return m_samplers[index]; } }
	}

	public class TextureState
	{
		public TextureOperation ColorOperation { get; set; }
		public TextureArgument ColorArgument1 { get; set; } = TextureArgument.Texture;
		public TextureArgument ColorArgument2 { get; set; } = TextureArgument.Current;
		public TextureOperation AlphaOperation { get; set; }
		public TextureArgument AlphaArgument1 { get; set; } = TextureArgument.Texture;
		public TextureArgument AlphaArgument2 { get; set; } = TextureArgument.Current;
	}

	public class TextureStateManagerCollection
	{
		// Direct3D's defaults: stage 0 modulates texture and diffuse colour and takes the texture's alpha; the others are off.
		private readonly TextureState[] m_stages =
		{
			new TextureState { ColorOperation = TextureOperation.Modulate, AlphaOperation = TextureOperation.SelectArg1 },
			new TextureState { ColorOperation = TextureOperation.Disable, AlphaOperation = TextureOperation.Disable },
		};
		public TextureState this[int index] { get { return m_stages[index]; } }
	}

	public class Device : IDisposable
	{
		private Control m_window;
		private IntPtr m_windowHandle;
		private PresentParameters m_present;
		private Bitmap m_backBuffer;
		private Graphics m_graphics;
		private Viewport m_viewport;
		private readonly Texture[] m_textures = new Texture[8];
		private VertexBuffer m_stream;
		private GCHandle m_handle;
		internal readonly object Sync = new object();

		public RenderStates RenderState { get; } = new RenderStates();
		public SamplerStateManagerCollection SamplerState { get; } = new SamplerStateManagerCollection();
		public TextureStateManagerCollection TextureState { get; } = new TextureStateManagerCollection();
		public VertexFormats VertexFormat { get; set; }
		public bool Disposed { get; private set; }

		public event EventHandler DeviceLost;
		public event EventHandler DeviceReset;
		public event CancelEventHandler DeviceResizing;
		public event EventHandler Disposing;
		internal event EventHandler ResetInternal;

		public Device(int adapter, DeviceType deviceType, Control renderWindow, CreateFlags behaviorFlags, params PresentParameters[] presentationParameters)
		{
			m_window = renderWindow;
			m_window.Resize += OnWindowResize;
			Create(presentationParameters);
		}

		public Device(int adapter, DeviceType deviceType, IntPtr renderWindowHandle, CreateFlags behaviorFlags, params PresentParameters[] presentationParameters)
		{
			m_windowHandle = renderWindowHandle;
			Create(presentationParameters);
		}

		public PresentParameters PresentationParameters { get { return m_present.Clone(); } }

		public Viewport Viewport
		{
			get { return m_viewport; }
			set { m_viewport = value; }
		}

		private void Create(PresentParameters[] presentationParameters)
		{
			if (presentationParameters == null || presentationParameters.Length == 0)
				throw new InvalidCallException("No presentation parameters.");
			m_present = presentationParameters[0].Clone();
			Size size = WindowSize();
			if (m_present.BackBufferWidth <= 0) m_present.BackBufferWidth = Math.Max(1, size.Width);
			if (m_present.BackBufferHeight <= 0) m_present.BackBufferHeight = Math.Max(1, size.Height);
			if (m_present.BackBufferFormat == Format.Unknown) m_present.BackBufferFormat = Format.X8R8G8B8;
			if (m_graphics != null) m_graphics.Dispose();
			if (m_backBuffer != null) m_backBuffer.Dispose();
			m_backBuffer = new Bitmap(m_present.BackBufferWidth, m_present.BackBufferHeight, PixelFormat.Format32bppArgb);
			m_graphics = Graphics.FromImage(m_backBuffer);
			m_graphics.Clear(Color.Black);
			m_viewport = new Viewport { Width = m_backBuffer.Width, Height = m_backBuffer.Height, MaxZ = 1.0f };
		}

		private Control Window
		{
			get
			{
				if (m_present != null && m_present.DeviceWindow != null) return m_present.DeviceWindow;
				if (m_window != null) return m_window;
				return m_windowHandle != IntPtr.Zero ? Control.FromHandle(m_windowHandle) : null;
			}
		}

		private Size WindowSize()
		{
			Control window = Window;
			return window != null ? window.ClientSize : Size.Empty;
		}

		// A windowed device whose back buffer follows the window resets itself when the window changes size, as Direct3D's does.
		private void OnWindowResize(object sender, EventArgs e)
		{
			if (Disposed || m_window.ClientSize.Width <= 0 || m_window.ClientSize.Height <= 0 || !m_present.Windowed)
				return;
			CancelEventArgs args = new CancelEventArgs();
			if (DeviceResizing != null)
				DeviceResizing(this, args);
			if (args.Cancel)
				return;
			PresentParameters pp = m_present.Clone();
			pp.BackBufferWidth = 0;
			pp.BackBufferHeight = 0;
			Reset(pp);
		}

		public void Reset(params PresentParameters[] presentationParameters)
		{
			if (DeviceLost != null)
				DeviceLost(this, EventArgs.Empty);
			lock (Sync)
				Create(presentationParameters);
			if (ResetInternal != null)
				ResetInternal(this, EventArgs.Empty);
			if (DeviceReset != null)
				DeviceReset(this, EventArgs.Empty);
		}

		// A GDI+ back buffer is never lost.
		public void TestCooperativeLevel() { CheckDisposed(); }

		public bool CheckCooperativeLevel(out int result)
		{
			result = 0;
			return !Disposed;
		}

		public void BeginScene() { CheckDisposed(); }
		public void EndScene() { }

		public void Clear(ClearFlags flags, Color color, float zdepth, int stencil)
		{
			CheckDisposed();
			if ((flags & ClearFlags.Target) == 0)
				return;
			lock (Sync)
			{
				m_graphics.ResetClip();
				m_graphics.CompositingMode = CompositingMode.SourceCopy;
				using (SolidBrush brush = new SolidBrush(Color.FromArgb(255, color)))
					m_graphics.FillRectangle(brush, m_viewport.X, m_viewport.Y, m_viewport.Width, m_viewport.Height);
			}
		}

		public void Clear(ClearFlags flags, int color, float zdepth, int stencil)
		{
			Clear(flags, Color.FromArgb(color), zdepth, stencil);
		}

		public void Present() { Present(Window); }

		// Paints the back buffer on the window's client area.
		public void Present(Control overrideWindow)
		{
			CheckDisposed();
			Control window = overrideWindow ?? Window;
			if (window == null || !window.IsHandleCreated || window.IsDisposed)
				return;
			lock (Sync)
			{
				using (Graphics g = window.CreateGraphics())
				{
					g.CompositingMode = CompositingMode.SourceCopy;
					g.InterpolationMode = InterpolationMode.Bilinear;
					Size size = window.ClientSize;
					if (size == m_backBuffer.Size)
						g.DrawImageUnscaled(m_backBuffer, 0, 0);
					else
						g.DrawImage(m_backBuffer, new Rectangle(Point.Empty, size));
				}
			}
		}

		public Surface CreateRenderTarget(int width, int height, Format format, MultiSampleType multiSample, int multiSampleQuality, bool lockable)
		{
			return new Surface(new Bitmap(width, height, PixelFormat.Format32bppArgb), true);
		}

		// The device's native pointer: in this stand-in a GCHandle of the device (see Texture(IntPtr)).
		public IntPtr GetObjectByValue(int uniqueKey)
		{
			CheckDisposed();
			if (!m_handle.IsAllocated)
				m_handle = GCHandle.Alloc(this);
			return GCHandle.ToIntPtr(m_handle);
		}

		public void SetTexture(int stage, Texture texture) { m_textures[stage] = texture; }

		public void SetTextureStageState(int stage, TextureStageStates state, int value)
		{
			TextureState ts = TextureState[stage];
			switch (state)
			{
				case TextureStageStates.ColorOperation: ts.ColorOperation = (TextureOperation)value; break;
				case TextureStageStates.ColorArg1: ts.ColorArgument1 = (TextureArgument)value; break;
				case TextureStageStates.ColorArg2: ts.ColorArgument2 = (TextureArgument)value; break;
				case TextureStageStates.AlphaOperation: ts.AlphaOperation = (TextureOperation)value; break;
				case TextureStageStates.AlphaArg1: ts.AlphaArgument1 = (TextureArgument)value; break;
				case TextureStageStates.AlphaArg2: ts.AlphaArgument2 = (TextureArgument)value; break;
			}
		}

		public void SetStreamSource(int streamNumber, VertexBuffer streamData, int offsetInBytes) { m_stream = streamData; }

		public void DrawPrimitives(PrimitiveType primitiveType, int startVertex, int primitiveCount)
		{
			CheckDisposed();
			if (m_stream == null || m_stream.Disposed)
				throw new InvalidCallException("No vertex buffer is set.");
			Draw(primitiveType, m_stream.Data, startVertex, primitiveCount);
		}

		public void DrawUserPrimitives(PrimitiveType primitiveType, int primitiveCount, object vertexStreamZeroData)
		{
			CheckDisposed();
			Draw(primitiveType, (Array)vertexStreamZeroData, 0, primitiveCount);
		}

		internal void Draw(PrimitiveType type, Array data, int start, int count)
		{
			Rasterizer.Draw(this, type, data, start, count);
		}

		// Runs a drawing on the back buffer, clipped to the viewport.
		internal void Paint(Action<Graphics> paint)
		{
			lock (Sync)
			{
				GraphicsState saved = m_graphics.Save();
				m_graphics.SetClip(new Rectangle(m_viewport.X, m_viewport.Y, m_viewport.Width, m_viewport.Height));
				try { paint(m_graphics); }
				finally { m_graphics.Restore(saved); }
			}
		}

		internal Texture Texture0 { get { return m_textures[0]; } }

		private void CheckDisposed()
		{
			if (Disposed)
				throw new ObjectDisposedException("Device");
		}

		public void Dispose()
		{
			if (Disposed)
				return;
			if (Disposing != null)
				Disposing(this, EventArgs.Empty);
			Disposed = true;
			if (m_window != null)
				m_window.Resize -= OnWindowResize;
			if (m_handle.IsAllocated)
				m_handle.Free();
			lock (Sync)
			{
				m_graphics.Dispose();
				m_backBuffer.Dispose();
			}
		}
	}
}
