/*
 * Drives the running shell, one DMXStart per test, through its toolbar, Help menu and control pane
 * by firing the same button events a user's click raises, then checks the settings, panes, popup
 * menu, playback state and mixer that result. A dialog is answered by a handler registered with
 * DMXStart.AnswerDialog before the event that opens it. Tests that change a stored setting or the
 * mixer put the earlier value back in a finally block, so the next test in the shared collection
 * starts from the same state. Temporary files go under the temp directory and are deleted at the
 * end.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using CommonUIManaged;
using CommonUIManaged.HTML_SDK;
using CommonUIManaged.Utility;
using CommonUIManaged.Engine;
using VelmeNix.App;
using VelmeNix.Controls;
using VelmeNix.Panes;
using Xunit;

namespace Program.Tests.Shell
{
	/// <summary>
	/// The xUnit collection shared with the other shell and video tests makes these tests run one
	/// after another instead of in parallel against the one engine.
	/// </summary>
	[Collection("DMX engine")]
	public class ToolbarTests
	{
		[Fact]
		public void SettingsDialogFromTheToolbarSavesTheStartUpWindow()
		{
			using (DMXStart dmx = new DMXStart())
			{
				// The test assumes the stored start-up window state is 0 or 1: with 0 the dialog
				// ticks radioButton2 and the check expects 1 - 0 = 1; with 1 it ticks radioButton1
				// and expects 0.
				int before = SettingArgu.GeneralSetting_WinState;
				try
				{
					// The handler ticks the radio button for the other state and clicks button1,
					// the dialog's OK, so the new state is saved.
					DMXStart.AnswerDialog<VelmeNix.SettingDialog>(d =>
					{
						((RadioButton)d.Controls.Find(before == 0 ? "radioButton2" : "radioButton1", true)[0]).Checked = true;
						((System.Windows.Forms.Button)d.Controls.Find("button1", true)[0]).PerformClick();	// OK
					});
					// The settings dialog is opened by the same toolbar event a click on the
					// toolbar's settings button raises.
					dmx.App.View.FireTransPaneButtonEvents("toolbar.setting");
					Assert.Equal(1 - before, SettingArgu.GeneralSetting_WinState);
				}
				finally
				{
					// Puts the stored window state back even when an assertion has failed.
					SettingArgu.GeneralSetting_WinState = before;
				}
			}
		}

		[Fact]
		public void AboutFromTheHelpMenuShowsTheAboutBoxUntilClicked()
		{
			using (DMXStart dmx = new DMXStart())
			{
				// Records whether the about box already had its background image when it was
				// answered.
				bool shown = false;
				DMXStart.AnswerDialog<AboutDialog>(d =>
				{
					shown = d.BackgroundImage != null;
					// OnClick is protected on Control, so reflection invokes it in place of the
					// user's click that dismisses the box.
					typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(d, new object[] { EventArgs.Empty });
				});
				dmx.App.View.FireTransPaneButtonEvents("toolbar.help");
				// The help button leaves the menu it shows in the static thePopMenu.
				MenuControls.FlatPopupMenu menu = MenuControls.FlatPopupMenu.thePopMenu;
				Assert.Equal(3, menu.MenuItems.Count);	// help, help center, about
				// The menu is hidden first, then its third item is notified as clicked; the
				// handler above closes the about box this opens.
				menu.HideTheMenu();
				menu.MenuItems.GetAt(2).NotifyClickEvent();
				Assert.True(shown);
				// Dismissing the about box leaves no message box flagged on the view.
				Assert.False(dmx.App.View.ShowMessageBoxFrm);
			}
		}

		// As a Windows menu: Escape closes it and leaves the screen as it is; so does a click beside it.
		[Fact]
		public void TheHelpMenuClosesOnEscapeAndOnAClickBesideIt()
		{
			using (DMXStart dmx = new DMXStart())
			{
				// Kept to show that closing the menu leaves the current pane unchanged.
				CommonUIManaged.UIObjects.Pane screen = dmx.App.View.CurrentPane;
				dmx.App.View.FireTransPaneButtonEvents("toolbar.help");
				MenuControls.FlatPopupMenu menu = MenuControls.FlatPopupMenu.thePopMenu;
				Assert.True(menu.Focused);	// the keys go to the menu
				// OnKeyDown is protected, so reflection delivers the Escape key straight to the
				// menu.
				typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(menu, new object[] { new KeyEventArgs(Keys.Escape) });
				// Closing clears the static menu and removes the menu from the app's controls.
				Assert.Null(MenuControls.FlatPopupMenu.thePopMenu);
				Assert.False(dmx.App.Controls.Contains(menu));
				Assert.Same(screen, dmx.App.View.CurrentPane);

				dmx.App.View.FireTransPaneButtonEvents("toolbar.help");
				menu = MenuControls.FlatPopupMenu.thePopMenu;
				// A left press at (400, 300) on the app form itself stands in for a click beside
				// the menu.
				typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dmx.App, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 400, 300, 0) });
				Assert.Null(MenuControls.FlatPopupMenu.thePopMenu);
				Assert.False(dmx.App.Controls.Contains(menu));
			}
		}

		[Fact]
		public void HelpContentsFromTheHelpMenuOpensTheShippedHelp()
		{
			// Mono hands the help file to its help viewer (MONO_HELP_VIEWER, a browser on a desktop): here one that notes what it got
			string seen = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "dmx-help-" + Guid.NewGuid().ToString("N"));
			// The viewer is a shell script that writes its first argument into the file named by
			// seen.
			System.IO.File.WriteAllText(seen + ".sh", "#!/bin/sh\necho \"$1\" > " + seen + "\n");
			// chmod makes the script executable; this needs a chmod on the path, as on a Unix-like
			// host.
			System.Diagnostics.Process.Start("chmod", "+x " + seen + ".sh").WaitForExit();
			Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", seen + ".sh");
			using (DMXStart dmx = new DMXStart())
			{
				dmx.App.View.FireTransPaneButtonEvents("toolbar.help");
				MenuControls.FlatPopupMenu menu = MenuControls.FlatPopupMenu.thePopMenu;
				menu.HideTheMenu();
				menu.MenuItems.GetAt(1).NotifyClickEvent();	// Help contents
				// The viewer runs as its own process, so the test polls up to 5 seconds for its
				// output file.
				Assert.True(dmx.Until(() => System.IO.File.Exists(seen), 5000));
				string page = System.IO.File.ReadAllText(seen).Trim();
				// The viewer must get the install's Help/index.htm path, and that page must be the
				// help contents.
				Assert.Equal(System.IO.Path.Combine(dmx.InstallDir, "Help", "index.htm"), page);
				Assert.Contains("Help contents", System.IO.File.ReadAllText(page));
			}
			// The viewer variable is cleared so later tests in the process use the default viewer.
			Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", null);
			System.IO.File.Delete(seen);
			System.IO.File.Delete(seen + ".sh");
		}

		[Fact]
		public void ControlPanePauseAndStopActOnAPlayingVideo()
		{
			string wav = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "dmx-open-file.wav");	// the player reads a WAV's length from its header
			using (System.IO.BinaryWriter w = new System.IO.BinaryWriter(System.IO.File.Create(wav)))
			{
				// RIFF header: the size field is 36 plus the data length, here 36 + 6000.
				w.Write("RIFF".ToCharArray()); w.Write(36 + 6000); w.Write("WAVE".ToCharArray());
				// Format chunk: PCM, one channel, 100 samples per second and 100 bytes per second.
				w.Write("fmt ".ToCharArray()); w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(100); w.Write(100);
				// Block align 1 and 8 bits per sample, then 6000 zero data bytes: at 100 bytes per
				// second the clip lasts 60 seconds.
				w.Write((short)1); w.Write((short)8); w.Write("data".ToCharArray()); w.Write(6000); w.Write(new byte[6000]);
			}
			using (DMXStart dmx = new DMXStart())
			{
				// The open file dialog's editable (DropDown) combo box is taken as the file name
				// box; it gets the WAV path and the dialog's AcceptButton is clicked.
				DMXStart.AnswerDialog<Form>(d =>
				{
					foreach (Control c in d.Controls)	// the file name box
						if (c.GetType() == typeof(ComboBox) && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDown)
							c.Text = wav;
					((IButtonControl)d.AcceptButton).PerformClick();	// Open
				});
				// The toolbar's open button shows a popup; the loop clicks every item whose text
				// is "Video file...".
				dmx.App.View.FireTransPaneButtonEvents("toolbar.open");
				MenuControls.FlatPopupMenu menu = MenuControls.FlatPopupMenu.thePopMenu;
				menu.HideTheMenu();
				for (int i = 0; i < menu.MenuItems.Count; i++)
					if (menu.MenuItems.GetAt(i).Text == "Video file...")
						menu.MenuItems.GetAt(i).NotifyClickEvent();
				// Playback starts asynchronously, so the state is polled for up to 5 seconds;
				// pause and stop below are polled the same way.
				Assert.True(dmx.Until(() => dmx.App.CurrentState.DMXExperience.PlayState == CommonUIManaged.UIObjects.DMXPlayState.Playing, 5000));

				dmx.App.View.FireControlPaneButtonEvents("transport.pause");
				Assert.True(dmx.Until(() => dmx.App.CurrentState.DMXExperience.PlayState == CommonUIManaged.UIObjects.DMXPlayState.Paused, 3000));
				dmx.App.View.FireControlPaneButtonEvents("transport.stop");
				Assert.True(dmx.Until(() => dmx.App.CurrentState.DMXExperience.PlayState == CommonUIManaged.UIObjects.DMXPlayState.Idle, 3000));
			}
			System.IO.File.Delete(wav);
		}

		[Fact]
		public void BackOnTheToolbarGoesFromASettingsPageToTheSettingsList()
		{
			using (DMXStart dmx = new DMXStart())
			{
				((DMXView)dmx.App.View).LaunchSettings();
				// LaunchSettings makes the settings list current; clicking its row "0" opens the
				// general settings page and adds a step to the Back history.
				SettingsPane settings = (SettingsPane)dmx.App.View.CurrentPane;
				settings.SettingsList.RaiseClickEvent(settings.SettingsList["0"], EventArgs.Empty);
				Assert.IsType<DMX.Panes.GeneralSettingApp>(dmx.App.View.CurrentPane);
				TransPane toolbar = ((DMXView)dmx.App.View).TransPane;
				Assert.True(toolbar["toolbar.back"].Enabled);	// the Back history holds a step
				toolbar.RaiseClickEvent(toolbar["toolbar.back"], EventArgs.Empty);
				// Back returns to the same pane object, not a new settings list.
				Assert.Same(settings, dmx.App.View.CurrentPane);
			}
		}

		[Fact]
		public void NextOnTheToolbarGoesForwardToThePageABrowserCameBackFrom()
		{
			// A unique folder holds two pages whose titles, A and B, identify them in the browser.
			string dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "dmx-next-" + Guid.NewGuid().ToString("N"));
			System.IO.Directory.CreateDirectory(dir);
			System.IO.File.WriteAllText(System.IO.Path.Combine(dir, "a.htm"), "<html><head><title>A</title></head></html>");
			System.IO.File.WriteAllText(System.IO.Path.Combine(dir, "b.htm"), "<html><head><title>B</title></head></html>");
			using (DMXStart dmx = new DMXStart())
			{
				TransPane toolbar = ((DMXView)dmx.App.View).TransPane;
				CommonUIManaged.UIObjects.BrowserPane pane = (CommonUIManaged.UIObjects.BrowserPane)dmx.App.View.SetActivePane("Browser.xml");
				pane.BrowseTo(System.IO.Path.Combine(dir, "a.htm"));
				pane.BrowseTo(System.IO.Path.Combine(dir, "b.htm"));
				// After the two navigations there is no page to go forward to.
				Assert.False(toolbar["toolbar.next"].Enabled);
				// The browser's Back key returns to a.htm, which gives Next a page to go to.
				pane.HandleChar((uint)ResourceManager.ButtonChar.DMX_BACK);
				Assert.True(toolbar["toolbar.next"].Enabled);	// a page to go forward to

				toolbar.RaiseClickEvent(toolbar["toolbar.next"], EventArgs.Empty);
				// LocationName is the current page's title, so B shows that Next went forward to
				// b.htm.
				Assert.Equal("B", ((AxSHDocVw.AxWebBrowser)pane.EmbeddedBrowser).LocationName);
				Assert.False(toolbar["toolbar.next"].Enabled);
			}
			System.IO.Directory.Delete(dir, true);
		}

		[Fact]
		public void MuteOnTheControlPaneMutesTheSoundAndShowsIt()
		{
			using (DMXStart dmx = new DMXStart())
			{
				// The app's volume control is the mixer whose Mute and Volume the test checks and
				// restores.
				AudioMixer mixer = (AudioMixer)dmx.App.Volume;
				ControlPane pane = ((DMXView)dmx.App.View).ControlPane;
				try
				{
					// The muteoff button, shown while sound is on, mutes; the two buttons then
					// swap visibility.
					dmx.App.View.FireControlPaneButtonEvents("transport.muteoff");
					Assert.True(mixer.Mute);
					Assert.True(pane["transport.muteon"].Visible);
					Assert.False(pane["transport.muteoff"].Visible);
				}
				finally
				{
					// Unmutes even when an assertion has failed, so later tests hear sound.
					mixer.Mute = false;
				}
			}
		}

		[Fact]
		public void ClickOnTheVolumeBarSetsTheLevel()
		{
			using (DMXStart dmx = new DMXStart())
			{
				AudioMixer mixer = (AudioMixer)dmx.App.Volume;
				int before = mixer.Volume;
				VolumeBar bar = (VolumeBar)((DMXView)dmx.App.View).ControlPane["transport.volumebar"];
				System.Drawing.Rectangle well = bar["volumebar.volumewell"].ItemRect;
				try
				{
					// A left press one pixel inside the right end of the well, at its vertical
					// middle, must set both the mixer and the bar to 100.
					bar.RaiseMouseDownEvent(bar, new MouseEventArgs(MouseButtons.Left, 1, well.Right - 1, well.Top + well.Height / 2, 0));
					Assert.Equal(100, mixer.Volume);
					Assert.Equal(100, bar.CurrentPos);
				}
				finally
				{
					// Puts the earlier level back even when an assertion has failed.
					mixer.Volume = before;
				}
			}
		}
	}
}
