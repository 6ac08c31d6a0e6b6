using System;
using System.Collections;
using System.IO;
using CommonUIManaged;
using CommonUIManaged.Engine;
using CommonUIManaged.PlugIn;
using CommonUIManaged.UIObjects;
using CommonUIManaged.Utility;
using Program.Tests.Shell;
using VelmeNix.Plugin;
using Xunit;

namespace Program.Tests.BurnWizardPlugin
{
	/// <summary>
	/// The burn plug-in in the running DMX (tests/Shell DMXStart): added just behind its descriptor's licence check
	/// (setup/Plugins/BurnWizard.dmx: page 0, so it is asked for its buttons on every page), its Burn button taken from
	/// DMXPluginApp.CheckForHandlingPlugins and pressed through DMXPluginApp.LoadPlugin. Drives are folders (stand-in).
	/// </summary>
	[Collection("DMX engine")]
	public class BurnWizardJobTests : IDisposable
	{
		readonly string m_Root = Path.Combine(Path.GetTempPath(), "burnjob-" + Guid.NewGuid().ToString("N"));

		public BurnWizardJobTests()
		{
			Directory.CreateDirectory(m_Root);
			Environment.SetEnvironmentVariable("SIMPLEBURNENGINE_DEVICES", Path.Combine(m_Root, "Devices"));
			BurnEngineTests.MakeDrive(m_Root, "E", "CD,DVD", "type=DVD+RW;blank=1");
		}

		public void Dispose()
		{
			Environment.SetEnvironmentVariable("SIMPLEBURNENGINE_DEVICES", null);
			Directory.Delete(m_Root, true);
		}

		static DMXPlugInDll AddBurnPlugin(DMXStart dmx)
		{
			DMXPlugInDll plugIn = new DMXPlugInDll();
			plugIn.FileName = "BurnWizard.dmx";
			plugIn.Location = Directory.GetCurrentDirectory() + "\\Plugins\\BurnWizard\\BurnWizard.dll";
			plugIn.IsPathRelative = true;
			plugIn.MenuItem = "Burn";
			plugIn.Company = "Northwind Media";
			plugIn.Type = "BurnWizard.BurnWizardPlugin";
			dmx.AddPluginBehindLicenceCheck(plugIn, Category.CategoryID.Home, LocationKey.Verb.Organize);
			return plugIn;
		}

		// The Burn buttons the plug-in offers on a page (the keys it handles), by their selection text.
		static LocationKey BurnButton(DMXStart dmx, DMXPlugInDll plugIn, Category.CategoryID page, string selection)
		{
			ArrayList keys;
			ArrayList plugins = dmx.Plugins.CheckForHandlingPlugins(page, LocationKey.Verb.Organize, out keys, dmx.App.View.CurrentPane);
			for (int i = 0; i < plugins.Count; i++)
				if (plugins[i] == plugIn && ((LocationKey)keys[i]).SelectionText == ResourceManager.theResourceManager.GetString(plugIn.AssemblyID, selection))
					return (LocationKey)keys[i];
			return null;
		}

		// Video DVD: the wizard opens on the selected movie; the review page's Next activates the decoders
		// (SARWrapper, a licence call): not activated, the wizard stays there and nothing is burnt.
		[Fact]
		public void BurnVideosOpensTheWizardAndStopsWhereTheDecodersAreNotActivated()
		{
			using (DMXStart dmx = new DMXStart())
			{
				DMXPlugInDll burn = AddBurnPlugin(dmx);
				string movie = Path.Combine(m_Root, "holiday.mpg");
				File.WriteAllText(movie, "mpeg");
				SettingArgu.GeneralSetting_VideoDisc_DiscType = (int)BurnOptions.DISC_TYPE.DVD;
				SettingArgu.GeneralSetting_VideoDisc_DiscDriver = "Drive E";
				dmx.App.CurrentState.ClearFileList();
				dmx.App.CurrentState.AddFileItem(movie);

				LocationKey button = BurnButton(dmx, burn, Category.CategoryID.Video, "burn.videos.button.text");
				Assert.NotNull(button);
				dmx.Plugins.LoadPlugin(burn, button, null);
				dmx.Pump();

				Wizard wizard = Assert.IsType<global::BurnWizard.BurnWizard>(dmx.App.View.CurrentPane);
				wizard.RaiseClickEvent(wizard["next.button"], EventArgs.Empty);
				WizardPage review = wizard.TestCurrentPage;
				Assert.IsType<global::BurnWizard.Videos.ReviewSelectionPage>(review);
				Assert.True(review.NextEnabled);
				wizard.RaiseClickEvent(wizard["next.button"], EventArgs.Empty);
				Assert.Same(review, wizard.TestCurrentPage);
				Assert.False(Directory.Exists(Path.Combine(m_Root, "Devices", "E", "disc")));
			}
		}

		// Pictures: the slideshow-burning feature answer comes from the licence (refused here): no Burn button.
		[Fact]
		public void BurnPicturesIsNotOfferedWithoutTheSlideshowBurningLicence()
		{
			using (DMXStart dmx = new DMXStart())
			{
				DMXPlugInDll burn = AddBurnPlugin(dmx);
				Assert.False(D3DApp.theApp.IsSlideshowBurningEnabled);
				Assert.Null(BurnButton(dmx, burn, Category.CategoryID.Pictures, "button.burn.pictures"));
				Assert.NotNull(BurnButton(dmx, burn, Category.CategoryID.Music, "burn.music.cd"));
			}
		}
	}
}
