using System;
using System.Collections;
using System.IO;
using CommonUIManaged;
using CommonUIManaged.Engine;
using CommonUIManaged.PlugIn;
using CommonUIManaged.UIObjects;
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

		static MyMusic.Plugin.MyMusicPane OpenMyMusic(DMXStart dmx)
		{
			DMXPlugInDll music = Plugin(dmx, typeof(MyMusicPlugin), "My Music", LocationKey.Verb.Go);
			dmx.Plugins.LoadPlugin(music, music.LocationKey, null);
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
				MyMusic.Plugin.MyMusicPane pane = OpenMyMusic(dmx);
				DMXPlugInDll rip = Plugin(dmx, typeof(CDRip.CDRipPlugin), "Copy from CD", LocationKey.Verb.Reserved_Not_Set);
				ArrayList keys;
				ArrayList plugins = dmx.Plugins.CheckForHandlingPlugins(Category.CategoryID.Music, LocationKey.Verb.View, out keys, pane);
				int i = plugins.IndexOf(rip);
				Assert.True(i >= 0);
				LocationKey button = (LocationKey)keys[i];
				Assert.NotNull(button.PluginLoad);
				dmx.Plugins.LoadPlugin(rip, button, null);
				dmx.Pump();
				Assert.False(D3DApp.theApp.IsRippingCDEnabled);
				Assert.False(dmx.App.View.CurrentPane is CommonUIManaged.UIObjects.Wizard);	// the licence answer sends it to the upgrade page instead of the wizard
			}
		}
	}
}
