using CommonUIManaged.UIObjects;
using VelmeNix.App;
using VelmeNix.Controls;
using VelmeNix.Panes;
using Xunit;

namespace Program.Tests.Shell
{
	[Collection("DMX engine")]
	public class ShellScreenTests
	{
		[Fact]
		public void SettingsFromTheMainMenuListsTheGeneralPages()
		{
			using (DMXStart dmx = new DMXStart())
			{
				((DMXView)dmx.App.View).LaunchSettings();
				dmx.Pump();
				SettingsPane settings = Assert.IsType<SettingsPane>(dmx.App.View.CurrentPane);
				Assert.Equal("Settings > General", settings.SettingsText.Name);
				// General: application, online, customize (a DMX build) and media locations (the descriptors' music/pictures/videos categories)
				int pages = 0;
				foreach (object child in settings.SettingsList.Children.Values)
					if (child is Button)
						pages++;
				Assert.Equal(4, pages);
			}
		}

		[Fact]
		public void HelpFromTheToolbarListsTheHelpCategories()
		{
			using (DMXStart dmx = new DMXStart())
			{
				((DMXView)dmx.App.View).LaunchHelp();
				dmx.Pump();
				HelpPane help = Assert.IsType<HelpPane>(dmx.App.View.CurrentPane);
				HelpCategoryList list = (HelpCategoryList)help["help.category.list"];
				Assert.True(list.Visible);
				Assert.NotEmpty(list.Items);
			}
		}
	}
}
