/*
 * Checks that a music folder picked on the settings' media locations page reaches SettingArgu. The
 * test points the music home at a fresh temp folder holding "Songs", opens Settings and the page,
 * then starts a Forms timer that acts as the user inside the folder picker's own message loop.
 * Clicking the page's music button blocks until that timer closes the picker. Pressing OK on the
 * page then saves. The finally block restores the old home folder and deletes the temp tree.
 */
using System.IO;
using CommonUIManaged.UIObjects;
using CommonUIManaged.Utility;
using DMX.Panes;
using VelmeNix.App;
using VelmeNix.Panes;
using Xunit;

namespace Program.Tests.Shell
{
	[Collection("DMX engine")]
	public class LocationSettingsTests
	{
		[Fact]
		public void MusicFolderPickedOnTheMediaLocationsPageIsSaved()
		{
			string root = Path.Combine(Path.GetTempPath(), "dmx-locations-" + System.Guid.NewGuid().ToString("N")), songs = Path.Combine(root, "Songs");
			Directory.CreateDirectory(songs);
			string before = SettingArgu.MusicSetting_General_HomeDirectory;
			System.Windows.Forms.Timer user = new System.Windows.Forms.Timer { Interval = 100 };
			try
			{
				SettingArgu.MusicSetting_General_HomeDirectory = root;
				using (DMXStart dmx = new DMXStart())
				{
					((DMXView)dmx.App.View).LaunchSettings();
					SettingsPane settings = (SettingsPane)dmx.App.View.CurrentPane;
					// List item "3" is expected to open the GeneralSettingLocation page.
					settings.SettingsList.RaiseClickEvent(settings.SettingsList["3"], System.EventArgs.Empty);
					GeneralSettingLocation page = Assert.IsType<GeneralSettingLocation>(dmx.App.View.CurrentPane);
					Assert.True(page["musicselect.button"].Visible);	// the My Music descriptor's page makes the Music category
					Assert.Equal(root, ((Text)page["musicpathinfo"]).Name);

					// the user in the folder picker (it runs its own message loop): open "Songs" (which enables OK), then OK; else Cancel
					int ticks = 0;
					// Polls every 100 ms until the picker pane "file.selector" is current; after
					// 100 ticks without it (about 10 s) the timer stops so a test that never opens
					// the picker does not leave it running.
					user.Tick += delegate
					{
						UIObject picker = dmx.App.View.CurrentPane;
						if (picker == null || picker.ID != "file.selector")
						{
							if (++ticks > 100)
								user.Stop();
							return;
						}
						user.Stop();
						UIObject browser = picker["file.browser"];
						try
						{
							foreach (object child in browser.Children.Values)
								if (child is ThumbButton && ((ThumbButton)child).Name == "Songs")
								{
									browser.RaiseClickEvent((ThumbButton)child, System.EventArgs.Empty);
									break;
								}
						}
						finally
						{
							// In finally so the picker is always closed even if browsing throws;
							// OK is pressed only when it is enabled and the browser is in Songs,
							// otherwise Cancel, which leaves the old path for the assertion to
							// reject.
							picker.RaiseClickEvent(picker[picker["ok.button"].Enabled && ((FileBrowser)browser).CurrentPath == songs ? "ok.button" : "cancel.button"], System.EventArgs.Empty);
						}
					};
					user.Start();
					page.RaiseClickEvent(page["musicselect.button"], System.EventArgs.Empty);

					Assert.Same(page, dmx.App.View.CurrentPane);
					Assert.Equal(songs, ((Text)page["musicpathinfo"]).Name);
					page.RaiseClickEvent(page["ok.button"], System.EventArgs.Empty);
					Assert.Equal(songs, SettingArgu.MusicSetting_General_HomeDirectory);
				}
			}
			finally
			{
				user.Dispose();
				SettingArgu.MusicSetting_General_HomeDirectory = before;
				// Recursive delete removes Songs together with the root.
				Directory.Delete(root, true);
			}
		}
	}
}
