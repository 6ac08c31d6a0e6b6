/*
 * Lists tracks from a library query, an audio CD, or MP3 files on a disc, lets the user select and
 * sort them, and plays them. Loaded hooks media removal and the list events, hides the controls
 * and builds a TrackView over them. One of the three Receive methods must follow, because it sets
 * the audio-CD and disc flags and hands the tracks to the view. Playback goes through PlayTracks
 * with mIsAudioCD. Each select or deselect of a track button also adds the track to, or removes it
 * from, the media handler's current playlist. When a disc is removed, the pane steps back unless
 * the current pane is MyMusicPane.
 */
using System;
using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;
using MyMusic.Controls;
using MyMusic.View;
using MyMusic.Engine;
using System.Xml;

namespace MyMusic.Plugin
{
	public class TrackPane : MusicPane 
	{
		protected TrackList mTrackList;
		protected Text mTrackStatus;
		protected Button mSelectAll;
		protected Button mDeselectAll;
		protected TrackView mTrackView;
		bool mIsAudioCD;
		public TrackPane(UIObject parent, XmlNode node, int iAssembly) : base(parent, node, iAssembly)
		{
		}

		public override void Loaded()
		{
			// Subscribed before base.Loaded and removed again in Destroy.
			CommonUIManaged.D3DApp.theApp.MediaRemoved += new CommonUIManaged.D3DApp.MediaRemovedHandler(OnCDMediaRemoved);
			base.Loaded();
			mTrackList = this["track.list"] as TrackList;
			mTrackList.PlayTrack += new TrackList.PlayTrackHandler(OnPlayTrack);
			mTrackList.ItemSelectChanged += new EventHandler(OnTrackSelectChanged);
			mTrackList.TrackButtonSelectChanged += new TrackList.TrackButtonSelectChangeHandler(UpdatePlaylist);
			mTrackList.Visible = false;
			mTrackStatus = this["track.status"] as Text;
			mTrackStatus.Visible = false;
			mSelectAll = this["select.all.button"] as Button;
			mDeselectAll = this["deselect.all.button"] as Button;
			mSelectAll.Visible = false;
			mDeselectAll.Visible = false;
			mSelectAll = this["select.all.button"] as Button;
			mDeselectAll = this["deselect.all.button"] as Button;
			mSelectAll.Visible = false;
			mDeselectAll.Visible = false;
			mTrackView = new TrackView(mTrackList, mTrackStatus, mSelectAll, mDeselectAll, Assembly);

			ButtonGroup group = this["track.sort"] as ButtonGroup;
			if (group != null)
			{
				group.SelectionChanged += new EventHandler(OnTrackSort);
				// The track-number sort starts checked; OnTrackSort reacts to later changes.
				group.SetBtnCheck("sort.by.track");
			}
		}
		
		public override void PlayAll(object arg)
		{
			// CollectTracks sets HasTrackSelected again from the selection before the tracks play.
			CommonUIManaged.D3DApp.AudioPlayer.HasTrackSelected = false;
			PlayTracks(CollectTracks(), null, mIsAudioCD);
		}

		public void ReceiveCDTracks(CDCollection tracks)
		{
			mIsAudioCD = true;
			mIsFromCDDisc = true;
			// An audio CD gets a fresh selection manager that is not stored in mSelectionManager;
			// CollectTracks reads the list's own selection for audio CDs, and every track starts
			// selected.
			mTrackView.Receive(tracks, true, new TrackSelectionManagerImpl(), false);
			SwitchView(mTrackView);
			mTrackView.OnSelectAll(null, null);
		}

		public void ReceiveMP3Tracks(CDCollection tracks)
		{
			mIsAudioCD = false;
			mIsFromCDDisc = true;
			
			// For MP3 files on a disc, the new manager is kept in mSelectionManager, so
			// CollectTracks returns its tracks once anything is selected.
			mSelectionManager = new TrackSelectionManagerImpl();
			mTrackView.Receive(tracks, false, mSelectionManager, false);
			SwitchView(mTrackView);
			mTrackView.OnSelectAll(null, null);
		}
		public void Receive(CDCollection tracks)
		{
			mIsAudioCD = false;
			mIsFromCDDisc = false;
			// Library tracks keep the mSelectionManager the pane already holds, and nothing is
			// selected automatically.
			mTrackView.Receive(tracks, false, mSelectionManager, true);
			SwitchView(mTrackView);
		}
		private void OnPlayTrack(MediaTrack track)
		{
			// Plays the collection that the list builds for the activated track, starting from
			// that track.
			CDCollection tracks = mTrackList.GetSelectedTracks(track);

			PlayTracks(tracks, track, mIsAudioCD);
		}

		private void OnTrackSort(object sender, EventArgs e)
		{
			ButtonGroup group = this["track.sort"] as ButtonGroup;
			// IDs other than the two sort buttons are ignored.
			switch (group.CurrentSelectedID)
			{
				case "sort.by.name":
				{
					mTrackView.SortName(true);
					break;
				}
				case "sort.by.track":
				{
					mTrackView.SortTrack(true);
					break;
				}
			}
		}

		private void OnTrackSelectChanged(object sender, EventArgs e)
		{
			CheckExport();
		}

		public override CDCollection CollectTracks()
		{
			// With no selection, every track is returned and HasTrackSelected becomes false. With
			// a selection, non-audio-CD panes return the selection manager's tracks instead of the
			// list's, and the flag is true. For example, 3 of 10 MP3 tracks selected gives the
			// manager's tracks and true, while 0 selected gives all 10 and false.
			bool retValue = true;
			CDCollection tracks = mTrackList.GetSelectedTracks(null);
			if (tracks.Count == 0)
			{
				tracks = mTrackList.GetAllTracks();
				retValue = false;
			}
			else
			{
				if (mIsAudioCD == false)
				{
					tracks = mSelectionManager.GetTracks();
				}
			}
			CommonUIManaged.D3DApp.AudioPlayer.HasTrackSelected = retValue;
			return tracks;
		}
		/// <summary>
		/// Update current playlist
		/// </summary>
		/// <param name="track">the track will be update</param>
		/// <param name="select">select flag</param>
		private void UpdatePlaylist(MediaTrack track, bool select)
		{
			if (select)
			{
				mMediaHandler.AppendTrackToCurrentPlayList(track);
			}
			else
			{
				mMediaHandler.RemoveTrackFromCurrentPlayList(track);
			}
		}
		protected override void PreSetTooltipToText(string buttonID, ref string title, ref string tip)
		{
			base.PreSetTooltipToText (buttonID, ref title, ref tip);
			// Either play button's tip changes to the play-selected text only while at least one
			// track is selected; otherwise the base tip stays.
			if (buttonID == "transport.play" || buttonID == "play.button")
			{
				if (mTrackList.GetSelectedTracks(null).Count != 0)
				{
					tip = ResourceManager.theResourceManager.GetString(Assembly, "tips.string.music.play.selected");
				}
			}
		}

		public override void ShowPane()
		{
			// A disc-backed pane whose disc was removed steps back instead of showing, unless the
			// current pane is MyMusicPane.
			if (mIsFromCDDisc && mIsCDRemoved && !CommonUIManaged.D3DApp.theApp.CurrentPane.ID.Equals("MyMusicPane"))
			{
				CommonUIManaged.Engine.BackManager.theBackManager.Back();
			}
			else
				base.ShowPane();
		}

		protected override void Destroy()
		{
			base.Destroy();
			CommonUIManaged.D3DApp.theApp.MediaRemoved -= new CommonUIManaged.D3DApp.MediaRemovedHandler(OnCDMediaRemoved);
		}

		private void OnCDMediaRemoved(object sender, string driveLetter)
		{
			mIsCDRemoved = true;
			// The flag is set for any removal. The pane steps back at once only if it holds disc
			// tracks, is the current pane, and the current pane's ID is not MyMusicPane; otherwise
			// ShowPane handles the flag later.
			if (mIsFromCDDisc && mIsCDRemoved && !CommonUIManaged.D3DApp.theApp.CurrentPane.ID.Equals("MyMusicPane") && 
					  CommonUIManaged.D3DApp.theApp.CurrentPane.Equals(this))
			{
				CommonUIManaged.Engine.BackManager.theBackManager.Back();
			}
		}
	}
}
