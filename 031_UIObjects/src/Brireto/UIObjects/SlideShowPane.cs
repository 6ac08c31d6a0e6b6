using System;
using System.Drawing;
using System.Xml;
using CommonUIManaged.Engine;

namespace CommonUIManaged.UIObjects
{
	/// <summary>
	/// The slideshow screen: its "slide.player" (SlidePlayer) shows the slides the caller adds, with the caller's
	/// background track if any; it can follow the user as the Slide follow-me pane.
	/// </summary>
	public class SlideShowPane : PlaybackPane, IDMXFollowMe
	{
		protected SlidePlayer m_player;
		private bool m_bFollowMeEnabled = true;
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
			m_player = this["slide.player"] as SlidePlayer;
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
			D3DApp.theApp.CanPlayAudio = true;
		}

		protected override void Destroy()
		{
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
			if (!rect.IsEmpty && !rect.Equals(m_rectFollowMe))
				m_rectFollowMe.Y = rect.Bottom - m_rectFollowMe.Height;
			OriginalRect = m_rectFollowMe;
		}

		public void MakePause()
		{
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
