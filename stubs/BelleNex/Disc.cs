// Stand-in for the disc navigation of the Sonic player engine (BelleNex COM server): reads what a "disc" holds.
// A disc is a folder laid out as on a disc (VIDEO_TS -> DVD, BDAV -> BDAV, DVD_RTAV -> DVD-VR, MPEGAV -> VCD, MPEG2 -> SVCD);
// a media file is played as one title. Titles and chapters are the disc's stream files; a stream's length comes from its
// size and the bit rate written in its MPEG sequence or AVI/WAV header (no video is decoded). A DVD's parental level comes
// from the parental management table of VIDEO_TS\VIDEO_TS.IFO, its region mask from byte 0x23 of that file.
// A drive letter ("F:\") is the device stand-ins' drive folder of that letter (SIMPLEBURNENGINE_DEVICES, else <program
// folder>\Devices; README "Stand-ins"), its disc in the folder's disc\.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace BelleNex
{
	internal class DiscChapter
	{
		public string File;
		public double Start;   // seconds from the start of the title
		public double Length;  // seconds
	}

	internal class DiscTitle
	{
		public string Name;
		public List<DiscChapter> Chapters = new List<DiscChapter>();
		public double Length { get { double l = 0; foreach (DiscChapter c in Chapters) l += c.Length; return l; } }

		public void Add(string file)
		{
			Chapters.Add(new DiscChapter { File = file, Start = Length, Length = Disc.StreamSeconds(file) });
		}
	}

	internal class Disc
	{
		public string Path;
		public DISC_TYPE Type = DISC_TYPE.Unknown_Disc;
		public List<DiscTitle> Titles = new List<DiscTitle>();
		public int Level;   // parental level (1..8) the disc needs; 0: not rated

		// VMG_PTL_MAIT (its sector at 0xC8 of the VMG IFO): the first country's PTL_MAI holds, for levels 8 down to 1, a
		// 16-bit mask per VMG and title set; the disc needs the lowest level whose mask lets title set 1 play.
		static int ParentalLevel(string ifo)
		{
			if (!File.Exists(ifo)) return 0;
			byte[] b = File.ReadAllBytes(ifo);
			if (b.Length < 0xCC) return 0;
			int table = Be32(b, 0xC8) * 2048;
			if (table == 0 || table + 16 > b.Length || Be16(b, table) == 0) return 0;
			int sets = Be16(b, table + 2), mai = table + Be16(b, table + 8 + 4);
			for (int level = 1; level <= 8; level++)
			{
				int at = mai + (8 - level) * (sets + 1) * 2 + 2;
				if (at + 2 <= b.Length && Be16(b, at) != 0) return level;
			}
			return 0;
		}

		// The drive's region (the drive control keeps it in the drive folder's DRIVEREGION: "<region> <changes left>") against the
		// disc's region mask (VIDEO_TS.IFO byte 0x23: a set bit is a region the disc won't play in); a drive without region plays all.
		public static bool OutOfRegion(string path)
		{
			string drive = System.IO.Path.Combine(DriveFolder(path) ?? Local(path), "DRIVEREGION"), ts = Sub(Local(path), "VIDEO_TS");
			string ifo = ts == null ? null : System.IO.Path.Combine(ts, "VIDEO_TS.IFO");
			if (!File.Exists(drive) || ifo == null || !File.Exists(ifo)) return false;
			int region = int.Parse(File.ReadAllText(drive).Split(new char[] { ' ', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)[0]);
			byte[] b = File.ReadAllBytes(ifo);
			return region >= 1 && region <= 8 && b.Length > 0x23 && (b[0x23] & (1 << (region - 1))) != 0;
		}

		static int Be16(byte[] b, int i) { return (b[i] << 8) | b[i + 1]; }
		static int Be32(byte[] b, int i) { return (b[i] << 24) | (b[i + 1] << 16) | (b[i + 2] << 8) | b[i + 3]; }

		public static string Local(string path)
		{
			string drive = DriveFolder(path);
			return drive != null ? System.IO.Path.Combine(drive, "disc") : path == null ? null : path.Replace('\\', System.IO.Path.DirectorySeparatorChar);
		}

		// the drive folder of a drive letter's path ("F:" or "F:\\"); null for any other path
		static string DriveFolder(string path)
		{
			string letter = (path ?? "").TrimEnd('\\', '/'), devices = Environment.GetEnvironmentVariable("SIMPLEBURNENGINE_DEVICES");
			if (letter.Length != 2 || letter[1] != ':') return null;
			return System.IO.Path.Combine(string.IsNullOrEmpty(devices) ? System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Devices") : devices, letter.Substring(0, 1));
		}

		static string Sub(string dir, string name)
		{
			if (!Directory.Exists(dir)) return null;
			foreach (string d in Directory.GetDirectories(dir))
				if (string.Equals(System.IO.Path.GetFileName(d), name, StringComparison.OrdinalIgnoreCase)) return d;
			return null;
		}

		static string[] Files(string dir, string pattern)
		{
			List<string> list = new List<string>();
			if (dir != null)
				foreach (string f in Directory.GetFiles(dir))
					if (Regex.IsMatch(System.IO.Path.GetFileName(f), pattern, RegexOptions.IgnoreCase)) list.Add(f);
			list.Sort(StringComparer.OrdinalIgnoreCase);
			return list.ToArray();
		}

		public static DISC_TYPE TypeOf(string path)
		{
			path = Local(path);
			if (string.IsNullOrEmpty(path)) return DISC_TYPE.Unknown_Disc;
			if (File.Exists(path)) return DISC_TYPE.DISC_TYPE_MPEG;
			if (!Directory.Exists(path)) return DISC_TYPE.Unknown_Disc;
			if (Files(Sub(path, "VIDEO_TS"), @"^VTS_\d\d_[1-9]\.VOB$").Length > 0) return DISC_TYPE.DVD_Disc;
			if (Files(Sub(path, "DVD_RTAV"), @"^VR_MOVIE\.VRO$").Length > 0) return DISC_TYPE.DVDDashVR_Disc;
			if (Files(Sub(Sub(path, "BDAV"), "STREAM"), @"\.m2ts$").Length > 0) return DISC_TYPE.BDAV_Disc;
			if (Files(Sub(path, "MPEGAV"), @"^AVSEQ\d\d\.DAT$").Length > 0) return DISC_TYPE.VCD_Disc;
			if (Files(Sub(path, "MPEG2"), @"^AVSEQ\d\d\.MPG$").Length > 0) return DISC_TYPE.SVCD;
			return DISC_TYPE.Unknown_Disc;
		}

		public static Disc Open(string path)
		{
			Disc disc = new Disc();
			disc.Path = path;
			disc.Type = TypeOf(path);
			path = Local(path);
			switch (disc.Type)
			{
				case DISC_TYPE.DISC_TYPE_MPEG:
					disc.Title(System.IO.Path.GetFileNameWithoutExtension(path)).Add(path);
					break;
				case DISC_TYPE.DVD_Disc:
					disc.Level = ParentalLevel(System.IO.Path.Combine(Sub(path, "VIDEO_TS"), "VIDEO_TS.IFO"));
					// one title per video title set, one chapter per VOB of the set
					foreach (string f in Files(Sub(path, "VIDEO_TS"), @"^VTS_\d\d_[1-9]\.VOB$"))
					{
						string set = System.IO.Path.GetFileName(f).Substring(0, 6);
						DiscTitle t = disc.Titles.Count > 0 && disc.Titles[disc.Titles.Count - 1].Name == set ? disc.Titles[disc.Titles.Count - 1] : disc.Title(set);
						t.Add(f);
					}
					break;
				case DISC_TYPE.DVDDashVR_Disc:
					disc.Title("VR_MOVIE").Add(Files(Sub(path, "DVD_RTAV"), @"^VR_MOVIE\.VRO$")[0]);
					break;
				case DISC_TYPE.BDAV_Disc:
					foreach (string f in Files(Sub(Sub(path, "BDAV"), "STREAM"), @"\.m2ts$"))
						disc.Title(System.IO.Path.GetFileNameWithoutExtension(f)).Add(f);
					break;
				case DISC_TYPE.VCD_Disc:
				case DISC_TYPE.SVCD:
					// the tracks of a video CD are the chapters of its one title
					DiscTitle track = disc.Title("AVSEQ");
					foreach (string f in disc.Type == DISC_TYPE.VCD_Disc ? Files(Sub(path, "MPEGAV"), @"^AVSEQ\d\d\.DAT$") : Files(Sub(path, "MPEG2"), @"^AVSEQ\d\d\.MPG$"))
						track.Add(f);
					break;
			}
			return disc;
		}

		DiscTitle Title(string name)
		{
			DiscTitle t = new DiscTitle { Name = name };
			Titles.Add(t);
			return t;
		}

		// Length in seconds of a stream file, from its size and the rate its header gives.
		public static double StreamSeconds(string file)
		{
			FileInfo fi = new FileInfo(file);
			byte[] head = new byte[Math.Min(fi.Length, 1 << 20)];
			using (FileStream fs = fi.OpenRead()) fs.Read(head, 0, head.Length);
			string ext = fi.Extension.ToLowerInvariant();
			if (ext == ".dat" && head.Length >= 4 && head[0] == 'R' && head[1] == 'I' && head[2] == 'F' && head[3] == 'F' && Ascii(head, 8, 4) == "CDXA")
				return fi.Length / (2352.0 * 75);  // VCD track: 75 raw CD sectors a second
			if (head.Length >= 12 && Ascii(head, 0, 4) == "RIFF" && Ascii(head, 8, 4) == "AVI ")
			{
				int i = Find(head, "avih");
				if (i >= 0 && i + 24 <= head.Length)
					return BitConverter.ToUInt32(head, i + 8) * (double)BitConverter.ToUInt32(head, i + 24) / 1000000.0;
			}
			if (head.Length >= 12 && Ascii(head, 0, 4) == "RIFF" && Ascii(head, 8, 4) == "WAVE")
			{
				int i = Find(head, "fmt ");
				if (i >= 0 && i + 20 <= head.Length && BitConverter.ToUInt32(head, i + 16) > 0)
					return (fi.Length - 44) / (double)BitConverter.ToUInt32(head, i + 16);
			}
			for (int i = 0; i + 11 < head.Length; i++)
				if (head[i] == 0 && head[i + 1] == 0 && head[i + 2] == 1 && head[i + 3] == 0xB3)
				{
					// MPEG video sequence header: bit_rate in units of 400 bit/s
					int rate = (head[i + 8] << 10) | (head[i + 9] << 2) | (head[i + 10] >> 6);
					if (rate > 0 && rate != 0x3FFFF) return fi.Length * 8.0 / (rate * 400.0);
				}
			return fi.Length * 8.0 / NominalBitRate;
		}

		// Rate assumed for a stream whose header gives none (a DVD's average MPEG-2 rate).
		public const double NominalBitRate = 5000000;

		static string Ascii(byte[] b, int at, int n)
		{
			return at + n <= b.Length ? System.Text.Encoding.ASCII.GetString(b, at, n) : "";
		}

		static int Find(byte[] b, string tag)
		{
			for (int i = 0; i + 4 <= b.Length; i++)
				if (b[i] == tag[0] && b[i + 1] == tag[1] && b[i + 2] == tag[2] && b[i + 3] == tag[3]) return i;
			return -1;
		}
	}
}
