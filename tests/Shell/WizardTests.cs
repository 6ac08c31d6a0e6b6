using System.Collections.Specialized;
using CommonUIManaged.UIObjects;
using CommonUIManaged.Utility;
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
					// as Settings > General > Wizard (GeneralSettingWizard) starts it
					StartUpWizard wizard = StartUpWizard.GetWizard(0);
					wizard.SetSession(new StartUpSession());
					dmx.App.PrepareForStartUpWizard();
					StringCollection pages = new StringCollection { "StartUpWizard4.xml" };
					if (wizard.bHaveRecorders())
						pages.Add("StartUpWizard3.xml");
					pages.Add("StartUpWizard6.xml");
					wizard.AddSteps(pages, 0);
					dmx.Pump();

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
