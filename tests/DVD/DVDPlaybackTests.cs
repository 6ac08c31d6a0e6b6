using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using CommonUIManaged;
using CommonUIManaged.Engine;
using CommonUIManaged.PlugIn;
using CommonUIManaged.UIObjects;
using CommonUIManaged.Utility;
using DVDPlayback;
using DVDPlayback.Controls;
using Microsoft.DirectX.Direct3D;
using Program.Tests.Shell;
using VelmeNix.Plugin;
using Xunit;

namespace Program.Tests.DVD
{
	/// <summary>
	/// DVD playback jobs from the running DMX (tests/Shell DMXStart), the plug-in added just behind the licence check and the
	/// DVD screen opened as main menu > DVD does (DMXView.LaunchDVD). The drives are stand-in drive folders (README: Devices/
	/// &lt;letter&gt; with device.txt, media.txt and the disc in disc/), each test's own; the player keeps resume points in DMX.bmk.
	/// </summary>
	[Collection("DMX engine")]
	public class DVDPlaybackTests : IDisposable
	{
		// the plug-in assembly lives in Plugins\DVDPlayback\ of the install folder, where DMXPluginApp loads it from
		static DVDPlaybackTests()
		{
			// Only the DVDPlayback name is answered. Every other name gets null, so the usual
			// assembly probing goes on for it.
			AppDomain.CurrentDomain.AssemblyResolve += (o, e) => new System.Reflection.AssemblyName(e.Name).Name != "DVDPlayback" ? null
				: System.Reflection.Assembly.LoadFrom(Path.Combine(Path.GetDirectoryName(typeof(DMXPlugInDll).Assembly.Location), "Plugins", "DVDPlayback", "DVDPlayback.dll"));
		}

		/// <summary>
		/// Each test has its own devices folder, so drive letters can be reused across tests
		/// without clashing.
		/// </summary>
		readonly string m_devices = Path.Combine(Path.GetTempPath(), "dvd-" + Guid.NewGuid().ToString("N"));

		public DVDPlaybackTests()
		{
			Directory.CreateDirectory(m_devices);
			Environment.SetEnvironmentVariable("SIMPLEBURNENGINE_DEVICES", m_devices);
			// Resume points left by an earlier test are removed so they cannot change what Resume
			// or Loop do here. File.Delete does not throw when the file is absent.
			File.Delete(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "DMX.bmk"));
		}

		public void Dispose()
		{
			Environment.SetEnvironmentVariable("SIMPLEBURNENGINE_DEVICES", null);
			Directory.Delete(m_devices, true);
		}

		// A drive folder of the letter ("F:\"); with a disc (media.txt, disc/) when disc is given, which lays the disc out.
		string Drive(char letter, Action<string> disc)
		{
			string drive = Path.Combine(m_devices, letter.ToString());
			Directory.CreateDirectory(drive);
			File.WriteAllText(Path.Combine(drive, "device.txt"), "name=" + letter + ":\nwrites=\n");
			if (disc != null)
				Insert(letter, disc);
			return letter + ":\\";
		}

		void Insert(char letter, Action<string> disc)
		{
			string folder = Path.Combine(m_devices, letter.ToString(), "disc");
			Directory.CreateDirectory(folder);
			disc(folder);
			// media.txt is written only after the disc content is laid out. Its presence is what
			// puts a disc in the drive (the arrival test empties G by deleting only this file), so
			// the disc is complete when it is seen.
			File.WriteAllText(Path.Combine(m_devices, letter.ToString(), "media.txt"), "type=DVD-ROM\n");
		}

		// Stream files whose MPEG sequence header gives 400 bit/s: 50 bytes a second.
		internal static void Stream(string file, int seconds)
		{
			// At 50 bytes a second, 600 s gives 30000 bytes and 2 s gives 100. The 11-byte header
			// needs seconds of at least 1; with 0 the CopyTo throws.
			byte[] data = new byte[seconds * 50];
			new byte[] { 0, 0, 1, 0xB3, 0x2D, 0x01, 0xE0, 0x23, 0, 0, 0x40 }.CopyTo(data, 0);
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			File.WriteAllBytes(file, data);
		}

		// A DVD: title sets of chapters (a VOB each) of 10 minutes.
		internal static Action<string> Dvd(int titles, int chapters)
		{
			return disc =>
			{
				for (int t = 1; t <= titles; t++)
					for (int c = 1; c <= chapters; c++)
						Stream(Path.Combine(disc, "VIDEO_TS", "VTS_0" + t + "_" + c + ".VOB"), 600);
			};
		}

		internal static bool Until(Func<bool> done, int ms)
		{
			Stopwatch sw = Stopwatch.StartNew();
			// The loop pumps the application's events while it waits, so UI timers, dialogs and
			// device polling keep running. Until(() => false, ms) therefore serves as a pumped
			// sleep.
			while (!done() && sw.ElapsedMilliseconds < ms)
			{
				D3DApp.GoEvents();
				System.Threading.Thread.Sleep(20);
			}
			// done is checked once more after the deadline, and a timeout gives false rather than
			// throwing; the callers decide what to assert.
			return done();
		}

		/// <summary>The plug-in as DMXPluginApp.CreatePluginFromDMXFile makes it from Plugins\DVDPlayback.dmx once authorised.</summary>
		internal static DMXPlugInDll Plugin(DMXStart dmx)
		{
			DMXPlugInDll plugIn = new DMXPlugInDll();
			plugIn.FileName = "DVDPlayback.dmx";
			plugIn.Location = Directory.GetCurrentDirectory() + "\\Plugins\\DVDPlayback\\DVDPlayback.dll";
			plugIn.IsPathRelative = true;
			plugIn.MenuItem = "DVD Playback";
			plugIn.Company = "Northwind Media";
			plugIn.Type = "DVDPlayback.DVDPlaybackPlugin";
			plugIn.LoadBeforeSettings = true;   // <LoadBefore settings="true"/>
			// Added through the licence check the way an authorised plug-in is added, under the
			// DVD player category with the Go verb.
			dmx.AddPluginBehindLicenceCheck(plugIn, Category.CategoryID.DVDPlayer, LocationKey.Verb.Go);
			return plugIn;
		}

		// main menu > DVD: the DVD screen (signatures name DMX types only: xunit reads them before the resolver is set)
		static UIObject Open(DMXStart dmx)
		{
			Plugin(dmx);
			dmx.App.View.LaunchDVD(null);
			dmx.Pump();
			// IsType both checks the current pane and hands it back typed.
			return Assert.IsType<DVDMenuPane>(D3DApp.theApp.CurrentPane);
		}

		static void Click(UIObject pane, string id)
		{
			UIObject button = pane[id];
			// A hidden or disabled button fails here with its id as the message, instead of being
			// clicked silently.
			Assert.True(button.Visible && button.Enabled, id);
			button.RaiseClickEvent(button, EventArgs.Empty);
		}

		// A click of the mouse at a point of the window, as the window hands it on (the view reads where the cursor is).
		internal static void ClickAt(UIObject o)
		{
			Rectangle r = o.ItemRect;
			// This is the middle of the item: a rect at (100, 50) of 40 x 20 gives (120, 60).
			Point pt = new Point(r.X + r.Width / 2, r.Y + r.Height / 2);
			// The real cursor is moved as well, since the view takes the position from the cursor
			// and not from the event arguments.
			Cursor.Position = D3DApp.theApp.PointToScreen(pt);
			foreach (string m in new string[] { "OnMouseDown", "OnMouseUp" })
				typeof(Control).GetMethod(m, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
					.Invoke(D3DApp.theApp, new object[] { new MouseEventArgs(MouseButtons.Left, 1, pt.X, pt.Y, 0) });
			D3DApp.GoEvents();
		}

		// The colour the next frame has at the middle of the object.
		internal static Color Drawn(UIObject o)
		{
			string shot = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".png");
			// Draw comes first so that the back buffer holds the current frame before it is saved
			// and read back through a PNG file.
			D3DApp.theApp.Draw();
			using (Surface back = D3DApp.theApp.theDevice.GetBackBuffer(0, 0, BackBufferType.Mono))
				SurfaceLoader.Save(shot, ImageFileFormat.Png, back);
			using (System.Drawing.Bitmap frame = new System.Drawing.Bitmap(shot))
				return frame.GetPixel(o.ItemRect.X + o.ItemRect.Width / 2, o.ItemRect.Y + o.ItemRect.Height / 2);
		}

		static void Key(DMXStart dmx, Keys key)
		{
			dmx.App.View.OnFormsKeyDown(null, new KeyEventArgs(key));
			dmx.Pump();
		}

		// the disc list's button of the drive
		static UIObject DiscButton(UIObject menu, string drive)
		{
			ThumbList list = (ThumbList)menu["dvd.thumbnail.list"];
			for (int i = 0; i < list.Count; i++)
				if (list[i] is DVDButton && ((DVDButton)list[i]).Name.StartsWith(drive))
					return list[i];
			return null;
		}

		static BasicPlayer Player { get { return (BasicPlayer)D3DApp.theApp.player; } }

		static VelmeNix.Panes.VideoDiscPlaybackPane Playing()
		{
			// Both conditions are needed, because the playback pane can be current before the
			// player exists.
			Assert.True(Until(() => D3DApp.theApp.CurrentPane is DVDPlaybackPane && D3DApp.theApp.player != null, 5000), "playing");
			return (VelmeNix.Panes.VideoDiscPlaybackPane)D3DApp.theApp.CurrentPane;
		}

		[Fact]
		public void TheDiscsAreListedAndTheOneChosenByKeysPlaysItsChaptersAndTitles()
		{
			Drive('F', Dvd(1, 3));
			Drive('G', Dvd(2, 2));
			Drive('K', null);
			using (DMXStart dmx = new DMXStart())
			{
				UIObject menu = Open(dmx);
				ThumbList list = (ThumbList)menu["dvd.thumbnail.list"];
				Assert.Equal(3, list.VisibleChildren.Count);    // F, G and K laid out in the list
				Assert.Equal("F:\\", list.SelectedDVD);
				Assert.Null(((DVDButton)DiscButton(menu, "K:\\")).FilePath);   // a drive with no disc plays nothing
				Key(dmx, Keys.Right);                            // the keys start on the chosen disc: to G, and Enter plays it
				Key(dmx, Keys.Enter);
				VelmeNix.Panes.VideoDiscPlaybackPane pane = Playing();
				Assert.Equal("G:\\", pane.Path);
				pane.OnNextTrack(null, EventArgs.Empty);
				Assert.True(Until(() => Player.Chapter() == 2, 3000));
				pane.OnNextTrack(null, EventArgs.Empty);
				Assert.True(Until(() => Player.DVDTitle() == 2 && Player.Chapter() == 1, 3000), "the second title");
				pane.OnPrevTrack(null, EventArgs.Empty);
				Assert.True(Until(() => Player.DVDTitle() == 1 && Player.Chapter() == 2, 3000));
				pane.OnStop(null, EventArgs.Empty);
			}
		}

		[Fact]
		public void ADiscComingIntoADriveIsListedAndChosenAndLeavingItIsDropped()
		{
			Drive('F', Dvd(1, 1));
			Drive('G', null);
			using (DMXStart dmx = new DMXStart())
			{
				UIObject menu = Open(dmx);
				ThumbList list = (ThumbList)menu["dvd.thumbnail.list"];
				// The 2.5 s wait covers at least two of the once-a-second drive checks, so F's
				// disc is known before G's arrives.
				Until(() => false, 2500);                        // the shell looks at the drives each second: it has seen F's disc
				Insert('G', Dvd(1, 1));                          // the shell's device change reaches the window (WM_DEVICECHANGE)
				Assert.True(Until(() => list.SelectedDVD == "G:\\", 15000), "arrived");
				Assert.NotNull(((DVDButton)DiscButton(menu, "G:\\")).FilePath);
				File.Delete(Path.Combine(m_devices, "G", "media.txt"));
				Assert.True(Until(() => list.SelectedDVD == "F:\\", 15000), "removed");
				Assert.Null(((DVDButton)DiscButton(menu, "G:\\")).FilePath);
			}
		}

		[Fact]
		public void StopThenResumeGoesOnWhereItStopped()
		{
			Drive('F', Dvd(1, 3));
			using (DMXStart dmx = new DMXStart())
			{
				Click(Open(dmx), "play.movie.button");
				VelmeNix.Panes.VideoDiscPlaybackPane pane = Playing();
				pane.OnNextTrack(null, EventArgs.Empty);
				Assert.True(Until(() => Player.Chapter() == 2, 3000));
				pane.OnStop(null, EventArgs.Empty);
				Assert.True(Until(() => D3DApp.theApp.CurrentPane is DVDMenuPane, 5000));
				string bookmarks = File.ReadAllText(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "DMX.bmk"));
				Assert.StartsWith("F:\\\t\t0\t1\t", bookmarks);     // the resume point: title 1, chapter 2

				Click(D3DApp.theApp.CurrentPane, "resume.button");
				Playing();
				Assert.True(Until(() => Player.MediaPosition > 0, 3000));
				Assert.Equal(2, Player.Chapter());
				((DVDPlaybackPane)D3DApp.theApp.CurrentPane).OnStop(null, EventArgs.Empty);
			}
		}

		// Answers the next PasswordDialog with the password (OK), or cancels it when null; counts the dialogs answered.
		internal sealed class PasswordAnswer : IDisposable
		{
			/// <summary>
			/// This is the Windows Forms timer, so it ticks on the UI thread, and only while
			/// messages are pumped (by Until or by the dialog's own modal loop).
			/// </summary>
			readonly Timer timer = new Timer();
			public int Asked;
			public PasswordAnswer(string password)
			{
				timer.Interval = 50;
				timer.Tick += delegate
				{
					foreach (Form f in Application.OpenForms)
					{
						PasswordDialog dlg = f as PasswordDialog;
						if (dlg == null || !dlg.Visible)
							continue;
						// A dialog that is still visible at the next tick is counted again, so
						// Asked can exceed the number of dialogs shown.
						Asked++;
						foreach (TextBox box in Boxes(dlg))
							box.Text = password ?? "";
						// Setting DialogResult on the modal dialog closes it. With a null password
						// the boxes are cleared and the answer is Cancel.
						dlg.DialogResult = password != null ? DialogResult.OK : DialogResult.Cancel;
						// Only one dialog is answered per tick.
						return;
					}
				};
				timer.Start();
			}
			public void Dispose() { timer.Stop(); timer.Dispose(); }
			static System.Collections.Generic.IEnumerable<TextBox> Boxes(Control c)
			{
				foreach (Control child in c.Controls)
				{
					if (child is TextBox) yield return (TextBox)child;
					foreach (TextBox t in Boxes(child)) yield return t;
				}
			}
		}

		// VIDEO_TS.IFO whose parental table lets title set 1 play from the given level up
		internal static void Rate(string disc, int level)
		{
			byte[] ifo = new byte[4096];
			ifo[0xCB] = 1;                    // VMG_PTL_MAIT in sector 1
			ifo[2048 + 1] = 1;                // one country
			ifo[2048 + 3] = 1;                // one title set
			ifo[2048 + 8 + 5] = 16;           // its PTL_MAI 16 bytes into the table
			// Every level from the given one up to 8 is marked at 2048 + 16 + (8 - l) * 4 + 2. For
			// level 6 that is offsets 2066, 2070 and 2074.
			for (int l = level; l <= 8; l++)
			{
				int at = 2048 + 16 + (8 - l) * 4 + 2;
				ifo[at] = ifo[at + 1] = 0xFF;
			}
			File.WriteAllBytes(Path.Combine(disc, "VIDEO_TS", "VIDEO_TS.IFO"), ifo);
		}

		[Fact]
		public void ADiscPlayedToItsEndStaysThereAndLoopPlaysItAgain()
		{
			Drive('F', disc => Stream(Path.Combine(disc, "VIDEO_TS", "VTS_01_1.VOB"), 2));
			// The setting is static, so its value is kept here and restored in finally, even when
			// an assertion fails.
			bool loop = SettingArgu.bDVDAutoRepeatEnable;
			SettingArgu.bDVDAutoRepeatEnable = false;
			try
			{
				using (DMXStart dmx = new DMXStart())
				{
					Click(Open(dmx), "play.movie.button");
					VelmeNix.Panes.VideoDiscPlaybackPane pane = Playing();
					BasicPlayer player = Player;
					UIObject controls = ((VelmeNix.App.DMXView)dmx.App.View).ControlPane;
					// The stream is 2 s long, so 2000 ms is its end. The disc must also show Play
					// and be idle, which proves it stopped there.
					Assert.True(Until(() => player.MediaPosition >= 2000 && controls["transport.play"].Visible && D3DApp.theApp.CurrentState.DMXExperience.PlayState == DMXPlayState.Idle, 10000), "at its end");
					Assert.Same(pane, D3DApp.theApp.CurrentPane);
					UIObject loopOff = controls["transport.loop"];          // shown for the disc (hidden at start), its art drawn
					Assert.True(loopOff.Visible && ((CommonUIManaged.UIObjects.Bitmap)loopOff["normal"]).Texture != null);
					ClickAt(loopOff);
					Assert.True(SettingArgu.bDVDAutoRepeatEnable);
					ClickAt(controls["transport.play"]);
					Assert.True(Until(() => player.MediaPosition >= 1500, 8000));
					// A position back under 1000 ms while playing shows that playback started over
					// from the beginning.
					Assert.True(Until(() => player.MediaPosition < 1000 && D3DApp.theApp.CurrentState.DMXExperience.PlayState == DMXPlayState.Playing, 8000), "again");
					ClickAt(controls["transport.pause"]);
					Assert.True(Until(() => D3DApp.theApp.CurrentState.DMXExperience.PlayState == DMXPlayState.Paused, 8000));
					pane.OnStop(null, EventArgs.Empty);
				}
			}
			finally
			{
				SettingArgu.bDVDAutoRepeatEnable = loop;
			}
		}

		[Fact]
		public void ParentalLevelBlocksAHigherRatedDiscUntilThePasswordIsGiven()
		{
			Drive('F', disc => { Dvd(1, 1)(disc); Rate(disc, 6); });
			using (DMXStart dmx = new DMXStart())
			{
				int enable = SettingArgu.DVDSetting_ParentControls_Enable, level = SettingArgu.DVDSetting_ParentControls_Level;
				string password = SettingArgu.DVDSetting_ParentControls_Password;
				SettingArgu.DVDSetting_ParentControls_Enable = 0;   // 0: on
				SettingArgu.DVDSetting_ParentControls_Level = 0;    // the lowest level (1)
				SettingArgu.DVDSetting_ParentControls_Password = "4711";
				try
				{
					VelmeNix.Panes.VideoDiscPlaybackPane pane;
					using (PasswordAnswer cancel = new PasswordAnswer(null))
					{
						Click(Open(dmx), "play.movie.button");
						pane = Playing();
						Assert.True(Until(() => cancel.Asked > 0, 5000), "asked");
						// After the cancel the position must still be 0 following a pumped 1.5 s,
						// so a cancelled password never lets the disc start.
						Until(() => false, 1500);
						Assert.Equal(0, D3DApp.theApp.player.MediaPosition);
					}
					using (PasswordAnswer given = new PasswordAnswer("4711"))
					{
						// Playing again asks again: a cancelled answer is not remembered.
						pane.OnPlay(null, EventArgs.Empty);
						Assert.True(Until(() => given.Asked > 0, 5000), "asked again");
						Assert.True(Until(() => D3DApp.theApp.player.MediaPosition > 0, 5000), "plays");
					}
					pane.OnStop(null, EventArgs.Empty);
				}
				finally
				{
					SettingArgu.DVDSetting_ParentControls_Enable = enable;
					SettingArgu.DVDSetting_ParentControls_Level = level;
					SettingArgu.DVDSetting_ParentControls_Password = password;
				}
			}
		}

		// Answers the program's next message box with the button of the given result, as a click on it.
		internal static Timer Answer(DialogResult result)
		{
			// The timer stops itself at the first press, so only one button is ever pressed; the
			// caller disposes it.
			Timer press = new Timer { Interval = 50 };
			press.Tick += delegate
			{
				foreach (Form f in Application.OpenForms)
					if (f is MessageBoxEx && f.Visible)
						foreach (EventLabel b in Labels(f))
							if (b.DialogResultValue == result && b.Visible)
							{
								press.Stop();
								typeof(Control).GetMethod("OnMouseDown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
									.Invoke(b, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0) });
								return;
							}
			};
			press.Start();
			return press;
		}

		static System.Collections.Generic.IEnumerable<EventLabel> Labels(Control c)
		{
			foreach (Control child in c.Controls)
			{
				if (child is EventLabel) yield return (EventLabel)child;
				foreach (EventLabel l in Labels(child)) yield return l;
			}
		}

		[Fact]
		public void ADiscOfAnotherRegionLeadsThroughTheRegionPaneToPlaying()
		{
			string drive = Drive('J', disc =>
			{
				Dvd(1, 1)(disc);
				byte[] ifo = new byte[0x24];
				ifo[0x23] = 0xFE;                               // the disc plays in region 1 only
				File.WriteAllBytes(Path.Combine(disc, "VIDEO_TS", "VIDEO_TS.IFO"), ifo);
			});
			// The drive's region is set before the program starts, so the first play of the disc
			// meets the mismatch.
			new DVDDriveControlLib.DriveControlClass().SetDVDDriveRegion("J:", 2);   // the drive is set to region 2
			using (DMXStart dmx = new DMXStart())
			{
				// The answering timer lives only until the region pane shows, so it cannot answer
				// a later box.
				using (Timer yes = Answer(DialogResult.Yes))   // "This disc is for another region": Change DVD region
				{
					Click(Open(dmx), "play.movie.button");
					Assert.True(Until(() => D3DApp.theApp.CurrentPane is ChangeDVDRegionPane, 5000), "region pane");
				}
				ChangeDVDRegionPane pane = (ChangeDVDRegionPane)D3DApp.theApp.CurrentPane;
				Assert.Equal(0, ((CommonUIManaged.UIObjects.ComboBox)pane["dvd.region.code.combo"]).SelectedIndex);   // region 1, the disc's
				Click(pane, "ok.button");
				DVDDriveControlLib.DVDRegion region = new DVDDriveControlLib.DriveControlClass().GetDVDDriveRegion(drive);
				Assert.Equal(1u, region.SystemRegion);
				Assert.Equal(3u, region.ResetCount);
				Playing();
				Assert.True(Until(() => D3DApp.theApp.player.MediaPosition > 0, 5000), "plays in the drive's new region");
				((DVDPlaybackPane)D3DApp.theApp.CurrentPane).OnStop(null, EventArgs.Empty);
			}
		}

		[Fact]
		public void AProtectedBDAVDirectoryAsksForItsPIN()
		{
			Drive('H', disc =>
			{
				Stream(Path.Combine(disc, "BDAV", "STREAM", "00001.m2ts"), 600);
				File.WriteAllText(Path.Combine(disc, "BDAV", "PIN"), "2580");
			});
			using (DMXStart dmx = new DMXStart())
			{
				using (PasswordAnswer pin = new PasswordAnswer("2580"))
				{
					Click(Open(dmx), "play.movie.button");
					Playing();
					Assert.True(Until(() => pin.Asked > 0, 5000));
				}
				BelleNex.BDAVDirectory dir = ((DVDPlayer)D3DApp.theApp.player).CurrentBDAVDirectory;
				Assert.True(dir.IsProtected);
				Assert.True(dir.IsUnlocked);
				((DVDPlaybackPane)D3DApp.theApp.CurrentPane).OnStop(null, EventArgs.Empty);
			}
		}

		// The control pane's Menu during playback (the title menu button).
		static void Menu(DMXStart dmx)
		{
			UIObject menu = ((VelmeNix.App.DMXView)dmx.App.View).ControlPane["transport.menu"];
			Assert.True(Until(() => menu.Visible && menu.Enabled, 8000), "Menu usable (the disc's user operations)");
			Click(((VelmeNix.App.DMXView)dmx.App.View).ControlPane, "transport.menu");
			dmx.Pump();
		}

		[Fact]
		public void MenuShowsThePlayListsOfABDAVAndADVDVRDiscAndPlaysTheOneChosen()
		{
			Drive('H', disc =>
			{
				Stream(Path.Combine(disc, "BDAV", "STREAM", "00001.m2ts"), 600);
				Stream(Path.Combine(disc, "BDAV", "STREAM", "00002.m2ts"), 600);
			});
			Drive('I', disc => Stream(Path.Combine(disc, "DVD_RTAV", "VR_MOVIE.VRO"), 600));
			using (DMXStart dmx = new DMXStart())
			{
				UIObject menu = Open(dmx);
				foreach (string drive in new string[] { "H:\\", "I:\\" })
				{
					((ThumbList)menu["dvd.thumbnail.list"]).RaiseClickEvent(DiscButton(menu, drive), EventArgs.Empty);
					VelmeNix.Panes.VideoDiscPlaybackPane pane = Playing();
					Assert.True(Until(() => Player.MediaPosition > 0, 5000), "plays");
					Menu(dmx);
					ListBoxWS list = (ListBoxWS)pane["overlay.menu"]["overlay.menu"];
					Assert.True(list.Visible);
					// One of the list's items is the scroll bar. That leaves 2 play lists for H
					// (two streams) and 1 for I.
					Assert.Equal(drive == "H:\\" ? 2 : 1, list.Count - 1);   // the play lists (and the scroll bar)
					// This is the last play list. Play lists count from 1 as titles, so on H last
					// is 1 and title 2 is the one expected.
					int last = list.Count - 2;
					Color shown = Drawn(list[last]);                  // drawn over the video, and clicked there
					ClickAt(list[last]);
					Assert.True(Until(() => Player.DVDTitle() == last + 1, 3000), "the play list chosen");
					Assert.False(list.Visible);
					// Once the list is hidden, the pixel where it was drawn must change, which
					// shows the overlay left the video.
					Assert.NotEqual(shown, Drawn(pane));
					pane.OnStop(null, EventArgs.Empty);
					Assert.True(Until(() => D3DApp.theApp.CurrentPane is DVDMenuPane, 5000));
				}
			}
		}

		[Fact]
		public void MenuTakesADVDToItsTitleMenuWhereLoopBookmarksTheTitleChosenAndTheTitleEndsBack()
		{
			// The 2 s first title ends almost at once, so the player runs on into the 600 s second
			// title before the loop is set.
			Drive('G', disc => { Stream(Path.Combine(disc, "VIDEO_TS", "VTS_01_1.VOB"), 2); Stream(Path.Combine(disc, "VIDEO_TS", "VTS_02_1.VOB"), 600); });
			bool loop = SettingArgu.bDVDAutoRepeatEnable;
			SettingArgu.bDVDAutoRepeatEnable = false;
			try
			{
				using (DMXStart dmx = new DMXStart())
				{
					Click(Open(dmx), "play.movie.button");
					VelmeNix.Panes.VideoDiscPlaybackPane pane = Playing();
					UIObject controls = ((VelmeNix.App.DMXView)dmx.App.View).ControlPane;
					Assert.True(Until(() => Player.DVDTitle() == 2, 10000), "the first title runs on into the second");
					ClickAt(controls["transport.loop"]);     // Loop on: the title played from the title menu is bookmarked
					Menu(dmx);
					Assert.True(Until(() => Player.Domain == (int)BelleNex.SMP_DVD_DOMAIN.DvdDomain_TitleMenu && controls["transport.play"].Visible, 8000), "in the title menu");
					ClickAt(controls["transport.play"]);     // its first title
					Assert.True(Until(() => Player.Domain == (int)BelleNex.SMP_DVD_DOMAIN.DVD_DOMAIN_TITLE && Player.DVDTitle() == 1, 8000));
					string bmk = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "DMX.bmk");
					// The bookmark line is tab-separated and starts with the drive and
					// AutoRepeatBookmark.
					Assert.True(Until(() => File.Exists(bmk) && File.ReadAllText(bmk).Contains("G:\\\tAutoRepeatBookmark\t0\t"), 8000));
					// at its end the title goes back to the title menu, where a minute later Loop plays the bookmark
					Assert.True(Until(() => Player.Domain == (int)BelleNex.SMP_DVD_DOMAIN.DvdDomain_TitleMenu, 10000), "back in the title menu");
					pane.OnStop(null, EventArgs.Empty);
				}
			}
			finally
			{
				SettingArgu.bDVDAutoRepeatEnable = loop;
			}
		}

		// From the DVD menu, the toolbar's Settings opens the DVD category; a DVD page by its place in the list.
		static VelmeNix.Panes.SettingItemPane Settings(DMXStart dmx, string page)
		{
			Open(dmx);
			((VelmeNix.App.DMXView)dmx.App.View).LaunchSettings();
			dmx.Pump();
			VelmeNix.Panes.SettingsPane settings = Assert.IsType<VelmeNix.Panes.SettingsPane>(dmx.App.View.CurrentPane);
			// The page is picked by its place in the settings list given as text: "0" General, "3"
			// Option, "4" Audio, "6" Parental.
			settings.SettingsList.RaiseClickEvent(settings.SettingsList[page], EventArgs.Empty);
			dmx.Pump();
			return (VelmeNix.Panes.SettingItemPane)dmx.App.View.CurrentPane;
		}

		// No disc drive at all: OK on the General page (its drive list empty) goes back to the settings list.
		[Fact]
		public void TheGeneralPageTakesOKWithoutADiscDrive()
		{
			using (DMXStart dmx = new DMXStart())
			{
				VelmeNix.Panes.SettingItemPane page = Assert.IsType<DVDGeneralSettingPane>(Settings(dmx, "0"));
				page.RaiseClickEvent(page["ok.button"], EventArgs.Empty);
				Assert.IsType<VelmeNix.Panes.SettingsPane>(dmx.App.View.CurrentPane);
			}
		}

		[Fact]
		public void ASettingChangedOnTheDVDOptionPageIsKeptAfterARestart()
		{
			int before = SettingArgu.DVDSetting_Option_Custom_Forward_Skip;
			SettingArgu.DVDSetting_Option_Custom_Forward_Skip = 0;
			try
			{
				using (DMXStart dmx = new DMXStart())
				{
					VelmeNix.Panes.SettingItemPane page = Assert.IsType<DVDOptionSettingPane>(Settings(dmx, "3"));
					UIObject skip = page["dvdoptionsetting.custom.forward.skip.mode.combo"];
					Assert.Equal(0, ((CommonUIManaged.UIObjects.ComboBox)skip).SelectedIndex);
					// One plus moves the combo from 0 to 1, and the second start must find 1
					// again.
					page.RaiseClickEvent(skip["plus.button"], EventArgs.Empty);
					page.RaiseClickEvent(page["ok.button"], EventArgs.Empty);
					Assert.IsType<VelmeNix.Panes.SettingsPane>(dmx.App.View.CurrentPane);
				}
				// A fresh DMXStart reads the settings back, so the value must have been stored by
				// OK and not only held in memory.
				using (DMXStart dmx = new DMXStart())
					Assert.Equal(1, ((CommonUIManaged.UIObjects.ComboBox)Settings(dmx, "3")["dvdoptionsetting.custom.forward.skip.mode.combo"]).SelectedIndex);
			}
			finally
			{
				SettingArgu.DVDSetting_Option_Custom_Forward_Skip = before;
			}
		}

		[Fact]
		public void TheAudioPageOffersTheSpeakerLayoutsAndOKKeepsTheOneChosen()
		{
			int before = SettingArgu.DVDSetting_Audio_Output;
			SettingArgu.DVDSetting_Audio_Output = (int)BelleNex.SMP_AUDIO_OUTPUT.SMP_AUDIO_OUTPUT_STEREO;
			try
			{
				using (DMXStart dmx = new DMXStart())
				{
					VelmeNix.Panes.SettingItemPane page = Assert.IsType<DVDAudioSettingPane>(Settings(dmx, "4"));
					UIObject output = page["dvdauidosetting.audio.output.combo"];
					// One step right moves from stereo to stereo with LFE, the value OK must
					// store.
					output.RaiseRightArrowEvent(output, new KeyEventArgs(Keys.Right));   // ">" (keys: the combo by mouse is the engine's)
					page.RaiseClickEvent(page["ok.button"], EventArgs.Empty);
					Assert.Equal((int)BelleNex.SMP_AUDIO_OUTPUT.SMP_AUDIO_OUTPUT_STEREO_LFE, SettingArgu.DVDSetting_Audio_Output);
				}
			}
			finally
			{
				SettingArgu.DVDSetting_Audio_Output = before;
			}
		}

		[Fact]
		public void TheParentalPageTurnsControlOnWithTheLevelAndPasswordTyped()
		{
			int enable = SettingArgu.DVDSetting_ParentControls_Enable, level = SettingArgu.DVDSetting_ParentControls_Level;
			string password = SettingArgu.DVDSetting_ParentControls_Password;
			SettingArgu.DVDSetting_ParentControls_Enable = 1;   // off
			try
			{
				using (DMXStart dmx = new DMXStart())
				{
					VelmeNix.Panes.SettingItemPane page = Assert.IsType<DVDParentalControlSettingPane>(Settings(dmx, "6"));
					UIObject mode = page["setting.parental.control.mode"];
					mode.RaiseLeftArrowEvent(mode, new KeyEventArgs(Keys.Left));       // Yes
					foreach (string id in new string[] { "dvdparentalsetting.enter.password", "dvdparentalsetting.confirm.password" })
					{
						// Key presses go to the box with the focus, so focus moves before each
						// box's digits are typed.
						page[id].SetFocus();
						foreach (char c in "2468")
							page.RaiseKeyPressEvent(page, new KeyPressEventArgs(c));   // to the box with the focus
					}
					page.RaiseClickEvent(page["ok.button"], EventArgs.Empty);
					Assert.Equal(0, SettingArgu.DVDSetting_ParentControls_Enable);
					Assert.Equal("2468", SettingArgu.DVDSetting_ParentControls_Password);
				}
			}
			finally
			{
				SettingArgu.DVDSetting_ParentControls_Enable = enable;
				SettingArgu.DVDSetting_ParentControls_Level = level;
				SettingArgu.DVDSetting_ParentControls_Password = password;
			}
		}

		[Fact]
		public void TheDVDScreensSettingsButtonOpensTheDVDSettings()
		{
			using (DMXStart dmx = new DMXStart())
			{
				bool shown = false;
				// The answer is registered before the click that shows the dialog.
				DMXStart.AnswerDialog<VelmeNix.SettingDialog>(d => { shown = true; d.Close(); });
				Click(Open(dmx), "settings.button");
				Assert.True(shown);
			}
		}

		// A DVD with enhanced pages: InterActual/index.htm (titled Extras) on the disc
		static void InterActualDvd(string disc)
		{
			Dvd(1, 1)(disc);
			Directory.CreateDirectory(Path.Combine(disc, "InterActual"));
			File.WriteAllText(Path.Combine(disc, "InterActual", "index.htm"), "<html><head><title>Extras</title></head><body>Bonus</body></html>");
		}

		// Back from the enhanced pages (the InterActual player releases the device as it ends): the DVD screen is drawn again;
		// playing, the control pane's Options menu starts with Eject
		[Fact]
		public void BackFromTheEnhancedPagesTheDVDScreenIsDrawnAgain()
		{
			Drive('M', InterActualDvd);
			using (DMXStart dmx = new DMXStart())
			{
				UIObject menu = Open(dmx), disc = DiscButton(menu, "M");
				Color before = Drawn(disc);
				Click(menu, "play.pc.button");
				Assert.IsType<IAPlaybackPane>(D3DApp.theApp.CurrentPane);
				VelmeNix.Panes.TransPane toolbar = ((VelmeNix.App.DMXView)dmx.App.View).TransPane;
				toolbar.RaiseClickEvent(toolbar["toolbar.back"], EventArgs.Empty);
				dmx.Pump();
				Assert.Same(menu, D3DApp.theApp.CurrentPane);
				Assert.Equal(before, Drawn(disc));

				Click(menu, "play.movie.button");
				Playing();
				VelmeNix.Panes.ControlPane controls = ((VelmeNix.App.DMXView)dmx.App.View).ControlPane;
				Assert.True(Until(() => controls["transport.dvdmenu"].Visible, 5000));
				Click(controls, "transport.dvdmenu");
				Assert.Equal("Eject", MenuControls.FlatPopupMenu.thePopMenu.MenuItems.GetAt(0).Text);
				((DVDPlaybackPane)D3DApp.theApp.CurrentPane).OnStop(null, EventArgs.Empty);
			}
		}

		[Fact]
		public void PCFeaturesOpensTheEnhancedPagesOfAnInterActualDisc()
		{
			Drive('M', InterActualDvd);
			using (DMXStart dmx = new DMXStart())
			{
				Click(Open(dmx), "play.pc.button");
				IAPlaybackPane pane = Assert.IsType<IAPlaybackPane>(D3DApp.theApp.CurrentPane);
				AxSHDocVw.AxWebBrowser browser = (AxSHDocVw.AxWebBrowser)((BrowserPane)pane["IAPlayer"]).EmbeddedBrowser;
				Assert.True(Until(() => browser.LocationName == "Extras", 5000), browser.LocationURL);
			}
		}

		// The page holds the keys; left by a real BackSpace, the keys reach the DVD screen again with no click
		[Fact]
		public void BackFromTheEnhancedPagesTheKeysReachTheDVDScreen()
		{
			Drive('M', InterActualDvd);
			Drive('N', Dvd(1, 1));
			using (DMXStart dmx = new DMXStart())
			{
				UIObject menu = Open(dmx);
				Click(menu, "play.pc.button");
				AxSHDocVw.AxWebBrowser browser = (AxSHDocVw.AxWebBrowser)((BrowserPane)D3DApp.theApp.CurrentPane["IAPlayer"]).EmbeddedBrowser;
				Assert.True(Until(() => browser.LocationName == "Extras" && browser.ContainsFocus, 5000), "the page has the keys");
				// Real keys reach the window under the pointer, so xdotool moves the pointer there
				// first. finally moves it off again so later tests are not hovered.
				DMXStart.Xdotool("mousemove 400 300");	// over the window
				try
				{
					DMXStart.Xdotool("key BackSpace");
					Assert.True(Until(() => D3DApp.theApp.CurrentPane == menu, 5000), "back on the DVD screen");
					DMXStart.Xdotool("key Right");
					// Right has to move the focus to the next disc, N, with no click made first.
					Assert.True(Until(() => DiscButton(menu, "N").HasFocus, 3000), "Right moves to the next disc");
				}
				finally
				{
					DMXStart.Xdotool("mousemove 1023 767");	// off the windows of later tests
				}
			}
		}
	}
}
