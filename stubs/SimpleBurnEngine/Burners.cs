// Stand-in for Sonic's native burn engine (SimpleBurnEngine): the burners of each project kind and the disc image each lays
// out — audio CD tracks, MP3/WMA files with a playlist, data files, an audio DVD and a video/slideshow DVD or VCD with a menu
// drawn in the chosen style. Style sets are folders under the installed style path; each style is a sub-folder holding
// style.txt (background/title/button/highlight colours).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;

namespace SimpleBurnEngine
{
    public class AudioCDBurner : DiscBurner
    {
        public class TrackInfo
        {
            public string Path;
            public double PreGap;
            public double Duration;
        }

        readonly List<TrackInfo> m_Tracks = new List<TrackInfo>();

        protected override MediaKind Media { get { return MediaKind.CD; } }

        public void AddTrack(TrackInfo track)
        {
            track.Duration = MediaFile.GetDuration(track.Path);
            m_Tracks.Add(track);
        }

        public void RemoveTrack(string path) { m_Tracks.RemoveAll(t => string.Equals(t.Path, path, StringComparison.OrdinalIgnoreCase)); }
        public override void Clear() { m_Tracks.Clear(); }
        public uint GetTrackCount() { return (uint)m_Tracks.Count; }

        public double GetTotalTime()
        {
            double total = 0;
            foreach (TrackInfo track in m_Tracks)
                total += track.PreGap + track.Duration;
            return total;
        }

        // CD audio: 44100 Hz, 16 bit, stereo.
        public override ulong GetEstimatedSize() { return (ulong)(GetTotalTime() * 176400); }

        protected override bool Fits(BurnDevice device) { return GetTotalTime() <= device.GetTimeCapacity(); }

        public override List<DiscItem> GetDiscImage(bool forBurn)
        {
            List<DiscItem> image = new List<DiscItem>();
            StringBuilder toc = new StringBuilder();
            for (int i = 0; i < m_Tracks.Count; i++)
            {
                string name = string.Format("Track{0:00}{1}", i + 1, System.IO.Path.GetExtension(m_Tracks[i].Path));
                image.Add(new DiscItem { DiscPath = name, Source = m_Tracks[i].Path });
                toc.AppendFormat("{0}|{1}|{2:0.##}|{3:0.##}\r\n", name, System.IO.Path.GetFileNameWithoutExtension(m_Tracks[i].Path), m_Tracks[i].PreGap, m_Tracks[i].Duration);
            }
            if (image.Count > 0)
                image.Add(new DiscItem { DiscPath = "toc.txt", Content = Encoding.UTF8.GetBytes(toc.ToString()) });
            return image;
        }
    }

    public class MP3CDBurner : DiscBurner
    {
        public const int FormatMixed = 0, FormatMP3Only = 1, FormatWMAOnly = 2;

        public class MP3Info
        {
            public string Path, Title, Artist, Album;
        }

        readonly List<MP3Info> m_Files = new List<MP3Info>();
        public int Format;
        public uint BitRate = 128000;
        public bool Vbr;
        public bool Playlist;

        protected override MediaKind Media { get { return MediaKind.Any; } }

        // The engine puts files on the disc as they are: an MP3-only or WMA-only disc takes only files of that format.
        public void AddFile(MP3Info file)
        {
            if (!File.Exists(file.Path))
                throw Error(10, "error.file.missing", "File not found: " + file.Path);
            string ext = System.IO.Path.GetExtension(file.Path).ToLowerInvariant();
            if ((ext != ".mp3" && ext != ".wma") || (Format == FormatMP3Only && ext != ".mp3") || (Format == FormatWMAOnly && ext != ".wma"))
                throw Error(11, "error.format", "This disc format can't hold " + System.IO.Path.GetFileName(file.Path));
            m_Files.Add(file);
        }

        public void RemoveFile(string path) { m_Files.RemoveAll(f => string.Equals(f.Path, path, StringComparison.OrdinalIgnoreCase)); }
        public override void Clear() { m_Files.Clear(); }
        public uint GetFileCount() { return (uint)m_Files.Count; }

        public override List<DiscItem> GetDiscImage(bool forBurn)
        {
            List<DiscItem> image = new List<DiscItem>();
            HashSet<string> used = new HashSet<string>();
            StringBuilder playlist = new StringBuilder("#EXTM3U\r\n");
            foreach (MP3Info file in m_Files)
            {
                string name = UniqueName(used, "", System.IO.Path.GetFileName(file.Path));
                image.Add(new DiscItem { DiscPath = name, Source = file.Path });
                playlist.AppendFormat("#EXTINF:-1,{0} - {1}\r\n{2}\r\n", file.Artist, file.Title, name);
            }
            if (Playlist && image.Count > 0)
                image.Add(new DiscItem { DiscPath = "Playlist.m3u", Content = Encoding.UTF8.GetBytes(playlist.ToString()) });
            return image;
        }
    }

    public class DataBurner : DiscBurner
    {
        public class FileInfo
        {
            public string Path;        // on the disc
            public string SourcePath;
        }

        readonly List<FileInfo> m_Files = new List<FileInfo>();
        public bool m_Append;

        protected override MediaKind Media { get { return MediaKind.Any; } }

        public void AddFile(FileInfo file) { m_Files.Add(file); }
        public void RemoveFile(string path) { m_Files.RemoveAll(f => string.Equals(f.Path, path, StringComparison.OrdinalIgnoreCase)); }
        public override void Clear() { m_Files.Clear(); }
        public uint GetFileCount() { return (uint)m_Files.Count; }

        public override List<DiscItem> GetDiscImage(bool forBurn)
        {
            List<DiscItem> image = new List<DiscItem>();
            foreach (FileInfo file in m_Files)
                image.Add(new DiscItem { DiscPath = file.Path.TrimStart('\\', '/'), Source = file.SourcePath });
            return image;
        }
    }

    public class Styleset
    {
        readonly string m_Folder;

        internal Styleset(string folder) { m_Folder = folder; }

        public string GetName() { return Path.GetFileName(m_Folder); }

        public List<string> GetThemes()
        {
            List<string> themes = new List<string>();
            foreach (string folder in Directory.GetDirectories(m_Folder))
                if (File.Exists(Path.Combine(folder, "style.txt")))
                    themes.Add(Path.GetFileName(folder));
            themes.Sort(StringComparer.Ordinal);
            return themes;
        }

        internal Dictionary<string, string> GetColours(string theme)
        {
            return Engine.ReadSettings(Path.Combine(Path.Combine(m_Folder, theme), "style.txt"));
        }
    }

    // Burner of an authored (menu) disc.
    public abstract class ASDiscBurner : DiscBurner
    {
        readonly List<Styleset> m_Stylesets = new List<Styleset>();
        string m_StyleName, m_ThemeName;
        public bool MenuEnabled = true;

        public void LoadStylesets(string path)
        {
            m_Stylesets.Clear();
            if (string.IsNullOrEmpty(path) || !Directory.Exists(path))
                return;
            string[] folders = Directory.GetDirectories(path);
            Array.Sort(folders, StringComparer.Ordinal);
            foreach (string folder in folders)
            {
                Styleset set = new Styleset(folder);
                if (set.GetThemes().Count > 0)
                    m_Stylesets.Add(set);
            }
        }

        public List<Styleset> GetStylesets() { return m_Stylesets; }

        public void SetStyle(string styleName, string themeName)
        {
            if (FindColours(styleName, themeName) == null)
                throw Error(20, "error.style", "Style not found: " + styleName + "\\" + themeName);
            m_StyleName = styleName;
            m_ThemeName = themeName;
        }

        Dictionary<string, string> FindColours(string styleName, string themeName)
        {
            foreach (Styleset set in m_Stylesets)
                if (set.GetName() == styleName && set.GetThemes().Contains(themeName))
                    return set.GetColours(themeName);
            return null;
        }

        // Preview of a style as an HBITMAP (the caller owns it).
        public IntPtr CreatePreview(string styleName, string themeName, uint width, uint height)
        {
            Dictionary<string, string> colours = FindColours(styleName, themeName);
            if (colours == null || width == 0 || height == 0)
                return IntPtr.Zero;
            using (Bitmap bmp = DrawMenu(colours, new string[] { themeName, "1", "2", "3" }, (int)width, (int)height))
                return bmp.GetHbitmap();
        }

        static Color Colour(Dictionary<string, string> colours, string key, string fallback)
        {
            return ColorTranslator.FromHtml(Engine.Get(colours, key, fallback));
        }

        // The menu: a title bar and one button a line on the style's background.
        static Bitmap DrawMenu(Dictionary<string, string> colours, string[] lines, int width, int height)
        {
            Bitmap bmp = new Bitmap(width, height, PixelFormat.Format24bppRgb);
            using (Graphics g = Graphics.FromImage(bmp))
            using (Brush title = new SolidBrush(Colour(colours, "title", "#FFFFFF")))
            using (Brush button = new SolidBrush(Colour(colours, "button", "#808080")))
            using (Brush highlight = new SolidBrush(Colour(colours, "highlight", "#FFFF00")))
            {
                g.Clear(Colour(colours, "background", "#000000"));
                int row = Math.Max(1, height / (lines.Length + 2));
                g.FillRectangle(title, width / 10, row / 3, width * 8 / 10, row / 2);
                for (int i = 1; i < lines.Length; i++)
                    g.FillRectangle(i == 1 ? highlight : button, width / 5, row * (i + 1), width * 3 / 5, row * 2 / 3);
            }
            return bmp;
        }

        // Menu files of the disc: menu.png drawn in the style, menu.txt naming the entries.
        protected void AddMenu(List<DiscItem> image, string folder, string title, List<string> entries, bool forBurn, int height)
        {
            if (!MenuEnabled || m_StyleName == null)
                return;
            List<string> lines = new List<string>();
            lines.Add(title);
            lines.AddRange(entries);
            StringBuilder text = new StringBuilder("style=" + m_StyleName + "\\" + m_ThemeName + "\r\n");
            foreach (string line in lines)
                text.Append(line).Append("\r\n");
            image.Add(new DiscItem { DiscPath = folder + "menu.txt", Content = Encoding.UTF8.GetBytes(text.ToString()) });
            byte[] png = new byte[0];
            if (forBurn)
            {
                using (Bitmap bmp = DrawMenu(FindColours(m_StyleName, m_ThemeName), lines.ToArray(), 720, height))
                using (MemoryStream stream = new MemoryStream())
                {
                    bmp.Save(stream, ImageFormat.Png);
                    png = stream.ToArray();
                }
            }
            image.Add(new DiscItem { DiscPath = folder + "menu.png", Content = png });
        }
    }

    public class AudioDVDBurner : ASDiscBurner
    {
        public const int SortTitle = 0, SortArtist = 1, SortGenre = 2, SortAlbum = 3;

        public class TrackInfo
        {
            public string Path, AlbumArt, Artist, Title, Album, Genre;
            public double Duration;
        }

        readonly List<TrackInfo> m_Tracks = new List<TrackInfo>();
        readonly int m_Standard;
        public int SortMethod = SortArtist;

        public AudioDVDBurner(int format, int standard) { m_Standard = standard; }

        protected override MediaKind Media { get { return MediaKind.DVD; } }

        public void AddTrack(TrackInfo track)
        {
            track.Duration = MediaFile.GetDuration(track.Path);
            m_Tracks.Add(track);
        }

        public void RemoveTrack(string path) { m_Tracks.RemoveAll(t => string.Equals(t.Path, path, StringComparison.OrdinalIgnoreCase)); }
        public override void Clear() { m_Tracks.Clear(); }
        public uint GetTrackCount() { return (uint)m_Tracks.Count; }

        public double GetTotalTime()
        {
            double total = 0;
            foreach (TrackInfo track in m_Tracks)
                total += track.Duration;
            return total;
        }

        string SortKey(TrackInfo track)
        {
            switch (SortMethod)
            {
                case SortTitle: return track.Title ?? "";
                case SortGenre: return track.Genre ?? "";
                case SortAlbum: return track.Album ?? "";
                default: return track.Artist ?? "";
            }
        }

        public override List<DiscItem> GetDiscImage(bool forBurn)
        {
            List<TrackInfo> tracks = new List<TrackInfo>(m_Tracks);
            List<string> order = new List<string>();
            for (int i = 0; i < tracks.Count; i++)
                order.Add(SortKey(tracks[i]) + "\u0001" + i.ToString("00000"));
            string[] keys = order.ToArray();
            TrackInfo[] sorted = tracks.ToArray();
            Array.Sort(keys, sorted, StringComparer.OrdinalIgnoreCase);

            List<DiscItem> image = new List<DiscItem>();
            List<string> entries = new List<string>();
            HashSet<string> art = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            for (int i = 0; i < sorted.Length; i++)
            {
                TrackInfo track = sorted[i];
                image.Add(new DiscItem { DiscPath = string.Format("VIDEO_TS\\TRACK_{0:00}{1}", i + 1, System.IO.Path.GetExtension(track.Path)), Source = track.Path });
                entries.Add(string.Format("{0}|{1}|{2}|{3}|{4}", SortKey(track), track.Title, track.Artist, track.Album, track.Genre));
                if (!string.IsNullOrEmpty(track.AlbumArt) && File.Exists(track.AlbumArt) && art.Add(track.AlbumArt))
                    image.Add(new DiscItem { DiscPath = "VIDEO_TS\\ART\\" + System.IO.Path.GetFileName(track.AlbumArt), Source = track.AlbumArt });
            }
            if (image.Count > 0)
                AddMenu(image, "VIDEO_TS\\MENU\\", "", entries, forBurn, m_Standard == 0 ? 480 : 576);
            return image;
        }
    }

    public class VideoAndSlideshowBurner : ASDiscBurner
    {
        public const int FormatDVD = 0, FormatVCD = 1, FormatOnTheFly = 2;

        public struct PiRGBColor
        {
            public byte Red, Green, Blue;
        }

        public class SlideInfo
        {
            public string Path, Caption;
            public double SlideDuration = 5, TransDuration = 2;
            public long TransID;
            public PiRGBColor BgColor;
            public uint Rotation;
        }

        public class AssetInfo
        {
            public string VideoPath, AudioPath, Title;
        }

        readonly int m_Format, m_Standard;
        readonly List<AssetInfo> m_Videos = new List<AssetInfo>();
        readonly List<SlideInfo> m_Slides = new List<SlideInfo>();
        readonly List<string> m_Music = new List<string>();
        public string Title = "";
        public string MenuTitle = "";
        public bool ArchiveSlides, Loop, FitSlidesToMusic, Widescreen, PanZoom;
        public double MusicVolume = 1.0;

        public VideoAndSlideshowBurner(int format, int standard)
        {
            m_Format = format;
            m_Standard = standard;
        }

        protected override MediaKind Media
        {
            get { return m_Format == FormatDVD ? MediaKind.DVD : m_Format == FormatVCD ? MediaKind.CD : MediaKind.Any; }
        }

        public void AddVideo(AssetInfo asset)
        {
            if (string.IsNullOrEmpty(asset.VideoPath) || !File.Exists(asset.VideoPath))
                throw Error(10, "error.file.missing", "File not found: " + asset.VideoPath);
            m_Videos.Add(asset);
        }

        public void AddVideo(string path, string title) { AddVideo(new AssetInfo { VideoPath = path, Title = title }); }
        public void RemoveVideo(string path) { m_Videos.RemoveAll(v => string.Equals(v.VideoPath, path, StringComparison.OrdinalIgnoreCase)); }
        public uint GetVideoCount() { return (uint)m_Videos.Count; }

        public void AddSlide(SlideInfo slide)
        {
            if (string.IsNullOrEmpty(slide.Path) || !File.Exists(slide.Path))
                throw Error(10, "error.file.missing", "File not found: " + slide.Path);
            m_Slides.Add(slide);
        }

        public void RemoveSlide(string path) { m_Slides.RemoveAll(s => string.Equals(s.Path, path, StringComparison.OrdinalIgnoreCase)); }
        public uint GetSlideCount() { return (uint)m_Slides.Count; }
        public List<SlideInfo> GetSlides() { return m_Slides; }

        // Background music of the slideshow ("" or null: none).
        public void SetMusic(string path)
        {
            m_Music.Clear();
            if (string.IsNullOrEmpty(path))
                return;
            MediaFile.GetDuration(path);
            m_Music.Add(path);
        }

        public uint GetMusicCount() { return (uint)m_Music.Count; }
        public double GetMusicTime() { return m_Music.Count == 0 ? 0 : MediaFile.GetDuration(m_Music[0]); }

        public override void Clear()
        {
            m_Videos.Clear();
            m_Slides.Clear();
            m_Music.Clear();
        }

        double SlideDuration(SlideInfo slide)
        {
            if (FitSlidesToMusic && m_Music.Count > 0 && m_Slides.Count > 0)
                return GetMusicTime() / m_Slides.Count;
            return slide.SlideDuration;
        }

        public double GetTotalTime()
        {
            double total = 0;
            foreach (SlideInfo slide in m_Slides)
                total += SlideDuration(slide);
            return total;
        }

        public override List<DiscItem> GetDiscImage(bool forBurn)
        {
            bool vcd = m_Format == FormatVCD;
            string videos = vcd ? "MPEGAV\\" : "VIDEO_TS\\";
            string slides = vcd ? "SEGMENT\\" : "VIDEO_TS\\SLIDES\\";
            List<DiscItem> image = new List<DiscItem>();
            List<string> entries = new List<string>();
            for (int i = 0; i < m_Videos.Count; i++)
            {
                AssetInfo video = m_Videos[i];
                string name = string.Format(vcd ? "AVSEQ{0:00}" : "TITLE_{0:00}", i + 1);
                image.Add(new DiscItem { DiscPath = videos + name + Path.GetExtension(video.VideoPath), Source = video.VideoPath });
                if (!string.IsNullOrEmpty(video.AudioPath))
                    image.Add(new DiscItem { DiscPath = videos + name + "_AUDIO" + Path.GetExtension(video.AudioPath), Source = video.AudioPath });
                entries.Add(video.Title ?? name);
            }
            if (m_Slides.Count > 0)
            {
                StringBuilder show = new StringBuilder();
                show.AppendFormat("title={0}\r\nloop={1}\r\nmusic={2}\r\n", Title, Loop ? 1 : 0, m_Music.Count > 0 ? "MUSIC" + Path.GetExtension(m_Music[0]) : "");
                HashSet<string> archived = new HashSet<string>();
                for (int i = 0; i < m_Slides.Count; i++)
                {
                    SlideInfo slide = m_Slides[i];
                    string name = string.Format("SLIDE_{0:000}{1}", i + 1, Path.GetExtension(slide.Path));
                    image.Add(new DiscItem { DiscPath = slides + name, Source = slide.Path });
                    show.AppendFormat("{0}|{1:0.##}|{2}|{3:0.##}|#{4:X2}{5:X2}{6:X2}|{7}|{8}\r\n", name, SlideDuration(slide), slide.TransID, slide.TransDuration,
                        slide.BgColor.Red, slide.BgColor.Green, slide.BgColor.Blue, slide.Rotation, slide.Caption);
                    if (ArchiveSlides)
                        image.Add(new DiscItem { DiscPath = UniqueName(archived, "PICTURES\\", Path.GetFileName(slide.Path)), Source = slide.Path });
                }
                if (m_Music.Count > 0)
                    image.Add(new DiscItem { DiscPath = slides + "MUSIC" + Path.GetExtension(m_Music[0]), Source = m_Music[0] });
                image.Add(new DiscItem { DiscPath = slides + "slideshow.txt", Content = Encoding.UTF8.GetBytes(show.ToString()) });
                entries.Add(Title.Length > 0 ? Title : "Slideshow");
            }
            if (image.Count > 0)
                AddMenu(image, vcd ? "VCD\\" : "VIDEO_TS\\MENU\\", MenuTitle.Length > 0 ? MenuTitle : Title, entries, forBurn, m_Standard == 0 ? 480 : 576);
            return image;
        }
    }
}
