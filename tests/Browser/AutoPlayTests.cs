/*
 * Each test opens a bare form and builds drive E as a folder holding a device.txt. Writing disc
 * content and then a media.txt makes the AutoPlay handler report an arrival. The form's WndProc
 * copies the handler's fields when its message comes in, and the tests poll the form's request
 * count through InterActualTests.WaitFor.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Program.Tests.Browser
{
	/// <summary>
	/// AutoPlay: a disc arriving in a drive (a drive is a folder under SIMPLEBURNENGINE_DEVICES) reaches the program's window as
	/// AutoRunHandler's message, with the disc's path, content type, label and serial number, as DMXApp.WndProc reads them.
	/// </summary>
	[Collection("BurnEngine")]
	public class AutoPlayTests : IDisposable
	{
		private class ProgramWindow : Form
		{
			public AutoRunHandler.AutoRunHandler Handler;
			public string Path, Label;
			public uint Type, Serial;
			public int Requests;

			protected override void WndProc(ref Message m)
			{
				// Handler is null until Start assigns it after Show, so messages that arrive while
				// the window is being created are passed straight on.
				if (Handler != null && m.Msg == Handler.Message)
				{
					// Counted so a test can wait for an arrival, or, when the DVD is left to the
					// shell, check that none came.
					Requests++;
					Path = Handler.Path; Type = Handler.Type; Label = Handler.Label; Serial = Handler.SerialNumber;
				}
				base.WndProc(ref m);
			}
		}

		/// <summary>
		/// A fresh folder for each test instance, since xunit makes one instance per test, so two
		/// tests never see the same drive.
		/// </summary>
		private readonly string m_Root = Path.Combine(Path.GetTempPath(), "autoplay-" + Guid.NewGuid().ToString("N"));
		private readonly string m_Drive;

		public AutoPlayTests()
		{
			m_Drive = Path.Combine(m_Root, "Devices", "E");
			Directory.CreateDirectory(m_Drive);
			File.WriteAllText(Path.Combine(m_Drive, "device.txt"), "name=E:\nwrites=\n");
			// The burn engine finds its drives through this variable; the BurnEngine collection
			// runs its tests one at a time, so sharing the process-wide value is safe.
			Environment.SetEnvironmentVariable("SIMPLEBURNENGINE_DEVICES", Path.Combine(m_Root, "Devices"));
		}

		public void Dispose()
		{
			// Clears the variable before deleting the tree, so no later test finds a drive that is
			// gone.
			Environment.SetEnvironmentVariable("SIMPLEBURNENGINE_DEVICES", null);
			Directory.Delete(m_Root, true);
		}

		private ProgramWindow Start(bool supportDVD)
		{
			ProgramWindow window = new ProgramWindow();
			window.Show();
			// Built only after Show, once the window's handle exists; the handler sends its
			// message to that handle.
			window.Handler = new AutoRunHandler.AutoRunHandler(window.Handle);
			window.Handler.bSupportDVD = supportDVD;
			window.Handler.bSupportMusic = true;
			return window;
		}

		private void InsertDVD()
		{
			InterActualTests.DiscFolder(m_Drive);
			File.WriteAllText(Path.Combine(m_Drive, "media.txt"), "type=DVD-ROM\nlabel=HOLIDAY\nserial=4660\n");
		}

		[Fact]
		public void AudioCDInsertedReachesTheWindowWithItsPathTypeAndLabel()
		{
			using (ProgramWindow window = Start(true))
			{
				string disc = Path.Combine(m_Drive, "disc");
				Directory.CreateDirectory(disc);
				BurnEngineTests.MakeWav(disc, "Track01.wav", 0.2);
				// The track is in place before media.txt describes the disc as a CD-ROM, so the
				// drive already holds the audio when the media shows up.
				File.WriteAllText(Path.Combine(m_Drive, "media.txt"), "type=CD-ROM\nlabel=SONGS\nserial=4660\n");
				Assert.True(InterActualTests.WaitFor(() => window.Requests > 0));
				Assert.Equal("E:\\", window.Path);		// the drive's root, as the shell hands it
				Assert.Equal((uint)AutoRunHandler.AutoRunHandler.AutoRunType.AUDIOCD, window.Type);
				Assert.Equal("SONGS", window.Label);
				Assert.Equal(4660u, window.Serial);
			}
		}

		[Fact]
		public void DVDIsLeftToTheShellWhenTheProgramPlaysNoDVD()
		{
			using (ProgramWindow window = Start(false))
			{
				InsertDVD();
				// The result is ignored: with no message, the loop runs all 250 passes of 20 ms
				// (about 5 s) before the count is checked for zero.
				InterActualTests.WaitFor(() => window.Requests > 0);
				Assert.Equal(0, window.Requests);
			}
		}
	}
}
