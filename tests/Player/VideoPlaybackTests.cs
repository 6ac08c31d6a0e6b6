/*
 * Drives a VideoPlaybackPane and its BasicPlayer from a test skin to check pause and resume,
 * chapter steps on a disc folder and the message for a missing file. Each test builds its media in
 * the skin's folder (a WAV clip or a DVD folder of VOBs), sets the pane's Path or play list, and
 * calls the pane's handlers directly. Until pumps the message loop between polls so the player can
 * advance. The engine's shared play state is read through PlayState.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CommonUIManaged;
using CommonUIManaged.UIObjects;
using Program.Tests.Engine;
using Xunit;

namespace Program.Tests.Player
{
	/// <summary>Video playback through the program's VideoPlaybackPane and its BasicPlayer, over the BelleNex player stand-in.</summary>
	[Collection("DMX engine")]
	public class VideoPlaybackTests
	{
		/// <summary>
		/// The pane's skin file: a 640x480 VideoPlaybackPane holding a player of the same size with
		/// the id "video.player", which the tests look up.
		/// </summary>
		private const string VideoXml =
			"<VideoPlaybackPane id=\"video\" width=\"640\" height=\"480\">" +
			"<BasicPlayer id=\"video.player\" width=\"640\" height=\"480\"/>" +
			"</VideoPlaybackPane>";

		/// <summary>
		/// The string table: title.no.file.exist fills {0} with the path, which the missing-file
		/// test expects to see as "&lt;path&gt; does not exist.".
		/// </summary>
		private const string Strings =
			"<Strings><String id=\"OK\">OK</String><String id=\"Yes\">Yes</String><String id=\"No\">No</String>" +
			"<String id=\"title.no.file.exist\">{0} does not exist.</String><String id=\"chapter.number\">Chapter {0}</String></Strings>";

		private static TestSkin Skin()
		{
			// Video.xml is the name each test passes to SetActivePane.
			return new TestSkin(new Dictionary<string, string> { { "Strings.ENU.xml", Strings }, { "Video.xml", VideoXml } });
		}

		// A WAV stream of the given length (100 bytes a second): the player stand-in reads its length from the header.
		private static string Wav(string dir, string name, int seconds)
		{
			string path = Path.Combine(dir, name);
			using (BinaryWriter w = new BinaryWriter(File.Create(path)))
			{
				// The RIFF size field is 36 plus the data bytes, so 60 seconds gives 6000 data
				// bytes and a size of 6036.
				w.Write("RIFF".ToCharArray()); w.Write(36 + seconds * 100); w.Write("WAVE".ToCharArray());
				// A 16-byte PCM fmt chunk: one channel, 100 samples and 100 bytes a second, block
				// align 1 and 8 bits a sample, so every 100 data bytes last one second.
				w.Write("fmt ".ToCharArray()); w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(100); w.Write(100);
				w.Write((short)1); w.Write((short)8);
				w.Write("data".ToCharArray()); w.Write(seconds * 100); w.Write(new byte[seconds * 100]);
			}
			return path;
		}

		// A DVD folder: one title set whose VOBs (the chapters) each last the given seconds (MPEG header rate 400 bit/s).
		private static string Dvd(string dir, int chapters, int seconds)
		{
			string ts = Path.Combine(dir, "DISC", "VIDEO_TS");
			Directory.CreateDirectory(ts);
			for (int i = 1; i <= chapters; i++)
			{
				// At 50 bytes a second a 30-second chapter is 1500 bytes; the files are named
				// VTS_01_1.VOB, VTS_01_2.VOB and so on.
				byte[] vob = new byte[seconds * 50];
				new byte[] { 0, 0, 1, 0xB3, 0x2D, 0x01, 0xE0, 0x23, 0, 0, 0x40 }.CopyTo(vob, 0);
				File.WriteAllBytes(Path.Combine(ts, "VTS_01_" + i + ".VOB"), vob);
			}
			// The DISC folder is returned, not VIDEO_TS, so the pane is given the disc's root.
			return Path.Combine(dir, "DISC");
		}

		private static bool Until(Func<bool> done, int ms)
		{
			Stopwatch sw = Stopwatch.StartNew();
			// Polls every 20 ms, pumping messages between checks; the final done() lets a
			// condition met right at the deadline still count.
			while (!done() && sw.ElapsedMilliseconds < ms)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(20);
			}
			return done();
		}

		private static int PlayState { get { return D3DApp.theApp.CurrentState.DMXExperience.PlayState; } }

		[Fact]
		public void PauseHoldsThePositionAndPlayGoesOnFromIt()
		{
			using (TestSkin skin = Skin())
			{
				TestSkin.App app = skin.Start();
				VideoPlaybackPane pane = (VideoPlaybackPane)app.SetActivePane("Video.xml");
				BasicPlayer player = (BasicPlayer)pane["video.player"];
				pane.Path = Wav(skin.Dir, "clip.wav", 60);

				pane.Play();
				Assert.True(Until(() => player.MediaPosition >= 1000, 5000));
				Assert.Equal(DMXPlayState.Playing, PlayState);

				pane.OnPause(null, EventArgs.Empty);
				Assert.True(Until(() => PlayState == DMXPlayState.Paused, 2000));
				int paused = player.MediaPosition;
				// With a condition that never holds this just pumps messages for 1.3 s, long
				// enough to see a paused position move if it did.
				Until(() => false, 1300);
				Assert.Equal(paused, player.MediaPosition);

				pane.OnPlay(null, EventArgs.Empty);
				Assert.True(Until(() => PlayState == DMXPlayState.Playing, 2000));
				Assert.True(Until(() => player.MediaPosition > paused, 3000));
				// Resuming may move forward by at most 3 s, so play went on from the paused point
				// rather than from elsewhere.
				Assert.True(player.MediaPosition <= paused + 3000);
				pane.OnStop(null, EventArgs.Empty);
			}
		}

		[Fact]
		public void NextChapterOfADiscMovesTheChapterNumber()
		{
			using (TestSkin skin = Skin())
			{
				TestSkin.App app = skin.Start();
				VideoPlaybackPane pane = (VideoPlaybackPane)app.SetActivePane("Video.xml");
				BasicPlayer player = (BasicPlayer)pane["video.player"];
				pane.Path = Dvd(skin.Dir, 3, 30);

				pane.Play();
				Assert.True(Until(() => PlayState == DMXPlayState.Playing, 5000));
				Assert.Equal(1, player.Chapter());

				pane.OnNextTrack(null, EventArgs.Empty);
				Assert.True(Until(() => player.Chapter() == 2, 2000));
				// Each chapter lasts 30 s, so the second one starts at 30000 ms.
				Assert.True(player.MediaPosition >= 30000);

				pane.OnPrevTrack(null, EventArgs.Empty);
				Assert.True(Until(() => player.Chapter() == 1, 2000));
				pane.OnStop(null, EventArgs.Empty);
			}
		}

		[Fact]
		public void AMissingFileInTheListShowsTheNoFileMessage()
		{
			using (TestSkin skin = Skin())
			{
				TestSkin.App app = skin.Start();
				VideoPlaybackPane pane = (VideoPlaybackPane)app.SetActivePane("Video.xml");
				string missing = Path.Combine(skin.Dir, "gone.wav");
				string shown = null;
				// A Forms timer ticks on this thread, including inside the message box's modal
				// loop, so it can answer the box while PlayList is still blocked showing it.
				Timer press = new Timer();
				press.Interval = 50;
				press.Tick += delegate
				{
					MessageBoxEx box = Application.OpenForms.OfType<MessageBoxEx>().FirstOrDefault();
					if (box == null)
						return;
					press.Stop();
					shown = string.Join(" ", Texts(box));
					EventLabel ok = Labels(box).First(b => b.DialogResultValue == DialogResult.OK);
					// OnMouseDown is protected on Control, so reflection invokes it to press the
					// OK label the way a click would.
					typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
						.Invoke(ok, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0) });
				};
				press.Start();

				pane.PlayList(new System.Collections.Specialized.StringCollection { missing });

				// If no box ever opened, shown stays null and the next assertion fails.
				press.Stop();
				Assert.NotNull(shown);
				Assert.Contains(missing + " does not exist.", shown);
				Assert.True(((BasicPlayer)pane["video.player"]).ReloadFile);
			}
		}

		private static IEnumerable<EventLabel> Labels(Control c)
		{
			// Depth-first: each child is yielded before its own descendants; Texts walks the tree
			// the same way.
			foreach (Control child in c.Controls)
			{
				if (child is EventLabel)
					yield return (EventLabel)child;
				foreach (EventLabel l in Labels(child))
					yield return l;
			}
		}

		private static IEnumerable<string> Texts(Control c)
		{
			foreach (Control child in c.Controls)
			{
				if (!string.IsNullOrEmpty(child.Text))
					yield return child.Text;
				foreach (string t in Texts(child))
					yield return t;
			}
		}
	}
}
