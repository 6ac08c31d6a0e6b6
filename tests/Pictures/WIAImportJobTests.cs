/*
 * Runs camera import end to end through the engine. It loads My Pictures and the WIA import
 * plug-in, presses Import and ticks two of four camera pictures in the selection dialog from a
 * background thread. It then waits out the transfer, presses Finish and checks that the files
 * landed in the home folder and in its thumb list. The constructor fills a fresh camera folder,
 * and Dispose deletes it before the base cleanup.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CommonUIManaged;
using CommonUIManaged.Engine;
using CommonUIManaged.PlugIn;
using Wizard = CommonUIManaged.UIObjects.Wizard;
using CommonUIManaged.Utility;
using Program.Tests.Shell;
using VelmeNix.Plugin;
using WiaLib;
using Xunit;

namespace Program.Tests.Pictures
{
	/// <summary>Import from camera (WIA) into My Pictures: both plug-ins added from just behind the licence check; the camera
	/// is a device folder of the WiaLib stand-in.</summary>
	[Collection("DMX engine")]
	public class WIAImportJobTests : PicturesHomeFolder, IDisposable
	{
		private readonly string m_camera = WIAThreadTests.NewCamera();

		public WIAImportJobTests() : base("wiapictures")
		{
			// Math.Min caps the source at photo3, so IMG_0004 is a second copy of photo3.
			for (int i = 1; i <= 4; i++)
				File.Copy(Path.Combine(m_home, "photo" + Math.Min(i, 3) + ".jpg"), Path.Combine(m_camera, "IMG_000" + i + ".jpg"));
		}

		public new void Dispose()
		{
			Directory.Delete(m_camera, true);
			base.Dispose();
		}

		// waits (handling the window's messages) until done, at most fifteen seconds (the transfer thread is slow on a loaded machine)
		private static bool Until(DMXStart dmx, Func<bool> done)
		{
			// 300 rounds of 50 ms give the fifteen seconds. The final done() call lets a condition
			// met during the last round still count.
			for (int i = 0; i < 300 && !done(); i++)
			{
				dmx.Pump();
				System.Threading.Thread.Sleep(50);
			}
			return done();
		}

		[Fact]
		public void TwoPicturesChosenOnTheCameraAreCopiedIntoMyPictures()
		{
			using (BoxGuard boxes = new BoxGuard("WiaSelectPictures"))
			using (DMXStart dmx = new DMXStart())
			{
				// This is set before the plug-ins load, and Destination is then expected to equal
				// it.
				SettingArgu.PictureSetting_General_HomeDirectory = m_home;
				dmx.AddPluginBehindLicenceCheck(MyPicturesJobTests.Descriptor(dmx, "MyPictures", "MyPictures.MyPicturesPlugIn"), Category.CategoryID.Pictures, LocationKey.Verb.Services);
				DMXPlugInDll wia = MyPicturesJobTests.Descriptor(dmx, "WIAImport", "WIAImport.WIAImportPlugin");
				dmx.AddPluginBehindLicenceCheck(wia, Category.CategoryID.Pictures, LocationKey.Verb.Create);
				dmx.Plugins.LoadPluginDllOfType("MyPictures.MyPicturesPlugIn", "");
				dmx.Pump();
				MyPictures.MyPicturesPane pane = (MyPictures.MyPicturesPane)D3DApp.theApp.CurrentPane;

				pane.RaiseClickEvent(pane["acquire.button"], EventArgs.Empty);	// Import: WIA import answers it alone
				dmx.Pump();
				Wizard wizard = (Wizard)D3DApp.theApp.CurrentPane;
				Assert.IsType<WIAImport.SelectPicturesPage>(wizard.TestCurrentPage);
				Assert.Equal(m_home, WIAImport.WIAImportPlugin.WIAPlugin.Destination);

				// Select: the camera's dialog, where the first and third pictures are ticked
				WIAThreadTests.ChooseInCameraDialog(0, 2);
				wizard.RaiseClickEvent(wizard.TestCurrentPage["select.button"], EventArgs.Empty);
				Assert.True(Until(dmx, () => WIAImport.WIAImportPlugin.WIAPlugin.TheWIATHREAD.SelectedCount == 2), "chosen: " + boxes.Shown);
				wizard.RaiseClickEvent(wizard["next.button"], EventArgs.Empty);
				Assert.IsType<WIAImport.ProgressPage>(wizard.TestCurrentPage);
				Assert.True(Until(dmx, () => wizard.TestCurrentPage.Step == 3), "transferred: " + boxes.Shown);
				wizard.RaiseClickEvent(wizard["next.button"], EventArgs.Empty);	// Finish
				dmx.Pump();

				Assert.Same(pane, D3DApp.theApp.CurrentPane);
				// The three original photos plus the two imported ones; IMG_0004 is not among
				// them.
				Assert.Equal(new[] { "IMG_0001.jpg", "IMG_0003.jpg", "photo1.jpg", "photo2.jpg", "photo3.jpg" },
					Directory.GetFiles(m_home, "*.jpg").Select(Path.GetFileName).OrderBy(n => n).ToArray());
				VelmeNix.Controls.DMXThumbList list = (VelmeNix.Controls.DMXThumbList)pane["file.list"];
				// The thumb list catches up with the folder later, so the count is polled.
				Assert.True(Until(dmx, () => list.GetAllThumbInFolder().Count == 5));
				// No box was shown at any point in the run.
				Assert.Null(boxes.Shown);
			}
		}
	}
}
