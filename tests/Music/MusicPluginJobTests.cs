using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CommonUIManaged;
using CommonUIManaged.Engine;
using CommonUIManaged.PlugIn;
using CommonUIManaged.UIObjects;
using CommonUIManaged.Utility;
using MyMusic;
using Program.Tests.Shell;
using VelmeNix.Plugin;
using Xunit;

namespace Program.Tests.Music
{
	/// <summary>
	/// The music plug-ins' jobs in the running DMX (tests/Shell DMXStart): each plug-in added just behind the descriptor's
	/// licence check, as DMXPluginApp.CreatePluginFromDMXFile makes it, and opened through the program's own path.
	/// </summary>
	[Collection("DMX engine")]
	public class MusicPluginJobTests
	{
		/// <summary>
		/// A descriptor as a .dmx file would give it: the DLL under Plugins\&lt;assembly&gt;\ in
		/// the current directory, and its type by full name. It is registered under Music with the
		/// given verb.
		/// </summary>
		internal static DMXPlugInDll Plugin(DMXStart dmx, Type type, string menu, LocationKey.Verb action)
		{
			DMXPlugInDll plugIn = new DMXPlugInDll();
			plugIn.FileName = type.Assembly.GetName().Name + ".dmx";
			plugIn.Location = Directory.GetCurrentDirectory() + "\\Plugins\\" + type.Assembly.GetName().Name + "\\" + type.Assembly.GetName().Name + ".dll";
			plugIn.IsPathRelative = true;
			plugIn.MenuItem = menu;
			plugIn.Company = "Northwind Media";
			plugIn.Type = type.FullName;
			dmx.AddPluginBehindLicenceCheck(plugIn, Category.CategoryID.Music, action);
			return plugIn;
		}

		/// <summary>
		/// Pumps the program's events between polls, so work queued on this thread can run. It
		/// checks once more at the end, so a condition met at the deadline still counts.
		/// </summary>
		internal static bool Until(Func<bool> done, int ms)
		{
			System.Diagnostics.Stopwatch sw = System.Diagnostics.Stopwatch.StartNew();
			while (!done() && sw.ElapsedMilliseconds < ms)
			{
				D3DApp.GoEvents();
				System.Threading.Thread.Sleep(20);
			}
			return done();
		}

		/// <summary>My Music behind the licence check, opened from the toolbar's music button (DMXView.LaunchMusic).</summary>
		internal static MyMusic.Plugin.MyMusicPane OpenMyMusic(DMXStart dmx)
		{
			Plugin(dmx, typeof(MyMusicPlugin), "My Music", LocationKey.Verb.Go);
			((VelmeNix.App.DMXView)dmx.App.View).LaunchMusic(null);
			// The wait's result is not checked; IsType below reports whatever pane is current.
			Until(() => dmx.App.View.CurrentPane is MyMusic.Plugin.MyMusicPane, 5000);
			return Assert.IsType<MyMusic.Plugin.MyMusicPane>(dmx.App.View.CurrentPane);
		}

		[Fact]
		public void MyMusicOpensOnItsLibraryWithThePlayer()
		{
			using (DMXStart dmx = new DMXStart())
			{
				OpenMyMusic(dmx);
				Assert.NotNull(D3DApp.AudioPlayer);
			}
		}

		[Fact]
		public void CopyFromCDButtonInMyMusicIsRefusedWithoutTheRippingLicence()
		{
			using (DMXStart dmx = new DMXStart())
			{
				Plugin(dmx, typeof(CDRip.CDRipPlugin), "Copy from CD", LocationKey.Verb.Reserved_Not_Set);
				MyMusic.Plugin.MyMusicPane pane = OpenMyMusic(dmx);
				pane.RaiseClickEvent(pane["cdrip.shortcut.button"], EventArgs.Empty);	// its one answer, Copy from CD: no menu
				dmx.Pump();
				Assert.False(D3DApp.theApp.IsRippingCDEnabled);
				Assert.IsType<BrowserPane>(dmx.App.View.CurrentPane);	// the licence answer sends it to the upgrade page instead of the wizard
			}
		}

		[Fact]
		public void UpdateLibraryFindsTheFolderMusicAndListsItByAlbumArtistAndGenre()
		{
			string dir = Path.Combine(Path.GetTempPath(), "update-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path.Combine(dir, "sub"));
			// 17 s gives 272000 audio bytes, above the 256000 the scan is given, so both files are
			// found.
			string[] found = {
				MusicFiles.Mp3(dir, "a1", "Morning", "Hal Hart", "Harbour", "Jazz", "1", 17, 8),
				MusicFiles.Mp3(Path.Combine(dir, "sub"), "b1", "Evening", "Ivy Ives", "Inland", "Folk", "1", 17, 80) };
			string small = MusicFiles.Mp3(dir, "c1", "Jingle", "Cy Cole", "Short Ones", "Pop", "1", 1, 13);	// under the scan's 256000 bytes
			File.WriteAllText(Path.Combine(dir, "notes.txt"), "not music");
			// Waited for, so the link exists before the scan starts.
			System.Diagnostics.Process.Start("ln", "-s .. \"" + Path.Combine(dir, "sub", "up") + "\"").WaitForExit();	// a link back up: not followed
			try
			{
				using (DMXStart dmx = new DMXStart())
				using (Boxes boxes = new Boxes(DialogResult.OK))
				{
					MyMusic.Plugin.MyMusicPane home = OpenMyMusic(dmx);
					home.RaiseClickEvent(home["acquire.button"], EventArgs.Empty);	// Import: My Music's library search answers it
					MyMusic.Plugin.UpdateLibraryPane pane = Assert.IsType<MyMusic.Plugin.UpdateLibraryPane>(dmx.App.View.CurrentPane);
					// MusicPane.UpdateLibrary scans the fixed drives but the Windows folder (here: / whole); the test's scope is
					// the folder made above, as a user's drive holds it
					pane.Receive(home, new MediaHandlerImpl(), dir, "", 256000);
					pane["find.music"].RaiseClickEvent(pane["find.music"], EventArgs.Empty);
					// OK shows once the scan is done; the wait is bounded at 20 s.
					Assert.True(Until(() => pane["ok.button"].Visible, 20000));
					pane["ok.button"].RaiseClickEvent(pane["ok.button"], EventArgs.Empty);
					Assert.Same(home, dmx.App.View.CurrentPane);

					// A new handler, so the asserts read the library as stored, not the pane's own
					// copy.
					MediaHandlerImpl library = new MediaHandlerImpl();
					Assert.Contains("Harbour", library.GetAllAlbums().Cast());
					Assert.Contains("Inland", library.GetAllAlbums().Cast());
					Assert.DoesNotContain("Short Ones", library.GetAllAlbums().Cast());
					Assert.Equal(new[] { "Ivy Ives" }, library.GetArtistsForGenre("Folk").Cast());
					Assert.Equal("Morning", Assert.Single(library.GetTracksForArtist("Hal Hart").Cast<MediaTrack>(), t => t.FileName.StartsWith(dir)).Title);
					// The scan and import ran without any box.
					Assert.Empty(boxes.Shown);
				}
			}
			finally
			{
				// Only the two found files are removed from the library; the small one was never
				// added. This is done before the folder goes.
				AudioPlayer player = new AudioPlayer();
				foreach (string f in found)
					player.RemoveTrackFromMediaLibrary(player.NewMedia(f));
				Directory.Delete(dir, true);
			}
		}

		/// <summary>The tracks of an album in My Music's album view, as a click on its cover opens them.</summary>
		internal static MyMusic.Plugin.TrackPane OpenAlbum(DMXStart dmx, MyMusic.Plugin.MyMusicPane home, string album)
		{
			// First throws if the album has no cover, so the test fails here.
			UIObject cover = home["album.list"].Children.Values.OfType<MyMusic.Controls.AlbumButton>().First(b => b.Name == album);
			cover.RaiseClickEvent(cover, EventArgs.Empty);
			dmx.Pump();
			return Assert.IsType<MyMusic.Plugin.TrackPane>(dmx.App.View.CurrentPane);
		}

		// Tracks chosen in an album while its music plays join the player's current play list, unchosen they leave it
		// (TrackPane.UpdatePlaylist)
		[Fact]
		public void TracksChosenInAnAlbumWhileItPlaysJoinAndLeaveTheCurrentPlayList()
		{
			string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "queue-" + Guid.NewGuid().ToString("N"))).FullName;
			// Substring(6, 8) takes the 8 hex digits after "queue-", so the album name is unique
			// to this run and matches no other album in the library.
			string album = "Queue " + Path.GetFileName(dir).Substring(6, 8);
			string[] files = {
				MusicFiles.Mp3(dir, "q1", "One", "Hal Hart", album, "Jazz", "1", 30, 8),
				MusicFiles.Mp3(dir, "q2", "Two", "Hal Hart", album, "Jazz", "2", 30, 8),
				MusicFiles.Mp3(dir, "q3", "Three", "Hal Hart", album, "Jazz", "3", 30, 8) };
			try
			{
				using (DMXStart dmx = new DMXStart())
				{
					foreach (string f in files)
						new MediaHandlerImpl().AddFileToMediaLibrary(f);
					MyMusic.Plugin.TrackPane tracks = OpenAlbum(dmx, OpenMyMusic(dmx), album);
					// Ordered by track number, so b[0], b[1] and b[2] are One, Two and Three.
					TrackButton[] b = tracks["track.list"].Children.Values.OfType<TrackButton>().OrderBy(x => x.Track.TrackNumber).ToArray();
					b[0].RaiseClickEvent(b[0], EventArgs.Empty);	// One and Two chosen, played from One
					b[1].RaiseClickEvent(b[1], EventArgs.Empty);
					b[0].RaiseDoubleClickEvent(b[0], EventArgs.Empty);
					Assert.IsType<MyMusic.Plugin.MusicPlaybackPane>(dmx.App.View.CurrentPane);
					Assert.True(Until(() => D3DApp.AudioPlayer.IsPlaying(), 2000));
					VelmeNix.Panes.TransPane toolbar = ((VelmeNix.App.DMXView)dmx.App.View).TransPane;
					toolbar.RaiseClickEvent(toolbar["toolbar.back"], EventArgs.Empty);
					Assert.Same(tracks, dmx.App.View.CurrentPane);

					b[2].RaiseClickEvent(b[2], EventArgs.Empty);	// Three joins the list being played, Two leaves it
					b[1].RaiseClickEvent(b[1], EventArgs.Empty);
					// Changing the chosen tracks does not change the track playing.
					Assert.Equal("One", D3DApp.AudioPlayer.CurrentTrack.Title);
					VelmeNix.Panes.ControlPane control = ((VelmeNix.App.DMXView)dmx.App.View).ControlPane;
					control.RaiseClickEvent(control["transport.trackfwd"], EventArgs.Empty);	// >|
					// With Two gone from the list, the next track after One is Three.
					Assert.Equal("Three", D3DApp.AudioPlayer.CurrentTrack.Title);
					// The wait's result is not checked; the assert below reports the title.
					Until(() => ((Text)dmx.App.View.DMXFollowMePane["track.title"]).Name == "Three", 2000);
					Assert.Equal("Three", ((Text)dmx.App.View.DMXFollowMePane["track.title"]).Name);	// the mini player's title follows
					Assert.True(Until(() => System.Text.RegularExpressions.Regex.IsMatch(control.Time.Name, "^00:00:0[1-9] "), 8000), control.Time.Name);	// any played time: a busy machine may skip a second
					control.RaiseClickEvent(control["transport.stop"], EventArgs.Empty);	// stopped: the clock goes back to the start
					Assert.True(Until(() => control.Time.Name.StartsWith("00:00:00 "), 2000), control.Time.Name);
				}
			}
			finally
			{
				AudioPlayer player = new AudioPlayer();
				foreach (string f in files)
					player.RemoveTrackFromMediaLibrary(player.NewMedia(f));
				Directory.Delete(dir, true);
			}
		}

		// The now-playing pane: the control pane's Play after Stop plays the pane's tracks again (MusicPlaybackPane.OnPlay); back
		// on the album, a click on the mini player's album art (a Bitmap whose MouseDown it hooks) opens the pane again
		[Fact]
		public void NowPlayingPlaysAgainAfterStopAndTheMiniPlayersArtOpensIt()
		{
			string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "again-" + Guid.NewGuid().ToString("N"))).FullName;
			string album = "Again " + Path.GetFileName(dir).Substring(6, 8);
			string[] files = { MusicFiles.Mp3(dir, "a1", "One", "Hal Hart", album, "Jazz", "1", 30, 8) };
			try
			{
				using (DMXStart dmx = new DMXStart())
				{
					new MediaHandlerImpl().AddFileToMediaLibrary(files[0]);
					MyMusic.Plugin.TrackPane tracks = OpenAlbum(dmx, OpenMyMusic(dmx), album);
					// Single: the album holds only this track.
					TrackButton one = tracks["track.list"].Children.Values.OfType<TrackButton>().Single();
					one.RaiseDoubleClickEvent(one, EventArgs.Empty);
					Assert.IsType<MyMusic.Plugin.MusicPlaybackPane>(dmx.App.View.CurrentPane);
					VelmeNix.Panes.ControlPane control = ((VelmeNix.App.DMXView)dmx.App.View).ControlPane;
					Assert.True(Until(() => D3DApp.AudioPlayer.IsPlaying(), 2000));
					control.RaiseClickEvent(control["transport.stop"], EventArgs.Empty);
					// Play is pressed only once it is enabled again after Stop.
					Assert.True(Until(() => !D3DApp.AudioPlayer.IsPlaying() && control["transport.play"].Enabled, 2000));
					control.RaiseClickEvent(control["transport.play"], EventArgs.Empty);
					Assert.True(Until(() => D3DApp.AudioPlayer.IsPlaying(), 2000), "Play after Stop");

					dmx.App.View.FireTransPaneButtonEvents("toolbar.back");
					Assert.Same(tracks, dmx.App.View.CurrentPane);
					UIObject art = dmx.App.View.DMXFollowMePane["album.art"];
					Assert.True(Until(() => dmx.App.View.DMXFollowMePane.Visible, 2000), "mini player shown");
					Program.Tests.DVD.DVDPlaybackTests.ClickAt(art);
					Assert.True(Until(() => dmx.App.View.CurrentPane is MyMusic.Plugin.MusicPlaybackPane, 5000), "the now-playing pane");
					control.RaiseClickEvent(control["transport.stop"], EventArgs.Empty);
				}
			}
			finally
			{
				new AudioPlayer().RemoveTrackFromMediaLibrary(new AudioPlayer().NewMedia(files[0]));
				Directory.Delete(dir, true);
			}
		}

		// The now-playing pane's Visualization, then the toolbar's Back: the visualization follows the user and the now-playing
		// pane is the page again, drawn as before; a track that ends on the visualization also goes back to it
		// (VisualizationPane.OnStateChanged)
		[Theory]
		[InlineData(30, true)]
		[InlineData(2, false)]
		public void BackOrTheTracksEndFromTheVisualizationShowsTheNowPlayingPane(int seconds, bool back)
		{
			string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "visual-" + Guid.NewGuid().ToString("N"))).FullName;
			// "visual-" is 7 characters, so 8 hex digits of the folder name follow it.
			string album = "Visual " + Path.GetFileName(dir).Substring(7, 8);
			string file = MusicFiles.Mp3(dir, "v1", "One", "Hal Hart", album, "Jazz", "1", seconds, 8);
			try
			{
				using (DMXStart dmx = new DMXStart())
				{
					new MediaHandlerImpl().AddFileToMediaLibrary(file);
					TrackButton one = OpenAlbum(dmx, OpenMyMusic(dmx), album)["track.list"].Children.Values.OfType<TrackButton>().Single();
					one.RaiseDoubleClickEvent(one, EventArgs.Empty);
					MyMusic.Plugin.MusicPlaybackPane now = Assert.IsType<MyMusic.Plugin.MusicPlaybackPane>(dmx.App.View.CurrentPane);
					Assert.True(Until(() => D3DApp.AudioPlayer.IsPlaying(), 2000));
					// The colour drawn at the Import button before leaving, compared after the
					// return.
					System.Drawing.Color import = Program.Tests.DVD.DVDPlaybackTests.Drawn(now["acquire.button"]);
					now.RaiseClickEvent(now["visualization"], EventArgs.Empty);
					Assert.IsType<MyMusic.Plugin.VisualizationPane>(dmx.App.View.CurrentPane);
					if (back)
					{
						VelmeNix.Panes.TransPane toolbar = ((VelmeNix.App.DMXView)dmx.App.View).TransPane;
						toolbar.RaiseClickEvent(toolbar["toolbar.back"], EventArgs.Empty);
					}
					// In the 2 s case nothing is clicked: the track ends on its own within the 5 s
					// wait.
					Assert.True(Until(() => dmx.App.View.CurrentPane == now, 5000), "the now-playing pane");
					Assert.Equal(import, Program.Tests.DVD.DVDPlaybackTests.Drawn(now["acquire.button"]));	// shown, and nothing over it
					// Stopped directly, so playback does not go on past the test.
					D3DApp.AudioPlayer.Stop();
				}
			}
			finally
			{
				new AudioPlayer().RemoveTrackFromMediaLibrary(new AudioPlayer().NewMedia(file));
				Directory.Delete(dir, true);
			}
		}

		// My Music's Settings: the General page's music folder chosen in the folder picker, kept by OK and shown again
		[Fact]
		public void MusicFolderChosenOnMyMusicsGeneralSettingsPageIsKept()
		{
			string root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "music-folder-" + Guid.NewGuid().ToString("N"))).FullName;
			// The setting is saved here and restored in finally, whatever the test does.
			string songs = Directory.CreateDirectory(Path.Combine(root, "Songs")).FullName, before = SettingArgu.MusicSetting_General_HomeDirectory;
			// Made before try so finally can dispose it. Its ticks run inside the picker's own
			// message loop.
			System.Windows.Forms.Timer user = new System.Windows.Forms.Timer { Interval = 100 };
			try
			{
				SettingArgu.MusicSetting_General_HomeDirectory = root;
				using (DMXStart dmx = new DMXStart())
				{
					MyMusic.Plugin.MyMusicPane home = OpenMyMusic(dmx);
					home.RaiseClickEvent(home["settings.button"], EventArgs.Empty);	// the settings list at My Music's items
					VelmeNix.Panes.SettingsPane settings = Assert.IsType<VelmeNix.Panes.SettingsPane>(dmx.App.View.CurrentPane);
					settings.SettingsList.RaiseClickEvent(settings.SettingsList["0"], EventArgs.Empty);
					MyMusic.MusicSettingGeneral page = Assert.IsType<MyMusic.MusicSettingGeneral>(dmx.App.View.CurrentPane);
					Assert.Equal(root, ((Text)page["pathinfo"]).Name);

					// the user in the folder picker (its own message loop): opens "Songs", then OK
					user.Tick += delegate
					{
						UIObject picker = dmx.App.View.CurrentPane;
						// Ticks before the picker is the current pane do nothing and wait for the
						// next one.
						if (picker == null || picker.ID != "file.selector")
							return;
						// Stopped first, so the picker is answered only once.
						user.Stop();
						UIObject browser = picker["file.browser"];
						ThumbButton folder = browser.Children.Values.OfType<ThumbButton>().FirstOrDefault(b => b.Name == "Songs");
						if (folder != null)
							browser.RaiseClickEvent(folder, EventArgs.Empty);
						// If Songs was not found and OK stays disabled, Cancel closes the picker
						// and the assert on the path fails.
						picker.RaiseClickEvent(picker[picker["ok.button"].Enabled ? "ok.button" : "cancel.button"], EventArgs.Empty);
					};
					user.Start();
					// Returns only after the picker's loop ends, so the path is set when it is
					// read.
					page.RaiseClickEvent(page["select.button"], EventArgs.Empty);
					Assert.Equal(songs, ((Text)page["pathinfo"]).Name);
					page.RaiseClickEvent(page["ok.button"], EventArgs.Empty);
					Assert.Equal(songs, SettingArgu.MusicSetting_General_HomeDirectory);
					Assert.Same(settings, dmx.App.View.CurrentPane);
					settings.SettingsList.RaiseClickEvent(settings.SettingsList["0"], EventArgs.Empty);
					Assert.Equal(songs, ((Text)dmx.App.View.CurrentPane["pathinfo"]).Name);
				}
			}
			finally
			{
				user.Dispose();
				SettingArgu.MusicSetting_General_HomeDirectory = before;
				Directory.Delete(root, true);
			}
		}

		[Fact]
		public void UploadCopiesTheTracksChosenInMyMusicToThePlayer()
		{
			string root = Path.Combine(Path.GetTempPath(), "upload-" + Guid.NewGuid().ToString("N"));
			string player = Path.Combine(Path.Combine(Path.Combine(root, "Devices"), "Players"), "Player");
			Directory.CreateDirectory(root);
			Environment.SetEnvironmentVariable("SIMPLEBURNENGINE_DEVICES", Path.Combine(root, "Devices"));
			// "upload-" is 7 characters, so 8 hex digits follow it.
			string album = "Upload " + Path.GetFileName(root).Substring(7, 8);
			string[] files = {
				MusicFiles.Mp3(root, "a1", "Morning", "Hal Hart", album, "Jazz", "1", 1, 8),
				MusicFiles.Mp3(root, "a2", "Noon", "Hal Hart", album, "Jazz", "2", 1, 8),
				MusicFiles.Mp3(root, "a3", "Evening", "Hal Hart", album, "Jazz", "3", 1, 8) };
			try
			{
				using (DMXStart dmx = new DMXStart())
				using (Boxes boxes = new Boxes(DialogResult.OK))
				{
					foreach (string f in files)
						new MediaHandlerImpl().AddFileToMediaLibrary(f);
					try
					{
						// the album's tracks chosen in My Music (with none chosen, Upload says so in a box and stops)
						Plugin(dmx, typeof(UploadMp3Device.UploadMp3DevicePlugin), "Upload to device", LocationKey.Verb.Reserved_Not_Set);
						MyMusic.Plugin.TrackPane tracks = OpenAlbum(dmx, OpenMyMusic(dmx), album);
						tracks["select.all.button"].RaiseClickEvent(tracks["select.all.button"], EventArgs.Empty);
						// All three tracks of the album are chosen.
						Assert.Equal(3, tracks.GetSelectedTracks().Count);

						// Upload, the button the plug-in adds to the pane's noun toolbar (its EventList asks with no verb)
						DMXStart.ClickItem(tracks["noun.toolbar"]["event.list"], "Upload to MP3 device");
						Wizard wizard = Assert.IsAssignableFrom<Wizard>(dmx.App.View.CurrentPane);
						Assert.IsType<UploadMp3Device.ConnectionPage>(wizard.TestCurrentPage);
						Assert.False(wizard.TestCurrentPage.NextEnabled);	// no player yet: plugged in now, Test connection finds it
						Directory.CreateDirectory(player);
						File.WriteAllText(Path.Combine(player, "player.txt"), "name=Player\ncapacity=10000000\n");
						wizard.TestCurrentPage.RaiseClickEvent(wizard.TestCurrentPage["connect"], EventArgs.Empty);
						Assert.True(wizard.TestCurrentPage.NextEnabled);
						wizard.RaiseClickEvent(wizard["next.button"], EventArgs.Empty);
						Assert.IsType<UploadMp3Device.ArrangeTracksPage>(wizard.TestCurrentPage);
						Assert.True(wizard.TestCurrentPage.NextEnabled);	// all of them chosen, listed by artist
						wizard.RaiseClickEvent(wizard["next.button"], EventArgs.Empty);
						WizardPage uploading = Assert.IsType<UploadMp3Device.UploadingPage>(wizard.TestCurrentPage);
						Assert.True(Until(() => uploading.NextEnabled, 20000));	// Complete: the copy is done
						UIObject bar = uploading["progress"], fill = bar["progressbar.percentage"]["progressbar.fill"];
						// Right edges equal: the fill reaches the bar's end.
						Assert.Equal(bar.ItemRect.Right, fill.ItemRect.Right);	// the bar filled to its end

						// Searched with AllDirectories, since the copies may sit in subfolders of
						// the player.
						string[] copied = Directory.GetFiles(player, "*.mp3", SearchOption.AllDirectories);
						Assert.Equal(3, copied.Length);
						UploadMp3Device.TaltaRoMediaHandlerImpl device = new UploadMp3Device.TaltaRoMediaHandlerImpl();
						Assert.True(device.IsReady());
						Assert.Equal(new[] { "Hal Hart" }, device.GetAllArtists().Cast());
						device.Dispose();

						// Finish, then Upload again: the connected player's View tracks lists what is on it
						wizard.RaiseClickEvent(wizard["next.button"], EventArgs.Empty);
						Assert.Same(tracks, dmx.App.View.CurrentPane);
						DMXStart.ClickItem(tracks["noun.toolbar"]["event.list"], "Upload to MP3 device");
						wizard = Assert.IsAssignableFrom<Wizard>(dmx.App.View.CurrentPane);
						wizard.TestCurrentPage.RaiseClickEvent(wizard.TestCurrentPage["connect"], EventArgs.Empty);
						WizardPage view = Assert.IsType<UploadMp3Device.ViewTracksPage>(wizard.TestCurrentPage);
						Assert.Equal(new[] { "Evening", "Morning", "Noon" }, view["track.list"].Children.Values
							.OfType<CommonUIManaged.UIObjects.Button>().Select(b => b.Name).OrderBy(n => n).ToArray());
						Assert.Empty(boxes.Shown);
					}
					finally
					{
						// Runs while the program is still up, so its own player removes the
						// tracks.
						foreach (string f in files)
							D3DApp.AudioPlayer.RemoveTrackFromMediaLibrary(D3DApp.AudioPlayer.NewMedia(f));
					}
				}
			}
			finally
			{
				// Cleared so later tests don't find this root's devices.
				Environment.SetEnvironmentVariable("SIMPLEBURNENGINE_DEVICES", null);
				Directory.Delete(root, true);
			}
		}

		// A stand-in disc drive F (README "Stand-ins"), listed by DriverInfo as F:\; with tracks, an audio CD of them (tagged
		// MP3 bytes as TrackNN.cda: the stand-in engine copies a track's bytes, its player reads the tags as the CD's).
		static string CDDrive(string root, params string[] tracks)
		{
			Environment.SetEnvironmentVariable("SIMPLEBURNENGINE_DEVICES", Path.Combine(root, "Devices"));
			// With no tracks, the last argument is null and the drive holds no CD.
			string disc = Path.Combine(BurnEngineTests.MakeDrive(root, "F", "", tracks.Length == 0 ? null : "type=CD-ROM;blank=0"), "disc");
			Directory.CreateDirectory(disc);
			for (int i = 0; i < tracks.Length; i++)
				File.Move(MusicFiles.Mp3(disc, "t", tracks[i], "Cy Cole", Path.GetFileName(root), "Pop", "" + (i + 1), 1),
					Path.Combine(disc, string.Format("Track{0:00}.cda", i + 1)));
			return disc;
		}

		// Copy from CD behind the ripping licence (CheckConfig refuses it here): LoadPlugin's next steps, Load and the button's
		// load; the wizard lists the drives DriverInfo finds with an audio CD.
		static void CopyFromCD(DMXStart dmx, MyMusic.Plugin.MyMusicPane home)
		{
			DMXPlugInDll rip = Plugin(dmx, typeof(CDRip.CDRipPlugin), "Copy from CD", LocationKey.Verb.Reserved_Not_Set);
			ArrayList keys;
			// keys runs parallel to plugins, so rip's index gives its button's key.
			ArrayList plugins = dmx.Plugins.CheckForHandlingPlugins(Category.CategoryID.Music, LocationKey.Verb.View, out keys, home);
			LocationKey button = (LocationKey)keys[plugins.IndexOf(rip)];
			rip.ObjectType.InvokeMember("Load", System.Reflection.BindingFlags.InvokeMethod, null, rip.InstancePtr, new object[] { null });
			button.PluginLoad(button.Argument);
		}

		[Fact]
		public void CopyFromCDCopiesTheChosenTracksUnderArtistAndAlbumIntoTheLibrary()
		{
			// The root name is "rip-" plus 8 hex digits, and it is also the album name and the tag
			// the tracks carry.
			string root = Path.Combine(Path.GetTempPath(), "rip-" + Guid.NewGuid().ToString("N").Substring(0, 8)), home = SettingArgu.MusicSetting_General_HomeDirectory;
			CDDrive(root, "One", "Two", "Three");
			SettingArgu.MusicSetting_General_HomeDirectory = Directory.CreateDirectory(Path.Combine(root, "Music")).FullName;
			try
			{
				using (DMXStart dmx = new DMXStart())
				using (Boxes boxes = new Boxes(DialogResult.Cancel))	// (no drive listed: Cancel ends the ask for a CD)
				{
					CopyFromCD(dmx, OpenMyMusic(dmx));
					Wizard wizard = Assert.IsAssignableFrom<Wizard>(dmx.App.View.CurrentPane);
					Assert.IsType<CDRip.CopyPreferencePane>(wizard.TestCurrentPage);
					Assert.Equal("F:\\", ((CommonUIManaged.UIObjects.ComboBox)wizard.TestCurrentPage["source.audio.disc.combox"]).SelectedItemText);
					Assert.Equal("Preferences - step 1 of 4", ((Text)wizard["subtitle.text"]).Name);	// the page's name and the wizard's count agree
					wizard.RaiseClickEvent(wizard["next.button"], EventArgs.Empty);
					WizardPage select = Assert.IsType<CDRip.SelectTrackPane>(wizard.TestCurrentPage);
					// Ordered by file name, so Track01 to Track03 give One, Two and Three.
					TrackButton[] tracks = select["track.list"].Children.Values.OfType<TrackButton>().OrderBy(b => b.Track.FileName).ToArray();
					Assert.Equal(new[] { "One", "Two", "Three" }, tracks.Select(b => b.Track.Title));
					tracks[0].RaiseClickEvent(tracks[0], EventArgs.Empty);
					tracks[2].RaiseClickEvent(tracks[2], EventArgs.Empty);
					wizard.RaiseClickEvent(wizard["next.button"], EventArgs.Empty);
					WizardPage copying = Assert.IsType<CDRip.CopyingFromCDPane>(wizard.TestCurrentPage);
					// the reader ends on its own thread: the finish page is set up, then the session keeps the files copied
					Assert.True(Until(() => copying["return"].Visible && ((CopySession)wizard.Session).GetCopiedFiles().Count == 2, 20000));
					Assert.True(copying.NextEnabled);
					Assert.Equal(2, copying["copy.list"].Children.Values.OfType<CDRip.Controls.CopyButton>().Count());	// the tracks copied
					Assert.Equal("Finished - step 4 of 4", ((Text)wizard["subtitle.text"]).Name);

					// Copies go under Music\Cy Cole\<album>, with the album named after the root
					// folder.
					string[] copied = Directory.GetFiles(Path.Combine(Path.Combine(Path.Combine(root, "Music"), "Cy Cole"), Path.GetFileName(root)));
					Assert.Equal(new[] { "Track 01.mp3", "Track 03.mp3" }, copied.Select(Path.GetFileName).OrderBy(n => n));
					wizard.RaiseClickEvent(wizard["next.button"], EventArgs.Empty);	// Finish: ImportClient.OnCopyDone
					MediaTrack[] added = new MediaHandlerImpl().GetTracksForAlbum(Path.GetFileName(root)).Cast<MediaTrack>().OrderBy(t => t.Title).ToArray();
					Assert.Equal(new[] { "One", "Three" }, added.Select(t => t.Title));
					Assert.Equal(Path.Combine(root, "Music", "Cy Cole", Path.GetFileName(root), "Track 01.mp3"), added[0].FileName);	// one separator
					Assert.Empty(boxes.Shown);
				}
			}
			finally
			{
				AudioPlayer player = new AudioPlayer();
				// Removed by album name, since the wizard added the tracks under paths it chose.
				foreach (MediaTrack track in player.MediaList("Album", Path.GetFileName(root)))
					player.RemoveTrackFromMediaLibrary(track);
				SettingArgu.MusicSetting_General_HomeDirectory = home;
				Environment.SetEnvironmentVariable("SIMPLEBURNENGINE_DEVICES", null);
				Directory.Delete(root, true);
			}
		}

		// With no disc in the drive the program asks for one (Return/Cancel, again on Return while none is there); Cancel ends it.
		[Fact]
		public void CopyFromCDAsksForAnAudioCDWhenNoDriveHoldsOneAndCancelStaysInMyMusic()
		{
			string root = Path.Combine(Path.GetTempPath(), "rip-" + Guid.NewGuid().ToString("N"));
			CDDrive(root);
			try
			{
				using (DMXStart dmx = new DMXStart())
				using (Boxes boxes = new Boxes(DialogResult.Cancel))
				{
					MyMusic.Plugin.MyMusicPane home = OpenMyMusic(dmx);
					CopyFromCD(dmx, home);
					// Exactly one box: Cancel at the first ask ends it before any second ask.
					Assert.Equal(new[] { "Insert an audio CD and click Return." }, boxes.Shown.ToArray());
					Assert.Same(home, dmx.App.View.CurrentPane);
				}
			}
			finally
			{
				Environment.SetEnvironmentVariable("SIMPLEBURNENGINE_DEVICES", null);
				Directory.Delete(root, true);
			}
		}
	}
}
