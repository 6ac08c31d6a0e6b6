/*
 * Checks the shell's Settings, Help and main-menu screens through a started DMX. Each test builds
 * a DMXStart, opens a screen through DMXView's Launch methods and presses buttons by raising their
 * click events on the pane. Settings tests change SettingArgu values through the page's combo and
 * check buttons, press OK and read the saved value back. Each one that changes a shared setting
 * restores it in finally; the restart test starts DMX twice. OpenApplicationSettings and Combo are
 * shared by the application-page tests.
 */
using CommonUIManaged.UIObjects;
using CommonUIManaged.Utility;
using DMX.Panes;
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
				Assert.StartsWith("Settings > General", settings.SettingsText.Name);
				// General: application, online, customize (a DMX build), media locations (the descriptors' music/pictures/videos
				// categories) and the start-up wizard
				int pages = 0;
				foreach (object child in settings.SettingsList.Children.Values)
					if (child is Button)
						pages++;
				// Only Button children of the list are counted, so other list members do not
				// change the expected five.
				Assert.Equal(5, pages);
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
		[Fact]
		public void HelpItemOpensItsPageInTheHelpBrowser()
		{
			using (DMXStart dmx = new DMXStart())
			{
				string dir = System.IO.Path.Combine(dmx.InstallDir, "Help"), page = System.IO.Path.Combine(dir, "remote.htm");
				// The help page is written only when it is not there, and the Help folder is
				// removed afterwards only in that case.
				bool made = !System.IO.File.Exists(page);
				if (made)
				{
					System.IO.Directory.CreateDirectory(dir);
					System.IO.File.WriteAllText(page, "<html><head><title>Using the remote control</title></head><body>Press Home.</body></html>");
				}
				try
				{
					((DMXView)dmx.App.View).LaunchHelp();
					HelpPane help = (HelpPane)dmx.App.View.CurrentPane;
					HelpCategoryList cats = (HelpCategoryList)help["help.category.list"];
					cats.RaiseClickEvent(cats["0"], System.EventArgs.Empty);	// General
					HelpSubCategoryList subs = (HelpSubCategoryList)help["help.subcategory.list"];
					Assert.True(subs.Visible);
					subs.RaiseClickEvent(subs["0"], System.EventArgs.Empty);	// Using the remote control
					HelpBrowserPane browser = (HelpBrowserPane)help["help.browser"];
					Assert.True(browser.Visible);
					Assert.Equal("Using the remote control", ((AxSHDocVw.AxWebBrowser)browser.EmbeddedBrowser).LocationName);
				}
				finally
				{
					if (made)
						System.IO.Directory.Delete(dir, true);
				}
			}
		}

		/// <summary>
		/// List item "0" is expected to be the application page; the pump lets the page finish
		/// loading before its controls are read.
		/// </summary>
		private static GeneralSettingApp OpenApplicationSettings(DMXStart dmx)
		{
			((DMXView)dmx.App.View).LaunchSettings();
			SettingsPane settings = (SettingsPane)dmx.App.View.CurrentPane;
			Button first = (Button)settings.SettingsList["0"];
			settings.SettingsList.RaiseClickEvent(first, System.EventArgs.Empty);
			dmx.Pump();
			return Assert.IsType<GeneralSettingApp>(dmx.App.View.CurrentPane);
		}

		/// <summary>
		/// Returns the n-th ComboBox (from 0) in the order the settings list yields its children,
		/// skipping other kinds; null if there are fewer.
		/// </summary>
		private static ComboBox Combo(GeneralSettingApp page, int n)
		{
			int i = 0;
			foreach (object child in page["settinglist"].Children.Values)
				if (child is ComboBox && i++ == n)
					return (ComboBox)child;
			return null;
		}

		[Fact]
		public void ApplicationSettingChangedOnThePageIsKeptAfterARestart()
		{
			int before;
			using (DMXStart dmx = new DMXStart())
			{
				before = SettingArgu.GeneralSetting_WinState;
				GeneralSettingApp page = OpenApplicationSettings(dmx);
				ComboBox winState = Combo(page, 0);
				// The first combo holds the window state, so its index mirrors the saved value.
				Assert.Equal(before, winState.SelectedIndex);
				page.RaiseClickEvent(winState["plus.button"], System.EventArgs.Empty);
				page.RaiseClickEvent(page["ok.button"], System.EventArgs.Empty);
				Assert.IsType<SettingsPane>(dmx.App.View.CurrentPane);
			}
			try
			{
				using (DMXStart dmx = new DMXStart())
					Assert.Equal(1 - before, Combo(OpenApplicationSettings(dmx), 0).SelectedIndex);
			}
			finally
			{
				// Put back even if the restart check fails, since later tests share the setting.
				SettingArgu.GeneralSetting_WinState = before;
			}
		}

		[Fact]
		public void CategoryTurnedOffOnTheCustomizePageIsSavedAndLeavesTheMainMenu()
		{
			using (DMXStart dmx = new DMXStart())
			{
				((DMXView)dmx.App.View).LaunchSettings();
				SettingsPane settings = (SettingsPane)dmx.App.View.CurrentPane;
				settings.SettingsList.RaiseClickEvent((Button)settings.SettingsList["2"], System.EventArgs.Empty);
				dmx.Pump();
				GeneralSettingCust page = Assert.IsType<GeneralSettingCust>(dmx.App.View.CurrentPane);
				CatCheckBtn help = null;
				// Finds the Help category's check button by its description; help stays null if
				// there is none.
				foreach (object child in page["grouplist"].Children.Values)
					if (child is CatCheckBtn && ((CatCheckBtn)child).description == "Help_Check")
						help = (CatCheckBtn)child;
				Assert.True(help.Selected);
				Assert.True(help["checked"].Visible);	// the check button shows its state
				try
				{
					page.RaiseClickEvent(help, System.EventArgs.Empty);
					Assert.False(help["checked"].Visible);
					page.RaiseClickEvent(page["ok.button"], System.EventArgs.Empty);
					Assert.False(SettingArgu.GetCatEnable("Help"));
					dmx.App.View.FireTransPaneButtonEvents("toolbar.home");
					DMX.Controls.MainMenuList menu = (DMX.Controls.MainMenuList)dmx.App.View.CurrentPane["mainmenu.list"];
					menu.Refresh();
					foreach (object child in menu.Children.Values)
						Assert.False(child is Button && ((Button)child).Name == "Help");
				}
				finally
				{
					// Turns Help back on so the main menu of later tests still lists it.
					SettingArgu.SetCatEnable("Help", true);
				}
			}
		}

		[Fact]
		public void OnlinePageSavesTheUpdateChoice()
		{
			using (DMXStart dmx = new DMXStart())
			{
				int before = SettingArgu.GeneralSetting_Online_UpdateManager;
				try
				{
					((DMXView)dmx.App.View).LaunchSettings();
					SettingsPane settings = (SettingsPane)dmx.App.View.CurrentPane;
					settings.SettingsList.RaiseClickEvent(settings.SettingsList["1"], System.EventArgs.Empty);
					GeneralSettingOnline page = Assert.IsType<GeneralSettingOnline>(dmx.App.View.CurrentPane);
					ComboBox update = (ComboBox)page["setting.online.combo.update"];
					// A negative stored choice shows as index 0, which Math.Max mirrors: for -1
					// the combo shows 0.
					Assert.Equal(System.Math.Max(before, 0), update.SelectedIndex);
					// From 1 minus gives 0; from anything else plus gives 1, so -1 or 0 both end
					// at 1, as the next assertion expects.
					page.RaiseClickEvent(update[before == 1 ? "minus.button" : "plus.button"], System.EventArgs.Empty);
					page.RaiseClickEvent(page["ok.button"], System.EventArgs.Empty);
					Assert.Equal(before == 1 ? 0 : 1, SettingArgu.GeneralSetting_Online_UpdateManager);
				}
				finally
				{
					SettingArgu.GeneralSetting_Online_UpdateManager = before;
				}
			}
		}

		[Fact]
		public void HomeOnTheToolbarGoesBackToTheMainMenu()
		{
			using (DMXStart dmx = new DMXStart())
			{
				OpenApplicationSettings(dmx);
				dmx.App.View.FireTransPaneButtonEvents("toolbar.home");
				dmx.Pump();
				Assert.Equal("DMX.Main.Menu", dmx.App.View.CurrentPane.ID);
			}
		}

		[Fact]
		public void RestoreDefaultsPutsThePageBackToItsDefaults()
		{
			using (DMXStart dmx = new DMXStart())
			{
				// Set before the page opens so it starts at 1 and the restore has something to
				// change.
				SettingArgu.GeneralSetting_WinState = 1;
				GeneralSettingApp page = OpenApplicationSettings(dmx);
				Button restore = null;
				foreach (object child in page["settinglist"].Children.Values)
					if (child is Button && ((Button)child).Name == "Restore defaults")
						restore = (Button)child;
				page.RaiseClickEvent(restore, System.EventArgs.Empty);
				Assert.Equal(0, Combo(page, 0).SelectedIndex);
				page.RaiseClickEvent(page["ok.button"], System.EventArgs.Empty);
				// OK writes the restored default back to the setting.
				Assert.Equal(0, SettingArgu.GeneralSetting_WinState);
			}
		}
	}
}
