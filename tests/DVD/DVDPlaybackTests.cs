using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using CommonUIManaged;
using CommonUIManaged.Engine;
using PlayerBase = CommonUIManaged.Engine.PlayerBase;
using CommonUIManaged.PlugIn;
using CommonUIManaged.UIObjects;
using CommonUIManaged.Utility;
using DVDPlayback;
using DVDPlayback.Controls;
using Program.Tests.Shell;
using VelmeNix.Plugin;
using Xunit;

namespace Program.Tests.DVD
{
	/// <summary>
	/// DVD playback plug-in jobs from the running DMX (tests/Shell DMXStart), the plug-in added just behind the licence check
	/// and opened through DMXView.LaunchDVD -> DMXPluginApp.LoadPluginDllOfType. A disc is a folder (BelleNex stand-in).
	/// </summary>
	[Collection("DMX engine")]
	public class DVDPlaybackTests
	{
		// the plug-in assembly lives in Plugins\DVDPlayback\ of the install folder, where DMXPluginApp loads it from
		static DVDPlaybackTests()
		{
			AppDomain.CurrentDomain.AssemblyResolve += (o, e) => new System.Reflection.AssemblyName(e.Name).Name != "DVDPlayback" ? null
				: System.Reflection.Assembly.LoadFrom(Path.Combine(Path.GetDirectoryName(typeof(DMXPlugInDll).Assembly.Location), "Plugins", "DVDPlayback", "DVDPlayback.dll"));
		}

		// A DVD folder: one title set whose VOBs (the chapters) each last the given seconds (MPEG header rate 400 bit/s).
		internal static string Dvd(int chapters, int seconds)
		{
			string disc = Path.Combine(Path.GetTempPath(), "dvd-" + Guid.NewGuid().ToString("N"));
			string ts = Path.Combine(disc, "VIDEO_TS");
			Directory.CreateDirectory(ts);
			for (int i = 1; i <= chapters; i++)
			{
				byte[] vob = new byte[seconds * 50];
				new byte[] { 0, 0, 1, 0xB3, 0x2D, 0x01, 0xE0, 0x23, 0, 0, 0x40 }.CopyTo(vob, 0);
				File.WriteAllBytes(Path.Combine(ts, "VTS_01_" + i + ".VOB"), vob);
			}
			return disc;
		}

		internal static bool Until(Func<bool> done, int ms)
		{
			Stopwatch sw = Stopwatch.StartNew();
			while (!done() && sw.ElapsedMilliseconds < ms)
			{
				D3DApp.GoEvents();
				System.Threading.Thread.Sleep(20);
			}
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
			dmx.AddPluginBehindLicenceCheck(plugIn, Category.CategoryID.DVDPlayer, LocationKey.Verb.Go);
			return plugIn;
		}

		/// <summary>The disc folder shows in the machine's drive list as a drive holding the disc (as DriverChanged adds one).</summary>
		internal static void InsertDisc(string disc)
		{
			D3DApp.theApp.DriverControl.DriverList[disc] = DriverInfo.GetDriveInfo(disc);
		}


		[Fact]
		public void MenuListsTheDiscAndPlayPlaysItsChapters()
		{
			string disc = Dvd(3, 40);
			using (DMXStart dmx = new DMXStart())
			{
				Plugin(dmx);
				InsertDisc(disc);
				dmx.App.View.LaunchDVD(null);
				dmx.Pump();

				DVDMenuPane menu = Assert.IsType<DVDMenuPane>(D3DApp.theApp.CurrentPane);
				ThumbList list = (ThumbList)menu["dvd.thumbnail.list"];
				Assert.Equal(disc, list.SelectedDVD);

				PlayerBase before = D3DApp.theApp.player;
				menu.OnPlay(null, EventArgs.Empty);
				Assert.True(Until(() => D3DApp.theApp.CurrentPane is DVDPlaybackPane, 5000));
				DVDPlaybackPane pane = (DVDPlaybackPane)D3DApp.theApp.CurrentPane;
				Func<BasicPlayer> player = () => (BasicPlayer)D3DApp.theApp.player;
				Assert.True(Until(() => player() != before && player().MediaPosition >= 1000, 5000));
				Assert.Equal(1, player().Chapter());

				pane.OnNextTrack(null, EventArgs.Empty);
				Assert.True(Until(() => player().Chapter() == 2, 3000));
				pane.OnPrevTrack(null, EventArgs.Empty);
				Assert.True(Until(() => player().Chapter() == 1, 3000));
				pane.OnStop(null, EventArgs.Empty);
			}
		}
	
		// Launches the DVD menu with the disc in the drive list and plays it: the playing pane and its player.
		internal static VelmeNix.Panes.VideoDiscPlaybackPane PlayFromMenu(DMXStart dmx, string disc)
		{
			Plugin(dmx);
			InsertDisc(disc);
			dmx.App.View.LaunchDVD(null);
			dmx.Pump();
			DVDMenuPane menu = (DVDMenuPane)D3DApp.theApp.CurrentPane;
			((ThumbList)menu["dvd.thumbnail.list"]).SelectedDVD = disc;
			menu.OnPlay(null, EventArgs.Empty);
			Assert.True(Until(() => D3DApp.theApp.CurrentPane is DVDPlaybackPane, 5000));
			return (VelmeNix.Panes.VideoDiscPlaybackPane)D3DApp.theApp.CurrentPane;
		}

		// Answers the next PasswordDialog with the password (OK), or cancels it when null; counts the dialogs answered.
		internal sealed class PasswordAnswer : IDisposable
		{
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
						Asked++;
						foreach (TextBox box in Boxes(dlg))
							box.Text = password ?? "";
						dlg.DialogResult = password != null ? DialogResult.OK : DialogResult.Cancel;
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

		[Fact]
		public void StopThenResumeGoesOnFromTheBookmark()
		{
			string disc = Dvd(2, 60);
			using (DMXStart dmx = new DMXStart())
			{
				VelmeNix.Panes.VideoDiscPlaybackPane pane = PlayFromMenu(dmx, disc);
				BasicPlayer player = (BasicPlayer)D3DApp.theApp.player;
				Assert.True(Until(() => player.MediaPosition >= 3000, 8000));
				pane.OnStop(null, EventArgs.Empty);
				Assert.True(Until(() => D3DApp.theApp.CurrentPane is DVDMenuPane, 5000));
				int stopped = player.MediaPosition;

				DVDMenuPane menu = (DVDMenuPane)D3DApp.theApp.CurrentPane;
				UIObject resume = menu["resume.button"];
				resume.RaiseClickEvent(resume, EventArgs.Empty);
				Assert.True(Until(() => D3DApp.theApp.CurrentPane is DVDPlaybackPane, 5000));
				player = (BasicPlayer)D3DApp.theApp.player;
				Assert.True(Until(() => player.MediaPosition >= 3000, 3000));
				Assert.True(player.MediaPosition < (3 + 4) * 1000, "resumed at " + player.MediaPosition + ", stopped at " + stopped);
				((DVDPlaybackPane)D3DApp.theApp.CurrentPane).OnStop(null, EventArgs.Empty);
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
			for (int l = level; l <= 8; l++)
			{
				int at = 2048 + 16 + (8 - l) * 4 + 2;
				ifo[at] = ifo[at + 1] = 0xFF;
			}
			File.WriteAllBytes(Path.Combine(disc, "VIDEO_TS", "VIDEO_TS.IFO"), ifo);
		}

		[Fact]
		public void ParentalLevelBlocksAHigherRatedDiscUntilThePasswordIsGiven()
		{
			string disc = Dvd(1, 60);
			Rate(disc, 6);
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
						pane = PlayFromMenu(dmx, disc);
						Assert.True(Until(() => cancel.Asked > 0, 5000), "asked");
						Until(() => false, 1500);
						Assert.Equal(0, D3DApp.theApp.player.MediaPosition);
					}
					using (PasswordAnswer given = new PasswordAnswer("4711"))
					{
						pane.OnPlay(null, EventArgs.Empty);
						Assert.True(Until(() => given.Asked > 0, 5000), "asked again");
						Assert.True(Until(() => D3DApp.theApp.player.MediaPosition >= 1000, 5000), "plays");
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
		public void RegionChangeSetsTheDrivesRegion()
		{
			string disc = Dvd(1, 10);
			using (DMXStart dmx = new DMXStart())
			{
				DMXPlugInDll plugIn = Plugin(dmx);
				InsertDisc(disc);
				dmx.App.View.LaunchDVD(null);
				dmx.Pump();
				DVDMenuPane menu = (DVDMenuPane)D3DApp.theApp.CurrentPane;
				ChangeDVDRegionPane pane = (ChangeDVDRegionPane)D3DApp.theApp.SetActivePanePlugin("ChangeDVDRegionPane.xml", plugIn.AssemblyID);
				pane.Init(menu, disc);
				dmx.Pump();
				CommonUIManaged.UIObjects.ComboBox regions = (CommonUIManaged.UIObjects.ComboBox)pane["dvd.region.code.combo"];
				regions.SelectedIndex = 1;                     // the disc plays in every region: region 2
				UIObject ok = pane["ok.button"];
				ok.RaiseClickEvent(ok, EventArgs.Empty);
				DVDDriveControlLib.DVDRegion region = new DVDDriveControlLib.DriveControlClass().GetDVDDriveRegion(disc);
				Assert.Equal(2u, region.SystemRegion);
				Assert.Equal(4u, region.ResetCount);
				// the pane goes back and plays the disc in the drive's new region
				Assert.True(Until(() => D3DApp.theApp.CurrentPane is DVDPlaybackPane, 5000));
				((VelmeNix.Panes.VideoDiscPlaybackPane)D3DApp.theApp.CurrentPane).OnStop(null, EventArgs.Empty);
			}
		}

		[Fact]
		public void ADiscOfAnotherRegionDoesNotPlayAndOffersTheRegionChange()
		{
			string disc = Dvd(1, 10);
			byte[] ifo = new byte[0x24];
			ifo[0x23] = 0xFE;                                  // the disc plays in region 1 only
			File.WriteAllBytes(Path.Combine(disc, "VIDEO_TS", "VIDEO_TS.IFO"), ifo);
			new DVDDriveControlLib.DriveControlClass().SetDVDDriveRegion(disc, 2);   // the drive is set to region 2
			using (DMXStart dmx = new DMXStart())
			{
				VelmeNix.Panes.VideoDiscPlaybackPane pane;
				using (Timer yes = Answer(DialogResult.Yes))   // "This disc is for another region": change the region
				{
					pane = PlayFromMenu(dmx, disc);
					Assert.True(Until(() => !yes.Enabled, 5000), "region error shown");
				}
				Until(() => false, 1000);
				Assert.Equal(0, D3DApp.theApp.player.MediaPosition);
				Assert.True(((DVDPlayer)D3DApp.theApp.player).bReplay);   // on it DVDPlaybackPane.Destroy opens ChangeDVDRegionPane
				pane.OnStop(null, EventArgs.Empty);
				Assert.IsType<ChangeDVDRegionPane>(D3DApp.theApp.CurrentPane);   // opened as the playback pane went, it stays
				Assert.True(BackManager.theBackManager.Back());                   // and Back from it returns to the DVD menu
				Assert.IsType<DVDMenuPane>(D3DApp.theApp.CurrentPane);
			}
		}

		[Fact]
		public void AProtectedBDAVDirectoryAsksForItsPIN()
		{
			string disc = Path.Combine(Path.GetTempPath(), "bdav-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path.Combine(disc, "BDAV", "STREAM"));
			File.WriteAllBytes(Path.Combine(disc, "BDAV", "STREAM", "00001.m2ts"), new byte[192 * 16]);
			File.WriteAllText(Path.Combine(disc, "BDAV", "PIN"), "2580");
			using (DMXStart dmx = new DMXStart())
			{
				VelmeNix.Panes.VideoDiscPlaybackPane pane;
				using (PasswordAnswer pin = new PasswordAnswer("2580"))
				{
					pane = PlayFromMenu(dmx, disc);
					Assert.True(Until(() => pin.Asked > 0, 5000));
				}
				BelleNex.BDAVDirectory dir = (BelleNex.BDAVDirectory)typeof(DVDPlayer).GetField("m_nCurrentDir",
					System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(D3DApp.theApp.player);
				Assert.True(dir.IsProtected);
				Assert.True(dir.IsUnlocked);
				pane.OnStop(null, EventArgs.Empty);
			}
		}
		// From the DVD menu, the toolbar's Settings opens the DVD category; its playback option page (the fourth).
		static VelmeNix.Panes.SettingItemPane OpenOptionSettings(DMXStart dmx)   // (a DMX type: xunit reads the signatures before the resolver is set)
		{
			Plugin(dmx);
			dmx.App.View.LaunchDVD(null);
			dmx.Pump();
			((VelmeNix.App.DMXView)dmx.App.View).LaunchSettings();
			dmx.Pump();
			VelmeNix.Panes.SettingsPane settings = Assert.IsType<VelmeNix.Panes.SettingsPane>(dmx.App.View.CurrentPane);
			settings.SettingsList.RaiseClickEvent(settings.SettingsList["3"], EventArgs.Empty);
			dmx.Pump();
			return Assert.IsType<DVDOptionSettingPane>(dmx.App.View.CurrentPane);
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
					VelmeNix.Panes.SettingItemPane page = OpenOptionSettings(dmx);
					UIObject skip = page["dvdoptionsetting.custom.forward.skip.mode.combo"];
					Assert.Equal(0, ((CommonUIManaged.UIObjects.ComboBox)skip).SelectedIndex);
					page.RaiseClickEvent(skip["plus.button"], EventArgs.Empty);
					page.RaiseClickEvent(page["ok.button"], EventArgs.Empty);
					Assert.IsType<VelmeNix.Panes.SettingsPane>(dmx.App.View.CurrentPane);
				}
				using (DMXStart dmx = new DMXStart())
					Assert.Equal(1, ((CommonUIManaged.UIObjects.ComboBox)OpenOptionSettings(dmx)["dvdoptionsetting.custom.forward.skip.mode.combo"]).SelectedIndex);
			}
			finally
			{
				SettingArgu.DVDSetting_Option_Custom_Forward_Skip = before;
			}
		}
		[Fact]
		public void TheMenuOfADVDVRDiscListsItsPlayListsAndPlaysTheOneChosen()
		{
			string disc = Path.Combine(Path.GetTempPath(), "dvdvr-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path.Combine(disc, "DVD_RTAV"));
			byte[] vro = new byte[60 * 50];                   // 60 s: MPEG sequence header rate 400 bit/s
			new byte[] { 0, 0, 1, 0xB3, 0x2D, 0x01, 0xE0, 0x23, 0, 0, 0x40 }.CopyTo(vro, 0);
			File.WriteAllBytes(Path.Combine(disc, "DVD_RTAV", "VR_MOVIE.VRO"), vro);
			using (DMXStart dmx = new DMXStart())
			{
				VelmeNix.Panes.VideoDiscPlaybackPane pane = PlayFromMenu(dmx, disc);
				Assert.True(Until(() => D3DApp.theApp.player.MediaPosition >= 2000, 5000), "plays");
				pane.OnDVDMenu(null, EventArgs.Empty);
				ListBoxWS list = (ListBoxWS)pane["overlay.menu"]["overlay.menu"];
				Assert.True(list.Visible);
				int playLists = 0;
				for (int i = 0; i < list.Count; i++)
					if (list[i] is BDAVMenuButton)
						playLists++;
				Assert.Equal(1, playLists);                     // the disc's one play list
				list.SelectedIndex = 0;
				list.RaiseClickEvent(list[0], EventArgs.Empty);
				Assert.True(Until(() => D3DApp.theApp.player.MediaPosition < 2000, 3000), "from the play list's start");
				Assert.False(list.Visible);
				pane.OnStop(null, EventArgs.Empty);
			}
		}
}
}
