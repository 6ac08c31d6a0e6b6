using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using CommonUIManaged;
using CommonUIManaged.Engine;
using CommonUIManaged.PlugIn;
using CommonUIManaged.UIObjects;
using CommonUIManaged.Utility;
using Program.Tests.Shell;
using VelmeNix.Plugin;
using Xunit;

namespace Program.Tests.BurnWizardPlugin
{
	/// <summary>
	/// The burn plug-in in the running DMX (tests/Shell DMXStart): added just behind its descriptor's licence check
	/// (setup/Plugins/BurnWizard.dmx: page 0, so it is asked for its buttons on every page), its Burn button taken from
	/// DMXPluginApp.CheckForHandlingPlugins and pressed through DMXPluginApp.LoadPlugin. Drives are folders (stand-in).
	/// </summary>
	[Collection("DMX engine")]
	public class BurnWizardJobTests : IDisposable
	{
		/// <summary>
		/// One folder per test instance, so the drives and files of two tests never meet.
		/// </summary>
		readonly string m_Root = Path.Combine(Path.GetTempPath(), "burnjob-" + Guid.NewGuid().ToString("N"));

		public BurnWizardJobTests()
		{
			Directory.CreateDirectory(m_Root);
			// The engine finds its recorders under this folder. Dispose clears the variable before
			// the folder is deleted.
			Environment.SetEnvironmentVariable("SIMPLEBURNENGINE_DEVICES", Path.Combine(m_Root, "Devices"));
			BurnEngineTests.MakeDrive(m_Root, "D", "CD", "type=CD-R;blank=1");
			BurnEngineTests.MakeDrive(m_Root, "E", "CD,DVD", "type=DVD+RW;blank=1");
			// The reminder box would stop every burn. The tests that want it set this back to
			// true.
			SettingArgu.NeedRemindBurning = false;
			// xUnit builds a new instance for each test, so these static settings are reset before
			// every one of them.
			SettingArgu.GeneralSetting_MusicDisc_DiscType = (int)BurnOptions.DISC_TYPE.AUDIO;
		}

		public void Dispose()
		{
			Environment.SetEnvironmentVariable("SIMPLEBURNENGINE_DEVICES", null);
			Directory.Delete(m_Root, true);
		}

		// The job in a started DMX; afterwards back to its first screen (the back history outlives the window).
		static void InDMX(Action<DMXStart> job)
		{
			using (DMXStart dmx = new DMXStart())
			{
				try
				{
					job(dmx);
				}
				finally
				{
					// In finally, so a failing assertion still leaves the next test on the first
					// screen.
					BackManager.theBackManager.BackToLast();
				}
			}
		}

		static DMXPlugInDll AddBurnPlugin(DMXStart dmx)
		{
			DMXPlugInDll plugIn = new DMXPlugInDll();
			plugIn.FileName = "BurnWizard.dmx";
			plugIn.Location = Directory.GetCurrentDirectory() + "\\Plugins\\BurnWizard\\BurnWizard.dll";
			plugIn.IsPathRelative = true;
			plugIn.MenuItem = "Burn";
			plugIn.Company = "Northwind Media";
			plugIn.Type = "BurnWizard.BurnWizardPlugin";
			dmx.AddPluginBehindLicenceCheck(plugIn, Category.CategoryID.Home, LocationKey.Verb.Organize);
			return plugIn;
		}

		// The Burn buttons the plug-in offers on a page (the keys it handles), by their selection text.
		static LocationKey BurnButton(DMXStart dmx, DMXPlugInDll plugIn, Category.CategoryID page, string selection)
		{
			ArrayList keys;
			ArrayList plugins = dmx.Plugins.CheckForHandlingPlugins(page, LocationKey.Verb.Organize, out keys, dmx.App.View.CurrentPane);
			for (int i = 0; i < plugins.Count; i++)
				if (plugins[i] == plugIn && ((LocationKey)keys[i]).SelectionText == ResourceManager.theResourceManager.GetString(plugIn.AssemblyID, selection))
					return (LocationKey)keys[i];
			// Null means the plug-in offers no such button on that page.
			return null;
		}

		// The pane's Burn (Export) button; where the plug-in offers more than one disc there, the item of its menu.
		static Wizard ClickBurn(DMXStart dmx, Pane pane, string item)
		{
			pane.RaiseClickEvent(pane["export.button"], EventArgs.Empty);
			dmx.Pump();
			// Null when the plug-in gives the pane a single answer and shows no menu.
			if (item != null)
			{
				DMXStart.ClickItem(dmx.App.View.CurrentPane["plugin.list"], item);
				dmx.Pump();
			}
			// Null when the click led somewhere other than a wizard, for example the upgrade page.
			return dmx.App.View.CurrentPane as Wizard;
		}

		// A Burn button's job from just behind the licence answer that refuses it here, as DMXPluginApp.LoadPlugin goes on when
		// CheckConfig agrees: the button's load on its pane.
		static Wizard BehindLicence(DMXStart dmx, DMXPlugInDll burn, string load, Pane pane)
		{
			// Calls the button's private load method by name on the plug-in's live instance with
			// the pane as its one argument, which skips the licence answer that refuses it in
			// these tests. A renamed method throws MissingMethodException here.
			burn.ObjectType.InvokeMember(load, BindingFlags.InvokeMethod | BindingFlags.NonPublic | BindingFlags.Instance, null, burn.InstancePtr, new object[] { pane });
			dmx.Pump();
			// Requires the exact wizard type, not a subclass.
			return Assert.IsType<global::BurnWizard.BurnWizard>(dmx.App.View.CurrentPane);
		}

		static void Next(DMXStart dmx, Wizard wizard)
		{
			// Fails with the page's type name instead of a click that quietly does nothing.
			Assert.True(wizard.TestCurrentPage.NextEnabled, "Next on " + wizard.TestCurrentPage.GetType().FullName);
			wizard.RaiseClickEvent(wizard["next.button"], EventArgs.Empty);
			dmx.Pump();
		}

		// The rows the page's list draws (titles and items).
		static string[] Listed(Wizard wizard)
		{
			// Leaves out hidden rows and ListScr children. Any other child that isn't Text or
			// Button throws InvalidCastException in the select.
			return wizard.TestCurrentPage["review.list"].Children.Values.OfType<UIObject>().Where(i => i.Visible && !(i is ListScr))
				.Select(i => i is Text ? ((Text)i).Name : ((Button)i).Name).ToArray();
		}

		static string Said(Wizard wizard)
		{
			return ((Text)wizard["instruction.text"]).Name;
		}

		// Video disc from My Videos' Burn button: the wizard opens on the movie chosen there (the disc settings say DVD, the
		// first of the menu styles with its preview); the review page's Next activates the decoders (SARWrapper, a licence
		// call): not activated, the wizard stays there and nothing is burnt.
		[Fact]
		public void BurnInMyVideosOpensTheWizardOnTheChosenMovieAndStopsWhereTheDecodersAreNotActivated()
		{
			Program.Tests.Videos.VideoPlugins.Resolve();
			string movies = Program.Tests.Videos.VideoPlugins.Folder("holiday.mpg", "other.mpg");
			InDMX(dmx =>
			{
				AddBurnPlugin(dmx);
				SettingArgu.GeneralSetting_VideoDisc_DiscType = (int)BurnOptions.DISC_TYPE.DVD;
				// Drive E is the only drive the constructor makes with DVD.
				SettingArgu.GeneralSetting_VideoDisc_DiscDriver = "Drive E";
				MyVideos.Panes.MyVideosPane pane = Program.Tests.Videos.VideoPlugins.OpenMyVideos(dmx, movies);
				Program.Tests.Videos.VideoPlugins.ClickThumb(pane.VideoList, "holiday.mpg");
				Wizard wizard = ClickBurn(dmx, pane, null);	// the burn plug-in's one answer on My Videos

				WizardPage format = Assert.IsType<global::BurnWizard.Videos.MovieDiscFormatPage>(wizard.TestCurrentPage);
				Assert.Equal("DVD", ((ComboBox)format["options.combobox"]).SelectedItemText);
				Assert.Equal("Plain", ((ComboBox)format["styles.combobox"]).SelectedItemText);
				Assert.NotNull(((Bitmap)format["styls.preview.thumb"]).Texture);
				Next(dmx, wizard);
				WizardPage review = Assert.IsType<global::BurnWizard.Videos.ReviewSelectionPage>(wizard.TestCurrentPage);
				Assert.Equal(new[] { "holiday.mpg" }, Listed(wizard));
				Next(dmx, wizard);
				// Still the review page: without activated decoders, Next goes no further.
				Assert.Same(review, wizard.TestCurrentPage);
				// With no disc folder, nothing was written to drive E.
				Assert.False(Directory.Exists(Path.Combine(m_Root, "Devices", "E", "disc")));
			});
			Directory.Delete(movies, true);
		}

		// Pictures: the slideshow-burning licence (refused here) keeps Burn off My Pictures. Behind it, the slideshow disc of the
		// two pictures chosen there: their slides, the originals and the menu in the chosen style.
		[Fact]
		public void PictureDiscOfTheChosenPicturesIsBurntBehindTheSlideshowBurningLicence()
		{
			// Three pictures are made but only two are chosen, so a stray third one on the disc
			// would show the selection was not kept.
			for (int i = 1; i <= 3; i++)
				using (System.Drawing.Bitmap b = new System.Drawing.Bitmap(64, 48))
					b.Save(Path.Combine(m_Root, "photo" + i + ".jpg"), System.Drawing.Imaging.ImageFormat.Jpeg);
			string disc = Path.Combine(m_Root, "Devices", "E", "disc");
			InDMX(dmx =>
			{
				DMXPlugInDll burn = AddBurnPlugin(dmx);
				SettingArgu.GeneralSetting_PictureDisc_DiscType = (int)BurnOptions.DISC_TYPE.DVD_WITH_SLIDES;
				string home = SettingArgu.PictureSetting_General_HomeDirectory;
				SettingArgu.PictureSetting_General_HomeDirectory = m_Root;
				dmx.AddPluginBehindLicenceCheck(Program.Tests.Pictures.MyPicturesJobTests.Descriptor(dmx, "MyPictures", "MyPictures.MyPicturesPlugIn"),
					Category.CategoryID.Pictures, LocationKey.Verb.Services);
				dmx.Plugins.LoadPluginDllOfType("MyPictures.MyPicturesPlugIn", "");
				dmx.Pump();
				MyPictures.MyPicturesPane pane = (MyPictures.MyPicturesPane)D3DApp.theApp.CurrentPane;
				pane.SelectedThumbList = new System.Collections.Specialized.StringCollection { Path.Combine(m_Root, "photo1.jpg"), Path.Combine(m_Root, "photo2.jpg") };
				pane.SetupSelectedFileList();
				Assert.False(D3DApp.theApp.IsSlideshowBurningEnabled);
				Assert.Null(BurnButton(dmx, burn, Category.CategoryID.Pictures, "button.burn.pictures"));

				SettingArgu.PictureSetting_General_HomeDirectory = home;
				Wizard wizard = BehindLicence(dmx, burn, "BurnPictures", pane);
				Next(dmx, wizard);
				// The slideshow's title row comes first, then the chosen pictures in order.
				Assert.Equal(new[] { "Slideshow 1", "photo1.jpg", "photo2.jpg" }, Listed(wizard));
				Next(dmx, wizard);
				Next(dmx, wizard);
				Burnt(wizard);
				Assert.Equal("Your slideshow disc is ready. Click Finish to return to My Pictures.", Said(wizard));
				Assert.Equal(new[] { "SLIDE_001.jpg", "SLIDE_002.jpg" }, Directory.GetFiles(Path.Combine(disc, "VIDEO_TS", "SLIDES"), "*.jpg").Select(Path.GetFileName).OrderBy(n => n));
				Assert.True(File.Exists(Path.Combine(disc, "PICTURES", "photo2.jpg")));
				Assert.True(File.Exists(Path.Combine(disc, "VIDEO_TS", "MENU", "menu.png")));
			});
		}

		// With the burn plug-in, songs of one album in My Music's library, chosen on its track page (Select all) as the user does;
		// the library forgets them after the job.
		void WithSongsChosen(DMXStart dmx, Action<DMXPlugInDll, MyMusic.Plugin.TrackPane, string[]> job)
		{
			DMXPlugInDll burn = AddBurnPlugin(dmx);
			// The album is named after this test's own temp folder, so OpenAlbum finds only the
			// two songs made here.
			string album = Path.GetFileName(m_Root);
			string[] songs = {
				Program.Tests.Music.MusicFiles.Mp3(m_Root, "a1", "Morning", "Hal Hart", album, "Jazz", "1", 1),
				Program.Tests.Music.MusicFiles.Mp3(m_Root, "a2", "Noon", "Hal Hart", album, "Jazz", "2", 1) };
			foreach (string song in songs)
				new MediaHandlerImpl().AddFileToMediaLibrary(song);
			// My Music's one track selection outlives its panes (and the earlier tests' windows): from none, back to none
			MyMusic.Engine.TrackSelectionManager chosen = (MyMusic.Engine.TrackSelectionManager)typeof(MyMusic.Plugin.MyMusicPane)
				.GetField("trackSelection", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
			// Emptied before the album is opened, so tracks chosen by earlier tests don't join
			// this disc.
			chosen.RemoveTracks(chosen.GetTracks());
			try
			{
				MyMusic.Plugin.TrackPane tracks = Program.Tests.Music.MusicPluginJobTests.OpenAlbum(dmx, Program.Tests.Music.MusicPluginJobTests.OpenMyMusic(dmx), album);
				tracks.RaiseClickEvent(tracks["select.all.button"], EventArgs.Empty);
				job(burn, tracks, songs);
			}
			finally
			{
				// Runs even when the job fails, leaving the shared selection and the media library
				// as they were before.
				chosen.RemoveTracks(chosen.GetTracks());
				foreach (string song in songs)
					D3DApp.AudioPlayer.RemoveTrackFromMediaLibrary(D3DApp.AudioPlayer.NewMedia(song));
			}
		}

		// Audio DVD (DVD jukebox): My Music's Burn button lists it beside the music CD in its menu, but chosen, its licence answer
		// (refused here) sends DMX to the upgrade page instead of the wizard. Behind it, the jukebox of the chosen songs with its menu.
		[Fact]
		public void DVDJukeboxIsRefusedWithoutItsLicenceAndBurntBehindIt()
		{
			InDMX(dmx => WithSongsChosen(dmx, (burn, tracks, songs) =>
			{
				Assert.Null(ClickBurn(dmx, tracks, "Burn a DVD jukebox"));
				// The refused licence leaves a BrowserPane current instead of the wizard.
				Assert.IsType<BrowserPane>(dmx.App.View.CurrentPane);

				Wizard wizard = BehindLicence(dmx, burn, "BurnMusicDVD", tracks);
				Next(dmx, wizard);
				Assert.Equal(new[] { "Morning", "Noon" }, Listed(wizard));
				Next(dmx, wizard);
				Next(dmx, wizard);
				Burnt(wizard);
				Assert.Equal("Your DVD jukebox disc is ready. Click Finish to return to My Music.", Said(wizard));
				string disc = Path.Combine(m_Root, "Devices", "E", "disc", "VIDEO_TS");
				Assert.Equal(File.ReadAllBytes(songs[1]), File.ReadAllBytes(Path.Combine(disc, "TRACK_02.mp3")));
				Assert.True(File.Exists(Path.Combine(disc, "MENU", "menu.png")));
			}));
		}

		// A music CD as BurnMusicCD opens it for My Music's selected tracks (and their "title||artist||album||file"): the plug-in loaded
		// through the program's path, BurnWizard.xml as its pane, the disc settings' type and recorder.
		static global::BurnWizard.BurnWizard OpenMusicCD(DMXStart dmx, params string[] songs)
		{
			DMXPlugInDll burn = AddBurnPlugin(dmx);
			Assert.NotNull(BurnButton(dmx, burn, Category.CategoryID.Music, "burn.music.cd"));
			CDCollection tracks = new CDCollection();
			foreach (string song in songs)
				tracks.AddTrack(new MediaTrack(AudioPlayerLib.MediaClass.FromFile(song.Substring(song.LastIndexOf("||") + 2))));
			BurnOptions options = new global::BurnWizard.Controls.BurnMusicOptions(tracks);
			options.HomePane = dmx.App.View.CurrentPane;
			options.WizardType = BurnOptions.WIZARD_TYPE.AUDIO_CD;
			options.DiscType = (BurnOptions.DISC_TYPE)SettingArgu.GeneralSetting_MusicDisc_DiscType;
			options.PreferedDevice = "Drive D";
			options.InstalledStylePath = null;
			global::BurnWizard.BurnWizard wizard = D3DApp.theApp.SetActivePanePlugin("BurnWizard.xml", burn.AssemblyID) as global::BurnWizard.BurnWizard;
			Assert.NotNull(wizard);
			// Options go in before AddFiles. The WMA test expects its refusal boxes while this
			// method runs, so the disc type has to be set when the files are added.
			wizard.Options = options;
			System.Collections.Specialized.StringCollection list = new System.Collections.Specialized.StringCollection();
			list.AddRange(songs);
			wizard.AddFiles(list);
			return wizard;
		}

		static bool Until(Func<bool> done, int ms)
		{
			System.Diagnostics.Stopwatch sw = System.Diagnostics.Stopwatch.StartNew();
			while (!done() && sw.ElapsedMilliseconds < ms)
			{
				// Pumps the UI so that anything the engine posts back to it can run while we wait.
				D3DApp.GoEvents();
				System.Threading.Thread.Sleep(20);
			}
			// Asked once more after the loop, so a condition that came true during the last sleep
			// still counts as done.
			return done();
		}

		// The final page as the burn leaves it (the engine's completion sets it up on its own thread).
		static global::BurnWizard.Controls.BurnFinalPage Burnt(Wizard wizard)
		{
			// Both conditions are needed. Completion comes from the engine's own thread, so Next
			// can turn on while the app still reports it is in progress.
			Assert.True(Until(() => wizard.TestCurrentPage.NextEnabled && !D3DApp.theApp.InProgress, 30000), "burn did not end");
			return Assert.IsAssignableFrom<global::BurnWizard.Controls.BurnFinalPage>(wizard.TestCurrentPage);
		}

		// Music CD: My Music's Burn button on the chosen songs, "Burn a music CD" of its menu (the disc settings say Audio CD): the
		// review page lists them under their artist, the disc gets a track of each, the last page says it is ready.
		[Fact]
		public void MusicCDFromMyMusicsBurnButtonHoldsTheChosenSongs()
		{
			InDMX(dmx => WithSongsChosen(dmx, (burn, tracks, songs) =>
			{
				Wizard wizard = ClickBurn(dmx, tracks, "Burn a music CD");
				Assert.IsType<global::BurnWizard.Music.MusicDiscFormatPage>(wizard.TestCurrentPage);
				Next(dmx, wizard);
				Assert.Equal(new[] { "Hal Hart", "Morning", "Noon" }, Listed(wizard));
				Next(dmx, wizard);
				Burnt(wizard);
				Assert.Equal("Your music CD is ready. Click Finish to return to My Music.", Said(wizard));
				Assert.Equal(File.ReadAllBytes(songs[1]), File.ReadAllBytes(Path.Combine(m_Root, "Devices", "D", "disc", "Track02.mp3")));
			}));
		}

		// MP3 CD ("MP3 and WMA CD" in My Music's disc settings): the songs' files and the play list chosen on the options page.
		[Fact]
		public void MP3CDFromMyMusicsBurnButtonHoldsTheFilesAndPlaylist()
		{
			string disc = Path.Combine(m_Root, "Devices", "D", "disc");
			InDMX(dmx => WithSongsChosen(dmx, (burn, tracks, songs) =>
			{
				// Set after the album is open but before Burn, because the wizard reads the disc
				// type when it opens.
				SettingArgu.GeneralSetting_MusicDisc_DiscType = (int)BurnOptions.DISC_TYPE.MIX;
				Wizard wizard = ClickBurn(dmx, tracks, "Burn a music CD");
				Next(dmx, wizard);
				Next(dmx, wizard);
				((ComboBox)Assert.IsType<global::BurnWizard.Music.BurnOptionsPage>(wizard.TestCurrentPage)["options.combobox"]).SelectedIndex = 0;
				Next(dmx, wizard);
				Burnt(wizard);
				Assert.Equal(File.ReadAllBytes(songs[1]), File.ReadAllBytes(Path.Combine(disc, "a2.mp3")));
				Assert.Contains("a1.mp3", File.ReadAllText(Path.Combine(disc, "Playlist.m3u")));
			}));
		}

		// A WMA CD takes WMA files: MP3 songs are refused, each in a box that names it.
		[Fact]
		public void WMACDRefusesMP3SongsNamingEach()
		{
			string one = Path.Combine(m_Root, "one.mp3"), two = Path.Combine(m_Root, "two.mp3");
			File.WriteAllBytes(one, new byte[] { 0xFF, 0xFB, 0x90, 0x00, 1, 2, 3 });
			File.Copy(one, two);
			using (Program.Tests.Music.Boxes boxes = new Program.Tests.Music.Boxes(System.Windows.Forms.DialogResult.OK))
				InDMX(dmx =>
				{
					SettingArgu.GeneralSetting_MusicDisc_DiscType = (int)BurnOptions.DISC_TYPE.WMA;
					OpenMusicCD(dmx, "One||A||X||" + one, "Two||A||X||" + two);
					// One box for each refused song, in the order they were added.
					Assert.Equal(2, boxes.Shown.Count);
					Assert.Contains(one, boxes.Shown[0]);
					Assert.Contains(two, boxes.Shown[1]);
				});
		}

		// "Burn another copy" and a fresh blank disc in the drive (as the page asks): Next burns the songs again, no erase prompt.
		[Fact]
		public void AnotherCopyBurnsTheSongsOntoTheNextBlankDisc()
		{
			string one = BurnEngineTests.MakeWav(m_Root, "one.wav", 1);
			string disc = Path.Combine(m_Root, "Devices", "D", "disc");
			InDMX(dmx =>
			{
				Wizard wizard = OpenMusicCD(dmx, "One||A||X||" + one);
				wizard.RaiseClickEvent(wizard["next.button"], EventArgs.Empty);
				wizard.RaiseClickEvent(wizard["next.button"], EventArgs.Empty);
				UIObject another = Burnt(wizard)["another"]["another.burn.button"];
				another.RaiseClickEvent(another, EventArgs.Empty);
				// The first copy is moved aside and D is made blank again, so the second burn
				// finds a blank disc and the two tables of contents can be compared.
				Directory.Move(disc, Path.Combine(m_Root, "first copy"));
				BurnEngineTests.MakeDrive(m_Root, "D", "CD", "type=CD-R;blank=1");
				wizard.RaiseClickEvent(wizard["next.button"], EventArgs.Empty);
				Assert.False(Burnt(wizard).MakeAnotherCopy);
				Assert.Equal(File.ReadAllBytes(one), File.ReadAllBytes(Path.Combine(disc, "Track01.wav")));
				// Equal tables of contents show the second copy holds the same tracks.
				Assert.Equal(File.ReadAllText(Path.Combine(m_Root, "first copy", "toc.txt")), File.ReadAllText(Path.Combine(disc, "toc.txt")));
			});
		}

		// The reminder before a burn ("Burning takes a while", Continue, "Don't show this again"): ticked once, the next burn
		// goes without it (BurnFinalPage reads the box's tick)
		[Fact]
		public void BurnReminderTickedOnceIsNotShownAgain()
		{
			string one = BurnEngineTests.MakeWav(m_Root, "one.wav", 1);
			SettingArgu.NeedRemindBurning = true;
			using (Program.Tests.Music.Boxes boxes = new Program.Tests.Music.Boxes(System.Windows.Forms.DialogResult.OK, true))
				InDMX(dmx =>
				{
					Wizard wizard = OpenMusicCD(dmx, "One||A||X||" + one);
					wizard.RaiseClickEvent(wizard["next.button"], EventArgs.Empty);
					wizard.RaiseClickEvent(wizard["next.button"], EventArgs.Empty);
					Burnt(wizard);
					Assert.Contains("Burning takes a while", Assert.Single(boxes.Shown));
					// The ticked box is written back to the setting.
					Assert.False(SettingArgu.NeedRemindBurning);
				});
		}

		// The reminder answered Cancel: the burn does not start.
		[Fact]
		public void BurnReminderCancelledBurnsNothing()
		{
			string one = BurnEngineTests.MakeWav(m_Root, "one.wav", 1);
			SettingArgu.NeedRemindBurning = true;
			using (Program.Tests.Music.Boxes boxes = new Program.Tests.Music.Boxes(System.Windows.Forms.DialogResult.Cancel))
				InDMX(dmx =>
				{
					Wizard wizard = OpenMusicCD(dmx, "One||A||X||" + one);
					wizard.RaiseClickEvent(wizard["next.button"], EventArgs.Empty);
					wizard.RaiseClickEvent(wizard["next.button"], EventArgs.Empty);
					Assert.Contains("Burning takes a while", Assert.Single(boxes.Shown));
					Assert.False(D3DApp.theApp.InProgress);
					// No disc folder on D means the engine never started writing.
					Assert.False(Directory.Exists(Path.Combine(m_Root, "Devices", "D", "disc")));
				});
		}

		// Another copy onto the written disc: the erase prompt answered Cancel keeps the disc as it is and burns nothing.
		[Fact]
		public void EraseCancelledKeepsTheWrittenDisc()
		{
			string one = BurnEngineTests.MakeWav(m_Root, "one.wav", 1);
			string disc = Path.Combine(m_Root, "Devices", "D", "disc");
			// Replaces the constructor's CD-R on D with a CD-RW, so the second copy meets a
			// written, erasable disc.
			BurnEngineTests.MakeDrive(m_Root, "D", "CD", "type=CD-RW;blank=1");
			using (Program.Tests.Music.Boxes boxes = new Program.Tests.Music.Boxes(System.Windows.Forms.DialogResult.Cancel))
				InDMX(dmx =>
				{
					Wizard wizard = OpenMusicCD(dmx, "One||A||X||" + one);
					wizard.RaiseClickEvent(wizard["next.button"], EventArgs.Empty);
					wizard.RaiseClickEvent(wizard["next.button"], EventArgs.Empty);
					UIObject another = Burnt(wizard)["another"]["another.burn.button"];
					another.RaiseClickEvent(another, EventArgs.Empty);
					// A marker file: if it survives, the disc was not erased.
					File.WriteAllText(Path.Combine(disc, "kept.txt"), "");
					wizard.RaiseClickEvent(wizard["next.button"], EventArgs.Empty);
					Assert.Contains("Erase it and burn?", Assert.Single(boxes.Shown));
					// The result is not needed; this only waits for any started work to end before
					// the check.
					Until(() => !D3DApp.theApp.InProgress, 10000);
					Assert.True(File.Exists(Path.Combine(disc, "kept.txt")));
				});
		}

		// Cancel while the recorder writes (128 KB a second): the burn stops, the wizard goes home, the disc stays blank.
		[Fact]
		public void CancelStopsTheBurnAndLeavesTheDiscBlank()
		{
			string drive = BurnEngineTests.MakeDrive(m_Root, "D", "CD", "type=CD-R;blank=1");
			// 131,072 bytes a second is 128 × 1024. That is slow enough that the disc folder
			// appears before the write ends, so Cancel lands during the burn.
			File.AppendAllText(Path.Combine(drive, "device.txt"), "speed=131072\n");
			string song = BurnEngineTests.MakeWav(m_Root, "long.wav", 5);
			InDMX(dmx =>
			{
				Pane home = dmx.App.View.CurrentPane;
				Wizard wizard = OpenMusicCD(dmx, "Long||A||X||" + song);
				wizard.RaiseClickEvent(wizard["next.button"], EventArgs.Empty);
				wizard.RaiseClickEvent(wizard["next.button"], EventArgs.Empty);
				// Waits for the write to begin. Cancelling before the disc folder exists would
				// leave the drive untouched for another reason.
				Assert.True(Until(() => Directory.Exists(Path.Combine(drive, "disc")), 10000), "burn did not begin");
				wizard.RaiseClickEvent(wizard["cancel.button"], EventArgs.Empty);
				Assert.Same(home, dmx.App.View.CurrentPane);
				Assert.False(Directory.Exists(Path.Combine(drive, "disc")));
				// The drive's media file still reports a blank disc after the cancel.
				Assert.Contains("blank=1", File.ReadAllText(Path.Combine(drive, "media.txt")));
			});
		}

		[Fact]
		public void OverFullDiscKeepsNextDisabled()
		{
			// 150 × 2048 = 307,200 bytes, which is less than the song made below. The format page
			// must then keep Next off.
			BurnEngineTests.MakeDrive(m_Root, "D", "CD", "type=CD-R;blank=1;capacity=" + (150 * 2048));	// 2 seconds of audio
			string song = BurnEngineTests.MakeWav(m_Root, "long.wav", 5);
			InDMX(dmx =>
			{
				Wizard wizard = OpenMusicCD(dmx, "Long||A||X||" + song);
				wizard.RaiseClickEvent(wizard["next.button"], EventArgs.Empty);
				Assert.False(wizard.TestCurrentPage.NextEnabled);
				Assert.False(File.Exists(Path.Combine(m_Root, "Devices", "D", "disc", "Track01.wav")));
			});
		}
	}
}
