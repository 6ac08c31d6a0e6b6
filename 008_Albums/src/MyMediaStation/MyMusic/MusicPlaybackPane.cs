/*
 * Plays a track collection and shows it as a now-playing list with repeat, shuffle, visualization
 * and album-art controls. The track collection and the play handler are static, so every instance
 * shares them, and ReceiveHandler replaces the handler for all of them. Loaded wires up the
 * controls and may run a pending plugin command: "Play <drive>" plays a CD and "View" redisplays
 * the stored tracks. Play decides whether the follow-me pane keeps running, rebuilds the list,
 * subscribes to the audio player's events and starts the handler. Those events then drive button
 * enabling and the highlighted row, and removing a disc stops CD playback and leaves the pane.
 */
using System;
using System.IO;
using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;
using MyMusic.Controls;
using System.Xml;
using MyMusic.Engine;
using VelmeNix.Panes;

namespace MyMusic.Plugin
{
	public class MusicPlaybackPane : MusicPane 
	{
		/// <summary>
		/// Static, so ViewTracks and OnPlay can redisplay or replay whatever the last Play call
		/// stored, even in a newly created pane.
		/// </summary>
		private static CDCollection mTracks;
		private TrackList mTrackList;
		/// <summary>
		/// Starts as a PlayHandlerImpl; ReceiveHandler swaps it for every instance at once, because
		/// the field is static.
		/// </summary>
		private static MyMusic.Engine.PlayHandler mPlayHandler = new MyMusic.Engine.PlayHandlerImpl();
		public static bool IsAudioCD = false;
		private CheckButton mRepeat, mShuffle;
		private bool bAfterPlay = false;
		public static void ReceiveHandler(PlayHandler handler)
		{
			mPlayHandler = handler;
		}
		public MusicPlaybackPane(UIObject parent, XmlNode node, int iAssembly) : base(parent, node, iAssembly)
		{
		}

		public override void Loaded()
		{
			base.Loaded();
			mTrackList = this["track.list"] as TrackList;
			mTrackList.NeedSort = false;
			mTrackList.EnableMultiSel(false);

			mRepeat = this["repeat"] as CheckButton;
			// The check buttons are initialised from the handler, so repeat and shuffle settings
			// made in an earlier pane instance show correctly.
			mRepeat.SetSelectionState(mPlayHandler.GetRepeat());
			mRepeat.SelectionChanged += new EventHandler(OnRepeat);
			mShuffle = this["shuffle"] as CheckButton;
			mShuffle.SetSelectionState(mPlayHandler.GetShuffle());
			mShuffle.SelectionChanged += new EventHandler(OnShuffle);
			this["visualization"].Click += new EventHandler(OnShowVisualization);
			this["album"].Click += new EventHandler(OnShowAlbum);
			// Both buttons stay disabled until OnStateChanged sees the Play state with a current
			// track.
			this["visualization"].Enabled = false;
			this["album"].Enabled = false;
			CommonUIManaged.D3DApp.theApp.MediaRemoved += new CommonUIManaged.D3DApp.MediaRemovedHandler(OnMediaRemoved);
			//Process for external command from Music Playlist
			if ((MyMusicPlugin.theClass.Command != null))
			{
				string cmdstr = MyMusicPlugin.theClass.Command;
				// Any command containing "Play" is handled here. The text after the first space is
				// the drive, so "Play E:" gives IndexOf = 4 and Substring(5) = "E:". With no
				// space, IndexOf returns -1 and the whole string is used.
				if (cmdstr.IndexOf("Play") > -1)
				{
					int i = cmdstr.IndexOf(" ");
					string drive = cmdstr.Substring(i + 1);
					mMediaHandler = new MediaHandlerImpl();
					PlayCD(drive);
				}
				else if (cmdstr.IndexOf("View") > -1)
				{
					ViewTracks();
				}
				// The command is cleared so that a later Loaded does not run it again.
				MyMusicPlugin.theClass.Command = null;
			}
		}
		protected override void Destroy()
		{
			CommonUIManaged.D3DApp.theApp.MediaRemoved -= new CommonUIManaged.D3DApp.MediaRemovedHandler(OnMediaRemoved);
			base.Destroy();
		}
		public void PlayCD(string drive)
		{
			// Marks the pane as disc-backed, which makes OnMediaRemoved and ShowPane react when
			// the disc is ejected.
			IsFromCDDisc = true;
			CommonUIManaged.D3DApp.AudioPlayer.Drive = drive;

			// For an empty disc, Destroy unhooks MediaRemoved before the exception leaves, so no
			// handler stays attached.
			if (CommonUIManaged.D3DApp.AudioPlayer.CD.Count == 0)
			{
				Destroy();
				throw new CDCollectionIsNullException();
			}
			Play(CommonUIManaged.D3DApp.AudioPlayer.CD, null, true);
			CommonUIManaged.D3DApp.AudioPlayer.HasTrackSelected = true;
		}
		public void Play(CDCollection tracks, MediaTrack track, bool isAudioCD)
		{
			// isType1 means the current follow-me pane is a VisualizationPane. isType2 means its
			// ID matches the Type3 pane ID. boolValue means that Type3 pane's slide show already
			// plays audio or plays a background track with audio.
			bool isType1 = false, isType2 = false;
			bool boolValue = false;
			IDMXFollowMe followMePane = CommonUIManaged.D3DApp.theApp.View.DMXFollowMePane as IDMXFollowMe;
			if (followMePane != null)
			{
				isType1 = (null != followMePane as VisualizationPane);
				string followmetype = followMePane.GetID();
				if (followmetype == CommonUIManaged.Engine.DMXFollowMeManager.theManager.GetPaneIDFromType(CommonUIManaged.Engine.DMXFollowMeManager.FollowMeType.Type3)) 
				{
					isType2 = true;
				}
				if (isType2)
				{
					if (followMePane.GetAttachedPane() is SlideShowPane)
					{
						SlideShowPane slideShowPane = followMePane.GetAttachedPane() as SlideShowPane;
						if (slideShowPane != null)
						{
							boolValue |= slideShowPane.IsAudioPlaying | slideShowPane.PlayBackgroundTrackWithAudio;
						}
					}
				}
				// The follow-me pane is stopped unless it is a Type3 slide show that is not yet
				// playing audio; that case keeps running and only gets IsAudioPlaying set further
				// down.
				if (!isType2 || boolValue)
				{
					followMePane.StopPlaying();
				}
			}
			
			mTracks = tracks;
			// The list is rebuilt, so the old highlighted index could point past the end of the
			// new list.
			mLastIndex = 0;
			IsAudioCD = isAudioCD;
			mTrackList.Receive(mTracks, new NullTrackSelectionManager());
			mTrackList.Create();
			// Removing before adding keeps one subscription, so repeated Play or ViewTracks calls
			// do not fire OnPlayTrack more than once.
			mTrackList.PlayTrack -= new TrackList.PlayTrackHandler(OnPlayTrack);
			mTrackList.PlayTrack += new TrackList.PlayTrackHandler(OnPlayTrack);

			
			if (CommonUIManaged.D3DApp.AudioPlayer != null)
			{
				CommonUIManaged.D3DApp.AudioPlayer.OnAudioPlayerStateChanged -=new AudioPlayer.AudioPlayerStateChanged(OnStateChanged);
				CommonUIManaged.D3DApp.AudioPlayer.OnAudioPlayerStateChanged +=new AudioPlayer.AudioPlayerStateChanged(OnStateChanged);
				CommonUIManaged.D3DApp.AudioPlayer.OnTrackStateChanged -= new AudioPlayer.AudioPlayerStateChanged(OnTrackChanged);
				CommonUIManaged.D3DApp.AudioPlayer.OnTrackStateChanged += new AudioPlayer.AudioPlayerStateChanged(OnTrackChanged);
			}
			// The handler gets the whole collection first; a given track then becomes the start
			// track, but playlist or m3u entries never do.
			mPlayHandler.PlayTracks(mTracks);
			
			if (track != null && track.MediaType != "playlist" && track.FileType != "m3u")
			{
				mPlayHandler.SetCurrentTrack(track);
			}
			if (isType2 && !boolValue)
			{
				if (followMePane != null && followMePane.GetAttachedPane() is SlideShowPane)
				{
					((followMePane.GetAttachedPane() as SlideShowPane)).IsAudioPlaying = true;
				}
			}
			else
			{
				// When a visualization was current, the registered Type2 pane, if there is one,
				// takes over as follow-me pane; otherwise the Type1 attached pane does. The audio
				// player is then registered with the view.
				if (!isType1)
					CommonUIManaged.D3DApp.theApp.View.DMXFollowMePane =
						CommonUIManaged.Engine.DMXFollowMeManager.theManager[CommonUIManaged.Engine.DMXFollowMeManager.FollowMeType.Type1].GetAttachedPane();
				else
				{
					if (CommonUIManaged.Engine.DMXFollowMeManager.theManager.Contains(CommonUIManaged.Engine.DMXFollowMeManager.FollowMeType.Type2))
						CommonUIManaged.D3DApp.theApp.View.DMXFollowMePane =
							CommonUIManaged.Engine.DMXFollowMeManager.theManager[CommonUIManaged.Engine.DMXFollowMeManager.FollowMeType.Type2].GetAttachedPane();
				}
				CommonUIManaged.D3DApp.theApp.View.RegisterAudioPlayer();
			}
		}

		private void ViewTracks()
		{
			mTrackList.Receive(mTracks, new NullTrackSelectionManager());
			mTrackList.Create();
			mTrackList.PlayTrack -= new TrackList.PlayTrackHandler(OnPlayTrack);
			mTrackList.PlayTrack += new TrackList.PlayTrackHandler(OnPlayTrack);

			if (CommonUIManaged.D3DApp.AudioPlayer != null)
			{
				CommonUIManaged.D3DApp.AudioPlayer.OnAudioPlayerStateChanged -=new AudioPlayer.AudioPlayerStateChanged(OnStateChanged);
				CommonUIManaged.D3DApp.AudioPlayer.OnAudioPlayerStateChanged +=new AudioPlayer.AudioPlayerStateChanged(OnStateChanged);
				CommonUIManaged.D3DApp.AudioPlayer.OnTrackStateChanged -= new AudioPlayer.AudioPlayerStateChanged(OnTrackChanged);
				CommonUIManaged.D3DApp.AudioPlayer.OnTrackStateChanged += new AudioPlayer.AudioPlayerStateChanged(OnTrackChanged);
			}
			// Shows the stored collection without restarting playback and forces the Play-state
			// UI, which enables the buttons only if the handler has a current track.
			OnStateChanged(AudioPlayer.AudioPlayerState.Play);
			UpdateTrackButtonState(AudioPlayer.AudioPlayerState.Play);
		}
		public override void OnPlay(object sender, EventArgs e)
		{
			Play(mTracks, null, IsAudioCD);	// stopped or ended: the pane's tracks again
		}
		public override void OnStop(object sender, EventArgs e)
		{
			this["visualization"].Enabled = false;
			this["album"].Enabled = false;
		}
		/// <summary>
		/// Index of the highlighted row; UpdateTrackButtonState moves it, and the Stop state only
		/// deselects it.
		/// </summary>
		private int mLastIndex = 0;
		/// <summary>
		/// Finds the handler's current track in mTracks by FileName; the first match wins. For
		/// example, with mLastIndex 2 and a match at 5, row 2 is deselected, row 5 is selected,
		/// mLastIndex becomes 5 and the list scrolls to row 5. If there is no current track or no
		/// match, the selection stays the same but the list still scrolls to mLastIndex.
		/// </summary>
		private void UpdateTrackButtonState(AudioPlayer.AudioPlayerState state)
		{
			if (state == AudioPlayer.AudioPlayerState.Stop)
			{
				mTrackList[mLastIndex].Selected = false;
				return;
			}
			MediaTrack track = mPlayHandler.GetCurrentTrack();
			if (track != null)
			{
				for (int i = 0; i < mTracks.Count; ++i)
				{
					MediaTrack track2 = mTracks[i];
					if (track2.FileName == track.FileName)
					{
						mTrackList[mLastIndex].Selected = false;
						mTrackList[i].Selected = true;
						mLastIndex = i;
						// If this track selected and is playing track, need to update the display to the "now playing" icon
						if (state == AudioPlayer.AudioPlayerState.Play) 
						{
							TrackButton button = mTrackList[i] as TrackButton;
							button.Track = track;
						}
						break;
					}
				}
			}
			mTrackList.FitVisibleRow(mLastIndex);
		}

		private void OnTrackChanged(AudioPlayer.AudioPlayerState state)
		{
			UpdateTrackButtonState(state);
		}

		private void OnStateChanged(AudioPlayer.AudioPlayerState state)
		{
			// Both buttons are enabled only in the Play state with a current track; pause, stop or
			// no track disables them.
			MediaTrack track = mPlayHandler.GetCurrentTrack();
			if (state != AudioPlayer.AudioPlayerState.Play || track == null)
			{
				this["visualization"].Enabled = false;
				this["album"].Enabled = false;
				return;
			}
			this["visualization"].Enabled = true;
			this["album"].Enabled = true;
		}

		/// <summary>
		/// Unhooks the player events so that a pane the user navigates away from no longer updates
		/// its list; it always allows the navigation.
		/// </summary>
		public override bool Previous()
		{
			if (CommonUIManaged.D3DApp.AudioPlayer != null)
			{
				CommonUIManaged.D3DApp.AudioPlayer.OnAudioPlayerStateChanged -=new AudioPlayer.AudioPlayerStateChanged(OnStateChanged);
				CommonUIManaged.D3DApp.AudioPlayer.OnTrackStateChanged -= new AudioPlayer.AudioPlayerStateChanged(OnTrackChanged);
			}
			return true;
		}
		private void OnRepeat(object sender, EventArgs e)
		{
			mPlayHandler.SetRepeat(this.mRepeat.GetSelectionState());
		}

		private void OnShuffle(object sender, EventArgs e)
		{
			mPlayHandler.SetShuffle(this.mShuffle.GetSelectionState());
		}

		private void OnShowVisualization(object sender, EventArgs e)
		{
			VisualizationPane pane = null;
			// Reuses the registered Type2 pane by making it current, and otherwise activates the
			// VisualizationPane plugin. Either way, the pane gets this handler and the disc flag.
			if (CommonUIManaged.Engine.DMXFollowMeManager.theManager.Contains(CommonUIManaged.Engine.DMXFollowMeManager.FollowMeType.Type2))
			{
				pane = CommonUIManaged.Engine.DMXFollowMeManager.theManager[CommonUIManaged.Engine.DMXFollowMeManager.FollowMeType.Type2].GetAttachedPane() as VisualizationPane;
				CommonUIManaged.D3DApp.theApp.View.CurrentPane = pane; 
			}
			else
				pane = CommonUIManaged.D3DApp.theApp.SetActivePanePlugin("VisualizationPane.xml", this.Assembly) as VisualizationPane;
			IDMXFollowMe followMePane = pane as IDMXFollowMe;
			// If follow-me is enabled, the visualization is told which pane called it and is set
			// to normal mode before it receives the handler.
			if (followMePane != null && followMePane.IsFollowMeEnabled())
			{
				followMePane.SetCallerPane(this);
				followMePane.SetToNormal();
			}
			pane.ReceivePlayHandler(mPlayHandler, this.mIsFromCDDisc);
		}

		private void OnShowAlbum(object sender, EventArgs e)
		{
			// Makes sure the follow-me pane is a MusicFollowMePane by taking the Type1 attached
			// pane; if that pane is not one, the as-cast yields null.
			if (!(CommonUIManaged.D3DApp.theApp.View.DMXFollowMePane is VelmeNix.Panes.MusicFollowMePane))
				CommonUIManaged.D3DApp.theApp.View.DMXFollowMePane = 
					CommonUIManaged.Engine.DMXFollowMeManager.theManager[CommonUIManaged.Engine.DMXFollowMeManager.FollowMeType.Type1].GetAttachedPane() as 
					VelmeNix.Panes.MusicFollowMePane;
			
			PlayAlbumArtPane pane = CommonUIManaged.D3DApp.theApp.SetActivePanePlugin("PlayAlbumArtPane.xml", this.Assembly) as PlayAlbumArtPane;
			pane.Receive(mPlayHandler);
		}
		private void OnPlayTrack(MediaTrack track)
		{
			// Activating a playlist or m3u entry does nothing; for any other track, playback
			// stops, the track becomes current and playback restarts from it.
			if (track.MediaType == "playlist" || track.FileType == "m3u")
			{
				return;
			}
			mPlayHandler.Stop();
			mPlayHandler.SetCurrentTrack(track);
			mPlayHandler.Play();
		}
		protected override void PlayCopiedTracks(CDCollection tracks)
		{
			// The rip control is hidden if there is one, and the copied tracks are played as
			// non-CD tracks.
			if (m_cdrip != null)	
				m_cdrip.Visible = false;
			Play(tracks, null, false);
		}

		private void OnMediaRemoved(object sender, string driveLetter)
		{
			if (mIsFromCDDisc)
			{
				// The flag makes ShowPane move on to the previous pane the next time this pane is
				// shown. Going back right away happens only when this pane is current.
				mIsCDRemoved = true;
				mPlayHandler.Stop();
				if (CommonUIManaged.D3DApp.theApp.CurrentPane.Equals(this))
					CommonUIManaged.Engine.BackManager.theBackManager.Back();
				IDMXFollowMe followMePane = CommonUIManaged.D3DApp.theApp.View.DMXFollowMePane as IDMXFollowMe;
				if (followMePane != null)
				{
					string followmetype = followMePane.GetID();
					if (followmetype == CommonUIManaged.Engine.DMXFollowMeManager.theManager.GetPaneIDFromType(CommonUIManaged.Engine.DMXFollowMeManager.FollowMeType.Type3))
					{
						SlideShowPane slideShowPane = followMePane.GetAttachedPane() as SlideShowPane;
						if (slideShowPane != null)
						{
							// A Type3 slide show is told that audio stopped, so a later Play again
							// counts it as not playing audio.
							slideShowPane.IsAudioPlaying = false;
						}
					}
				}
			}
		}

		public override void ShowPane()
		{
			base.ShowPane();
			// Once the disc of a disc-backed pane has been removed, showing this pane immediately
			// goes back to the previous pane.
			if (mIsCDRemoved && mIsFromCDDisc)
			{
				CommonUIManaged.D3DApp.theApp.ShowPreviousPane();
				return;
			}
			if (bAfterPlay)
			{
				if (CommonUIManaged.D3DApp.AudioPlayer.CurrentTrack == null)
				{
					CommonUIManaged.D3DApp.theApp.ShowPreviousPane();
				}
			}
		}
	}
}
