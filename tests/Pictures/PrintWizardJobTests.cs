using System;
using System.Collections;
using System.Collections.Specialized;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using CommonUIManaged;
using CommonUIManaged.Engine;
using CommonUIManaged.PlugIn;
using Wizard = CommonUIManaged.UIObjects.Wizard;
using CommonUIManaged.Utility;
using Program.Tests.Shell;
using VelmeNix.Plugin;
using Xunit;

namespace Program.Tests.Pictures
{
	/// <summary>My Pictures' Print verb starts the print wizard plug-in (both added from just behind the licence check).</summary>
	[Collection("DMX engine")]
	public class PrintWizardJobTests : PicturesHomeFolder
	{
		public PrintWizardJobTests() : base("printpictures")
		{
		}

		[Fact]
		public void PrintVerbOpensTheWizardOnTheChosenPictures()
		{
			using (DMXStart dmx = new DMXStart())
			{
				SettingArgu.PictureSetting_General_HomeDirectory = m_home;
				dmx.AddPluginBehindLicenceCheck(MyPicturesJobTests.Descriptor(dmx, "MyPictures", "MyPictures.MyPicturesPlugIn"), Category.CategoryID.Pictures, LocationKey.Verb.Services);
				DMXPlugInDll print = MyPicturesJobTests.Descriptor(dmx, "PrintWizard", "PrintWizard.PrintWizardPlugin");
				dmx.AddPluginBehindLicenceCheck(print, Category.CategoryID.Pictures, LocationKey.Verb.Print);
				dmx.Plugins.LoadPluginDllOfType("MyPictures.MyPicturesPlugIn", "");
				dmx.Pump();
				MyPictures.MyPicturesPane pane = (MyPictures.MyPicturesPane)D3DApp.theApp.CurrentPane;

				string[] chosen = { Path.Combine(m_home, "photo1.jpg"), Path.Combine(m_home, "photo3.jpg") };
				StringCollection selected = new StringCollection();
				selected.AddRange(chosen);
				pane.SelectedThumbList = selected;
				pane.SetupSelectedFileList();

				ArrayList keys;
				ArrayList plugins = dmx.Plugins.CheckForHandlingPlugins(Category.CategoryID.Pictures, LocationKey.Verb.Print, out keys, pane);
				int at = plugins.IndexOf(print);
				Assert.True(at >= 0);
				dmx.Plugins.LoadPlugin(print, (LocationKey)keys[at], "");
				dmx.Pump();

				Wizard wizard = D3DApp.theApp.CurrentPane as Wizard;
				Assert.NotNull(wizard);
				Assert.IsType<PrintWizard.ReviewPage>(wizard.TestCurrentPage);
				Assert.Equal(chosen, PrintWizard.PrintWizardPlugin.MyPrintWizardInformation.SelectedPicturesForPrint.Cast<string>());
			}
		}
	}
}
