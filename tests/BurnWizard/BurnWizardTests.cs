/*
 * Tests the Burner class directly, without the wizard pages. Each test fills a BurnOptions through
 * Options, builds a Burner on it, and checks the results: which tracks it takes, whether the
 * playlist flag holds, which recorders it lists, and what one full burn writes. The constructor
 * points the burn engine at two drive folders under a fresh temp root and starts a skin whose
 * Home.xml serves as the home pane. Dispose undoes both steps. The burn reminder is switched off
 * so no box comes before a burn.
 */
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

namespace Program.Tests.BurnWizardPlugin
{
	/// <summary>
	/// The rules the burn wizard (007) rests on, through CommonUIManaged.Engine.Burner over the burn engine stand-in: the
	/// drives are folders under SIMPLEBURNENGINE_DEVICES (D: a CD-RW drive, E: a DVD writer). The wizard jobs: BurnWizardJobTests.
	/// </summary>
	[Collection("BurnEngine")]
	public class BurnWizardTests : IDisposable
	{
		/// <summary>
		/// A new GUID for each test instance keeps its drives and media apart from other tests.
		/// Dispose deletes the folder and everything in it.
		/// </summary>
		readonly string m_Root = Path.Combine(Path.GetTempPath(), "burnwizard-" + Guid.NewGuid().ToString("N"));
		readonly TestSkin m_Skin;
		readonly string m_CD, m_DVD;

		public BurnWizardTests()
		{
			Directory.CreateDirectory(m_Root);
			// Cleared in Dispose so that later tests don't find drives under a deleted folder.
			Environment.SetEnvironmentVariable("SIMPLEBURNENGINE_DEVICES", Path.Combine(m_Root, "Devices"));
			m_CD = BurnEngineTests.MakeDrive(m_Root, "D", "CD", "type=CD-R;blank=1");
			m_DVD = BurnEngineTests.MakeDrive(m_Root, "E", "CD,DVD", "type=DVD+RW;blank=1");
			// Options needs the started skin, because it makes Home.xml the active pane and uses
			// that pane as HomePane.
			m_Skin = new TestSkin(new Dictionary<string, string> {
				{ "Strings.ENU.xml", "<Strings><String id=\"settings.defaultmenustyle\">Plain</String><String id=\"disc.name.default\">Disc</String>" +
					"<String id=\"jukebox.disc.name.default\">Jukebox</String><String id=\"black.color\">Black</String></Strings>" },
				{ "Home.xml", "<Pane id=\"home\" width=\"640\" height=\"480\"/>" } });
			m_Skin.Start();
			SettingArgu.NeedRemindBurning = false;
		}

		public void Dispose()
		{
			m_Skin.Dispose();
			Environment.SetEnvironmentVariable("SIMPLEBURNENGINE_DEVICES", null);
			Directory.Delete(m_Root, true);
		}

		/// <summary>
		/// The Styles folder beside the SimpleBurnEngineManaged assembly.
		/// </summary>
		static string Styles
		{
			get { return Path.Combine(Path.GetDirectoryName(typeof(SimpleBurnEngineManaged.DiscBurner).Assembly.Location), "Styles"); }
		}

		/// <summary>
		/// Fills the given options in place and returns them, so the call can sit inside a Burner
		/// constructor. Audio CDs get no style path; every other wizard type gets Styles.
		/// </summary>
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

		/// <summary>
		/// The file holds only the given text, not encoded audio.
		/// </summary>
		string Media(string name, string text)
		{
			string path = Path.Combine(m_Root, name);
			File.WriteAllText(path, text);
			return path;
		}

		[Fact]
		public void DiscTypeOfTheSettingsPanesPicksTheBurner()
		{
			string song = BurnEngineTests.MakeWav(m_Root, "one.wav", 1);

			// My Music's disc settings store 2 for an audio CD, 3 for an MP3 CD (GeneralSettingMusicDisk)
			SettingArgu.GeneralSetting_MusicDisc_DiscType = 2;
			Burner audio = new Burner(Options(new BurnOptions(), BurnOptions.WIZARD_TYPE.AUDIO_CD,
				(BurnOptions.DISC_TYPE)SettingArgu.GeneralSetting_MusicDisc_DiscType, ""));
			// The audio CD takes the WAV but turns the playlist down: setting IncludePlaylist to
			// true reads back false.
			Assert.True(audio.AddTracks(new string[] { song }));
			audio.IncludePlaylist = true;
			Assert.False(audio.IncludePlaylist);
			audio.Dispose();

			SettingArgu.GeneralSetting_MusicDisc_DiscType = 3;
			Burner mp3 = new Burner(Options(new BurnOptions(), BurnOptions.WIZARD_TYPE.AUDIO_CD,
				(BurnOptions.DISC_TYPE)SettingArgu.GeneralSetting_MusicDisc_DiscType, ""));
			// The MP3 CD refuses the same WAV with an exception, yet it keeps the playlist flag.
			Assert.Throws<CommonUIManagedException>(() => mp3.AddTracks(new string[] { song }));
			mp3.IncludePlaylist = true;
			Assert.True(mp3.IncludePlaylist);
			mp3.Dispose();

			// My Videos' disc settings: 0 DVD (DVD writers only), 1 VCD (any recorder)
			Burner dvd = new Burner(Options(new BurnOptions(), BurnOptions.WIZARD_TYPE.VIDEO_DISC, (BurnOptions.DISC_TYPE)0, ""));
			// Only drive E, made with "CD,DVD", is listed for a DVD. A VCD lists both drives, D
			// first.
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
			// A TrackString is "title||artist||album||path". The mix type takes both the MP3 and
			// the WMA and excludes neither.
			Assert.True(mix.AddMP3(new Burner.TrackString("A||B||C||" + mp3, Burner.TrackString.StringType.TrackName)));
			Assert.True(mix.AddMP3(new Burner.TrackString("D||E||F||" + wma, Burner.TrackString.StringType.TrackName)));
			Assert.Empty(mix.FilesExcluded);
			mix.Dispose();

			Burner wmaOnly = new Burner(Options(new BurnOptions(), BurnOptions.WIZARD_TYPE.AUDIO_CD, BurnOptions.DISC_TYPE.WMA, "Drive D"));
			wmaOnly.IncludePlaylist = true;
			Assert.True(wmaOnly.AddMP3(new Burner.TrackString("D||E||F||" + wma, Burner.TrackString.StringType.TrackName)));
			// The test waits up to 20 seconds for OnBurnComplete before it looks at the disc.
			System.Threading.ManualResetEvent done = new System.Threading.ManualResetEvent(false);
			wmaOnly.OnBurnComplete += delegate { done.Set(); };
			Assert.True(wmaOnly.CheckIfMediaReady());
			wmaOnly.Burn();
			Assert.True(done.WaitOne(20000));
			// The files land on drive D's disc because PreferedDevice names Drive D, with the
			// playlist because IncludePlaylist was set.
			Assert.True(File.Exists(Path.Combine(m_CD, "disc", "b.wma")));
			Assert.True(File.Exists(Path.Combine(m_CD, "disc", "Playlist.m3u")));
			wmaOnly.Dispose();
		}

		/// <summary>
		/// Copies the collection so that Assert.Equal compares the names in order.
		/// </summary>
		static string[] ToArray(StringCollection list)
		{
			string[] result = new string[list.Count];
			list.CopyTo(result, 0);
			return result;
		}
	}
}
