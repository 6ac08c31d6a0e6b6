using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Windows.Forms;
using CommonUIManaged;
using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;
using CommonUIManaged.Utility;
using ICSharpCode.SharpZipLib.Zip;
using Program.Tests.Engine;
using Xunit;
using BurnWizardPane = BurnWizard.BurnWizard;
using BurnWizardPage = BurnWizard.Controls.BurnWizardPage;

namespace Program.Tests.BurnWizardPlugin
{
	/// <summary>
	/// The burn wizard (007) from its own skin over the burn engine stand-in: the drives are folders under
	/// SIMPLEBURNENGINE_DEVICES (D: a CD-RW drive, E: a DVD writer). Each wizard is opened as the plug-in's
	/// handlers open it (options from the disc settings, BurnWizard.xml, Options, AddFiles) and driven by its Next button.
	/// </summary>
	[Collection("BurnEngine")]
	public class BurnWizardTests : IDisposable
	{
		readonly string m_Root = Path.Combine(Path.GetTempPath(), "burnwizard-" + Guid.NewGuid().ToString("N"));
		readonly TestSkin m_Skin;
		readonly int m_Assembly;
		readonly string m_CD, m_DVD;

		public BurnWizardTests()
		{
			Directory.CreateDirectory(m_Root);
			Environment.SetEnvironmentVariable("SIMPLEBURNENGINE_DEVICES", Path.Combine(m_Root, "Devices"));
			m_CD = BurnEngineTests.MakeDrive(m_Root, "D", "CD", "type=CD-R;blank=1");
			m_DVD = BurnEngineTests.MakeDrive(m_Root, "E", "CD,DVD", "type=DVD+RW;blank=1");
			m_Skin = new TestSkin(new Dictionary<string, string> {
				{ "Strings.ENU.xml", "<Strings><String id=\"settings.defaultmenustyle\">Plain</String><String id=\"disc.name.default\">Disc</String>" +
					"<String id=\"jukebox.disc.name.default\">Jukebox</String><String id=\"black.color\">Black</String></Strings>" },
				{ "Home.xml", "<Pane id=\"home\" width=\"640\" height=\"480\"/>" } });
			string root = AppDomain.CurrentDomain.BaseDirectory;
			while (!Directory.Exists(Path.Combine(root, "skins", "BurnWizard")))
				root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
			string skn = Path.Combine(m_Root, "BurnWizard.skn");
			new FastZip().CreateZip(skn, Path.Combine(root, "skins", "BurnWizard"), true, null);
			m_Skin.Start();
			m_Assembly = ResourceManager.theResourceManager.AddPluginSkin(skn, typeof(BurnWizardPane).Assembly.Location);
			SettingArgu.NeedRemindBurning = false;
		}

		public void Dispose()
		{
			m_Skin.Dispose();
			Environment.SetEnvironmentVariable("SIMPLEBURNENGINE_DEVICES", null);
			Directory.Delete(m_Root, true);
		}

		static string Styles
		{
			get { return Path.Combine(Path.GetDirectoryName(typeof(SimpleBurnEngineManaged.DiscBurner).Assembly.Location), "Styles"); }
		}

		BurnOptions Options(BurnOptions options, BurnOptions.WIZARD_TYPE type, BurnOptions.DISC_TYPE disc, string device)
		{
			options.HomePane = m_Skin.Window.SetActivePane("Home.xml");
			options.WizardType = type;
			options.DiscType = disc;
			options.PreferedDevice = device;
			options.InstalledStylePath = type == BurnOptions.WIZARD_TYPE.AUDIO_CD ? null : Styles;	// as BurnMusicCD sets it
			options.StyleName = "Plain";
			return options;
		}

		BurnWizardPane Open(BurnOptions options, params string[] files)
		{
			BurnWizardPane wizard = m_Skin.Window.SetActivePanePlugin("BurnWizard.xml", m_Assembly) as BurnWizardPane;
			Assert.NotNull(wizard);
			wizard.Options = options;
			StringCollection list = new StringCollection();
			list.AddRange(files);
			wizard.AddFiles(list);
			return wizard;
		}

		static BurnWizardPage Page(BurnWizardPane wizard)
		{
			return (BurnWizardPage)wizard.TestCurrentPage;
		}

		// Next until the final page, then wait for the burn to end (the final page enables Next again).
		static void NextToTheEnd(BurnWizardPane wizard, int steps)
		{
			for (int i = 0; i < steps; i++)
			{
				Assert.True(Page(wizard).NextEnabled, "Next on " + Page(wizard).GetType().FullName);
				TestSkin.Click(wizard["next.button"]);
			}
			Assert.IsAssignableFrom<BurnWizard.Controls.BurnFinalPage>(Page(wizard));
			DateTime end = DateTime.Now.AddSeconds(30);
			while (!Page(wizard).NextEnabled && DateTime.Now < end)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(20);
			}
			Assert.True(Page(wizard).NextEnabled, "burn did not end");
		}

		string Media(string name, string text)
		{
			string path = Path.Combine(m_Root, name);
			File.WriteAllText(path, text);
			return path;
		}

		[Fact]
		public void MusicCDWizardBurnsTheSongs()
		{
			string one = BurnEngineTests.MakeWav(m_Root, "one.wav", 1), two = BurnEngineTests.MakeWav(m_Root, "two.wav", 1);
			BurnOptions options = Options(new BurnWizard.Controls.BurnMusicOptions(new CDCollection()), BurnOptions.WIZARD_TYPE.AUDIO_CD,
				BurnOptions.DISC_TYPE.AUDIO, "Drive D");
			BurnWizardPane wizard = Open(options, "One||A||X||" + one, "Two||A||X||" + two);
			NextToTheEnd(wizard, 2);
			Assert.True(File.Exists(Path.Combine(m_CD, "disc", "Track01.wav")));
			Assert.True(File.Exists(Path.Combine(m_CD, "disc", "Track02.wav")));
		}

		// The review page's Next activates the decoders (SARWrapper, a licence call): not activated, the wizard stays there.
		[Fact]
		public void VideoDVDWizardStopsWhereTheDecodersAreNotActivated()
		{
			string movie = Media("holiday.mpg", "mpeg");
			BurnOptions options = Options(new BurnOptions(), BurnOptions.WIZARD_TYPE.VIDEO_DISC, BurnOptions.DISC_TYPE.DVD, "Drive E");
			BurnWizardPane wizard = Open(options, movie);
			TestSkin.Click(wizard["next.button"]);
			BurnWizardPage review = Page(wizard);
			Assert.IsType<BurnWizard.Videos.ReviewSelectionPage>(review);
			Assert.True(review.NextEnabled);
			TestSkin.Click(wizard["next.button"]);
			Assert.Same(review, Page(wizard));
			Assert.False(Directory.Exists(Path.Combine(m_DVD, "disc")));
		}

		[Fact]
		public void PictureSlideshowDVDWizardBurnsTheSlides()
		{
			string picture = Path.Combine(m_Root, "sun.png");
			using (System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(16, 16))
				bmp.Save(picture, System.Drawing.Imaging.ImageFormat.Png);
			BurnWizard.Controls.MyPicturesBurnOptions options = (BurnWizard.Controls.MyPicturesBurnOptions)Options(
				new BurnWizard.Controls.MyPicturesBurnOptions(), BurnOptions.WIZARD_TYPE.PICTURE_DISC, BurnOptions.DISC_TYPE.DVD_WITH_SLIDES, "Drive E");
			options.BackgroundColorIndex = -1;
			options.TransIndex = -1;
			options.DurationIndex = -1;
			options.Duration = 5;
			BurnWizardPane wizard = Open(options, picture);
			NextToTheEnd(wizard, 3);
			Assert.NotEmpty(Directory.GetFiles(Path.Combine(m_DVD, "disc"), "sun*", SearchOption.AllDirectories));
		}

		[Fact]
		public void OverFullDiscKeepsNextDisabled()
		{
			BurnEngineTests.MakeDrive(m_Root, "D", "CD", "type=CD-R;blank=1;capacity=" + (150 * 2048));	// 2 seconds of audio
			string song = BurnEngineTests.MakeWav(m_Root, "long.wav", 5);
			BurnOptions options = Options(new BurnWizard.Controls.BurnMusicOptions(new CDCollection()), BurnOptions.WIZARD_TYPE.AUDIO_CD,
				BurnOptions.DISC_TYPE.AUDIO, "Drive D");
			BurnWizardPane wizard = Open(options, "Long||A||X||" + song);
			TestSkin.Click(wizard["next.button"]);
			Assert.False(Page(wizard).NextEnabled);
			Assert.False(File.Exists(Path.Combine(m_CD, "disc", "Track01.wav")));
		}

		[Fact]
		public void DiscTypeOfTheSettingsPanesPicksTheBurner()
		{
			string song = BurnEngineTests.MakeWav(m_Root, "one.wav", 1);

			// My Music's disc settings store 2 for an audio CD, 3 for an MP3 CD (GeneralSettingMusicDisk)
			SettingArgu.GeneralSetting_MusicDisc_DiscType = 2;
			Burner audio = new Burner(Options(new BurnOptions(), BurnOptions.WIZARD_TYPE.AUDIO_CD,
				(BurnOptions.DISC_TYPE)SettingArgu.GeneralSetting_MusicDisc_DiscType, ""));
			Assert.True(audio.AddTracks(new string[] { song }));
			audio.IncludePlaylist = true;
			Assert.False(audio.IncludePlaylist);
			audio.Dispose();

			SettingArgu.GeneralSetting_MusicDisc_DiscType = 3;
			Burner mp3 = new Burner(Options(new BurnOptions(), BurnOptions.WIZARD_TYPE.AUDIO_CD,
				(BurnOptions.DISC_TYPE)SettingArgu.GeneralSetting_MusicDisc_DiscType, ""));
			Assert.Throws<CommonUIManagedException>(() => mp3.AddTracks(new string[] { song }));
			mp3.IncludePlaylist = true;
			Assert.True(mp3.IncludePlaylist);
			mp3.Dispose();

			// My Videos' disc settings: 0 DVD (DVD writers only), 1 VCD (any recorder)
			Burner dvd = new Burner(Options(new BurnOptions(), BurnOptions.WIZARD_TYPE.VIDEO_DISC, (BurnOptions.DISC_TYPE)0, ""));
			Assert.Equal(new string[] { "Drive E" }, ToArray(dvd.GetRecordingDevices()));
			dvd.Dispose();
			Burner vcd = new Burner(Options(new BurnOptions(), BurnOptions.WIZARD_TYPE.VIDEO_DISC, (BurnOptions.DISC_TYPE)1, ""));
			Assert.Equal(new string[] { "Drive D", "Drive E" }, ToArray(vcd.GetRecordingDevices()));
			vcd.Dispose();
		}

		[Fact]
		public void MP3OrWMAChoicePicksTheDiscFormat()
		{
			string mp3 = Media("a.mp3", "mp3"), wma = Media("b.wma", "wma");
			Burner mix = new Burner(Options(new BurnOptions(), BurnOptions.WIZARD_TYPE.AUDIO_CD, BurnOptions.DISC_TYPE.MIX, "Drive D"));
			Assert.True(mix.AddMP3(new Burner.TrackString("A||B||C||" + mp3, Burner.TrackString.StringType.TrackName)));
			Assert.True(mix.AddMP3(new Burner.TrackString("D||E||F||" + wma, Burner.TrackString.StringType.TrackName)));
			Assert.Empty(mix.FilesExcluded);
			mix.Dispose();

			Burner wmaOnly = new Burner(Options(new BurnOptions(), BurnOptions.WIZARD_TYPE.AUDIO_CD, BurnOptions.DISC_TYPE.WMA, "Drive D"));
			wmaOnly.IncludePlaylist = true;
			Assert.True(wmaOnly.AddMP3(new Burner.TrackString("D||E||F||" + wma, Burner.TrackString.StringType.TrackName)));
			System.Threading.ManualResetEvent done = new System.Threading.ManualResetEvent(false);
			wmaOnly.OnBurnComplete += delegate { done.Set(); };
			Assert.True(wmaOnly.CheckIfMediaReady());
			wmaOnly.Burn();
			Assert.True(done.WaitOne(20000));
			Assert.True(File.Exists(Path.Combine(m_CD, "disc", "b.wma")));
			Assert.True(File.Exists(Path.Combine(m_CD, "disc", "Playlist.m3u")));
			wmaOnly.Dispose();
		}

		static string[] ToArray(StringCollection list)
		{
			string[] result = new string[list.Count];
			list.CopyTo(result, 0);
			return result;
		}
	}
}
