// Stand-in for Sonic's native burn engine (SimpleBurnEngine): what the engine reads from media files — the playing time of
// an audio file (WAV header; MP3 first frame bit rate; otherwise 128 kbit/s) and ID3v1 tags.
using System;
using System.IO;
using System.Text;

namespace SimpleBurnEngine
{
    public static class MediaFile
    {
        static readonly int[] s_Mp3Rates = { 0, 32, 40, 48, 56, 64, 80, 96, 112, 128, 160, 192, 224, 256, 320, 0 };

        public static double GetDuration(string path)
        {
            if (!File.Exists(path))
                throw DiscBurner.Error(10, "error.file.missing", "File not found: " + path);
            long length = new FileInfo(path).Length;
            using (BinaryReader reader = new BinaryReader(File.OpenRead(path)))
            {
                byte[] head = reader.ReadBytes(4096);
                if (head.Length >= 44 && Encoding.ASCII.GetString(head, 0, 4) == "RIFF" && Encoding.ASCII.GetString(head, 8, 4) == "WAVE")
                {
                    int byteRate = BitConverter.ToInt32(head, 28);
                    if (byteRate > 0)
                        return (length - 44) / (double)byteRate;
                }
                int bitRate = 128;
                int start = head.Length >= 10 && Encoding.ASCII.GetString(head, 0, 3) == "ID3" ? 10 + ((head[6] & 0x7f) << 21 | (head[7] & 0x7f) << 14 | (head[8] & 0x7f) << 7 | (head[9] & 0x7f)) : 0;
                for (int i = start; i + 2 < head.Length; i++)
                {
                    if (head[i] == 0xFF && (head[i + 1] & 0xE0) == 0xE0 && s_Mp3Rates[head[i + 2] >> 4] > 0)
                    {
                        bitRate = s_Mp3Rates[head[i + 2] >> 4];
                        break;
                    }
                }
                return length * 8.0 / (bitRate * 1000.0);
            }
        }

        // ID3v1 tag: title, artist, album, genre number; null when the file has none.
        public static string[] ReadTag(string path)
        {
            using (FileStream stream = File.OpenRead(path))
            {
                if (stream.Length < 128)
                    return null;
                byte[] tag = new byte[128];
                stream.Seek(-128, SeekOrigin.End);
                stream.Read(tag, 0, 128);
                if (Encoding.ASCII.GetString(tag, 0, 3) != "TAG")
                    return null;
                Func<int, int, string> text = (offset, count) => Encoding.GetEncoding(28591).GetString(tag, offset, count).TrimEnd('\0', ' ');
                return new string[] { text(3, 30), text(33, 30), text(63, 30), tag[127].ToString() };
            }
        }
    }
}
