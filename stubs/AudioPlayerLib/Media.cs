// Stand-in for the media objects of the Sonic audio player ActiveX (AudioPlayerLib): a track (IWMPMedia) is an audio file with
// the attributes read from its tags (ID3v1/ID3v2 for MP3) and header (length of MP3, WAV); MediaListClass and PlayListClass
// are plain lists of tracks and of names.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace AudioPlayerLib
{
	public class MediaClass : IWMPMedia
	{
		// WMP attribute names, in the order they are listed
		internal static readonly string[] Names = { "SourceURL", "Title", "Author", "WM/AlbumTitle", "WM/AlbumArtist", "WM/Composer", "WM/Genre", "WM/TrackNumber", "WM/Year", "FileType", "MediaType", "Duration" };
		internal readonly Dictionary<string, string> Attributes = new Dictionary<string, string>();

		internal MediaClass() { }

		public static MediaClass FromFile(string file)
		{
			MediaClass m = new MediaClass();
			m.Attributes["SourceURL"] = File.Exists(file) ? Path.GetFullPath(file) : file;	// a file's media carries its full path, as the player's library keeps it
			m.Attributes["Title"] = Path.GetFileNameWithoutExtension(file);
			// an audio CD's track (TrackNN.cda, the one CD model of the stand-ins) is reported as "Audio", as My Music and CD rip test
			string ext = Path.GetExtension(file).TrimStart('.').ToLowerInvariant();
			m.Attributes["FileType"] = ext == "cda" ? "Audio" : ext;
			m.Attributes["MediaType"] = "audio";
			if (File.Exists(file)) Tags.Read(file, m.Attributes);
			return m;
		}

		public bool get_isIdentical(IWMPMedia pIWMPMedia) { return pIWMPMedia != null && string.Equals(pIWMPMedia.sourceURL, sourceURL, StringComparison.OrdinalIgnoreCase); }
		public string sourceURL { get { return getItemInfo("SourceURL"); } }
		public string name { get { return getItemInfo("Title"); } set { setItemInfo("Title", value); } }
		public int imageSourceWidth { get { return 0; } }
		public int imageSourceHeight { get { return 0; } }
		public int markerCount { get { return 0; } }
		public double getMarkerTime(int MarkerNum) { throw new ArgumentOutOfRangeException("MarkerNum"); }
		public string getMarkerName(int MarkerNum) { throw new ArgumentOutOfRangeException("MarkerNum"); }
		public double duration { get { double d; return double.TryParse(getItemInfo("Duration"), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out d) ? d : 0; } }
		public string durationString { get { return Clock((int)duration); } }
		public int attributeCount { get { return Names.Length; } }
		public string getAttributeName(int lIndex) { return Names[lIndex]; }
		public string getItemInfo(string bstrItemName) { string v; return Attributes.TryGetValue(bstrItemName, out v) ? v : ""; }
		/// <summary>
		/// Any name is stored, even SourceURL, Duration and FileType, which isReadOnlyItem reports
		/// as read-only; Windows Media Player's setItemInfo refuses a read-only attribute instead
		/// of changing it.
		/// </summary>
		public void setItemInfo(string bstrItemName, string bstrVal) { Attributes[bstrItemName] = bstrVal; }
		/// <summary>
		/// An atom is taken as a position in Names, so 1 reads Title and 11 reads Duration, and an
		/// atom below 0 or above 11 throws IndexOutOfRangeException; in Windows Media Player an
		/// atom is the number getMediaAtom gives for an attribute name, not a fixed position in a
		/// list.
		/// </summary>
		public string getItemInfoByAtom(int lAtom) { return getItemInfo(Names[lAtom]); }
		public bool isMemberOf(IWMPPlaylist pPlaylist) { for (int i = 0; i < pPlaylist.Count; i++) if (get_isIdentical(pPlaylist.get_Item(i))) return true; return false; }
		public bool isReadOnlyItem(string bstrItemName) { return bstrItemName == "SourceURL" || bstrItemName == "Duration" || bstrItemName == "FileType"; }

		internal static string Clock(int seconds) { return string.Format("{0:00}:{1:00}", seconds / 60, seconds % 60); }

		// one line of the library file: name=value pairs separated by tabs
		internal string Line()
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, string> a in Attributes) sb.Append(a.Key).Append('=').Append(a.Value.Replace('\t', ' ').Replace('\n', ' ')).Append('\t');
			return sb.ToString().TrimEnd('\t');
		}

		internal static MediaClass Parse(string line)
		{
			MediaClass m = new MediaClass();
			foreach (string pair in line.Split('\t'))
			{
				int i = pair.IndexOf('=');
				if (i > 0) m.Attributes[pair.Substring(0, i)] = pair.Substring(i + 1);
			}
			return m.Attributes.ContainsKey("SourceURL") ? m : null;
		}
	}

	// Tags and length of an audio file.
	internal static class Tags
	{
		static readonly int[] Mp3Rates = { 0, 32, 40, 48, 56, 64, 80, 96, 112, 128, 160, 192, 224, 256, 320, 0 };

		public static void Read(string file, Dictionary<string, string> a)
		{
			byte[] b = File.ReadAllBytes(file);
			int audio = 0;
			if (b.Length > 10 && b[0] == 'I' && b[1] == 'D' && b[2] == '3')
			{
				int size = (b[6] << 21) | (b[7] << 14) | (b[8] << 7) | b[9];
				audio = 10 + size;
				for (int p = 10; p + 10 <= Math.Min(audio, b.Length); )
				{
					string id = Encoding.ASCII.GetString(b, p, 4);
					int len = b[3] >= 4 ? (b[p + 4] << 21) | (b[p + 5] << 14) | (b[p + 6] << 7) | b[p + 7] : (b[p + 4] << 24) | (b[p + 5] << 16) | (b[p + 6] << 8) | b[p + 7];
					if (len <= 0 || id[0] == 0 || p + 10 + len > b.Length) break;
					string key = id == "TIT2" ? "Title" : id == "TPE1" ? "Author" : id == "TALB" ? "WM/AlbumTitle" : id == "TPE2" ? "WM/AlbumArtist"
						: id == "TCOM" ? "WM/Composer" : id == "TCON" ? "WM/Genre" : id == "TRCK" ? "WM/TrackNumber" : id == "TYER" || id == "TDRC" ? "WM/Year" : null;
					if (key != null) { string v = Text(b, p + 11, len - 1, b[p + 10]); if (v.Length > 0) a[key] = v; }
					p += 10 + len;
				}
			}
			if (b.Length >= 128 && b[b.Length - 128] == 'T' && b[b.Length - 127] == 'A' && b[b.Length - 126] == 'G')
			{
				int t = b.Length - 128;
				Put(a, "Title", Text(b, t + 3, 30, 0)); Put(a, "Author", Text(b, t + 33, 30, 0)); Put(a, "WM/AlbumTitle", Text(b, t + 63, 30, 0)); Put(a, "WM/Year", Text(b, t + 93, 4, 0));
				if (b[t + 125] == 0 && b[t + 126] != 0) Put(a, "WM/TrackNumber", b[t + 126].ToString());
			}
			double seconds = 0;
			if (b.Length > 44 && Encoding.ASCII.GetString(b, 0, 4) == "RIFF" && Encoding.ASCII.GetString(b, 8, 4) == "WAVE")
			{
				int byteRate = BitConverter.ToInt32(b, 28);
				if (byteRate > 0) seconds = (b.Length - 44) / (double)byteRate;
			}
			else
				for (int p = audio; p + 4 <= b.Length; p++)
					if (b[p] == 0xFF && (b[p + 1] & 0xE6) == 0xE2 && Mp3Rates[b[p + 2] >> 4] > 0)
					{
						// MPEG-1 layer III frame header: length from the bit rate of the first frame
						seconds = (b.Length - p) * 8.0 / (Mp3Rates[b[p + 2] >> 4] * 1000.0);
						break;
					}
			a["Duration"] = seconds.ToString("0.###", System.Globalization.CultureInfo.InvariantCulture);
		}

		static void Put(Dictionary<string, string> a, string key, string v)
		{
			string old;
			if (v.Length > 0 && (!a.TryGetValue(key, out old) || old.Length == 0 || key == "Title" && old == Path.GetFileNameWithoutExtension(a["SourceURL"]))) a[key] = v;
		}

		static string Text(byte[] b, int at, int len, byte encoding)
		{
			if (len <= 0) return "";
			string s = encoding == 1 ? Encoding.Unicode.GetString(b, at, len) : encoding == 2 ? Encoding.BigEndianUnicode.GetString(b, at, len)
				: encoding == 3 ? Encoding.UTF8.GetString(b, at, len) : Encoding.GetEncoding(28591).GetString(b, at, len);
			return s.Trim('\0', ' ', '\uFEFF', '\uFFFE');
		}
	}

	public class MediaListClass : IMediaList, MediaList, IEnumerable
	{
		internal readonly List<IWMPMedia> Items = new List<IWMPMedia>();
		public IEnumerator GetEnumerator() { return Items.GetEnumerator(); }
		public void Add(IWMPMedia Value) { Items.Add(Value); }
		public void Remove(object Index) { if (Index is IWMPMedia) Items.RemoveAll(m => m.get_isIdentical((IWMPMedia)Index)); else Items.RemoveAt(Convert.ToInt32(Index)); }
		public void Clear() { Items.Clear(); }
	}

	public class PlayListClass : IStringList, PlayList, IEnumerable
	{
		internal readonly List<string> Items = new List<string>();
		public IEnumerator GetEnumerator() { return Items.GetEnumerator(); }
		public void Add(string Value) { Items.Add(Value); }
		public void Remove(object Index) { if (Index is string) Items.Remove((string)Index); else Items.RemoveAt(Convert.ToInt32(Index)); }
		public void Clear() { Items.Clear(); }
	}
}
