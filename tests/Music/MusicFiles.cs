/*
 * Writes a small MP3 with an ID3v2.3 tag first and an ID3v1 tag last, for the library and player
 * tests.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Program.Tests.Music
{
	static class MusicFiles
	{
		/// <summary>
		/// An MPEG-1 layer III file of the given seconds at 128 kbps with an ID3v2.3 tag (title, artist, album, genre, track) and
		/// an ID3v1 tag (title, artist, album, genre number).
		/// </summary>
		public static string Mp3(string dir, string name, string title, string artist, string album, string genre, string track, int seconds, byte genreNumber = 255)
		{
			// Code page 28591 is ISO-8859-1. It matches the encoding byte 0 written in each frame.
			Encoding latin1 = Encoding.GetEncoding(28591);
			MemoryStream tag = new MemoryStream();
			foreach (KeyValuePair<string, string> f in new Dictionary<string, string> { { "TIT2", title }, { "TPE1", artist }, { "TALB", album }, { "TCON", genre }, { "TRCK", track } })
			{
				byte[] text = latin1.GetBytes(f.Value);
				tag.Write(Encoding.ASCII.GetBytes(f.Key), 0, 4);
				// The frame size counts the encoding byte before the text. For "Song One", 8 bytes
				// + 1 = 9.
				int len = text.Length + 1;
				// These seven bytes are the 4-byte big-endian frame size, two flag bytes of 0, and
				// the encoding byte 0.
				tag.Write(new byte[] { (byte)(len >> 24), (byte)(len >> 16), (byte)(len >> 8), (byte)len, 0, 0, 0 }, 0, 7);
				tag.Write(text, 0, text.Length);
			}
			byte[] frames = tag.ToArray();
			string path = Path.Combine(dir, name + ".mp3");
			using (FileStream fs = File.Create(path))
			{
				int size = frames.Length;
				// The tag size is written synchsafe, 7 bits per byte. For example, 200 becomes 0,
				// 0, 1, 72.
				fs.Write(new byte[] { (byte)'I', (byte)'D', (byte)'3', 3, 0, 0, (byte)(size >> 21 & 0x7F), (byte)(size >> 14 & 0x7F), (byte)(size >> 7 & 0x7F), (byte)(size & 0x7F) }, 0, 10);
				fs.Write(frames, 0, frames.Length);
				// 128 kbps is 16000 bytes a second. Only the first three bytes are set; the rest
				// stay zero.
				byte[] audio = new byte[seconds * 16000];
				audio[0] = 0xFF; audio[1] = 0xFB; audio[2] = 0x90;
				fs.Write(audio, 0, audio.Length);
				byte[] v1 = new byte[128];
				// ID3v1 layout: "TAG", then title at 3, artist at 33, album at 63, and the genre
				// number in the last byte.
				Encoding.ASCII.GetBytes("TAG").CopyTo(v1, 0);
				latin1.GetBytes(title).CopyTo(v1, 3);
				latin1.GetBytes(artist).CopyTo(v1, 33);
				latin1.GetBytes(album).CopyTo(v1, 63);
				v1[127] = genreNumber;
				fs.Write(v1, 0, 128);
			}
			return path;
		}
	}
}
