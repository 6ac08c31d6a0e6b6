using System;
using System.Collections.Specialized;
using System.IO;
using System.Threading;
using CommonUIManaged;
using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;
using SimpleBurnEngineManaged;
using UploadMp3Device;
using Xunit;

namespace Program.Tests.Music
{
	/// <summary>
	/// Uploading the tracks selected in My Music to a portable player as the upload wizard does: the selection through
	/// SelectedTracksMediaHandlerImpl, the device through TaltaRoMediaHandlerImpl over the burn engine stand-in's player (a folder
	/// with a capacity).
	/// </summary>
	[Collection("BurnEngine")]
	public class UploadMp3DeviceTests : IDisposable
	{
		/// <summary>
		/// A fresh Guid per instance, and xUnit makes one instance per test, so no test sees
		/// another's device folder or files.
		/// </summary>
		readonly string root = Path.Combine(Path.GetTempPath(), "upload-" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// Two tracks by Ann Arbor on First Light (Jazz) and one by Bo Brook on Second Wind (Folk),
		/// added in the constructor.
		/// </summary>
		readonly CDCollection selected = new CDCollection();

		/// <summary>
		/// Done is set on both completion and error, so a failed copy ends the wait; Code stays
		/// null on error and the Success check then fails.
		/// </summary>
		class Progress : PortableAudioPlayerManager.ProgressHandler
		{
			public readonly ManualResetEvent Done = new ManualResetEvent(false);
			public CompletionCode? Code;
			public override void OnComplete(CompletionCode code) { Code = code; Done.Set(); }
			public override void OnError(SonicText sonicText) { Done.Set(); }
			public override void OnMessage(SonicText sonicText) { }
			public override void OnProgress(double progress) { }
		}

		public UploadMp3DeviceTests()
		{
			Directory.CreateDirectory(root);
			// Set before any device handler is made, since the handlers find the player under this
			// folder.
			Environment.SetEnvironmentVariable("SIMPLEBURNENGINE_DEVICES", Path.Combine(root, "Devices"));
			AudioPlayer player = new AudioPlayer();	// not the program's (D3DApp.AudioPlayer): the DMX job tests use that one meanwhile
			selected.AddTrack(player.NewMedia(MusicFiles.Mp3(root, "a1", "Morning", "Ann Arbor", "First Light", "Jazz", "1", 1, 8)));
			selected.AddTrack(player.NewMedia(MusicFiles.Mp3(root, "a2", "Noon", "Ann Arbor", "First Light", "Jazz", "2", 1, 8)));
			selected.AddTrack(player.NewMedia(MusicFiles.Mp3(root, "b1", "Evening", "Bo Brook", "Second Wind", "Folk", "1", 1, 80)));
		}

		public void Dispose()
		{
			Environment.SetEnvironmentVariable("SIMPLEBURNENGINE_DEVICES", null);
			Directory.Delete(root, true);
		}

		/// <summary>
		/// The player exists only once this folder and its player.txt are written;
		/// NoDeviceIsNotReady depends on never calling this.
		/// </summary>
		string Player(ulong capacity)
		{
			string player = Path.Combine(Path.Combine(Path.Combine(root, "Devices"), "Players"), "Player");
			Directory.CreateDirectory(player);
			File.WriteAllText(Path.Combine(player, "player.txt"), "name=Player\ncapacity=" + capacity + "\n");
			return player;
		}

		StringCollection Files()
		{
			StringCollection files = new StringCollection();
			foreach (MediaTrack track in selected)
				files.Add(track.FileName);
			return files;
		}

		[Fact]
		public void ThreeSelectedTracksAreCopiedAndListedByArtist()
		{
			string player = Player(10000000);
			TaltaRoMediaHandlerImpl device = new TaltaRoMediaHandlerImpl();
			Assert.True(device.IsReady());
			ulong free = device.GetFreeSpace();
			Progress progress = new Progress();
			device.SetProgressHandler(progress);
			device.BeginWrite(Files());
			Assert.True(progress.Done.WaitOne(20000));
			Assert.Equal(PortableAudioPlayerManager.ProgressHandler.CompletionCode.Success, progress.Code);

			Assert.Equal(3, Directory.GetFiles(player, "*.mp3", SearchOption.AllDirectories).Length);
			// The device reports less free space once the three files are on it.
			Assert.True(device.GetFreeSpace() < free);
			Assert.Equal(new[] { "Ann Arbor", "Bo Brook" }, Sorted(device.GetAllArtists()));
			Assert.Equal(new[] { "Morning", "Noon" }, Sorted(device.GetTracksForArtist("Ann Arbor")));
			Assert.Equal(new[] { "First Light" }, Sorted(device.GetAlbumsForArtist("Ann Arbor")));
			device.Dispose();
		}

		[Fact]
		public void ADeviceTooSmallRefusesAndGetsNothing()
		{
			string player = Player(1000);
			TaltaRoMediaHandlerImpl device = new TaltaRoMediaHandlerImpl();
			Assert.True(device.IsReady());
			// The refusal comes from BeginWrite itself, before any copy starts, so the player
			// stays empty.
			Assert.Throws<SonicException>(() => device.BeginWrite(Files()));
			Assert.Empty(Directory.GetFiles(player, "*.mp3", SearchOption.AllDirectories));
			device.Dispose();
		}

		[Fact]
		public void NoDeviceIsNotReady()
		{
			TaltaRoMediaHandlerImpl device = new TaltaRoMediaHandlerImpl();
			Assert.False(device.IsReady());
		}

		[Fact]
		public void TheSelectionIsGroupedByGenreArtistAndAlbum()
		{
			// GetTracksForAlbum("First Light") yields 2, since a1 and a2 share that album.
			SelectedTracksMediaHandlerImpl selection = new SelectedTracksMediaHandlerImpl(selected);
			Assert.True(selection.Validate());
			Assert.Equal(new[] { "Folk", "Jazz" }, Sorted(selection.GetAllGenres()));
			Assert.Equal(new[] { "Ann Arbor", "Bo Brook" }, Sorted(selection.GetAllArtists()));
			Assert.Equal(2, selection.GetTracksForAlbum("First Light").Count);
			Assert.Equal("Evening", selection.GetTracksForGenre("Folk")[0].Title);
		}

		/// <summary>
		/// An ordinal sort gives a fixed order whatever the culture, e.g. "Ann Arbor" before "Bo
		/// Brook".
		/// </summary>
		static string[] Sorted(StringCollection c)
		{
			string[] a = new string[c.Count];
			c.CopyTo(a, 0);
			Array.Sort(a, System.StringComparer.Ordinal);
			return a;
		}
	}
}
