/*
 * The screen binds to its "slide.player" child when loaded, listens to the program's
 * blocked-action event and the experience's state changes, and unhooks both in Destroy. The slide
 * player's Playing/Paused changes set the control pane's transport through UpdateTransport. The
 * end of the slides, Escape and Previous stop the screen. The IDMXFollowMe members move the screen
 * between the full playback rectangle and the follow-me strip. The background track runs on the
 * shared audio player, and m_bBackgroundTrack records it so that stopping and Destroy end only a
 * track this screen started.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using CommonUIManaged.Engine;

namespace CommonUIManaged.UIObjects
{
	/// <summary>
	/// The slideshow screen: its "slide.player" (SlidePlayer) shows the slides the caller adds, with the caller's
	/// background track if any; it can follow the user as the Slide follow-me pane once enabled. Like the video
	/// playback screen (VideoPlaybackPane answers no follow-me) it is a screen of the Back history: Back, Escape and
	/// Stop leave it, and so does the end of the slides. The transport and the arrows answer the slides.
	/// </summary>
	public class SlideShowPane : PlaybackPane, IDMXFollowMe
	{
		protected SlidePlayer m_player;
		private bool m_bFollowMeEnabled = false;
		private bool m_bFollowMeMode = false;
		private Rectangle m_rectFollowMe;
		private Pane _caller;
		private bool m_bAudioPlaying = false;
		private bool m_bBackgroundTrack = false;
		private bool m_bPlayingBeforePaused = false;

		public SlideShowPane(UIObject parent, XmlNode node, int iAssembly) : base(parent, node, iAssembly)
		{
		}

		public override void Loaded()
		{
			base.Loaded();
			// Null when the screen has no SlidePlayer child; every later use of m_player checks
			// for that first.
			m_player = this["slide.player"] as SlidePlayer;
			D3DApp.theApp.EventBlockPaneAction += new EventHandler(OnEventBlockPaneAction);
			// Destroy removes these handlers with new delegates; that works because delegates of
			// the same target and method are equal.
			D3DApp.theApp.CurrentState.DMXExperience.StateChanged += new HTML_SDK.Experience.StateChangedHandler(OnSlideStateChanged);
		}

		// the player tells of the end of the slides (PlayerBase.Notify): the screen goes
		private void OnEventBlockPaneAction(object sender, EventArgs e)
		{
			// Acts only while this screen is shown, so a player ending under another pane does not
			// stop it.
			if (m_player != null && m_player.SlideShowEnd && D3DApp.theApp.View.CurrentPane == this)
				OnStop(this, EventArgs.Empty);
		}

		// the control pane's transport follows the slides, as a video player's user operations set it (BasicPlayer.OnUOPS)
		private void OnSlideStateChanged(object sender, HTML_SDK.StateChangedEventArgs e)
		{
			// Ignores state changes of any other player and any state other than Playing or
			// Paused.
			if (m_player != null && D3DApp.theApp.player == m_player && (e.State == HTML_SDK.Experience.State.Playing || e.State == HTML_SDK.Experience.State.Paused))
				UpdateTransport(true, e.State == HTML_SDK.Experience.State.Playing);
		}

		private void UpdateTransport(bool bShowing, bool bPlaying)
		{
			uops_parser parser = new uops_parser();
			// Traced: (true, true) passes false to play, pause, stop, next and prev. Destroy's
			// (false, false) passes true to pause, stop, next and prev, and to play only when the
			// current pane's play button is disabled.
			parser.play(!bShowing && D3DApp.theApp.View.CurrentPane.GetControlPanePlayButtonState() == ButtonState.Disabled);
			parser.pause(!bPlaying);
			parser.stop(!bShowing);
			parser.next(!bShowing);
			parser.prev(!bShowing);
			ToolbarButtonState.theToolbarButtonState.UpdateParser(parser);
			// 1046 makes the control pane take the state just stored in ToolbarButtonState.
			D3DApp.PostMessage(D3DApp.theApp.Handle, 1046, 0, 0);
		}

		public override void OnLeftArrow(object sender, KeyEventArgs e)
		{
			if (m_player != null) m_player.Left();
			e.Handled = true;
		}

		public override void OnRightArrow(object sender, KeyEventArgs e)
		{
			if (m_player != null) m_player.Right();
			e.Handled = true;
		}

		public override void OnUpArrow(object sender, KeyEventArgs e)
		{
			if (m_player != null) m_player.Up();
			e.Handled = true;
		}

		public override void OnDownArrow(object sender, KeyEventArgs e)
		{
			if (m_player != null) m_player.Down();
			e.Handled = true;
		}

		public override void OnKeyDown(object sender, KeyEventArgs e)
		{
			// Without a player, Escape falls through to the base handling.
			if (e.KeyCode == Keys.Escape && m_player != null)
			{
				OnStop(sender, EventArgs.Empty);
				return;
			}
			base.OnKeyDown(sender, e);
		}

		public override void OnNextTrack(object sender, EventArgs e)
		{
			if (m_player != null) m_player.NextSlide();
		}

		public override void OnPrevTrack(object sender, EventArgs e)
		{
			if (m_player != null) m_player.PreviousSlide();
		}

		/// <summary>The user's own music goes on under the slides.</summary>
		public bool IsAudioPlaying
		{
			get { return m_bAudioPlaying; }
			set { m_bAudioPlaying = value; }
		}

		/// <summary>The slideshow's sound track is playing on the audio player.</summary>
		public bool PlayBackgroundTrackWithAudio
		{
			get { return m_bBackgroundTrack; }
		}

		public bool FitSlidesToAudio
		{
			set { if (m_player != null) m_player.FitSlidesToAudio = value; }
		}

		public string BackgroundAudio
		{
			set { if (m_player != null) m_player.BackgroundAudio = value; }
		}

		public bool CanSlidesToAudio
		{
			get { return m_player != null && m_player.CanFitSlidesToAudio; }
		}

		public void AddSlides(SlideElement slide)
		{
			if (m_player != null)
				m_player.AddSlide(slide);
		}

		public void PlayBackGroundTrack(string path)
		{
			if (D3DApp.AudioPlayer == null)
				return;
			D3DApp.AudioPlayer.PlayURL(path);
			m_bBackgroundTrack = true;
		}

		public override void Play()
		{
			if (m_player == null)
				return;
			// The rectangle is set before base.Play: the follow-me strip in follow-me mode,
			// otherwise the full video playback area.
			OriginalRect = m_bFollowMeMode ? m_rectFollowMe : D3DApp.theApp.View.GetVideoPlaybackRect();
			base.Play();
			m_player.Play();
		}

		public override void Pause()
		{
			if (m_player != null)
				m_player.Pause();
		}

		public override void OnPause(object sender, EventArgs e)
		{
			Pause();
		}

		public override bool Previous()
		{
			// The slides and any background track stop before base.Previous steps back.
			StopSlides();
			return base.Previous();
		}

		private void StopSlides()
		{
			if (m_player != null)
				m_player.Stop();
			if (m_bBackgroundTrack && D3DApp.AudioPlayer != null)
				D3DApp.AudioPlayer.Stop();
			m_bBackgroundTrack = false;
			// Audio is allowed again even when no background track was playing.
			D3DApp.theApp.CanPlayAudio = true;
		}

		protected override void Destroy()
		{
			D3DApp.theApp.EventBlockPaneAction -= new EventHandler(OnEventBlockPaneAction);
			D3DApp.theApp.CurrentState.DMXExperience.StateChanged -= new HTML_SDK.Experience.StateChangedHandler(OnSlideStateChanged);
			// Runs before the pane goes, so the transport no longer shows this screen's slides.
			UpdateTransport(false, false);	// the screen shown again answers Play
			DMXFollowMeManager.theManager.Remove(this);
			if (m_bBackgroundTrack && D3DApp.AudioPlayer != null)
				D3DApp.AudioPlayer.Stop();
			m_bBackgroundTrack = false;
			D3DApp.theApp.CanPlayAudio = true;
			base.Destroy();
		}

		public override Rectangle GetFollowRectangle()
		{
			return m_rectFollowMe;
		}

		#region IDMXFollowMe
		public void DisableFollow()
		{
			m_bFollowMeEnabled = false;
			DMXFollowMeManager.theManager.Remove(this);
		}

		public Pane GetAttachedPane() { return this; }
		public bool IsFollowMeEnabled() { return m_bFollowMeEnabled; }
		public bool IsFollowMeMode() { return m_bFollowMeMode; }

		public void SetToFollowMe()
		{
			// Does nothing while follow is disabled; DisableFollow clears the flag.
			if (!IsFollowMeEnabled())
				return;
			m_bFollowMeMode = true;
			AdjustPosition(D3DApp.theApp.View.GetVideoPlaybackRect());
			ShowPane();
		}

		public void SetToNormal()
		{
			if (!IsFollowMeEnabled())
				return;
			m_bFollowMeMode = false;
			// Makes this the current pane again, at the full playback rectangle.
			D3DApp.theApp.View.CurrentPane = this;
			OriginalRect = D3DApp.theApp.View.GetVideoPlaybackRect();
			ShowPane();
		}

		public virtual string GetID()
		{
			return DMXFollowMeManager.theManager.GetPaneIDFromType(DMXFollowMeManager.FollowMeType.Slide);
		}

		public void SetCallerPane(Pane pane) { _caller = pane; }
		public Pane GetCallerPane() { return _caller; }

		public void AdjustPosition(Rectangle rect)
		{
			// Only Y moves, so the strip's bottom meets the given rectangle's bottom: bottom 600
			// and height 90 give Y 510. An empty rectangle, or one equal to the strip, leaves it
			// as it is.
			if (!rect.IsEmpty && !rect.Equals(m_rectFollowMe))
				m_rectFollowMe.Y = rect.Bottom - m_rectFollowMe.Height;
			OriginalRect = m_rectFollowMe;
		}

		public void MakePause()
		{
			// Records whether the slides were still running, so MakePlay resumes only a show that
			// had not ended.
			m_bPlayingBeforePaused = m_player != null && !m_player.SlideShowEnd;
			Pause();
		}

		public void MakePlay()
		{
			if (m_bPlayingBeforePaused && m_player != null)
				m_player.Play();
		}
		#endregion
	}
}
