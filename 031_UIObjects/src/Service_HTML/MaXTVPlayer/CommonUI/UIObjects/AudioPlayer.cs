using System;
using System.Drawing;
using AudioPlayerLib;
using AxAudioPlayerLib;
using CommonUIManaged.Engine;

namespace CommonUIManaged.UIObjects
{
	/// <summary>
	/// The program's audio player (D3DApp.AudioPlayer): music, the media library and its play lists, the audio CD and the
	/// visualization window, over the Sonic audio player control. Tells its listeners when the play state or the track changes.
	/// </summary>
	public class AudioPlayer
	{
		public enum AudioPlayerState
		{
			UnInit,
			Started,
			Play,
			Playing = Play,
			Pause,
			Paused = Pause,
			Stop,
			Stopped = Stop,
			Finished,
		}

		public delegate void AudioPlayerStateChanged(AudioPlayerState state);

		public event AudioPlayerStateChanged OnAudioPlayerStateChanged;
		public event AudioPlayerStateChanged OnTrackStateChanged;
		public event EventHandler OnClick;

		// the control's play states (those of Windows Media Player)
		private const int wmppsStopped = 1, wmppsPaused = 2, wmppsPlaying = 3, wmppsScanForward = 4, wmppsScanReverse = 5, wmppsMediaEnded = 8;

		private WelranoAudioPlayer m_player;
		private AudioPlayerState m_state = AudioPlayerState.UnInit;
		private bool m_ended;
		private bool m_hasTrackSelected;

		public AudioPlayer()
		{
			m_player = new WelranoAudioPlayer();
			m_player.Visible = false;
			if (D3DApp.theApp != null)
				D3DApp.theApp.Controls.Add(m_player);
			m_player.CreateImmediately();
			m_player.PlayStateChange += new AxAudioPlayerLib.ISonicAudioPlayerEvents_PlayStateChangeEventHandler(OnPlayStateChange);
			m_player.CurrentItemChange += new AxAudioPlayerLib.ISonicAudioPlayerEvents_CurrentItemChangeEventHandler(OnCurrentItemChange);
			m_player.ClickEvent += new AxAudioPlayerLib.ISonicAudioPlayerEvents_ClickEventHandler(OnPlayerClick);
			m_player.TimeEvent += new AxAudioPlayerLib.ISonicAudioPlayerEvents_TimeEventEventHandler(OnTimeEvent);
		}

		#region Events of the control
		private void OnPlayStateChange(object sender, ISonicAudioPlayerEvents_PlayStateChangeEvent e)
		{
			switch (e.newState)
			{
				case wmppsPlaying:
				case wmppsScanForward:
				case wmppsScanReverse:
					m_ended = false;
					SetState(AudioPlayerState.Play);
					break;
				case wmppsPaused:
					SetState(AudioPlayerState.Pause);
					break;
				case wmppsMediaEnded:
					// the next track follows (Playing) or the list is over (Stopped)
					m_ended = true;
					break;
				case wmppsStopped:
					SetState(m_ended ? AudioPlayerState.Finished : AudioPlayerState.Stop);
					m_ended = false;
					break;
			}
		}

		private void OnCurrentItemChange(object sender, ISonicAudioPlayerEvents_CurrentItemChangeEvent e)
		{
			if (OnTrackStateChanged != null)
				OnTrackStateChanged(m_state);
		}

		// the track's time (seconds) goes to the control pane's clock (milliseconds) and progress bar, as a video player's does
		private void OnTimeEvent(object sender, ISonicAudioPlayerEvents_TimeEventEvent e)
		{
			if (D3DApp.theApp == null || D3DApp.theApp.player != null || e.totalTime <= 0)
				return;
			D3DApp.theApp.CurrentState.DMXExperience.AudioProcess = (double)e.time / e.totalTime;
			D3DApp.PostMessage(D3DApp.theApp.Handle, 1047, (uint)e.time * 1000, (uint)e.totalTime * 1000);
		}

		private void OnPlayerClick(object sender, ISonicAudioPlayerEvents_ClickEvent e)
		{
			if (OnClick != null)
				OnClick(this, EventArgs.Empty);
		}

		private void SetState(AudioPlayerState state)
		{
			m_state = state;
			if (OnAudioPlayerStateChanged != null)
				OnAudioPlayerStateChanged(state);
		}
		#endregion

		#region Transport
		public void Play() { m_player.Play(); }
		public void Pause() { m_player.Pause(); }
		public void Stop() { m_player.Stop(); }
		public void FF() { m_player.FF(); }
		public void Rew() { m_player.Rew(); }
		public void NextTrack() { m_player.NextTrack(); }
		public void PrevTrack() { m_player.PrevTrack(); }

		/// <summary>Plays one file (or URL) on its own.</summary>
		public void PlayURL(string url)
		{
			SetState(AudioPlayerState.Started);
			m_player.PlayURL(url);
		}

		/// <summary>Plays the tracks given, from the first.</summary>
		public void PlayCDCollection(CDCollection tracks)
		{
			MediaListClass list = new MediaListClass();
			foreach (MediaTrack track in tracks)
				list.Add(track.Media);
			SetState(AudioPlayerState.Started);
			m_player.PlayCDCollection(list);
		}

		public bool IsPlaying() { return m_state == AudioPlayerState.Playing; }
		public bool IsPaused() { return m_state == AudioPlayerState.Paused; }

		public MediaTrack CurrentTrack
		{
			get
			{
				IWMPMedia media = m_player.CurrentTrack;
				return media == null ? null : new MediaTrack(media);
			}
			set { m_player.CurrentTrack = value.Media; }
		}

		/// <summary>Seconds into the current track.</summary>
		public int MediaPosition
		{
			get { return m_player.MediaPosition; }
			set { m_player.MediaPosition = value; }
		}

		public string CurrentPositionString { get { return m_player.CurrentTrack == null ? "" : m_player.CurrentPositionString; } }

		/// <summary>Moves to the given part (0 to 1) of the current track.</summary>
		public double SetProgress
		{
			set
			{
				IWMPMedia media = m_player.CurrentTrack;
				if (media != null)
					m_player.MediaPosition = (int)(value * media.duration);
			}
		}

		public bool Shuffle
		{
			get { return m_player.ShuffleMode != 0; }
			set { m_player.ShuffleMode = value ? 1 : 0; }
		}

		public bool Repeat
		{
			get { return m_player.RepeatMode != 0; }
			set { m_player.RepeatMode = value ? 1 : 0; }
		}

		/// <summary>Whether a pane has chosen music to go with the slide show and the like.</summary>
		public bool HasTrackSelected
		{
			get { return m_hasTrackSelected; }
			set { m_hasTrackSelected = value; }
		}
		#endregion

		#region Visualization
		public string Effect
		{
			get { return m_player.CurrentEffect; }
			set { m_player.CurrentEffect = value; }
		}

		public string EffectPreset
		{
			get { return m_player.CurrentEffectPreset; }
			set { m_player.CurrentEffectPreset = value; }
		}

		/// <summary>Places the visualization window on the program's window and shows or hides it.</summary>
		public void Position(Rectangle rect, bool visible)
		{
			if (visible)
				m_player.Bounds = rect;
			m_player.Visible = visible;
		}

		public Rectangle GetPosition()
		{
			return m_player.Bounds;
		}
		#endregion

		#region Media library, play lists and CD
		// the names callers ask by, as the control's media items carry them
		private static string AttributeName(string name)
		{
			switch (name)
			{
				case "Artist": return "Author";
				case "Album": return "WM/AlbumTitle";
				case "Genre": return "WM/Genre";
				default: return name;
			}
		}

		public Collection Album { get { return new Collection("Album", m_player.get_AudioCollection(AttributeName("Album"))); } }
		public Collection Artist { get { return new Collection("Artist", m_player.get_AudioCollection(AttributeName("Artist"))); } }
		public Collection Genre { get { return new Collection("Genre", m_player.get_AudioCollection(AttributeName("Genre"))); } }
		public Collection PlayList { get { return new Collection("Playlist", m_player.get_AudioCollection("Playlist")); } }

		/// <summary>
		/// The library's tracks whose attribute is the value given; with no value, the tracks of the play list the first name names.
		/// </summary>
		public CDCollection MediaList(string category, string value)
		{
			if (value == null || value.Length == 0)
				return new CDCollection(m_player.get_Media("Playlist", category));
			return new CDCollection(m_player.get_Media(AttributeName(category), value));
		}

		/// <summary>The audio CD's drive.</summary>
		public string Drive
		{
			get { return m_player.Drive; }
			set { m_player.Drive = value; }
		}

		/// <summary>The tracks of the audio CD in Drive.</summary>
		public CDCollection CD { get { return new CDCollection(m_player.get_CDCollection()); } }

		public MediaTrack NewMedia(string file)
		{
			return new MediaTrack(m_player.NewMedia(file));
		}

		public MediaTrack AddFileToMediaLibrary(string file)
		{
			IWMPMedia media = m_player.AddFileToMediaLibrary(file);
			return media == null ? null : new MediaTrack(media);
		}

		public void RemoveTrackFromMediaLibrary(MediaTrack track)
		{
			m_player.RemoveTrackFromMediaLibrary(track.Media);
		}

		public void AppendTrackToPlayList(string name, MediaTrack track)
		{
			m_player.AppendTrackToPlayList(name, track.Media);
		}

		public void RemoveTrackFromPlayList(string name, MediaTrack track)
		{
			if (track != null)
				m_player.RemoveTrackFromPlayList(name, track.Media);
		}
		#endregion
	}
}
