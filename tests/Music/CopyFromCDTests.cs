using System;
using System.IO;
using System.Threading;
using CDRip;
using CommonUIManaged.Engine;
using SimpleBurnEngineManaged;
using Xunit;

namespace Program.Tests.Music
{
	/// <summary>
	/// Copying from CD as the CD rip wizard drives it (DMXCopyFromCDSession over DiscReader): the burn engine stand-in's drive
	/// F holds an audio CD of three tracks; two of them are copied under Artist\Album in the music folder.
	/// </summary>
	[Collection("BurnEngine")]
	public class CopyFromCDTests : IDisposable
	{
		readonly string root = Path.Combine(Path.GetTempPath(), "cdrip-" + Guid.NewGuid().ToString("N"));

		/// <summary>
		/// Turns off the all-bit-rates mode, which limits the highest available quality.
		/// </summary>
		class Configuration : CopyFromCDConfiguration
		{
			public bool IsAllAudioBitRatesModeEnabled() { return false; }
		}

		public CopyFromCDTests()
		{
			Directory.CreateDirectory(root);
			Environment.SetEnvironmentVariable("SIMPLEBURNENGINE_DEVICES", Path.Combine(root, "Devices"));
			// Each .cda file is made from 0.2 seconds of audio. toc.txt gives each file a title,
			// one "file|title" pair per line.
			string disc = Path.Combine(BurnEngineTests.MakeDrive(root, "F", "CD", "type=CD-ROM;blank=0"), "disc");
			Directory.CreateDirectory(disc);
			for (int i = 1; i <= 3; i++)
				BurnEngineTests.MakeWav(disc, string.Format("Track{0:00}.cda", i), 0.2);
			File.WriteAllText(Path.Combine(disc, "toc.txt"), "Track01.cda|One\nTrack02.cda|Two\nTrack03.cda|Three\n");
		}

		public void Dispose()
		{
			Environment.SetEnvironmentVariable("SIMPLEBURNENGINE_DEVICES", null);
			Directory.Delete(root, true);
		}

		DMXCopyFromCDSession Session(string artist, string album)
		{
			DMXCopyFromCDSession session = new DMXCopyFromCDSession(new Configuration());
			session.Device = "F:";
			session.SetFormat("MP3");
			session.SetRate("128 Kbps");
			session.Artist = artist;
			session.Album = album;
			session.DestinationDirectory = Path.Combine(root, "Music");
			return session;
		}

		static bool Copy(DMXCopyFromCDSession session, int[] tracks)
		{
			// Both completion and error release the wait. Only completion sets ok, so an error
			// makes Copy return false. After 20 seconds with neither, the assert fails.
			ManualResetEvent done = new ManualResetEvent(false);
			bool ok = false;
			session.OnCopyComplete += delegate(bool successful) { ok = successful; done.Set(); };
			session.OnCopyError += delegate(string text) { done.Set(); };
			session.OnCopyProgress += delegate(double progress) { };
			session.OnBeginTrack += delegate(int index) { };	// as the copying page listens
			session.SetCopyTrack(new CDCollection(), tracks);
			session.Start();
			Assert.True(done.WaitOne(20000));
			return ok;
		}

		[Fact]
		public void TwoChosenTracksAreCopiedUnderArtistAndAlbum()
		{
			DMXCopyFromCDSession session = Session("Ann Arbor", "First Light");
			// Track numbers are 1-based: {1, 3} gives "Track 01.mp3" and "Track 03.mp3".
			Assert.True(Copy(session, new[] { 1, 3 }));

			string album = Path.Combine(Path.Combine(Path.Combine(root, "Music"), "Ann Arbor"), "First Light");
			string[] files = Directory.GetFiles(album);
			Array.Sort(files);
			Assert.Equal(new[] { "Track 01.mp3", "Track 03.mp3" }, Array.ConvertAll(files, Path.GetFileName));
			// the wizard asks for the copied files when it finishes, after the completion handlers have all run
			for (int i = 0; i < 100 && session.GetCopiedFiles().Count == 0; i++)
				Thread.Sleep(20);
			// The poll allows up to 100 × 20 ms, two seconds, for the copied list to fill.
			Assert.Equal(2, session.GetCopiedFiles().Count);
		}

		[Fact]
		public void PathSymbolsInArtistAndAlbumBecomeDashes()
		{
			// '/', ':' and '?' each become '-', so "AC/DC" becomes "AC-DC" and "Live: 1992?"
			// becomes "Live- 1992-".
			DMXCopyFromCDSession session = Session("AC/DC", "Live: 1992?");
			Assert.True(Copy(session, new[] { 2 }));
			Assert.True(Directory.Exists(Path.Combine(Path.Combine(Path.Combine(root, "Music"), "AC-DC"), "Live- 1992-")));
		}

		[Fact]
		public void QualityChoicesFollowTheFormatAndTheLicence()
		{
			DMXCopyFromCDSession session = new DMXCopyFromCDSession(new Configuration());
			Assert.Equal(new[] { "MP3", "WMA" }, session.GetFormatList().Cast());
			// WMA offers three rates, while MP3 offers four, in the order given.
			Assert.Equal(new[] { "64 Kbps", "96 Kbps", "128 Kbps" }, session.GetQualityList("WMA").Cast());
			Assert.Equal(4, session.GetQualityList("MP3").Count);
			Assert.Equal(0, session.GetHighestAvailableQuality());	// the all-bit-rates feature is off: the lowest only
		}
	}
}
