using System;
using System.Reflection;
using System.Windows.Forms;
using CommonUIManaged;
using CommonUIManaged.HTML_SDK;
using CommonUIManaged.Utility;
using VelmeNix.App;
using VelmeNix.Controls;
using VelmeNix.Panes;
using Xunit;

namespace Program.Tests.Shell
{
	[Collection("DMX engine")]
	public class ToolbarTests
	{
		[Fact]
		public void SettingsDialogFromTheToolbarSavesTheStartUpWindow()
		{
			using (DMXStart dmx = new DMXStart())
			{
				int before = SettingArgu.GeneralSetting_WinState;
				try
				{
					DMXStart.AnswerDialog<VelmeNix.SettingDialog>(d =>
					{
						((RadioButton)d.Controls.Find(before == 0 ? "radioButton2" : "radioButton1", true)[0]).Checked = true;
						((System.Windows.Forms.Button)d.Controls.Find("button1", true)[0]).PerformClick();	// OK
					});
					dmx.App.View.FireTransPaneButtonEvents("toolbar.setting");
					Assert.Equal(1 - before, SettingArgu.GeneralSetting_WinState);
				}
				finally
				{
					SettingArgu.GeneralSetting_WinState = before;
				}
			}
		}

		[Fact]
		public void AboutFromTheHelpMenuShowsTheAboutBoxUntilClicked()
		{
			using (DMXStart dmx = new DMXStart())
			{
				bool shown = false;
				DMXStart.AnswerDialog<AboutDialog>(d =>
				{
					shown = d.BackgroundImage != null;
					typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(d, new object[] { EventArgs.Empty });
				});
				dmx.App.View.FireTransPaneButtonEvents("toolbar.help");
				MenuControls.FlatPopupMenu menu = MenuControls.FlatPopupMenu.thePopMenu;
				Assert.Equal(3, menu.MenuItems.Count);	// help, help center, about
				menu.HideTheMenu();
				menu.MenuItems.GetAt(2).NotifyClickEvent();
				Assert.True(shown);
				Assert.False(dmx.App.View.ShowMessageBoxFrm);
			}
		}

		[Fact]
		public void MuteOnTheControlPaneMutesTheSoundAndShowsIt()
		{
			using (DMXStart dmx = new DMXStart())
			{
				AudioMixer mixer = (AudioMixer)dmx.App.Volume;
				ControlPane pane = ((DMXView)dmx.App.View).ControlPane;
				try
				{
					dmx.App.View.FireControlPaneButtonEvents("transport.muteoff");
					Assert.True(mixer.Mute);
					Assert.True(pane["transport.muteon"].Visible);
					Assert.False(pane["transport.muteoff"].Visible);
				}
				finally
				{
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
					bar.RaiseMouseDownEvent(bar, new MouseEventArgs(MouseButtons.Left, 1, well.Right - 1, well.Top + well.Height / 2, 0));
					Assert.Equal(100, mixer.Volume);
					Assert.Equal(100, bar.CurrentPos);
				}
				finally
				{
					mixer.Volume = before;
				}
			}
		}
	}
}
