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
				int before = SettingArgu.GeneralSetting_ShutDownMode;
				try
				{
					// the settings page that starts the wizard, opened the way the Settings list opens its pages
					((DMXView)dmx.App.View).LaunchSettings();
					((SettingsPane)dmx.App.View.CurrentPane).switchsettingpane(new SettingItem(0, "GeneralSettingWizard.xml", "Wizard", null, "folder.jpg", Category.CategoryID.General));
					DMX.Panes.GeneralSettingWizard page = (DMX.Panes.GeneralSettingWizard)dmx.App.View.CurrentPane;
					page.RaiseClickEvent(page["setting.dvdaudio.btn.setting"], System.EventArgs.Empty);
					dmx.Pump();
					StartUpWizard wizard = Assert.IsType<StartUpWizard>(dmx.App.View.CurrentPane);

					ComboBox quit = (ComboBox)wizard.TestCurrentPage["wizard.startup4.quit.combobox"];
					Assert.Equal(before, quit.SelectedIndex);
					wizard.RaiseClickEvent(quit["plus.button"], System.EventArgs.Empty);
					wizard.RaiseClickEvent(wizard["next.button"], System.EventArgs.Empty);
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
	}
}
