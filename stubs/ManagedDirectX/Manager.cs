// Stands in for Managed DirectX (Microsoft.DirectX.Direct3D.Manager): one adapter, the screen this program runs on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Microsoft.DirectX.Direct3D
{
	public struct DisplayMode
	{
		public int Width { get; set; }
		public int Height { get; set; }
		public int RefreshRate { get; set; }
		public Format Format { get; set; }
	}

	public class AdapterDetails
	{
		public string Description { get; internal set; }
		public string DriverName { get; internal set; }
	}

	public class DisplayModeCollection : IEnumerable
	{
		private readonly List<DisplayMode> m_modes;
		internal DisplayModeCollection(List<DisplayMode> modes) { m_modes = modes; }
		public int Count { get { return m_modes.Count; } }
		public IEnumerator GetEnumerator() { return m_modes.GetEnumerator(); }
	}

	public class DisplayModeEnumerator
	{
		private readonly AdapterInformation m_adapter;
		internal DisplayModeEnumerator(AdapterInformation adapter) { m_adapter = adapter; }

		// The modes of the given format: the screen offers its current mode only.
		public DisplayModeCollection this[Format format]
		{
			get
			{
				List<DisplayMode> modes = new List<DisplayMode>();
				if (m_adapter.CurrentDisplayMode.Format == format)
					modes.Add(m_adapter.CurrentDisplayMode);
				return new DisplayModeCollection(modes);
			}
		}
	}

	public class AdapterInformation
	{
		private readonly Screen m_screen;
		internal AdapterInformation(int adapter, Screen screen) { Adapter = adapter; m_screen = screen; }

		public int Adapter { get; private set; }

		public DisplayMode CurrentDisplayMode
		{
			get
			{
				DisplayMode mode = new DisplayMode();
				mode.Width = m_screen.Bounds.Width;
				mode.Height = m_screen.Bounds.Height;
				mode.RefreshRate = 60; // X reports no rate through System.Windows.Forms; 60 Hz is what a desktop screen runs at
				mode.Format = m_screen.BitsPerPixel == 16 ? Format.R5G6B5 : Format.X8R8G8B8;
				return mode;
			}
		}

		public AdapterDetails Information
		{
			get
			{
				AdapterDetails details = new AdapterDetails();
				details.Description = "System.Drawing display " + m_screen.DeviceName;
				details.DriverName = "System.Drawing";
				return details;
			}
		}

		public DisplayModeEnumerator SupportedDisplayModes { get { return new DisplayModeEnumerator(this); } }
	}

	public class AdapterListCollection : IEnumerable
	{
		private readonly List<AdapterInformation> m_adapters = new List<AdapterInformation>();

		internal AdapterListCollection()
		{
			// One adapter: the primary screen (the window is drawn through GDI+ wherever it is).
			m_adapters.Add(new AdapterInformation(0, Screen.PrimaryScreen));
		}

		public int Count { get { return m_adapters.Count; } }
		public AdapterInformation Default { get { return m_adapters[0]; } }
		public AdapterInformation this[int index] { get { return m_adapters[index]; } }
		public IEnumerator GetEnumerator() { return m_adapters.GetEnumerator(); }
	}

	public static class Manager
	{
		public static AdapterListCollection Adapters { get { return new AdapterListCollection(); } }

		// The monitor handle of an adapter: adapters are numbered from 0, monitor handles from 1 (0 means none).
		public static IntPtr GetAdapterMonitor(int adapter)
		{
			if (adapter < 0 || adapter >= Adapters.Count)
				throw new InvalidCallException("No adapter " + adapter + ".");
			return new IntPtr(adapter + 1);
		}
	}
}
