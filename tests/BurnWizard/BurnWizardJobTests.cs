using System;
using System.Collections;
using System.IO;
using System.Linq;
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
		readonly string m_Root = Path.Combine(Path.GetTempPath(), "burnjob-" + Guid.NewGuid().ToString("N"));

		public BurnWizardJobTests()
		{
			Directory.CreateDirectory(m_Root);
			Environment.SetEnvironmentVariable("SIMPLEBURNENGINE_DEVICES", Path.Combine(m_Root, "Devices"));
			BurnEngineTests.MakeDrive(m_Root, "D", "CD", "type=CD-R;blank=1");
			BurnEngineTests.MakeDrive(m_Root, "E", "CD,DVD", "type=DVD+RW;blank=1");
			SettingArgu.NeedRemindBurning = false;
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
			return null;
		}

		// Video DVD from My Videos' Export button: the wizard opens on the movie chosen there; the review page's Next activates the
		// decoders (SARWrapper, a licence call): not activated, the wizard stays there and nothing is burnt.
		[Fact]
		public void ExportInMyVideosOpensTheBurnWizardOnTheChosenMovieAndStopsWhereTheDecodersAreNotActivated()
		{
			Program.Tests.Videos.VideoPlugins.Resolve();
			string movies = Program.Tests.Videos.VideoPlugins.Folder("holiday.mpg", "other.mpg");
			InDMX(dmx =>
			{
				AddBurnPlugin(dmx);
				SettingArgu.GeneralSetting_VideoDisc_DiscType = (int)BurnOptions.DISC_TYPE.DVD;
				SettingArgu.GeneralSetting_VideoDisc_DiscDriver = "Drive E";
				MyVideos.Panes.MyVideosPane pane = Program.Tests.Videos.VideoPlugins.OpenMyVideos(dmx, movies);
				Program.Tests.Videos.VideoPlugins.ClickThumb(pane.VideoList, "holiday.mpg");
				pane.RaiseClickEvent(pane["export.button"], EventArgs.Empty);	// Export: the burn plug-in's one answer on My Videos
				dmx.Pump();

				Wizard wizard = Assert.IsType<global::BurnWizard.BurnWizard>(dmx.App.View.CurrentPane);
				Assert.Equal(new[] { Path.Combine(movies, "holiday.mpg") }, dmx.App.CurrentState.DMXFileListStrings().Cast<string>());
				wizard.RaiseClickEvent(wizard["next.button"], EventArgs.Empty);
				WizardPage review = wizard.TestCurrentPage;
				Assert.IsType<global::BurnWizard.Videos.ReviewSelectionPage>(review);
				Assert.True(review.NextEnabled);
				wizard.RaiseClickEvent(wizard["next.button"], EventArgs.Empty);
				Assert.Same(review, wizard.TestCurrentPage);
				Assert.False(Directory.Exists(Path.Combine(m_Root, "Devices", "E", "disc")));
			});
			Directory.Delete(movies, true);
		}

		// Pictures: the slideshow-burning feature answer comes from the licence (refused here): no Burn button.
		[Fact]
		public void BurnPicturesIsNotOfferedWithoutTheSlideshowBurningLicence()
		{
			InDMX(dmx =>
			{
				DMXPlugInDll burn = AddBurnPlugin(dmx);
				Assert.False(D3DApp.theApp.IsSlideshowBurningEnabled);
				Assert.Null(BurnButton(dmx, burn, Category.CategoryID.Pictures, "button.burn.pictures"));
				Assert.NotNull(BurnButton(dmx, burn, Category.CategoryID.Music, "burn.music.cd"));
			});
		}

		// Audio DVD (DVD jukebox): My Music's Export button lists it beside the music CD in the export menu, but chosen, its licence
		// answer (refused here) sends DMX to the upgrade page instead of the wizard.
		[Fact]
		public void BurnAudioDVDIsRefusedWithoutTheJukeboxLicence()
		{
			InDMX(dmx =>
			{
				AddBurnPlugin(dmx);
				MyMusic.Plugin.MyMusicPane pane = Program.Tests.Music.MusicPluginJobTests.OpenMyMusic(dmx);
				pane.RaiseClickEvent(pane["export.button"], EventArgs.Empty);
				dmx.Pump();
				DMXStart.ClickItem(dmx.App.View.CurrentPane["plugin.list"], "Burn a DVD jukebox");
				dmx.Pump();
				Assert.IsType<BrowserPane>(dmx.App.View.CurrentPane);
			});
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
				D3DApp.GoEvents();
				System.Threading.Thread.Sleep(20);
			}
			return done();
		}

		[Fact]
		public void MusicCDWizardBurnsTheSongs()
		{
			string one = BurnEngineTests.MakeWav(m_Root, "one.wav", 1), two = BurnEngineTests.MakeWav(m_Root, "two.wav", 1);
			InDMX(dmx =>
			{
				Wizard wizard = OpenMusicCD(dmx, "One||A||X||" + one, "Two||A||X||" + two);
				for (int i = 0; i < 2; i++)
				{
					Assert.True(wizard.TestCurrentPage.NextEnabled, "Next on " + wizard.TestCurrentPage.GetType().FullName);
					wizard.RaiseClickEvent(wizard["next.button"], EventArgs.Empty);
				}
				Assert.IsAssignableFrom<global::BurnWizard.Controls.BurnFinalPage>(wizard.TestCurrentPage);
				Assert.True(Until(() => wizard.TestCurrentPage.NextEnabled, 30000), "burn did not end");
				Assert.True(File.Exists(Path.Combine(m_Root, "Devices", "D", "disc", "Track01.wav")));
				Assert.True(File.Exists(Path.Combine(m_Root, "Devices", "D", "disc", "Track02.wav")));
			});
		}

		// The final page as the burn leaves it (the engine's completion sets it up on its own thread).
		static global::BurnWizard.Controls.BurnFinalPage Burnt(Wizard wizard)
		{
			Assert.True(Until(() => wizard.TestCurrentPage.NextEnabled && !D3DApp.theApp.InProgress, 30000), "burn did not end");
			return Assert.IsAssignableFrom<global::BurnWizard.Controls.BurnFinalPage>(wizard.TestCurrentPage);
		}

		// An MP3 CD ("MP3 and WMA CD" in My Music's disc settings): the songs' files and the playlist chosen on the options page.
		[Fact]
		public void MP3CDWizardBurnsTheFilesAndPlaylist()
		{
			string[] songs = { Path.Combine(m_Root, "one.mp3"), Path.Combine(m_Root, "two.mp3") };
			foreach (string song in songs)
				File.WriteAllBytes(song, new byte[] { 0xFF, 0xFB, 0x90, 0x00, 1, 2, 3 });
			string disc = Path.Combine(m_Root, "Devices", "D", "disc");
			InDMX(dmx =>
			{
				SettingArgu.GeneralSetting_MusicDisc_DiscType = (int)BurnOptions.DISC_TYPE.MIX;
				Wizard wizard = OpenMusicCD(dmx, "One||A||X||" + songs[0], "Two||A||X||" + songs[1]);
				wizard.RaiseClickEvent(wizard["next.button"], EventArgs.Empty);
				wizard.RaiseClickEvent(wizard["next.button"], EventArgs.Empty);
				((ComboBox)Assert.IsType<global::BurnWizard.Music.BurnOptionsPage>(wizard.TestCurrentPage)["options.combobox"]).SelectedIndex = 0;
				wizard.RaiseClickEvent(wizard["next.button"], EventArgs.Empty);
				Burnt(wizard);
				Assert.Equal(File.ReadAllBytes(songs[1]), File.ReadAllBytes(Path.Combine(disc, "two.mp3")));
				Assert.Contains("one.mp3", File.ReadAllText(Path.Combine(disc, "Playlist.m3u")));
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
				Directory.Move(disc, Path.Combine(m_Root, "first copy"));
				BurnEngineTests.MakeDrive(m_Root, "D", "CD", "type=CD-R;blank=1");
				wizard.RaiseClickEvent(wizard["next.button"], EventArgs.Empty);
				Assert.False(Burnt(wizard).MakeAnotherCopy);
				Assert.Equal(File.ReadAllBytes(one), File.ReadAllBytes(Path.Combine(disc, "Track01.wav")));
				Assert.Equal(File.ReadAllText(Path.Combine(m_Root, "first copy", "toc.txt")), File.ReadAllText(Path.Combine(disc, "toc.txt")));
			});
		}

		// Cancel while the recorder writes (128 KB a second): the burn stops, the wizard goes home, the disc stays blank.
		[Fact]
		public void CancelStopsTheBurnAndLeavesTheDiscBlank()
		{
			string drive = BurnEngineTests.MakeDrive(m_Root, "D", "CD", "type=CD-R;blank=1");
			File.AppendAllText(Path.Combine(drive, "device.txt"), "speed=131072\n");
			string song = BurnEngineTests.MakeWav(m_Root, "long.wav", 5);
			InDMX(dmx =>
			{
				Pane home = dmx.App.View.CurrentPane;
				Wizard wizard = OpenMusicCD(dmx, "Long||A||X||" + song);
				wizard.RaiseClickEvent(wizard["next.button"], EventArgs.Empty);
				wizard.RaiseClickEvent(wizard["next.button"], EventArgs.Empty);
				Assert.True(Until(() => Directory.Exists(Path.Combine(drive, "disc")), 10000), "burn did not begin");
				wizard.RaiseClickEvent(wizard["cancel.button"], EventArgs.Empty);
				Assert.Same(home, dmx.App.View.CurrentPane);
				Assert.False(Directory.Exists(Path.Combine(drive, "disc")));
				Assert.Contains("blank=1", File.ReadAllText(Path.Combine(drive, "media.txt")));
			});
		}

		[Fact]
		public void OverFullDiscKeepsNextDisabled()
		{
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
