using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Program.Tests.Engine;
using WIAImport;
using WiaLib;
using Xunit;

namespace Program.Tests.Pictures
{
	/// <summary>The WIA import thread: the camera's choice sets the selected count; the transfer copies the chosen pictures
	/// into the destination unless the wizard was cancelled. The camera is the WiaLib stand-in's device folder.</summary>
	public class WIAThreadTests : IDisposable
	{
		private readonly string m_camera = NewCamera();
		private readonly string m_dest = Path.Combine(Path.GetTempPath(), "wiadest" + Guid.NewGuid().ToString("N"));
		private readonly TestSkin m_skin = new TestSkin(new Dictionary<string, string>());

		/// <summary>A camera folder of its own for a test: the stand-in shows the first device, so cameras left by runs that
		/// were stopped (an hour old) go first.</summary>
		internal static string NewCamera()
		{
			// Only Camera* folders are deleted, and only when last written over an hour ago. The
			// cameras of jobs still running stay.
			if (Directory.Exists(GetImageClass.DevicesFolder))
				foreach (string old in Directory.GetDirectories(GetImageClass.DevicesFolder, "Camera*"))
					if (Directory.GetLastWriteTime(old) < DateTime.Now.AddHours(-1))
						Directory.Delete(old, true);
			// Guid "N" gives 32 hex digits with no hyphens, so names never clash between jobs.
			string camera = Path.Combine(GetImageClass.DevicesFolder, "Camera" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(camera);
			return camera;
		}

		public WIAThreadTests()
		{
			Directory.CreateDirectory(m_dest);
			for (int i = 1; i <= 4; i++)
				File.WriteAllBytes(Path.Combine(m_camera, "IMG_000" + i + ".jpg"), new byte[] { (byte)i });
			m_skin.Start();
			// This points the transfer at m_dest, the only folder the tests look in. It is set
			// before any thread is made.
			new WIAImportPlugin().Destination = m_dest;
		}

		public void Dispose()
		{
			Directory.Delete(m_camera, true);
			Directory.Delete(m_dest, true);
			m_skin.Dispose();
		}

		// ticks the given pictures in the camera's selection dialog and presses OK
		internal static void ChooseInCameraDialog(params int[] pictures)
		{
			// The dialog is modal and opens only after this returns. The watcher polls 200 × 50 ms
			// = 10 s and is a background thread, so a dialog that never opens cannot keep the
			// process alive.
			new Thread(delegate()
			{
				for (int i = 0; i < 200; i++)
				{
					Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Name == "WiaSelectPictures");
					if (dialog != null)
					{
						// The list and button belong to the dialog's thread, so they are worked
						// through Invoke.
						dialog.Invoke((MethodInvoker)delegate
						{
							CheckedListBox list = (CheckedListBox)dialog.Controls["pictures"];
							foreach (int p in pictures)
								list.SetItemChecked(p, true);
							((Button)dialog.Controls["ok"]).PerformClick();
						});
						// Only the first dialog found is answered.
						return;
					}
					Thread.Sleep(50);
				}
			}) { IsBackground = true }.Start();
		}

		private static WIAThread ChooseFromCamera(params int[] pictures)
		{
			WIAThread thread = new WIAThread();
			ChooseInCameraDialog(pictures);
			// The watcher is already running when the choice starts.
			thread.WIAThreadActive();
			// This waits up to 10 s, pumping messages. If nothing was chosen the count stays 0 and
			// the thread is returned anyway, so the caller's assert reports it.
			for (int i = 0; i < 200 && thread.SelectedCount == 0; i++)
			{
				Application.DoEvents();
				Thread.Sleep(50);
			}
			return thread;
		}

		[Fact]
		public void ChosenPicturesAreCountedAndCopied()
		{
			WIAThread thread = ChooseFromCamera(0, 2);
			Assert.Equal(2, thread.SelectedCount);
			List<double> done = new List<double>();
			// The event can come from the transfer thread, hence the lock.
			thread.TransferedInformationEvent += delegate(double percent, string name) { lock (done) done.Add(percent); };
			thread.TransferActive();
			for (int i = 0; i < 200 && done.Count < 2; i++)
				Thread.Sleep(50);
			thread.Destroy();
			// Two pictures report 100 / 2 = 50 % each: 50, then 100.
			Assert.Equal(new[] { 50.0, 100.0 }, done);
			Assert.Equal(new[] { "IMG_0001.jpg", "IMG_0003.jpg" }, Directory.GetFiles(m_dest).Select(Path.GetFileName).OrderBy(n => n).ToArray());
		}

		[Fact]
		public void CancelStopsTheTransfer()
		{
			WIAThread thread = ChooseFromCamera(1, 3);
			Assert.Equal(2, thread.SelectedCount);
			thread.Cancel = true;
			thread.TransferActive();
			// The 500 ms give a copy that should not happen time to show up.
			Thread.Sleep(500);
			thread.Destroy();
			Assert.Empty(Directory.GetFiles(m_dest));
		}
	}
}
