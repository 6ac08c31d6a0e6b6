using System;
using System.IO;
using System.Windows.Forms;
using CommonUIManaged;
using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;
using Program.Tests.Shell;
using VelmeNix.Panes;
using Xunit;

namespace Program.Tests.Player
{
	/// <summary>The control pane's clock, buttons and progress bar while a 150 s video file plays (BelleNex stand-in).</summary>
	[Collection("DMX engine")]
	public class ControlPaneTests
	{
		static bool Until(Func<bool> done, int ms) { return Music.MusicPluginJobTests.Until(done, ms); }

		static int Position { get { return D3DApp.theApp.player.MediaPosition; } }

		// the video file chosen in the toolbar's Open (TransPane: the playback screen shown, the file source selected and given
		// the file) plays in the default playback pane; returns the control pane
		static ControlPane Play(DMXStart dmx)
		{
			string file = Path.Combine(Path.GetTempPath(), "clip-" + Guid.NewGuid().ToString("N") + ".mpg");
			// 400 bit/s is 50 bytes a second, so 150 × 50 = 7500 bytes last 150 s, shown as
			// 00:02:30.
			byte[] mpg = new byte[150 * 50];   // 150 s: MPEG sequence header rate 400 bit/s
			new byte[] { 0, 0, 1, 0xB3, 0x2D, 0x01, 0xE0, 0x23, 0, 0, 0x40 }.CopyTo(mpg, 0);
			File.WriteAllBytes(file, mpg);
			D3DApp.theApp.SetActivePane("PlaybackDefaultPane.xml");	// as TransPane's Open shows the playback screen first
			PlaySourceControl source = D3DApp.theApp.PlaySource;
			source.SelectedKey = PlaySourceControl.FileKey;
			source.UpdateFileList(new[] { file }, source.GetSourceInfoByKey(PlaySourceControl.FileKey).id);
			// Position is in ms. Waiting for 1000 makes sure the file is really playing, not just
			// loaded.
			Assert.True(Until(() => D3DApp.theApp.player != null && Position >= 1000, 5000), "plays");
			return ((VelmeNix.App.DMXView)dmx.App.View).ControlPane;
		}

		static void Click(ControlPane pane, string id)
		{
			// A hidden or disabled button fails here by its id instead of taking a click that does
			// nothing.
			Assert.True(pane[id].Visible && pane[id].Enabled, id);
			pane[id].RaiseClickEvent(pane[id], EventArgs.Empty);
		}

		[Fact]
		public void TheClockShowsThePlayedAndTheWholeTime()
		{
			using (DMXStart dmx = new DMXStart())
			{
				ControlPane pane = Play(dmx);
				// on a busy machine the clock may pass 00:00:02 while the test waits on something else: any played time from 2 s on will do
				Assert.True(Until(() => System.Text.RegularExpressions.Regex.IsMatch(pane.Time.Name, "^00:00:0[2-9] / 00:02:30$"), 3000), pane.Time.Name);
			}
		}

		[Fact]
		public void PauseShowsPlayWhichResumes()
		{
			using (DMXStart dmx = new DMXStart())
			{
				ControlPane pane = Play(dmx);
				Click(pane, "transport.pause");
				Assert.True(Until(() => pane["transport.play"].Visible && !pane["transport.pause"].Visible, 3000), "Play shown");
				int paused = Position;
				Click(pane, "transport.play");
				Assert.True(Until(() => pane["transport.pause"].Visible && Position > paused, 3000), "resumed");
			}
		}

		[Fact]
		public void RewindMovesBack()
		{
			using (DMXStart dmx = new DMXStart())
			{
				ControlPane pane = Play(dmx);
				// From 3 s on, before - 1000 is at least 2000, so a rewind has room to show.
				Assert.True(Until(() => Position >= 3000, 5000));
				int before = Position;
				Click(pane, "transport.trackrew");
				// Rewind must go more than 1 s back, so normal play between the two reads cannot
				// pass this.
				Assert.True(Until(() => Position < before - 1000, 3000), "at " + Position + " from " + before);
			}
		}

		[Fact]
		public void APressOnTheProgressBarSeeksThereAndTheThumbFollows()
		{
			using (DMXStart dmx = new DMXStart())
			{
				ControlPane pane = Play(dmx);
				UIObject bar = pane["transport.progressbar"], thumb = bar["progressbar.btn"];
				// Three quarters across the bar is 112.5 s of 150 s. The wait for 105 s leaves
				// slack for the bar's margins.
				MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, bar.ItemRect.X + bar.ItemRect.Width * 3 / 4, bar.ItemRect.Y + 5, 0);
				pane.RaiseMouseDownEvent(pane, e);
				pane.RaiseMouseUpEvent(pane, e);
				Assert.True(Until(() => Position >= 105000, 3000), "at " + Position);
				// The thumb's centre must end within 10 px of the press.
				Assert.InRange(thumb.ItemRect.X + thumb.ItemRect.Width / 2, e.X - 10, e.X + 10);
			}
		}
	}
}
