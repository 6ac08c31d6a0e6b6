/*
 * Drives the middle layer with the gadget's call order: set the mode, then the destination or
 * target folders and the temp folder, add files, and call StartTasks, waiting on its events for at
 * most five seconds each. A device is a subfolder of AVCMiddleLayer\Devices under the user's
 * application data folder; creating one is expected to raise connect and deleting it disconnect.
 * The second test restarts the tasks from inside the finished handler to check that files added
 * then are still processed.
 */
using System;
using System.IO;
using System.Threading;
using AVCMidLayerInterfacesLib;
using AVCMiddleLayer;
using Xunit;

namespace Program.Tests
{
	// The gadget's middle layer (009 interop, over its stand-in) called as the gadget (002 Page1, ModeList) calls it.
	public class AVCMiddleLayerTests
	{
		static string NewFolder(string parent)
		{
			string dir = Path.Combine(parent, "avc-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			return dir;
		}

		/// <summary>
		/// Linear search of the device list by ID, returning the index or -1; desc is left holding
		/// the last description read, so it is meaningful only when a match is found.
		/// </summary>
		static int Index(IFMiddleLayer layer, string id, out FML_DeviceDesc desc)
		{
			desc = new FML_DeviceDesc();
			for (int i = 0; i < layer.DevicesCount(); i++)
			{
				layer.GetDeviceDesc(i, ref desc);
				if (desc.bszDeviceID == id)
					return i;
			}
			return -1;
		}

		// A device plugged in joins the device list; files dropped in its mode go onto it; unplugged, it stays listed offline
		// until the user removes it.
		[Fact]
		public void DeviceFolder_ConnectsTakesTheConvertedFilesAndDisconnects()
		{
			string devices = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "AVCMiddleLayer", "Devices");
			string src = NewFolder(Path.GetTempPath()), file = Path.Combine(src, "clip.avi"), id = null, device = null;
			File.WriteAllText(file, "video");
			CFMidLayer layer = new CFMidLayer();
			AutoResetEvent connected = new AutoResetEvent(false), disconnected = new AutoResetEvent(false), finished = new AutoResetEvent(false);
			layer.OnFMLDeviceConnect += d => { id = d; connected.Set(); };
			// Filters on the connected ID so that another device leaving the shared Devices folder
			// cannot satisfy the wait.
			layer.OnFMLDeviceDisconnect += d => { if (d == id) disconnected.Set(); };
			layer.OnFMLFinished += mode => finished.Set();
			FML_DeviceDesc desc;
			try
			{
				// The Devices folder may not exist yet for this user; the new device subfolder is
				// then expected to raise connect within five seconds.
				Directory.CreateDirectory(devices);
				device = NewFolder(devices);
				Assert.True(connected.WaitOne(5000));
				Assert.Equal(device, id);
				Assert.True(Index(layer, id, out desc) >= 0);
				Assert.Equal(1, desc.bConnected);
				Assert.Equal(Path.GetFileName(device), desc.bszFriendlyName);

				layer.SetMode(FML_MODE.FM_DEVICE);
				layer.SetDestDevice(id);
				layer.SetTempFolder(src);
				layer.AddConvertFile(file);
				layer.StartTasks();
				Assert.True(finished.WaitOne(5000));
				Assert.Equal("video", File.ReadAllText(Path.Combine(device, "clip.avi")));

				Directory.Delete(device, true);
				Assert.True(disconnected.WaitOne(5000));
				// The index is ignored; the call only refreshes desc, since the unplugged device
				// must still be listed, now with a zero connected flag.
				Index(layer, id, out desc);
				Assert.Equal(0, desc.bConnected);
				layer.DeleteOfflineDevice(id);
				Assert.Equal(-1, Index(layer, id, out desc));
			}
			finally
			{
				layer.Destroy();
				Directory.Delete(src, true);
				if (device != null && Directory.Exists(device))
					Directory.Delete(device, true);
			}
		}

		// Files dropped as the last conversion finishes (the gadget starts the tasks again at once) are converted too; audio
		// files go to the audio folder.
		[Fact]
		public void FilesDroppedAsTheLastFinish_AreConvertedToo_AudioToTheAudioFolder()
		{
			string src = NewFolder(Path.GetTempPath()), video = NewFolder(src), audio = NewFolder(src);
			File.WriteAllText(Path.Combine(src, "clip.avi"), "video");
			File.WriteAllText(Path.Combine(src, "song.mp3"), "audio");
			CFMidLayer layer = new CFMidLayer();
			ManualResetEvent done = new ManualResetEvent(false);
			int runs = 0;
			layer.OnFMLFinished += mode =>
			{
				// Only the first finish queues the audio file and restarts the tasks from inside
				// the handler; the second finish releases the test.
				if (++runs == 1)
				{
					layer.AddConvertFile(Path.Combine(src, "song.mp3"));
					layer.StartTasks();
				}
				else
					done.Set();
			};
			try
			{
				layer.SetMode(FML_MODE.FM_FOLDER);
				layer.SetTargetFolder(video);
				layer.SetAudioTargetFolder(audio);
				layer.SetTempFolder(src);
				layer.AddConvertFile(Path.Combine(src, "clip.avi"));
				layer.StartTasks();
				Assert.True(done.WaitOne(5000));
				Assert.True(File.Exists(Path.Combine(video, "clip.avi")));
				Assert.True(File.Exists(Path.Combine(audio, "song.mp3")));
				Assert.False(File.Exists(Path.Combine(video, "song.mp3")));
			}
			finally
			{
				layer.Destroy();
				Directory.Delete(src, true);
			}
		}
	}
}
