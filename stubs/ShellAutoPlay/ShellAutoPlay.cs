// Stand-in for the Windows shell's AutoPlay and the running object table where a program registers its
// IQueryCancelAutoPlay handler. Drives are the folders the burn and player stand-ins use (SIMPLEBURNENGINE_DEVICES, else
// <program folder>\Devices; a drive folder has device.txt, media.txt while a disc is in, the disc's files in disc\).
// When a disc appears in a drive the shell asks the registered handlers, last registered first, whether to run its
// AutoPlay: a handler returning S_FALSE (1) takes the disc. Content type as the shell reports it: VIDEO_TS -> DVD movie,
// Track* files -> audio CD, autorun.inf, pictures/music/video files, a blank disc. The shell hands the drive's root by its
// letter (Devices\F is "F:\"). Also the system's WM_DEVICECHANGE broadcast to the process's top-level windows while the
// drives are watched: DBT_DEVICEARRIVAL / DBT_DEVICEREMOVECOMPLETE with the drive's DEV_BROADCAST_VOLUME (DBTF_MEDIA)
// when a disc comes into or leaves a drive (posted: each letter's structure lives as long as the process).
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using Form = System.Windows.Forms.Form;
using Application = System.Windows.Forms.Application;

namespace ShellAutoPlay
{
	public interface IQueryCancelAutoPlay
	{
		int AllowAutoPlay(string pszPath, uint dwContentType, string pszLabel, uint dwSerialNumber);
	}

	public static class RunningObjectTable
	{
		public const uint ARCONTENT_AUTORUNINF = 2, ARCONTENT_AUDIOCD = 4, ARCONTENT_DVDMOVIE = 8, ARCONTENT_BLANKCD = 16,
			ARCONTENT_BLANKDVD = 32, ARCONTENT_UNKNOWNCONTENT = 64, ARCONTENT_AUTOPLAYPIX = 128, ARCONTENT_AUTOPLAYMUSIC = 256,
			ARCONTENT_AUTOPLAYVIDEO = 512;

		private static readonly List<IQueryCancelAutoPlay> s_handlers = new List<IQueryCancelAutoPlay>();
		private static readonly HashSet<string> s_discs = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
		private static Timer s_timer;

		public static string DeviceFolder
		{
			get
			{
				string folder = Environment.GetEnvironmentVariable("SIMPLEBURNENGINE_DEVICES");
				return string.IsNullOrEmpty(folder) ? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Devices") : folder;
			}
		}

		// Registers the handler; the shell starts watching the drives (the discs already in them don't count as arriving).
		public static void Register(IQueryCancelAutoPlay handler)
		{
			lock (s_handlers)
			{
				s_handlers.Add(handler);
				Look(false);	// also when another handler keeps the watch going: what is in the drives now is no arrival
				if (s_timer == null)
					s_timer = new Timer(o => Look(true), null, 1000, 1000);
			}
		}

		public static void Revoke(IQueryCancelAutoPlay handler)
		{
			lock (s_handlers)
			{
				s_handlers.Remove(handler);
				if (s_handlers.Count == 0 && s_timer != null) { s_timer.Dispose(); s_timer = null; }
			}
		}

		// Looks at the drives now: each disc that arrived since the last look goes to the handlers.
		public static void Look(bool announce)
		{
			List<string> arrived = new List<string>();
			lock (s_discs)
			{
				HashSet<string> now = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
				if (Directory.Exists(DeviceFolder))
					foreach (string drive in Directory.GetDirectories(DeviceFolder))
						if (File.Exists(Path.Combine(drive, "device.txt")) && File.Exists(Path.Combine(drive, "media.txt")))
							now.Add(drive);
				foreach (string drive in now)
					if (!s_discs.Contains(drive))
						arrived.Add(drive);
				if (announce)
					foreach (string drive in s_discs)
						if (!now.Contains(drive))
							Broadcast(drive, DBT_DEVICEREMOVECOMPLETE);
				s_discs.Clear();
				s_discs.UnionWith(now);
			}
			if (announce)
				foreach (string drive in arrived)
				{
					Broadcast(drive, DBT_DEVICEARRIVAL);
					Arrive(drive);
				}
		}

		private const int WM_DEVICECHANGE = 0x0219, DBT_DEVICEARRIVAL = 0x8000, DBT_DEVICEREMOVECOMPLETE = 0x8004;
		private static readonly IntPtr[] s_volumes = new IntPtr[26];

		[DllImport("user32.dll")]
		private static extern bool PostMessageW(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

		private static void Broadcast(string drive, int eventType)
		{
			int unit = char.ToUpperInvariant(Path.GetFileName(drive)[0]) - 'A';
			if (unit < 0 || unit >= 26)
				return;
			if (s_volumes[unit] == IntPtr.Zero)
			{
				// DEV_BROADCAST_VOLUME: size, DBT_DEVTYP_VOLUME (2), reserved, unit mask, DBTF_MEDIA (1)
				IntPtr volume = Marshal.AllocHGlobal(20);
				Marshal.WriteInt32(volume, 0, 20);
				Marshal.WriteInt32(volume, 4, 2);
				Marshal.WriteInt32(volume, 8, 0);
				Marshal.WriteInt32(volume, 12, 1 << unit);
				Marshal.WriteInt32(volume, 16, 1);
				s_volumes[unit] = volume;
			}
			foreach (Form window in new List<Form>(Application.OpenForms.Cast<Form>()))
				if (window.IsHandleCreated && window.TopLevel)
					PostMessageW(window.Handle, WM_DEVICECHANGE, (IntPtr)eventType, s_volumes[unit]);
		}

		private static void Arrive(string drive)
		{
			Dictionary<string, string> media = Read(Path.Combine(drive, "media.txt"));
			string disc = Path.Combine(drive, "disc");
			string label, serial;
			media.TryGetValue("label", out label);
			media.TryGetValue("serial", out serial);
			uint number;
			uint.TryParse(serial, out number);
			uint type = ContentType(disc, media);
			IQueryCancelAutoPlay[] handlers;
			lock (s_handlers)
				handlers = s_handlers.ToArray();
			for (int i = handlers.Length - 1; i >= 0; i--)
				if (handlers[i].AllowAutoPlay(Path.GetFileName(drive) + ":\\", type, label ?? Path.GetFileName(drive), number) == 1)
					return;
		}

		public static uint ContentType(string disc, Dictionary<string, string> media)
		{
			string blank, kind;
			if (media.TryGetValue("blank", out blank) && blank == "1")
				return media.TryGetValue("type", out kind) && kind.StartsWith("DVD", StringComparison.OrdinalIgnoreCase) ? ARCONTENT_BLANKDVD : ARCONTENT_BLANKCD;
			if (!Directory.Exists(disc))
				return ARCONTENT_UNKNOWNCONTENT;
			if (Directory.Exists(Path.Combine(disc, "VIDEO_TS")))
				return ARCONTENT_DVDMOVIE;
			if (Directory.GetFiles(disc, "Track*").Length > 0)
				return ARCONTENT_AUDIOCD;
			if (File.Exists(Path.Combine(disc, "autorun.inf")))
				return ARCONTENT_AUTORUNINF;
			uint found = 0;
			foreach (string file in Directory.GetFiles(disc, "*", SearchOption.AllDirectories))
				switch (Path.GetExtension(file).ToLowerInvariant())
				{
					case ".jpg": case ".jpeg": case ".png": case ".bmp": case ".gif": case ".tif": case ".tiff": found |= ARCONTENT_AUTOPLAYPIX; break;
					case ".mp3": case ".wma": case ".wav": found |= ARCONTENT_AUTOPLAYMUSIC; break;
					case ".mpg": case ".mpeg": case ".avi": case ".wmv": case ".vob": case ".mp4": found |= ARCONTENT_AUTOPLAYVIDEO; break;
				}
			return found != 0 ? found : ARCONTENT_UNKNOWNCONTENT;
		}

		private static Dictionary<string, string> Read(string file)
		{
			Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			foreach (string line in File.ReadAllLines(file))
			{
				int eq = line.IndexOf('=');
				if (eq > 0)
					values[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
			}
			return values;
		}
	}
}
