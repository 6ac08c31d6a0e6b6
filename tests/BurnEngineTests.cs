/*
 * Tests SimpleBurnEngineManaged's burners, reader and portable-player manager against drives and
 * players that are plain folders under SIMPLEBURNENGINE_DEVICES. Each test instance makes its own
 * temp root, points the variable at its Devices subfolder, and deletes the tree afterwards.
 * MakeDrive and MakeWav build a drive and the audio to put on it. Small handler subclasses record
 * the engine's callbacks and set a ManualResetEvent, which the test waits on for up to 20 s.
 * Results are then checked in the files that land in the drive's disc folder, or in the
 * destination folder.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using SimpleBurnEngineManaged;
using Xunit;

namespace Program.Tests
{
	// Drives and players are folders under SIMPLEBURNENGINE_DEVICES: tests that burn share this collection.
	[CollectionDefinition("BurnEngine", DisableParallelization = true)]
	public class BurnEngineCollection { }

	/// <summary>
	/// Member of the non-parallel collection defined above, since every test here rewrites the same
	/// process-wide variable.
	/// </summary>
	[Collection("BurnEngine")]
	public class BurnEngineTests : IDisposable
	{
		/// <summary>
		/// A new Guid per instance, so concurrent or leftover runs never share a drive folder.
		/// </summary>
		readonly string m_Root = Path.Combine(Path.GetTempPath(), "burntest-" + Guid.NewGuid().ToString("N"));

		public BurnEngineTests()
		{
			Directory.CreateDirectory(m_Root);
			Environment.SetEnvironmentVariable("SIMPLEBURNENGINE_DEVICES", Path.Combine(m_Root, "Devices"));
		}

		public void Dispose()
		{
			Environment.SetEnvironmentVariable("SIMPLEBURNENGINE_DEVICES", null);
			Directory.Delete(m_Root, true);
		}

		// A drive folder with a disc in it.
		public static string MakeDrive(string root, string name, string writes, string media)
		{
			// The drive's folder name becomes its name, so "E" is listed as "E:" with vendor
			// "Drive E". writes is the burn ability list, for example "CD,DVD", or "" for a drive
			// that only reads.
			string folder = Path.Combine(Path.Combine(root, "Devices"), name);
			Directory.CreateDirectory(folder);
			File.WriteAllText(Path.Combine(folder, "device.txt"), "name=" + name + ":\nvendor=Drive " + name + "\nwrites=" + writes + "\n");
			// A null media writes no media.txt, which leaves the drive empty. Otherwise callers
			// pass the media as one line, and ";" becomes a line break: "type=CD-R;blank=1" is
			// written as two lines.
			if (media != null)
				File.WriteAllText(Path.Combine(folder, "media.txt"), media.Replace(";", "\n"));
			return folder;
		}

		// seconds of 44.1 kHz 16-bit stereo silence
		public static string MakeWav(string folder, string name, double seconds)
		{
			// 176400 bytes per second is 44100 samples × 2 channels × 2 bytes. For example, 1.5 s
			// gives 264600 bytes. The cast truncates any fraction of a byte.
			int bytes = (int)(seconds * 176400);
			string path = Path.Combine(folder, name);
			using (BinaryWriter w = new BinaryWriter(File.Create(path)))
			{
				// The RIFF size is the whole file minus its first 8 bytes: 4 for "WAVE", 24 for
				// the fmt chunk, 8 for the data chunk's header, plus the samples, hence 36 +
				// bytes.
				w.Write("RIFF".ToCharArray()); w.Write(36 + bytes); w.Write("WAVEfmt ".ToCharArray());
				// A 16-byte fmt chunk: PCM (1), 2 channels, 44100 Hz, 176400 bytes per second,
				// 4-byte blocks, 16 bits per sample.
				w.Write(16); w.Write((short)1); w.Write((short)2); w.Write(44100); w.Write(176400); w.Write((short)4); w.Write((short)16);
				// The data chunk's length, followed by that many zero bytes, which is the silence.
				w.Write("data".ToCharArray()); w.Write(bytes); w.Write(new byte[bytes]);
			}
			return path;
		}

		/// <summary>
		/// Keeps the last progress value, the completion code and any error text. Done is set by
		/// either completion or an error, so a waiting test wakes on both.
		/// </summary>
		class Progress : DiscBurner.BurnProgressHandler
		{
			public readonly ManualResetEvent Done = new ManualResetEvent(false);
			public double Last;
			/// <summary>
			/// Starts at -1 rather than the enum's zero value, and keeps it when the burn ends
			/// through OnError.
			/// </summary>
			public CompletionCode Code = (CompletionCode)(-1);
			public string Error;
			public Action OnFirstProgress;
			public override void OnMessage(SonicText sonicText) { }
			public override void OnProgress(double progress)
			{
				Last = progress;
				// The callback is taken and cleared before it is called, so it runs only on the
				// first report, even if it leads to further progress calls.
				Action first = OnFirstProgress;
				OnFirstProgress = null;
				if (first != null) first();
			}
			public override void OnComplete(CompletionCode code) { Code = code; Done.Set(); }
			/// <summary>
			/// An error also sets Done, so a failed burn ends the wait instead of running out the
			/// 20 s; Code keeps its starting value.
			/// </summary>
			public override void OnError(SonicText sonicText) { Error = sonicText.Text; Done.Set(); }
			public override void OnInsertMedia() { }
			public override void OnCancelEnabled(bool bEnable) { }
		}

		// The first drive that can burn, chosen as Burner.LoadDevices/CheckIfMediaReady do.
		static BurnDevice SelectDrive(DiscBurner burner)
		{
			// Takes the lowest-numbered device that can burn a CD or a DVD. CheckDeviceStatus
			// reads its media before it is returned. The result is null when no device can burn.
			for (uint i = 0; i < burner.DeviceCount; i++)
			{
				BurnDevice device = burner.GetDevice(i);
				if (device.CanBurnCD || device.CanBurnDVD)
				{
					device.CheckDeviceStatus();
					return device;
				}
			}
			return null;
		}

		static Progress Burn(DiscBurner burner, BurnDevice device)
		{
			Progress progress = new Progress();
			// The device and handler are set before BeginBurn, which returns while the burn runs
			// on; the test then waits on Done.
			burner.BurnDevice = device;
			burner.SetBurnProgressHandler(progress);
			burner.BeginBurn();
			// Fails the test if neither completion nor an error arrives within 20000 ms.
			Assert.True(progress.Done.WaitOne(20000));
			return progress;
		}

		[Fact]
		public void AudioCDIsBurnedIntoTheDriveWithProgressAndCompletion()
		{
			// Drive E writes CDs and DVDs and holds a blank CD-R.
			string drive = MakeDrive(m_Root, "E", "CD,DVD", "type=CD-R;blank=1");
			AudioCDBurner burner = new AudioCDBurner();
			AudioCDBurner.TrackInfo first = new AudioCDBurner.TrackInfo();
			first.Path = MakeWav(m_Root, "one.wav", 1.5);
			first.PreGap = 2.0f;
			AudioCDBurner.TrackInfo second = new AudioCDBurner.TrackInfo();
			second.Path = MakeWav(m_Root, "two.wav", 0.5);
			burner.AddTrack(first);
			burner.AddTrack(second);
			// 1.5 s of first track plus its 2.0 s pre-gap plus the 0.5 s second track gives 4.0.
			Assert.Equal(4.0, burner.EstimatedTimeSize, 2);

			BurnDevice device = SelectDrive(burner);
			Assert.Equal(BurnDevice.State.kStateReady, device.DeviceState);
			Assert.Equal(BurnDevice.Type.kTypeCDR, device.MediaType);
			Assert.True(device.MediaIsBlank);
			burner.DiscName = "Music";
			Progress progress = Burn(burner, device);

			Assert.Equal(DiscBurner.BurnProgressHandler.CompletionCode.Success, progress.Code);
			Assert.Equal(1.0, progress.Last);
			// The burned disc holds each track as a TrackNN.wav numbered in the order the tracks
			// were added, and the first matches its source byte for byte.
			Assert.Equal(File.ReadAllBytes(first.Path), File.ReadAllBytes(Path.Combine(drive, "disc", "Track01.wav")));
			Assert.True(File.Exists(Path.Combine(drive, "disc", "Track02.wav")));
			// Status is read again, because the device's blank flag was taken before the burn.
			device.CheckDeviceStatus();
			Assert.False(device.MediaIsBlank);
			burner.Dispose();
		}

		[Fact]
		public void ProjectLargerThanTheDiscIsRefusedAndNothingIsWritten()
		{
			// a CD-R of 2 seconds' playing time: 150 sectors
			string drive = MakeDrive(m_Root, "E", "CD", "type=CD-R;capacity=" + (150 * 2048));
			AudioCDBurner burner = new AudioCDBurner();
			AudioCDBurner.TrackInfo track = new AudioCDBurner.TrackInfo();
			track.Path = MakeWav(m_Root, "long.wav", 3);
			burner.AddTrack(track);
			burner.BurnDevice = SelectDrive(burner);
			// The 3 s track needs more time than the disc's 2 s.
			Assert.True(burner.EstimatedTimeSize > burner.BurnDevice.MediaTimeCapacity);
			// The refusal comes from BeginBurn itself, as an exception, before any handler is
			// needed.
			Assert.Throws<SimpleBurnEngineManaged.SonicException>(() => burner.BeginBurn());
			Assert.False(Directory.Exists(Path.Combine(drive, "disc")));
			Assert.True(burner.BurnDevice.MediaIsBlank);
		}

		[Fact]
		public void CancelledBurnStopsAndLeavesTheDiscBlank()
		{
			// A rewritable disc with no blank flag given, which the drive still reports as blank
			// at the end.
			string drive = MakeDrive(m_Root, "E", "CD", "type=CD-RW");
			AudioCDBurner burner = new AudioCDBurner();
			// Three one-second tracks, so the burn reports progress before it finishes.
			for (int i = 0; i < 3; i++)
			{
				AudioCDBurner.TrackInfo track = new AudioCDBurner.TrackInfo();
				track.Path = MakeWav(m_Root, i + ".wav", 1);
				burner.AddTrack(track);
			}
			Progress progress = new Progress();
			// Cancels from inside the first progress report.
			progress.OnFirstProgress = burner.CancelBurn;
			burner.BurnDevice = SelectDrive(burner);
			burner.SetBurnProgressHandler(progress);
			burner.BeginBurn();
			Assert.True(progress.Done.WaitOne(20000));

			Assert.Equal(DiscBurner.BurnProgressHandler.CompletionCode.Cancelled, progress.Code);
			// Progress stopped short of complete, and no disc folder was left behind.
			Assert.True(progress.Last < 1.0);
			Assert.False(Directory.Exists(Path.Combine(drive, "disc")));
			burner.BurnDevice.CheckDeviceStatus();
			Assert.True(burner.BurnDevice.MediaIsBlank);
		}

		[Fact]
		public void Mp3DiscHoldsItsFilesAndPlaylistAndRefusesOtherFormats()
		{
			string drive = MakeDrive(m_Root, "E", "CD", "type=CD-R");
			string mp3 = Path.Combine(m_Root, "song.mp3");
			// A few bytes saved with an .mp3 extension stand for the song.
			File.WriteAllBytes(mp3, new byte[] { 0xFF, 0xFB, 0x90, 0x00, 1, 2, 3 });
			string wma = Path.Combine(m_Root, "song.wma");
			File.WriteAllBytes(wma, new byte[] { 1, 2, 3 });
			MP3CDBurner burner = new MP3CDBurner();
			// In MP3 format the burner accepts the .mp3 file; the .wma file is refused when it is
			// added.
			burner.Format = MP3CDBurner.FormatType.kMP3;
			// The playlist is written as Playlist.m3u next to the songs and names each file.
			burner.IncludePlaylist = true;
			MP3CDBurner.MP3Info info = new MP3CDBurner.MP3Info();
			info.Path = mp3;
			info.Title = "Song";
			info.Artist = "Band";
			burner.AddMP3(info);
			MP3CDBurner.MP3Info other = new MP3CDBurner.MP3Info();
			other.Path = wma;
			Assert.Throws<SimpleBurnEngineManaged.SonicException>(() => burner.AddMP3(other));

			Assert.Equal(DiscBurner.BurnProgressHandler.CompletionCode.Success, Burn(burner, SelectDrive(burner)).Code);
			Assert.True(File.Exists(Path.Combine(drive, "disc", "song.mp3")));
			Assert.Contains("song.mp3", File.ReadAllText(Path.Combine(drive, "disc", "Playlist.m3u")));
			Assert.False(File.Exists(Path.Combine(drive, "disc", "song.wma")));
		}

		public static string ShippedStyles()
		{
			// Walks up from the test's output folder until it reaches the folder holding
			// Program.sln, then returns the engine's style folder beneath it.
			string dir = AppDomain.CurrentDomain.BaseDirectory;
			while (!File.Exists(Path.Combine(dir, "Program.sln")))
				dir = Path.GetDirectoryName(dir);
			return Path.Combine(dir, "stubs", "SimpleBurnEngine", "Styles");
		}

		[Fact]
		public void SlideshowDVDIsWrittenWithSlidesMusicAndAMenuInTheChosenStyle()
		{
			// Drive F holds a DVD+RW that is not blank; a rewritable disc still burns.
			string drive = MakeDrive(m_Root, "F", "CD,DVD", "type=DVD+RW;blank=0");
			VideoAndSlideshowBurner burner = new VideoAndSlideshowBurner(VideoAndSlideshowBurner.DiscType.DVD, VideoAndSlideshowBurner.VideoStandard.NTSC);
			burner.LoadStylesets(ShippedStyles());
			Styleset[] sets = burner.GetStylesetList();
			string style = sets[0].GetStyleList()[0];
			// The style thumbnail comes back as a GDI bitmap handle, rendered at the size that was
			// asked for.
			using (Bitmap thumb = Image.FromHbitmap(burner.GetStyleThumb(sets[0].Name, style, 240, 150)))
				Assert.Equal(new Size(240, 150), thumb.Size);

			for (int i = 0; i < 2; i++)
			{
				string picture = Path.Combine(m_Root, "pic" + i + ".png");
				using (Bitmap bmp = new Bitmap(8, 8))
					bmp.Save(picture);
				VideoAndSlideshowBurner.SlideInfo slide = new VideoAndSlideshowBurner.SlideInfo();
				slide.Path = picture;
				// Each slide asks for 5 s, but fitting to the music overrides this.
				slide.SlideDuration = 5;
				slide.BgColor = new VideoAndSlideshowBurner.PiRGBColor(0, 0, 0);
				burner.AddSlide(slide);
			}
			burner.SlideBackgroundAudio = MakeWav(m_Root, "music.wav", 4);
			// Two slides fitted to the 4 s of music run 2 s each, which is what the
			// "SLIDE_002.png|2|6|" line checks: the second slide, 2 s, transition 6.
			Assert.True(burner.CanFitSlidesToAudio);
			burner.FitSlidesToAudio = true;
			// The original pictures are also copied to the disc's PICTURES folder under their own
			// names.
			burner.ArchiveSlideOriginals = true;
			burner.SlideshowTitle = "Holiday";
			burner.SetAllTransitionIDs(6);
			burner.SetStyle(sets[0].Name, style);

			Assert.Equal(DiscBurner.BurnProgressHandler.CompletionCode.Success, Burn(burner, SelectDrive(burner)).Code);
			string disc = Path.Combine(drive, "disc");
			string show = File.ReadAllText(Path.Combine(disc, "VIDEO_TS", "SLIDES", "slideshow.txt"));
			Assert.Contains("SLIDE_002.png|2|6|", show);
			Assert.True(File.Exists(Path.Combine(disc, "VIDEO_TS", "SLIDES", "MUSIC.wav")));
			Assert.True(File.Exists(Path.Combine(disc, "PICTURES", "pic1.png")));
			Assert.Contains("Holiday", File.ReadAllText(Path.Combine(disc, "VIDEO_TS", "MENU", "menu.txt")));
			// The menu image is 480 lines high, the height of an NTSC picture.
			using (Bitmap menu = new Bitmap(Path.Combine(disc, "VIDEO_TS", "MENU", "menu.png")))
				Assert.Equal(480, menu.Height);
		}

		class ReadProgress : DiscReader.ReadProgressHandler
		{
			public readonly ManualResetEvent Done = new ManualResetEvent(false);
			/// <summary>
			/// The index of each track as the reader starts it.
			/// </summary>
			public readonly List<int> Tracks = new List<int>();
			public CompletionCode Code;
			public override void OnBeginTrack(int index) { Tracks.Add(index); }
			public override void OnMessage(SonicText sonicText) { }
			public override void OnProgress(double progress) { }
			public override void OnComplete(CompletionCode code) { Code = code; Done.Set(); }
			public override void OnError(SonicText sonicText) { Done.Set(); }
			public override void OnInsertMedia() { }
		}

		[Fact]
		public void ChosenTracksOfAnAudioCDAreCopiedAsTheCopyFromCDSessionAsks()
		{
			// Drive G cannot write. It holds a CD-ROM with three tracks of 0.1, 0.2 and 0.3 s.
			string drive = MakeDrive(m_Root, "G", "", "type=CD-ROM;blank=0");
			Directory.CreateDirectory(Path.Combine(drive, "disc"));
			for (int i = 1; i <= 3; i++)
				MakeWav(Path.Combine(drive, "disc"), "Track0" + i + ".wav", 0.1 * i);
			DiscReader reader = new DiscReader();
			// Uses the device whose name starts with G, reading its media status first.
			foreach (BurnDevice device in reader.DeviceList)
				if (device.Name[0] == 'G')
				{
					device.CheckDeviceStatus();
					reader.BurnDevice = device;
				}
			reader.FileFormat = DiscReader.Format.WMA;
			ReadProgress progress = new ReadProgress();
			reader.SetReadProgressHandler(progress);
			reader.DestinationDirectory = Path.Combine(m_Root, "rip");
			// Asks for tracks 3 and 1, in that order.
			reader.BeginRead(new int[] { 3, 1 });
			Assert.True(progress.Done.WaitOne(20000));

			Assert.Equal(DiscReader.ReadProgressHandler.CompletionCode.Success, progress.Code);
			// The indices are 0 and 1, the positions among the two tracks read, not their numbers
			// on the disc.
			Assert.Equal(new int[] { 0, 1 }, progress.Tracks.ToArray());
			Assert.Equal(2, reader.FileList.Length);
			// The copy is named "Track 03.wma", and its bytes are those of the source track.
			Assert.Equal(File.ReadAllBytes(Path.Combine(drive, "disc", "Track03.wav")), File.ReadAllBytes(Path.Combine(m_Root, "rip", "Track 03.wma")));
			reader.Dispose();
		}

		class PlayerProgress : PortableAudioPlayerManager.ProgressHandler
		{
			public readonly ManualResetEvent Done = new ManualResetEvent(false);
			public CompletionCode Code;
			public override void OnMessage(SonicText sonicText) { }
			public override void OnProgress(double progress) { }
			public override void OnComplete(CompletionCode code) { Code = code; Done.Set(); }
			public override void OnError(SonicText sonicText) { Done.Set(); }
		}

		[Fact]
		public void FilesUploadedToAPortablePlayerAreListedByArtist()
		{
			// A portable player is a folder under Devices/Players, described by its player.txt.
			string player = Path.Combine(m_Root, "Devices", "Players", "Player");
			Directory.CreateDirectory(player);
			File.WriteAllText(Path.Combine(player, "player.txt"), "name=Player\ncapacity=1000000\n");
			string song = Path.Combine(m_Root, "tagged.mp3");
			// A 128-byte ID3v1 tag: "TAG", then the title at byte 3, the artist at byte 33, and
			// the genre byte at 127, which the manager lists back as Pop.
			byte[] tag = new byte[128];
			System.Text.Encoding.ASCII.GetBytes("TAGTune").CopyTo(tag, 0);
			System.Text.Encoding.ASCII.GetBytes("Band").CopyTo(tag, 33);
			tag[127] = 13;
			File.WriteAllBytes(song, tag);

			PortableAudioPlayerManager manager = new PortableAudioPlayerManager();
			Assert.True(manager.DeviceCount > 0);
			manager.Device = manager.GetDevice(0);
			PlayerProgress progress = new PlayerProgress();
			manager.SetReadProgressHandler(progress);
			manager.BeginWrite(new string[] { song });
			Assert.True(progress.Done.WaitOne(20000));

			Assert.Equal(PortableAudioPlayerManager.ProgressHandler.CompletionCode.Success, progress.Code);
			Assert.Equal(new string[] { "Tune" }, manager.GetTrackList("Band", PortableAudioPlayerManager.TrackType.Artist));
			Assert.Equal(new string[] { "Pop" }, manager.GenreList);
			// The file is the 128-byte tag alone, so free space drops from 1000000 to 999872.
			Assert.Equal(1000000UL - 128, manager.GetDevice(0).FreeSpace);
			manager.Dispose();
		}
	}
}
