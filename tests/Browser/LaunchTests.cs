using System;
using System.IO;
using CommonUIManaged;
using CommonUIManaged.Engine;
using CommonUIManaged.PlugIn;
using CommonUIManaged.Utility;
using Program.Tests.Shell;
using Xunit;

namespace Program.Tests.Browser
{
	/// <summary>
	/// The running DMX launching a screen for the command line it was started with (1044 posted on activation →
	/// ImplementCommandline) and for a DVD the shell's AutoPlay hands it (AutoRunHandler's message → 1033 → LaunchDVD).
	/// Plug-ins are added from just behind the licence check, before the window opens, as the start's DMXPluginApp adds them.
	/// </summary>
	[Collection("DMX engine")]
	public class LaunchTests : Pictures.PicturesHomeFolder
	{
		public LaunchTests() : base("launch")
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(DVD.DVDPlaybackTests).TypeHandle);	// finds DVDPlayback.dll
		}

		[Fact]
		public void PicturesOnTheCommandLineOpensMyPictures()
		{
			// Set before DMXStart so that the screen /Pictures opens uses this folder.
			SettingArgu.PictureSetting_General_HomeDirectory = m_home;
			using (new DMXStart(dmx => dmx.AddPluginBehindLicenceCheck(Pictures.MyPicturesJobTests.Descriptor(dmx,
				"MyPictures", "MyPictures.MyPicturesPlugIn"), Category.CategoryID.Pictures, LocationKey.Verb.Services), "/Pictures"))
			{
				Assert.IsType<MyPictures.MyPicturesPane>(D3DApp.theApp.CurrentPane);
			}
		}

		[Fact]
		public void DVDArrivingWhileRunningOpensTheDVDScreenWithTheDisc()
		{
			string devices = Path.Combine(Path.GetTempPath(), "launch-" + Guid.NewGuid().ToString("N")), drive = Path.Combine(devices, "E");
			Directory.CreateDirectory(drive);
			File.WriteAllText(Path.Combine(drive, "device.txt"), "name=E:\nwrites=\n");
			// The disc's files are in the drive before the app starts. Only media.txt, written
			// once the app is running, makes the disc arrive.
			InterActualTests.DiscFolder(drive);
			Environment.SetEnvironmentVariable("SIMPLEBURNENGINE_DEVICES", devices);
			try
			{
				using (DMXStart dmx = new DMXStart(d => DVD.DVDPlaybackTests.Plugin(d)))
				{
					// as DMXApp.InitializeGraphics tells the AutoPlay handler when the start finds the DVD plug-in
					AutoRunHandler.AutoRunHandler.GetHandler().bSupportDVD = !dmx.Plugins.bNoDVDPlayer();
					File.WriteAllText(Path.Combine(drive, "media.txt"), "type=DVD-ROM\nlabel=HOLIDAY\nserial=4660\n");
					Assert.True(InterActualTests.WaitFor(() => D3DApp.theApp.CurrentPane is DVDPlayback.DVDMenuPane));
					// The path AutoPlay hands over, "E:\", reaches the DVD screen as the selected
					// disc.
					Assert.Equal("E:\\", ((DVDPlayback.Controls.ThumbList)D3DApp.theApp.CurrentPane["dvd.thumbnail.list"]).SelectedDVD);
				}
			}
			finally
			{
				// Runs even when an assert fails, so neither the variable nor the folder outlasts
				// this test.
				Environment.SetEnvironmentVariable("SIMPLEBURNENGINE_DEVICES", null);
				Directory.Delete(devices, true);
			}
		}
	}
}
