/*
 * Drives the start-up wizard inside the running shell, once opened from the Settings list and once
 * as on a first run. The checks pin down when the wizard stores what it changes: the shut-down
 * mode only on its last step, the first-run flag on Finish. They also check which pane it returns
 * to on Finish and on Cancel. Each test puts back the stored state it changes.
 */
using System.Linq;
using CommonUIManaged.UIObjects;
using CommonUIManaged.Utility;
using CommonUIManaged.Engine;
using VelmeNix.App;
using VelmeNix.Panes;
using Xunit;

namespace Program.Tests.Shell
{
	[Collection("DMX engine")]
	public class WizardTests
	{
		[Fact]
		public void StartUpWizardsLastStepSavesItsSettings()
		{
			using (DMXStart dmx = new DMXStart())
			{
				// The test assumes the stored shut-down mode is 0 or 1, so one press of plus on
				// the combo moves it to 1 - before.
				int before = SettingArgu.GeneralSetting_ShutDownMode;
				try
				{
					// the Settings list's "Start-up wizard" page, and its button that starts the wizard
					((DMXView)dmx.App.View).LaunchSettings();
					VelmeNix.Controls.SettingsList list = ((SettingsPane)dmx.App.View.CurrentPane).SettingsList;
					// The settings page is found by its button text, not by its row index.
					UIObject item = list.Children.Values.OfType<Button>().First(b => b.Name == "Start-up wizard");
					list.RaiseClickEvent(item, System.EventArgs.Empty);
					DMX.Panes.GeneralSettingWizard page = (DMX.Panes.GeneralSettingWizard)dmx.App.View.CurrentPane;
					// This button starts the wizard; Pump lets the pane switch happen before the
					// wizard is checked.
					page.RaiseClickEvent(page["setting.dvdaudio.btn.setting"], System.EventArgs.Empty);
					dmx.Pump();
					StartUpWizard wizard = Assert.IsType<StartUpWizard>(dmx.App.View.CurrentPane);

					// The quit combo on the wizard's current page opens at the stored mode.
					ComboBox quit = (ComboBox)wizard.TestCurrentPage["wizard.startup4.quit.combobox"];
					Assert.Equal(before, quit.SelectedIndex);
					wizard.RaiseClickEvent(quit["plus.button"], System.EventArgs.Empty);
					wizard.RaiseClickEvent(wizard["next.button"], System.EventArgs.Empty);
					// The first Next leaves the stored mode unchanged; only the second, the
					// wizard's last step, stores it.
					Assert.Equal(before, SettingArgu.GeneralSetting_ShutDownMode); // not before the last step
					wizard.RaiseClickEvent(wizard["next.button"], System.EventArgs.Empty);

					Assert.Equal(1 - before, SettingArgu.GeneralSetting_ShutDownMode);
				}
				finally
				{
					SettingArgu.GeneralSetting_ShutDownMode = before;
				}
			}
		}

		[Fact]
		public void FirstRunOpensTheStartUpWizardAndItsFinishEndsTheFirstRun()
		{
			// Deleting bFirstRun, without failing if it is absent, makes the shell see a first
			// run.
			using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(SettingArgu.RegistryParentPath))
				key.DeleteValue("bFirstRun", false);	// a user who never started DMX
			using (DMXStart dmx = new DMXStart())
			{
				Assert.True(SettingArgu.bFirstRun);
				dmx.App.LaunchStartUpWizard();	// as MainClass does on a first run
				StartUpWizard wizard = Assert.IsType<StartUpWizard>(dmx.App.View.CurrentPane);
				// While the first-run wizard shows, the toolbar's settings button is hidden; it is
				// visible again after Finish.
				Assert.False(((DMXView)dmx.App.View).TransPane["toolbar.setting"].Visible);
				wizard.RaiseClickEvent(wizard["next.button"], System.EventArgs.Empty);
				wizard.RaiseClickEvent(wizard["next.button"], System.EventArgs.Empty);	// Finish

				Assert.False(SettingArgu.bFirstRun);	// a later start is no first run
				Assert.Equal("DMX.Main.Menu", dmx.App.View.CurrentPane.ID);
				Assert.True(((DMXView)dmx.App.View).TransPane["toolbar.setting"].Visible);

				// A second launch after the first run: Cancel goes back to the main menu, and the
				// app stays created.
				dmx.App.LaunchStartUpWizard();	// Cancel, once the first run is over, ends the wizard only
				wizard = (StartUpWizard)dmx.App.View.CurrentPane;
				wizard.RaiseClickEvent(wizard["cancel.button"], System.EventArgs.Empty);
				Assert.Equal("DMX.Main.Menu", dmx.App.View.CurrentPane.ID);
				Assert.True(dmx.App.Created);
			}
		}
	}
}
