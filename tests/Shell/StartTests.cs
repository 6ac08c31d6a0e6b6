using System.Collections.Generic;
using System.IO;
using System.Linq;
using CommonUIManaged;
using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;
using CommonUIManaged.Utility;
using DMX;
using DMX.Controls;
using Xunit;

namespace Program.Tests.Shell
{
	[Collection("DMX engine")]
	public class StartTests
	{
		private static List<string> MainMenuItems(DMXStart dmx)
		{
			MainMenuList list = (MainMenuList)dmx.App.View.CurrentPane["mainmenu.list"];
			List<string> names = new List<string>();
			foreach (object child in list.Children.Values)
			{
				Button b = child as Button;
				if (b != null)
					names.Add(b.Name);
			}
			// Sorted so the expected lists do not depend on the order of the rows.
			names.Sort();
			return names;
		}

		[Fact]
		public void StartReachesTheMainMenuWithItsCategories()
		{
			using (DMXStart dmx = new DMXStart())
			{
				// Starting the engine makes its app the static one.
				Assert.Same(dmx.App, DMXApp.theDMXApp);
				Pane home = dmx.App.View.CurrentPane;
				Assert.Equal("DMX.Main.Menu", home.ID);
				Assert.IsType<MainMenuPane>(home);
				// Settings and Help always; the plug-in categories of the shipped descriptors stay empty (no licence)
				Assert.Equal(new[] { "Help", "Settings" }, MainMenuItems(dmx));
			}
		}

		[Fact]
		public void StartPassesTheMediaPlayerCheck()
		{
			using (new DMXStart())
				Assert.True(VersionCheck.WMPVersionCheck());	// the WMP the seeded install records: My Music may open
		}

		[Fact]
		public void MainMenuRowsCarryTheirTextsOneBelowTheOther()
		{
			using (DMXStart dmx = new DMXStart())
			{
				// the list places its rows by OriginalRect: a row's text and state art move with it
				MainMenuList list = (MainMenuList)dmx.App.View.CurrentPane["mainmenu.list"];
				Button first = (Button)list["0"], second = (Button)list["1"];
				Assert.True(second.OriginalRect.Top >= first.OriginalRect.Bottom);
				Assert.Equal(second.OriginalRect, second["text"].OriginalRect);
				Assert.Equal(second.ItemRect, second["normal"].ItemRect);
			}
		}

		[Fact]
		public void MainMenuShowsTheClockAndTheUserAndOtherScreensDoNot()
		{
			using (DMXStart dmx = new DMXStart())
			{
				VelmeNix.App.DMXView view = (VelmeNix.App.DMXView)dmx.App.View;
				Text time = (Text)view.TimePane["time"];
				// the clock shows the time of its last tick: a second or two before the check is still now
				Assert.True(dmx.Until(() => new[] { 0, -1, -2 }.Any(s => time.Name == System.DateTime.Now.AddSeconds(s).ToString("F")), 3000));
				Assert.Equal(System.Environment.UserName, ((Text)view.UserPane["User"]).Name);
				view.LaunchSettings();
				Assert.True(dmx.Until(() => !view.TimePane.Visible && !view.UserPane.Visible, 2000));
			}
		}

		[Fact]
		public void CategoryDisabledInSettingsIsNotShown()
		{
			using (DMXStart dmx = new DMXStart())
			{
				// Set before the list is refreshed. The finally turns it back on for the other
				// tests.
				SettingArgu.SetCatEnable("Help", false);
				try
				{
					((MainMenuList)dmx.App.View.CurrentPane["mainmenu.list"]).Refresh();
					Assert.Equal(new[] { "Settings" }, MainMenuItems(dmx));
				}
				finally
				{
					SettingArgu.SetCatEnable("Help", true);
				}
			}
		}

		[Fact]
		public void DescriptorWithoutValidIDIsNotAdded()
		{
			using (DMXStart dmx = new DMXStart())
			{
				// the shipped descriptors carry no ID: their categories are made, but hold no plug-in
				foreach (Category cat in dmx.Plugins.Categories)
					Assert.Empty(cat.Plugins);

				string dmxFile = Path.Combine(dmx.InstallDir, "Plugins", "MyMusic.dmx");
				// an ID, but one made for another company and file
				string otherID = new Authorize("Other Company", "Other.dll").Result;
				string forged = Path.Combine(Path.GetTempPath(), "ForgedID.dmx");
				// The ID goes inside the Plugin element of a copy of a shipped descriptor, so the
				// ID is the only difference.
				File.WriteAllText(forged, File.ReadAllText(dmxFile).Replace("</Plugin>", "<ID value=\"" + otherID + "\"/></Plugin>"));
				// Starts true, so a false afterwards shows that the call cleared it.
				bool added = true;
				dmx.Plugins.CreatePluginFromDMXFile(forged, "ForgedID.dmx", ref added);
				// Deleted before the assertion, so a failing check leaves no file behind.
				File.Delete(forged);
				Assert.False(added);
			}
		}
	}
}
