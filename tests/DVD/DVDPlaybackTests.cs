using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using CommonUIManaged;
using CommonUIManaged.Engine;
using CommonUIManaged.PlugIn;
using CommonUIManaged.UIObjects;
using CommonUIManaged.Utility;
using DVDPlayback;
using DVDPlayback.Controls;
using Program.Tests.Shell;
using VelmeNix.Plugin;
using Xunit;

namespace Program.Tests.DVD
{
	/// <summary>
	/// DVD playback plug-in jobs from the running DMX (tests/Shell DMXStart), the plug-in added just behind the licence check
	/// and opened through DMXView.LaunchDVD -> DMXPluginApp.LoadPluginDllOfType. A disc is a folder (BelleNex stand-in).
	/// </summary>
	[Collection("DMX engine")]
	public class DVDPlaybackTests
	{
		// the plug-in assembly lives in Plugins\DVDPlayback\ of the install folder, where DMXPluginApp loads it from
		static DVDPlaybackTests()
		{
			AppDomain.CurrentDomain.AssemblyResolve += (o, e) => new System.Reflection.AssemblyName(e.Name).Name != "DVDPlayback" ? null
				: System.Reflection.Assembly.LoadFrom(Path.Combine(Path.GetDirectoryName(typeof(DMXPlugInDll).Assembly.Location), "Plugins", "DVDPlayback", "DVDPlayback.dll"));
		}

		// A DVD folder: one title set whose VOBs (the chapters) each last the given seconds (MPEG header rate 400 bit/s).
		internal static string Dvd(int chapters, int seconds)
		{
			string disc = Path.Combine(Path.GetTempPath(), "dvd-" + Guid.NewGuid().ToString("N"));
			string ts = Path.Combine(disc, "VIDEO_TS");
			Directory.CreateDirectory(ts);
			for (int i = 1; i <= chapters; i++)
			{
				byte[] vob = new byte[seconds * 50];
				new byte[] { 0, 0, 1, 0xB3, 0x2D, 0x01, 0xE0, 0x23, 0, 0, 0x40 }.CopyTo(vob, 0);
				File.WriteAllBytes(Path.Combine(ts, "VTS_01_" + i + ".VOB"), vob);
			}
			return disc;
		}

		internal static bool Until(Func<bool> done, int ms)
		{
			Stopwatch sw = Stopwatch.StartNew();
			while (!done() && sw.ElapsedMilliseconds < ms)
			{
				D3DApp.GoEvents();
				System.Threading.Thread.Sleep(20);
			}
			return done();
		}

		/// <summary>The plug-in as DMXPluginApp.CreatePluginFromDMXFile makes it from Plugins\DVDPlayback.dmx once authorised.</summary>
		internal static DMXPlugInDll Plugin(DMXStart dmx)
		{
			DMXPlugInDll plugIn = new DMXPlugInDll();
			plugIn.FileName = "DVDPlayback.dmx";
			plugIn.Location = Directory.GetCurrentDirectory() + "\\Plugins\\DVDPlayback\\DVDPlayback.dll";
			plugIn.IsPathRelative = true;
			plugIn.MenuItem = "DVD Playback";
			plugIn.Company = "Northwind Media";
			plugIn.Type = "DVDPlayback.DVDPlaybackPlugin";
			dmx.AddPluginBehindLicenceCheck(plugIn, Category.CategoryID.DVDPlayer, LocationKey.Verb.Go);
			return plugIn;
		}

		/// <summary>The disc folder shows in the machine's drive list as a drive holding the disc (as DriverChanged adds one).</summary>
		internal static void InsertDisc(string disc)
		{
			D3DApp.theApp.DriverControl.DriverList[disc] = DriverInfo.GetDriveInfo(disc);
		}


		[Fact]
		public void MenuListsTheDiscAndPlayPlaysItsChapters()
		{
			string disc = Dvd(3, 40);
			using (DMXStart dmx = new DMXStart())
			{
				Plugin(dmx);
				InsertDisc(disc);
				dmx.App.View.LaunchDVD(null);
				dmx.Pump();

				DVDMenuPane menu = Assert.IsType<DVDMenuPane>(D3DApp.theApp.CurrentPane);
				ThumbList list = (ThumbList)menu["dvd.thumbnail.list"];
				Assert.Equal(disc, list.SelectedDVD);

				menu.OnPlay(null, EventArgs.Empty);
				Assert.True(Until(() => D3DApp.theApp.CurrentPane is DVDPlaybackPane, 5000));
				DVDPlaybackPane pane = (DVDPlaybackPane)D3DApp.theApp.CurrentPane;
				BasicPlayer player = (BasicPlayer)D3DApp.theApp.player;
				Assert.True(Until(() => player.MediaPosition >= 1, 5000));
				Assert.Equal(1, player.Chapter());

				pane.OnNextTrack(null, EventArgs.Empty);
				Assert.True(Until(() => player.Chapter() == 2, 3000));
				pane.OnPrevTrack(null, EventArgs.Empty);
				Assert.True(Until(() => player.Chapter() == 1, 3000));
				pane.OnStop(null, EventArgs.Empty);
			}
		}
	}
}
