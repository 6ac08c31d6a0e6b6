/*
 * Hosts the music visualization that the play handler draws. It appears either over the video
 * playback area or, in follow-me mode, as a strip along the bottom of the view. ReceivePlayHandler
 * attaches the handler and shows it. Later resize, enlarge and shrink requests all go through
 * Show, which swaps in the strip rectangle while follow-me mode is on. Player state, media removal
 * and new-media events move the pane back, hide it or show it again. The IDMXFollowMe members
 * switch between the two modes, track the calling pane, and pause, resume or stop the audio
 * player.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using System.Drawing;
using CommonUIManaged;
using CommonUIManaged.Engine;
using CommonUIManaged.HTML_SDK;
using CommonUIManaged.UIObjects;
using MessageBox = CommonUIManaged.UIObjects.MessageBox;
using Rectangle = System.Drawing.Rectangle;
namespace MyMusic.Plugin
{
	public class VisualizationPane : Pane, IDMXFollowMe
	{
		MyMusic.Engine.PlayHandler	mPlayHandler = null;
		bool m_bOldEnabled;
		bool m_bIsCD;
		bool m_bFollowMeEnabled = true;
		bool m_bFollowMeMode;
		/// <summary>
		/// The strip runs from x 10 to the view width minus 10, is as tall as the default follow-me
		/// size and rests on the bottom of the view. With an 800 by 600 view and a height of 100,
		/// that is (10, 500) to (790, 600).
		/// </summary>
		Rectangle m_rectFollowMe = Rectangle.FromLTRB(10, VelmeNix.App.DMXView.VIEW_HIGHT - 
													  VelmeNix.FollowMe.FollowMe.DEFAULT_FOLLOW_ME_SIZE.Height, 
													  VelmeNix.App.DMXView.VIEW_WIDTH - 10, 
													  VelmeNix.App.DMXView.VIEW_HIGHT);
		Pane _caller = null;
		/// <summary>
		/// Records whether the player was playing when MakePause ran; MakePlay resumes only in that
		/// case.
		/// </summary>
		bool m_pre_playing_pause = false;
		public VisualizationPane(UIObject parent, System.Xml.XmlNode node, int iAssembly) : base(parent, node, iAssembly) {}

		protected override void Destroy() 
		{
			CommonUIManaged.Utility.SettingArgu.EnableAnimation = m_bOldEnabled;
			D3DApp.theApp.MediaRemoved -= new D3DApp.MediaRemovedHandler(OnMediaRemoved);
			D3DApp.theApp.NewMediaArrived -= new D3DApp.NewMeidaArrivedHandler(OnMediaArrived);
			D3DApp.theApp.OnSizeChangeEnd -= new EventHandler(OnAppSizeChangEnd);

			if(D3DApp.AudioPlayer != null)
			{
				D3DApp.AudioPlayer.OnAudioPlayerStateChanged -= new AudioPlayer.AudioPlayerStateChanged(OnStateChanged);
			}
			// The handler is detached and the visualization hidden before base.Destroy runs.
			mPlayHandler.DeattachClickEvent(new EventHandler(OnVisualizationClicked));
			HidePane();
			D3DApp.theApp.View.RefreshControlPaneState();

			base.Destroy();
		}

		public override void Loaded()
		{
			base.Loaded();
			D3DApp.theApp.MediaRemoved += new D3DApp.MediaRemovedHandler(OnMediaRemoved);
			D3DApp.theApp.NewMediaArrived += new D3DApp.NewMeidaArrivedHandler(OnMediaArrived);
			RegisterForRemoteButtons();
		}


		void OnMediaArrived(object sender, string driverLetter)
		{
			if (false == D3DApp.theApp.CurrentPane.Equals(this))
			{
				return;
			}

			if (CommonUIManaged.Utility.SettingArgu.DVDSetting_Option_AutoPlay == 1)
			{
				return;
			}

			DriverInfo info = new DriverInfo();
			
			if(true == info.HasVideoDisc(driverLetter))
			{
				D3DApp.theApp.DialogActived = true;
				string strText = ResourceManager.theResourceManager.GetString(Assembly, "new.meida.title");
				DialogResult result = MessageBox.Show(strText, null, MessageBox.DMXMessageBoxButtons.RememberCheck | MessageBox.DMXMessageBoxButtons.YesNo, 10);
				D3DApp.theApp.DialogActived = false;

				if(result == DialogResult.Yes)
				{
					// Stops the audio before handing the drive to DVD autoplay; the album art pane
					// goes back instead.
					D3DApp.AudioPlayer.Stop();
					
					((IAutoPlaybackDVD)this).AutoPlaybackDVD(driverLetter);
				}
			}
		}

		
		[DllImport("User32", EntryPoint="SetFocus")]
		protected static extern IntPtr SetFocus (IntPtr hWnd);

		public void ReceivePlayHandler(MyMusic.Engine.PlayHandler handler, bool isCD)
		{
			mPlayHandler = handler;
			mPlayHandler.AttachClickEvent(new EventHandler(OnVisualizationClicked));
			m_bIsCD = isCD;
			if (D3DApp.AudioPlayer != null)
			{
				// Removing before adding keeps a single subscription when a handler is received
				// more than once.
				D3DApp.AudioPlayer.OnAudioPlayerStateChanged -= new AudioPlayer.AudioPlayerStateChanged(OnStateChanged);
				D3DApp.AudioPlayer.OnAudioPlayerStateChanged += new AudioPlayer.AudioPlayerStateChanged(OnStateChanged);
			}

			((VelmeNix.App.DMXView)D3DApp.theApp.View).SetTransPanVisible(true);
			
			Show(D3DApp.theApp.View.GetVideoPlaybackRect());
		}

		public override void ShowPane()
		{
			base.ShowPane();
			if (mPlayHandler != null)
			{
				((VelmeNix.App.DMXView)D3DApp.theApp.View).SetTransPanVisible(true);
				Show(D3DApp.theApp.View.GetVideoPlaybackRect());
			}
		}

		public override void HidePane()
		{
			base.HidePane();
			mPlayHandler.HideVisualization();
		}

		public override bool Previous()
		{
			mPlayHandler.HideVisualization();

			return true;
		}

		private void OnAppSizeChangEnd(object sender, EventArgs e)
		{
			CommonUIManaged.Utility.ResizeEngine scaler = sender as CommonUIManaged.Utility.ResizeEngine;
			ResizeRelative(scaler);
		}

		private void Show(Rectangle rect)
		{
			// The rectangle is first scaled to the window. In follow-me mode the requested
			// rectangle is then dropped and the scaled strip is used.
			rect = ResourceManager.theResourceManager.ResizeEngine.WindowScaleRect(rect);
			if (IsFollowMeMode())
			{
				rect = ResourceManager.theResourceManager.ResizeEngine.WindowScaleRect(m_rectFollowMe);
			}

			mPlayHandler.ShowVisualization(rect);
		}
		/// <summary>
		/// Enlarge and Shrink both show again at the given rectangle, which follow-me mode
		/// overrides.
		/// </summary>
		public override void Enlarge(Rectangle rect)
		{
			Show(rect);
		}

		public override void Shrink(Rectangle rect)
		{
			Show(rect);
		}

		public override void ResizeRelative(CommonUIManaged.Utility.ResizeEngine scaler)
		{
			base.ResizeRelative(scaler);
			// Shows again only when the pane is visible and a handler exists, since Show calls
			// into the handler.
			if (this.Visible && mPlayHandler != null)
			{
				Show(D3DApp.theApp.View.GetVideoPlaybackRect());
			}
		}

		public override void OnKeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.Handled)
				return;

			// Key codes cast to char are compared with the typed character; Keys.Back is
			// backspace.
			if (e.KeyChar == (char)Keys.Back || e.KeyChar == (char)Keys.BrowserBack)
			{	
				e.Handled = true;
				D3DApp.theApp.View.FireTransPaneButtonEvents("toolbar.back");				
			}
		}

		public override void OnKeyUp(object sender, KeyEventArgs e)
		{
			if (e.Handled)
				return;

			// Only BrowserBack is handled on key up; backspace arrives through OnKeyPress.
			if (e.KeyCode == Keys.BrowserBack)
			{	
				e.Handled = true;
				D3DApp.theApp.View.FireTransPaneButtonEvents("toolbar.back");
				
			}
		}

		private void OnMediaRemoved(object sender, string driveLetter)
		{
			// Any removal stops CD playback, whichever drive the letter names.
			if (m_bIsCD)
			{
				mPlayHandler.Stop();
				if (this.Equals(D3DApp.theApp.CurrentPane))
				{
					BackManager.theBackManager.Back();
				}
			}
		}

		
		private void OnStateChanged(AudioPlayer.AudioPlayerState state)
		{
			// As the current pane, Finished or UnInit returns to the previous pane, and Started
			// puts Win32 focus back on the main window.
			if (this.Equals(D3DApp.theApp.CurrentPane))
			{
				if (state == AudioPlayer.AudioPlayerState.Finished ||
					state == AudioPlayer.AudioPlayerState.UnInit)
				{
					D3DApp.theApp.ShowPreviousPane(this);
				}
				else if (state == AudioPlayer.AudioPlayerState.Started)
				{
					SetFocus(D3DApp.theApp.Handle);
				}
			}
			else if (this.Equals(((VelmeNix.App.DMXView)D3DApp.theApp.View).DMXFollowMePane))
			{
				// As the follow-me pane with no other player, the strip is shown only while
				// playing or paused and hidden in every other state.
				if (D3DApp.theApp.player == null)
				{
					if (state == AudioPlayer.AudioPlayerState.Playing || state == AudioPlayer.AudioPlayerState.Pause)
					{
						ShowPane();
					}
					else
					{
						HidePane();
						if (state == AudioPlayer.AudioPlayerState.Started)
						{
							SetFocus(D3DApp.theApp.Handle);
						}
					}

					// The browser pane's window region is reset after the strip is shown or
					// hidden.
					if (D3DApp.theApp.CurrentState.CurrentBrowserPane != null)
					{
						D3DApp.theApp.CurrentState.CurrentBrowserPane.SetWindowRegion();
					}
				}
			}
		}

		private void OnVisualizationClicked(object sender, EventArgs e)
		{
			// Clicks act only in follow-me mode. They are ignored when the calling pane is current
			// or a modal dialog is open.
			IDMXFollowMe followme = this;
			if (followme != null && followme.IsFollowMeEnabled() && followme.IsFollowMeMode())
			{
				if (D3DApp.theApp.View.CurrentPane == followme.GetCallerPane())
				{
					return;
				}

				VelmeNix.App.DMXView view = D3DApp.theApp.View as VelmeNix.App.DMXView;
				if (view != null)
				{
					if (view.IsShowModelDialog)
					{
						return;
					}
				}

				if (view != null && D3DApp.theApp.player == null && this.Enabled)
				{
					// Opens the music view only when no other player is active and the pane is
					// enabled.
					view.LaunchMusic("View");
				}
			}
		}

		#region Implementation of IDMXFollowMe
		public void DisableFollow() { m_bFollowMeEnabled = false; }
		public Pane GetAttachedPane() { return this; }
		/// <summary>
		/// Does nothing after DisableFollow. Otherwise it stops filling the view, re-enables
		/// autorun, places the strip and raises FollowMeMode.
		/// </summary>
		public void SetToFollowMe() 
		{
			if (!m_bFollowMeEnabled)
			{
				return;
			}
			m_bFollowMeMode = true;
			D3DApp.theApp.IgnoreAutorun = false;
			m_bFillHeight = false;
			m_bFillWidth = false;
			AdjustPosition(D3DApp.theApp.View.GetVideoPlaybackRect());
			if (FollowMeMode != null)
			{
				FollowMeMode(this, new EventArgs());
			}
		}
		/// <summary>
		/// Reverse of SetToFollowMe: fills the view, suppresses autorun, shows the pane, makes it
		/// current and raises NormalMode.
		/// </summary>
		public void SetToNormal()
		{
			if (!m_bFollowMeEnabled)
			{
				return;
			}
			m_bFollowMeMode = false;
			D3DApp.theApp.IgnoreAutorun = true;
			m_bFillHeight = true;
			m_bFillWidth = true;
			ShowPane();

			D3DApp.theApp.View.CurrentPane = this;
			if (NormalMode != null)
			{
				NormalMode(this, new EventArgs());
			}
		}

		public bool IsFollowMeMode()
		{
			return m_bFollowMeMode;
		}

		public bool IsFollowMeEnabled()
		{
			return m_bFollowMeEnabled;
		}

		public void SetCallerPane(Pane pane)
		{
			_caller = pane;
		}

		public Pane GetCallerPane()
		{
			return _caller;
		}

		public string GetID()
		{
			return DMXFollowMeManager.theManager.GetPaneIDFromType(DMXFollowMeManager.FollowMeType.MUSIC_ANIMATION);
		}

		/// <summary>
		/// Only when a player exists, stops it and clears the view's follow-me pane.
		/// </summary>
		public void StopPlaying()
		{
			if (D3DApp.AudioPlayer != null)
			{
				D3DApp.AudioPlayer.Stop();
				D3DApp.theApp.View.DMXFollowMePane = null;
			}
		}

		/// <summary>
		/// Moves the strip vertically so its bottom meets rect's bottom, keeping x, width and
		/// height. A rect ending at 540 with a strip height of 100 gives Y = 440. An empty rect, or
		/// one equal to the strip, leaves it in place; OriginalRect is set in every case.
		/// </summary>
		public void AdjustPosition(Rectangle rect)
		{
			if (!rect.IsEmpty && !rect.Equals(m_rectFollowMe))
			{
				m_rectFollowMe.Y = rect.Bottom - m_rectFollowMe.Height;
			}
			this.OriginalRect = m_rectFollowMe;
		}

		/// <summary>
		/// Remembers whether audio was playing, then pauses it.
		/// </summary>
		public void MakePause()
		{
			if (D3DApp.AudioPlayer != null)
			{
				m_pre_playing_pause = D3DApp.AudioPlayer.IsPlaying();
				D3DApp.AudioPlayer.Pause();
			}
		}

		public void MakePlay()
		{
			if (D3DApp.AudioPlayer != null && m_pre_playing_pause)
			{
				D3DApp.AudioPlayer.Play();
			}
		}

		public event EventHandler FollowMeMode;
		public event EventHandler NormalMode;

		#endregion
	}
}
